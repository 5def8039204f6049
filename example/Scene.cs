/*
 * Builds the game's two scenes out of plain objects, shaped the way its scripts read them: child
 * order, tags, collider sizes and the public fields each script is handed. Game makes the camera
 * and sounds, the UI panels and buttons, the manager with its bullet pools and prefabs, the player
 * and the data loaders; Editor makes only a brush and its tile prefabs. Both first clear the
 * shared lists of buttons and panels so that a rebuilt scene does not keep names from the unloaded
 * one. The static fields keep the built scripts so that Host and Click can reach them later. Click
 * finds a button by name, passes it to UImanagerinput, then calls the handler that button runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as its scripts expect it: their child indices, tags and public
/// fields. Blank objects stand for the art. Tiles are 0.24 wide and centred from 0 to 6; tanks are
/// 0.48 with colliders of 0.44, so that they fit the lanes between tiles.
/// </summary>
public static class Scene
{
    /// <summary>The port of the more-games server on this machine.</summary>
    public static int adsPort = 8765;
    /// <summary>
    /// These are set when a scene is built. brush stays null in the game scene, and Host uses that
    /// to tell the editor from the game.
    /// </summary>
    public static UImanager ui;
    public static UImanagerinput input;
    public static runeditor brush;
    public static Loaddatajson json;
    public static LeaderBoard board;
    /// <summary>
    /// Filled by Button; a name used twice would keep only the last object.
    /// </summary>
    public static readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    public static readonly List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// One item prefab per tag, added to the manager's item list in this order.
    /// </summary>
    static readonly string[] items = { "item_undying", "item_dieall", "item_Freeze", "item_life", "item_upmybos", "item_star", "item_gun2" };

    /// <summary>
    /// The parent is set before the local position, so x and y are relative to the parent; a null
    /// tag keeps the default tag, and the active state is set last.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3(x, y, 0);
        g.tag = tag ?? g.tag;
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Box(GameObject g, float size, bool trigger = false, float height = 0, float x = 0, float y = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        // A height of 0 makes the box square; Box(g, 0.4f, true, 0.06f) gives a thin trigger 0.4
        // wide and 0.06 tall.
        box.size = new Vector2(size, height > 0 ? height : size);
        box.offset = new Vector2(x, y);
        box.isTrigger = trigger;
    }

    static GameObject Button(string name, Transform parent, bool active = true) => buttons[name] = Go(name, parent, active: active);

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var panel = Go(name, parent, active: active);
        // This list is what Host prints after "panels:".
        panels.Add(panel);
        return panel;
    }

    /// <summary>Child 0 and 1: the off and on icons.</summary>
    static GameObject Toggle(string name, Transform parent)
    {
        var toggle = Button(name, parent);
        // Child order matters: "off" must be child 0 and "on" child 1.
        Go("off", toggle.transform);
        Go("on", toggle.transform);
        return toggle;
    }

    /// <summary>The stars sit at child 3 of child 0, as the level buttons and the result screen read them.</summary>
    static void Stars(Transform parent)
    {
        var frame = Go("frame", parent);
        // Three backgrounds come first so that "stars" is child 3 of the frame.
        for (int i = 0; i < 3; i++) Go("back" + i, frame.transform);
        var stars = Go("stars", frame.transform);
        for (int i = 1; i <= 3; i++) Go("star" + i, stars.transform);
    }

    static GameObject Tile(string tag, bool solid = true)
    {
        var tile = Go(tag, tag: tag);
        var sprite = tile.AddComponent<SpriteRenderer>();
        sprite.size = new Vector2(0.24f, 0.24f);
        sprite.sprite = new Sprite { name = tag };
        // Trees get no collider, so tanks and bullets pass through them.
        if (solid) Box(tile, 0.24f);
        // The tile leaves the running scene; only its clones get messages.
        return Engine.Prefab(tile);
    }

    static GameObject Enemy(string name)
    {
        // The "emty" tag is what bullets check to hit an enemy.
        var enemy = Go(name, tag: "emty");
        enemy.AddComponent<Emty>();
        enemy.AddComponent<Rigidbody2D>();
        Box(enemy, 0.44f);
        enemy.AddComponent<EdgeCollider2D>();
        enemy.AddComponent<Animator>();
        var body = Go("body", enemy.transform);
        // The gun point sits 0.24 ahead of the tank's centre, and the sensor 0.26 ahead.
        Go("gun", body.transform, 0, 0.24f);
        Go("item", body.transform, active: false);
        var sensor = Go("sensor", body.transform, 0, 0.26f);
        sensor.AddComponent<GunEmty>();
        // A thin trigger 0.4 wide just in front of the tank.
        Box(sensor, 0.4f, true, 0.06f);
        return Engine.Prefab(enemy);
    }

    /// <summary>The base at the bottom middle: child 0 the base, 2 its brick ring, 3 its iron ring.</summary>
    static GameObject Boss()
    {
        var boss = Go("Boss");
        // The base is tagged "die", which ends the game when a bullet hits it; at x 3, y 0.12 it
        // covers columns 12 and 13 of rows 24 and 25.
        Box(Go("base", boss.transform, 3f, 0.12f, "die"), 0.44f);
        Go("broken", boss.transform, active: false);
        // Columns and rows on the 26 by 26 map: the top row 23 over columns 11 to 14, and columns
        // 11 and 14 down rows 24 and 25, walling the base in on three sides.
        var cells = new[] { (11, 23), (12, 23), (13, 23), (14, 23), (11, 24), (11, 25), (14, 24), (14, 25) };
        // Both rings use the same cells; bricks start shown and the iron ring hidden.
        foreach (var (name, tag, active) in new[] { ("brick", "wall", true), ("ironring", "iron", false) })
        {
            var ring = Go(name, boss.transform, active: active);
            // Cell (11, 23) lands at x 2.64, y 0.48; the boss and ring sit at the origin, so these
            // local positions are also world positions.
            foreach (var (col, row) in cells) Box(Go(tag, ring.transform, col * 0.24f, 6 - row * 0.24f, tag), 0.24f);
        }
        return Engine.Prefab(boss);
    }

    static void Pool(Transform pools, string name, int count, float speed)
    {
        var pool = Go(name, pools);
        for (int i = 0; i < count; i++)
        {
            // Bullets start hidden; the pool's child list is the whole supply, 3 for the player
            // and 8 for enemies.
            var bullet = Go("bullet", pool.transform, active: false);
            bullet.AddComponent<bull>()._speed = speed;
            bullet.AddComponent<Rigidbody2D>();
            Box(bullet, 0.08f, true);
        }
    }

    /// <summary>Scene 0: the menu, the play screen and the field.</summary>
    public static void Game()
    {
        // Clearing first drops the names of a scene that was unloaded; a null brush marks this as
        // the game scene.
        buttons.Clear();
        panels.Clear();
        brush = null;
        // The camera sits at (3, 3), the centre of the 0 to 6 field.
        var camera = Go("Main Camera", x: 3, y: 3, tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<managercamera>();
        foreach (string name in "sound0 muving sound2 sound3 undying item sound6 sound7 lost sound9 sound10 click newbest".Split(' '))
            Go(name, camera.transform, active: name != "muving").AddComponent<AudioSource>();

        var sound = Go("Soundmanger");
        sound.AddComponent<Soundmanger>();
        Go("intro", sound.transform).AddComponent<AudioSource>();
        Go("sound1", sound.transform);
        var shots = Go("shots", sound.transform);
        // Three shot sources, all hidden at first.
        for (int i = 0; i < 3; i++) Go("shot", shots.transform, active: false).AddComponent<AudioSource>();
        for (int i = 3; i < 6; i++) Go("sound" + i, sound.transform);
        Go("win", sound.transform).AddComponent<AudioSource>();

        var canvas = Go("UI");
        ui = canvas.AddComponent<UImanager>();
        canvas.AddComponent<Animator>();
        canvas.AddComponent<AudioSource>().name = "UI";
        var escape = canvas.AddComponent<EscapeEvent>();
        input = canvas.AddComponent<UImanagerinput>();

        var play = ui._playmenu = Panel("playmenu", canvas.transform);
        ui._txtlife = Label("life", play.transform);
        ui.nowscoretxt = Label("score", play.transform);
        ui.besscore = Label("bestscore", play.transform);
        ui.texlv = Label("level", play.transform);
        ui.listshowcountemty = Go("counter", play.transform);
        // Twenty icons; Host's "counter:" line counts those still active.
        for (int i = 0; i < 20; i++) Go("icon", ui.listshowcountemty.transform);
        ui.getmuving = Go("arrows", play.transform);
        // Arrow children in the order up, down, right, left, all hidden at first.
        foreach (string name in new[] { "up", "down", "right", "left" }) Go(name, ui.getmuving.transform, active: false);
        var fire = Button("fire", play.transform);
        Go("released", fire.transform);
        Go("pressed", fire.transform, active: false);
        var pause = Button("pause", play.transform);
        Go("resume", pause.transform, active: false);
        Go("pauseicon", pause.transform);
        Go("bar", pause.transform);
        Panel("paused", pause.transform, false);
        ui._soundsetting = Toggle("sound", play.transform);
        Button("back", play.transform);
        // "stay" lives inside the hidden back dialog, so Click can reach the dialog as its parent.
        Button("stay", Panel("backdialog", play.transform, false).transform);

        var menu = ui._mainmenu = Panel("mainmenu", canvas.transform);
        Go("title", menu.transform);
        ui._soundsettinginmainmenu = Toggle("menusound", menu.transform);
        // Level buttons sit three deep: selectlv, listlv, then page1.
        var list = Go("listlv", Go("selectlv", menu.transform).transform);
        var page = Go("page1", list.transform);
        for (int lv = 1; lv <= 3; lv++)
        {
            // Children end up as 0 frame with stars, 1 open, 2 lock, 3 number; Host reads 2 and
            // Click reads the text at 3.
            var level = Button("level" + lv, page.transform);
            Stars(level.transform);
            Go("open", level.transform);
            Go("lock", level.transform);
            Label("number", level.transform);
        }
        foreach (string name in new[] { "info", "rate", "login", "score", "board", "logout" }) Button(name, menu.transform);
        // "closeinfo" is inside the hidden info panel, which Click shows and hides through that
        // parent.
        Button("closeinfo", Panel("infopanel", menu.transform, false).transform);
        escape.panelshowexit = Panel("exitpanel", menu.transform, false);
        Button("exit", escape.panelshowexit.transform);
        // The ads button starts hidden and is listed as both a button and a panel, so once shown
        // it appears in both of Host's lists.
        var ads = ui.ButtonAds = Button("ads", menu.transform, false);
        panels.Add(ads);
        ads.AddComponent<Image>();
        Label("name", ads.transform);

        var screen = ui._sowmenusceen = Panel("screen", canvas.transform);
        screen.AddComponent<Animator>();
        ui._txtstay = Go("stay", screen.transform, active: false);
        ui.texlvstate = Label("state", ui._txtstay.transform);
        // The only label here with a fixed text.
        ui._txtlost = Label("lost", screen.transform, "GAME OVER");

        var result = ui._lostmenu = Panel("result", canvas.transform);
        ui._showwinlv = Go("showwinlv", result.transform);
        Stars(ui._showwinlv.transform);
        ui._txt_state = Label("state", result.transform);
        // The result counters all start at "0".
        ui._txt_emty1 = Label("count1", result.transform, "0");
        ui._txt_scoreemty1 = Label("score1", result.transform, "0");
        ui._txt_emty2 = Label("count2", result.transform, "0");
        ui._txt_scoreemty2 = Label("score2", result.transform, "0");
        ui._txt_emty3 = Label("count3", result.transform, "0");
        ui._txt_scoreemty3 = Label("score3", result.transform, "0");
        ui._txt_emty4 = Label("count4", result.transform, "0");
        ui._txt_scoreemty4 = Label("score4", result.transform, "0");
        ui._txt_atltol = Label("total", result.transform, "0");
        ui._txt_nowscore = Label("yourscore", result.transform, "0");
        ui._txt_bestscore = Label("bestscore", result.transform, "0");
        ui._btn_neck = Button("next", result.transform);
        ui._btn_again = Button("again", result.transform);
        ui._btn_hoame = Button("home", result.transform);
        ui.aniamtionshowbestcoin = Panel("newbest", result.transform, false);
        ui.aniamtionshowbestcoin.AddComponent<Animator>();

        var manager = Go("ManaGer").AddComponent<ManaGer>();
        // Three spawn points along the top row, at the left edge, the middle and the right edge.
        foreach (float x in new[] { 0.12f, 3f, 5.88f }) manager._creareemty.Add(Go("spawn", manager.transform, x, 5.88f).transform);
        // The pools sit at (-3, -3), off the field, so a pooled bullet at its pool's origin is off
        // the board.
        var pools = Go("pools", manager.transform, -3, -3).transform;
        manager._getlisbullet = pools;
        // Four empty children come first, so the player pool is child 4, the enemy pool child 5
        // and the effects child 6.
        for (int i = 0; i < 4; i++) Go("unused", pools);
        // Player bullets fly at 4 units a second, enemy bullets at 2.
        Pool(pools, "player", 3, 4f);
        Pool(pools, "emty", 8, 2f);
        var effects = Go("effects", pools);
        for (int i = 0; i < 6; i++) Go("hit", effects.transform, active: false).AddComponent<DestroiEffcts>();
        // bull scores a kill by comparing the clone's name with these prefab names plus "(Clone)".
        manager.emty1 = Enemy("Emty");
        manager.emty2 = Enemy("Emty_fast");
        manager.emty3 = Enemy("Emty_gun");
        manager.emty4 = Enemy("Emty_armor");
        manager._tille = Tile("wall");
        manager.iron = Tile("iron");
        manager.tree = Tile("tree", false);
        manager.water = Tile("water");
        foreach (string tag in items)
        {
            var item = Go(tag, tag: tag);
            // A 0.44 trigger, as large as a tank's collider.
            Box(item, 0.44f, true);
            manager.allitem.Add(Engine.Prefab(item));
        }
        manager.makeeffct = Go("explosion");
        manager.makeeffct.AddComponent<DestroiEffcts>();
        Engine.Prefab(manager.makeeffct);
        Resources.Add("bos/Boss", Boss());

        // The player starts at the bottom left of the base.
        var player = Go("Player", x: 2.281f, y: 0.12f, tag: "player");
        var tank = player.AddComponent<Playermuving>();
        tank._speed = 1.2f;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Box(player, 0.44f);
        // Child order matters: tank 0, checkmuving 1, shield 2, gun 3; Host reads the shield and
        // the gun by these indices.
        Go("tank", player.transform);
        var check = Go("checkmuving", player.transform);
        check.AddComponent<Checkmuving>();
        // A trigger of 0.5, a little larger than the tank's 0.44 body.
        Box(check, 0.5f, true);
        Go("shield", player.transform, active: false);
        var gun = Go("gun", player.transform);
        Go("gunpoint", gun.transform, 0, 0.24f);
        var front = Go("gunplayer", gun.transform, 0, 0.26f);
        front.AddComponent<GunPlayer>();
        Box(front, 0.4f, true, 0.06f);
        // The spawn effect and the move target start at the player's own position.
        tank._showplayer = Go("spawneffect", x: 2.281f, y: 0.12f);
        Go("effect", tank._showplayer.transform, active: false);
        tank._muvingtaget = Go("muvingtaget", x: 2.281f, y: 0.12f);
        tank.make = fire;

        var words = Go("Canvatword");
        words.AddComponent<Canvatword>();
        var texts = Go("points", words.transform);
        for (int i = 0; i < 4; i++) Label("points", texts.transform);
        Go("Loaddatalv").AddComponent<Loaddatalv>();
        json = Go("Loaddatajson").AddComponent<Loaddatajson>();
        json.showads = ads;
        // Both addresses point at a server on this machine on adsPort.
        json.urlcheck = "http://127.0.0.1:" + adsPort + "/";
        json.urlmoregame = "http://127.0.0.1:" + adsPort + "/moregame.txt";
        board = Go("LeaderBoard").AddComponent<LeaderBoard>();
        board.idleaderboard = "bestscore";
    }

    /// <summary>The level editor's scene: a brush that lays tiles under its parent and snaps to the grid.</summary>
    public static void Editor()
    {
        buttons.Clear();
        panels.Clear();
        // Laid tiles go under this root, which is both the brush's parent and its showtaget; Host
        // lists its children.
        var tiles = Go("tiles");
        var g = Go("brush", x: 0.48f, y: 0.48f);
        brush = g.AddComponent<runeditor>();
        g.AddComponent<SpriteRenderer>().size = new Vector2(0.24f, 0.24f);
        g.AddComponent<EditorGrid>();
        brush.parent = brush.showtaget = tiles.transform;
        brush.tree = Tile("tree", false);
        brush.iron = Tile("iron");
        brush.water = Tile("water");
        brush.title = Tile("wall");
    }

    /// <summary>What the button's onClick does, after its press effect.</summary>
    public static void Click(string name, string arg)
    {
        // "click level 2" becomes the button name "level2".
        if (name == "level") name += arg;
        if (!buttons.TryGetValue(name, out GameObject button))
        {
            // An unknown name returns before UImanagerinput sees anything.
            Console.WriteLine("no button " + name);
            return;
        }
        // The press effect runs first, before the button's own handler.
        input.GetObject(button);
        switch (name)
        {
            case "next": ui.voidNecklv(); break;
            case "again": ui.PlayGain(); break;
            case "home": ui.BackToMainmenu(); break;
            case "fire":
                // Press, shot sound and release all happen within one command, with no frame
                // between them.
                Playermuving.Instance.GetBullet(true);
                Soundmanger.Instance.GetSoundBullet();
                Playermuving.Instance.GetBullet(false);
                break;
            case "pause": ui.Pause(button); break;
            case "sound":
            case "menusound": ui.SetingSound(button); break;
            // The dialog passed in is the parent of "stay", the hidden back dialog.
            case "back": ui.ShowBackTomain(buttons["stay"].transform.parent.gameObject); break;
            case "stay": ui.HideBackTomain(button.transform.parent.gameObject); break;
            case "info":
            case "closeinfo":
                // "info" shows the info panel and "closeinfo" hides it, and OpenInfo is told which
                // one it was.
                buttons["closeinfo"].transform.parent.gameObject.SetActive(name == "info");
                ui.OpenInfo(name == "info");
                break;
            case "exit": ui.ExitGame(); break;
            case "rate": input.OpenRating(arg); break;
            case "ads": json.ClicAds(); break;
            case "login": board.LogIn(); break;
            case "score": board.OnAddScoreToLeaderBoard(); break;
            case "board": board.OnShowLeaderBoard(); break;
            case "logout": board.OnLogOut(); break;
            default:
                // Level buttons pass their "number" label, child 3.
                if (name.StartsWith("level")) ui.PlayMenu(button.transform.GetChild(3).GetComponent<Text>());
                break;
        }
    }
}
