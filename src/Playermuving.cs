/*
 * Drives a 2D player that moves one axis at a time and settles onto a 0.12 grid. Arrow keys or UI
 * calls to MuvingPlayer pick a direction, Update turns it into a Rigidbody2D velocity, and
 * ExitMuving clears it so Update eases the player onto the nearest cell. GetBullet fires bullets
 * from the gun child, limited by a 0.2 s cooldown and by how many bullets _countbulls tracks.
 * Trigger contacts with tagged items change lives, stars or invulnerability, or call into ManaGer.
 * Die and PlayAgain reset the player and restart DeLayAnimationNotDie, which blocks movement for a
 * spawn delay and then grants timed invulnerability.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
public class Playermuving : MonoBehaviour
{
    /// <summary>
    /// Applied along one axis only, since each direction sets the other velocity component to zero.
    /// </summary>
    public float _speed = 10f;
    public enum Stylemuving
    {
        /// <summary>
        /// emtynull means no direction: Update zeroes the velocity and eases the position onto the
        /// grid.
        /// </summary>
        up, down, left, right, emtynull
    }
    Stylemuving Stylemuve;
    public GameObject _bullet;
    GameObject Gun;
    /// <summary>
    /// Seconds since the last shot. Update increases it and a shot resets it to zero, so a new shot
    /// needs more than 0.2.
    /// </summary>
    float _timedelayshoot;
    float _vector2x = 0.12f, _vector2y = 0.12f, _distincheck = 0.24f;
    float _speedjump = 0.2f;
    bool _getshoot;
    public GameObject _brick;
      /// <summary>
      /// Assigned in Start, so other scripts can reach the player through it only after Start has
      /// run.
      /// </summary>
      public static Playermuving Instance;
    /// <summary>
    /// Keeps the direction that was active when ExitMuving last cleared Stylemuve.
    /// </summary>
    Stylemuving _checkStylemuve;
    float _valuecheck;
    public GameObject _showplayer;
    /// <summary>
    /// Static and shared by every instance. Start sets 2, Die decrements it while above zero, and
    /// item_life adds one with no upper cap.
    /// </summary>
    public static int _life;
    /// <summary>
    /// While true, Die only stops movement and returns, so no life is spent and no reset happens.
    /// </summary>
    public bool _neverdie;
    /// <summary>
    /// Star level from 0 to 3. It sets the bullet limit in GetBullet (one below 3, two at 3) and is
    /// passed to the animator's "star" parameter.
    /// </summary>
    public static int _star;
    /// <summary>
    /// Bullets fired by GetBullet, whose Count is checked against the star limit. Die and PlayAgain
    /// clear it.
    /// </summary>
    public List<GameObject> _countbulls = new List<GameObject>();
    public GameObject _muvingtaget;
    GameObject soundmuving;
    Rigidbody2D rb2d;
    float xx = 0.12f;
    float yy = 0.12f;
    private float _speedjumpplayer=0.24f;
    /// <summary>
    /// Update derives delaytagetmuving from this as 0.12 - 0.05 = 0.07.
    /// </summary>
    private float _timedelay_speedjumpplayer=0.12f;
    float delaytagetmuving;
    GameObject bullet;
    /// <summary>
    /// PlayGame sets it to 3, and each life lost in Die lowers it by one.
    /// </summary>
    public static int GetStarlv=3;
    public GameObject make;
    float _folowx;
    float _folowy;
    float x;
    float y;
    float z;
    /// <summary>
    /// SmoothDamp state passed by ref, so the easing keeps its speed from frame to frame.
    /// </summary>
    Vector3 velocity = Vector3.zero;
    public float _speedfolow=10f;
    /// <summary>
    /// Kept so Die can stop a running spawn sequence before starting another. Two overlapping
    /// sequences would let the older one clear _neverdie during the newer one's protection.
    /// </summary>
    Coroutine delayspawn;
    private void Start()
    {
        soundmuving = Camera.main.gameObject.transform.GetChild(1).gameObject;
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        _star = 0;
        _life = 2;
        Instance = this;
        Stylemuve = Stylemuving.emtynull;
        // Child indices depend on the prefab hierarchy. Child 0 turns to face the direction and is
        // hidden during spawn, child 2 shows while invulnerable, and child 3 turns with the
        // direction and holds the gun at its child 0.
        Gun = transform.GetChild(3).gameObject.transform.GetChild(0).gameObject;
        _timedelayshoot = 0;
        transform.GetChild(0).gameObject.SetActive(false);
        xx = transform.position.x;
        yy = transform.position.y;
    }
    /// <summary>
    /// Starts the first spawn: 1.5 s with movement blocked, then 4 s of invulnerability.
    /// </summary>
    public void PlayGame()
    {
       StartCoroutine( DeLayAnimationNotDie(4f,1.5f));
        GetStarlv = 3;

    }
    /// <summary>
    /// For newstart seconds movement is blocked, _showplayer's child 0 is shown and the player's
    /// child 0 is hidden. After that movement resumes and _neverdie holds for value seconds. For
    /// example (5, 1.5) protects the player from 1.5 s to 6.5 s after the call.
    /// </summary>
    IEnumerator DeLayAnimationNotDie(float value,float newstart)
    {
        _ismuving = false;    
        _showplayer.transform.GetChild(0).gameObject.SetActive(true);
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
        yield return new WaitForSeconds(newstart);
        _ismuving = true;
        // Releases the hold, so Update applies velocity again.
        GunPlayer.__stayemty = false;
        _showplayer.transform.GetChild(0).gameObject.SetActive(false);
        _neverdie = true;
        transform.GetChild(0).gameObject.SetActive(true);
        yield return new WaitForSeconds(value);
        _neverdie = false;
        gameObject.transform.GetChild(2).gameObject.SetActive(false);

    }

    /// <summary>
    /// Maps 1 to up, 2 to down, 3 to left and 4 to right, and rotates children 0 and 3 about z by
    /// 0, 180, 90 and -90 degrees. Other values still enable the animator and call UiMuving but
    /// keep the current direction. While movement is blocked or timeScale is 0 it calls ExitMuving
    /// instead.
    /// </summary>
    public void MuvingPlayer(int _value)
    {
        if (_ismuving&&Time.timeScale!=0)
        {
            if (Soundmanger._opensound)
            {
                soundmuving.SetActive(true);
            }
            // The animator runs only while moving, because ExitMuving disables it.
            gameObject.GetComponent<Animator>().enabled = true;
            gameObject.GetComponent<Animator>().SetInteger("star", _star);
            UImanager.Instance.UiMuving(_value);
            switch (_value)
            {
              
                case 1:
                    Stylemuve = Stylemuving.up;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f,0f,0f);
                    transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                    break;
                case 2:
                    Stylemuve = Stylemuving.down;
                    transform.GetChild(0).gameObject.transform.eulerAngles =new  Vector3(0f, 0f, 180f);
                    transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 180f);
                    break;
                case 3:
                    Stylemuve = Stylemuving.left;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                    transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 90f);
                    break;
                case 4:
                    Stylemuve = Stylemuving.right;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, -90f);
                    break;
                default:
                    break;
            }
        }else
        {
            ExitMuving();
        }
    }
    /// <summary>
    /// Clears the direction, so the next Update zeroes the velocity and starts snapping to the
    /// grid. It also disables the animator, passes 0 to UiMuving and turns off the movement sound
    /// object.
    /// </summary>
    public void ExitMuving()
    {
        gameObject.GetComponent<Animator>().enabled = false;
        _checkStylemuve = Stylemuve;
        Stylemuve = Stylemuving.emtynull;
        UImanager.Instance.UiMuving(0);
        soundmuving.SetActive(false);
    }
    /// <summary>
    /// With bull true it shows make's child 1, hides child 0 and tries to fire; false restores
    /// make's children. A shot needs child 0 active (it is hidden during the spawn delay), more
    /// than 0.2 s since the last shot, and fewer tracked bullets than the star limit.
    /// </summary>
    public void GetBullet(bool bull)
    {
        if (Time.timeScale!=0)
        {
            if (bull)
            {
                make.transform.GetChild(0).gameObject.SetActive(false);
                make.transform.GetChild(1).gameObject.SetActive(true);

                if (transform.GetChild(0).gameObject.activeInHierarchy)
                {
                    if (_star < 3)
                    {
                        if (_countbulls.Count <1&&_timedelayshoot>0.2f)
                        {
                            bullet=ManaGer.Instance.GetBulletPlayer();
                            bullet.transform.position = Gun.transform.position;
                            // Copies child 3's rotation, so the bullet faces the direction set in
                            // MuvingPlayer.
                            bullet.transform.rotation = transform.GetChild(3).gameObject.transform.rotation;
                            bullet.SetActive(true);
                            _countbulls.Add(bullet);
                            _timedelayshoot = 0;
                        }
                    }
                    else
                    {
                        // At three stars a second tracked bullet is allowed.
                        if (_countbulls.Count < 2 && _timedelayshoot > 0.2f)
                        {
                            bullet = ManaGer.Instance.GetBulletPlayer();
                            bullet.transform.position = Gun.transform.position;
                            bullet.transform.rotation = transform.GetChild(3).gameObject.transform.rotation;
                            bullet.SetActive(true);
                            _countbulls.Add(bullet);
                            _timedelayshoot = 0;
                        }
                    }
                }
            }
            else
            {
                make.transform.GetChild(0).gameObject.SetActive(true);
                make.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    public bool _ismuving;
    /// <summary>
    /// Grid spacing used by the snap in Update.
    /// </summary>
    float cell_size= 0.12f;
    // Update is called once per frame
    void Update()
    {
        // Accumulates every frame, so the cooldown also runs while the player is held or still.
        _timedelayshoot += Time.deltaTime;
        // While this flag is set the player is held in place and no snapping happens.
        if (GunPlayer.__stayemty == true)
        {
            rb2d.velocity = Vector2.zero;
        }else
        {
            switch (Stylemuve)
            {
                case Stylemuving.up:
                    rb2d.velocity = new Vector2(0, _speed);
                    break;
                case Stylemuving.down:
                    rb2d.velocity = new Vector2(0, -_speed);
                    break;
                case Stylemuving.left:
                    rb2d.velocity = new Vector2(-_speed, 0);
                    break;
                case Stylemuving.right:
                    rb2d.velocity = new Vector2(_speed, 0);
                    break;
                case Stylemuving.emtynull:
                    rb2d.velocity = Vector2.zero;
                    delaytagetmuving = _timedelay_speedjumpplayer - 0.05f;
                    // Snapping waits until the spawn delay ends and skips the exact respawn point,
                    // which lies off the grid: 2.281 / 0.12 rounds to 19, which would pull it to
                    // 2.28. For example x = 0.50 gives 0.50 / 0.12 ≈ 4.17, which rounds to 4, so
                    // the target is 0.48, reached over about 0.1 s.
                    if (_ismuving&&transform.position!= new Vector3(2.281f, 0.12f, 0f))
                    {
                        x = Mathf.Round(transform.position.x / cell_size) * cell_size;
                        y = Mathf.Round(transform.position.y / cell_size) * cell_size;
                        z = transform.position.z;

                       transform.position = Vector3.SmoothDamp(transform.position, new Vector3(x, y, z), ref velocity, 0.1f);
                    }
                    break;
                default:
                    break;
            }
            
        }
       
      // Keeps both axes within 0.12 to 6 after the velocity step. Assigning a Vector2 also sets z
      // to 0.
      transform.position=new Vector2(Mathf.Clamp(transform.position.x, 0.12f, 6f), Mathf.Clamp(transform.position.y, 0.12f, 6f));
        InPutEditer();
        
    }
    /// <summary>
    /// Each frame only the first held arrow applies, checked in the order left, right, down, up.
    /// Releasing any arrow calls ExitMuving even if another is held, and the next frame's GetKey
    /// restarts movement.
    /// </summary>
    private void InPutEditer()
    {

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            MuvingPlayer(3);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            MuvingPlayer(4);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            MuvingPlayer(2);
        }
        else if (Input.GetKey(KeyCode.UpArrow))
        {
            MuvingPlayer(1);
        }
        if (Input.GetKeyUp(KeyCode.LeftArrow) ||
            Input.GetKeyUp(KeyCode.RightArrow) ||
            Input.GetKeyUp(KeyCode.DownArrow) ||
            Input.GetKeyUp(KeyCode.UpArrow))
        {
            ExitMuving();
        }
    }
   /// <summary>
   /// Movement always stops first. When not invulnerable, the player returns to the respawn point
   /// with child rotation and scale reset, and bullets stop being tracked.
   /// </summary>
   public void Die()
    {
        ExitMuving();
        if (!_neverdie)
        {
            transform.position = new Vector2(2.281f, 0.12f);
            transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
            transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
            GunPlayer.__stayemty = false;
            // With lives left it spends one, restarts the spawn sequence and moves _muvingtaget
            // along. At zero it hides child 0, calls LostMenu(false) and clears ManaGer._isplay.
            if(_life > 0)
            {
                _life--;
                UImanager.Instance.GetTexLife(_life);
                if(delayspawn != null)
                {
                    StopCoroutine(delayspawn);
                }
                delayspawn = StartCoroutine(DeLayAnimationNotDie(5f, 1.5f));
                _muvingtaget.transform.position = new Vector2(2.281f, 0.12f);
                transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
                GetStarlv--;
            }
            else
            {
               transform.GetChild(0).gameObject.SetActive(false);
                UImanager.Instance.LostMenu(false);                 
                ManaGer._isplay = false;
            }
            _countbulls.Clear();
        }
    }
    /// <summary>
    /// Protects the player for delay seconds, counted in 0.5 s waits (20 gives 40 waits), and stops
    /// early once ManaGer._isplay is false. It does nothing if already invulnerable, so it does not
    /// extend spawn protection.
    /// </summary>
    IEnumerator GetItemNeverdie(int delay)
    {
        if(_neverdie == false)
        {
            _neverdie = true;
            gameObject.transform.GetChild(2).gameObject.SetActive(true);
            for (int i = 0; i < delay * 2; i++)
            {
                yield return new WaitForSeconds(0.5f);
                if(ManaGer._isplay == false)
                {
                    break;
                }
            }
            gameObject.transform.GetChild(2).gameObject.SetActive(false);
            _neverdie = false;
        }
       
        
    }
    /// <summary>
    /// Each tag removes the item from ManaGer.listgameitem, plays the item sound, applies its
    /// effect, destroys the item and shows a 500 score at it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
       if(other.gameObject.tag== "item_undying")
        {
            PlaysoundItem();
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            if (Soundmanger._opensound)
            {
                Camera.main.transform.GetChild(4).gameObject.GetComponent<AudioSource>().Play();
            }
            StartCoroutine(GetItemNeverdie(20));
            Destroy(other.gameObject);
            // Destroy takes effect at the end of the frame, so other.transform is still readable
            // here.
            Canvatword.Instance.ShowScore(other.transform,500f);
        }
     
        else if(other.gameObject.tag == "item_dieall")
        {
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            PlaysoundItem();
            ManaGer.Instance.Itemdestroiallitem();
            // Subtracts the entries in _emtyinsceen from ManaGer._countemty before clearing them.
            // Because the list is then empty, the check depends only on the count reaching zero.
            ManaGer._countemty -= ManaGer.Instance._emtyinsceen.Count;
            ManaGer.Instance._emtyinsceen.Clear();
            if (ManaGer.Instance._emtyinsceen.Count==0 && ManaGer._countemty == 0)
            {
                UImanager.Instance.LostMenu(true);
            }
            Destroy(other.gameObject);
            Canvatword.Instance.ShowScore(other.transform,500f);

        }
        else if(other.gameObject.tag == "item_Freeze")
        {
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            PlaysoundItem();
            // Started on ManaGer, so the coroutine runs on ManaGer rather than on the player.
            ManaGer.Instance.StartCoroutine(ManaGer.Instance.DelayItem_itemFreeze());
            Destroy(other.gameObject);
            Canvatword.Instance.ShowScore(other.transform,500f);
        }
        else if(other.gameObject.tag == "item_life")
        {
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            PlaysoundItem();
            _life++;
            UImanager.Instance.GetTexLife(_life);
            Canvatword.Instance.ShowScore(other.transform,500f);
            Destroy(other.gameObject);

        }
        else if(other.gameObject.tag == "item_upmybos")
        {
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            PlaysoundItem();
            ManaGer.Instance.StartCoroutine(ManaGer.Instance.Delayshowboss());
            Destroy(other.gameObject);
            Canvatword.Instance.ShowScore(other.transform,500f);
        }
        else if(other.gameObject.tag =="item_star")
        {
            PlaysoundItem();
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            // Capped at 3, so at full stars the pickup only gives score.
            if (_star < 3)
            {
                _star++;
                StartCoroutine(DelayStarGeAnimation());

            }
            Destroy(other.gameObject);
            Canvatword.Instance.ShowScore(other.transform,500f);
        }
        else if (other.gameObject.tag == "item_gun2")
        {
            ManaGer.Instance.listgameitem.Remove(other.gameObject);
            PlaysoundItem();
            Canvatword.Instance.ShowScore(other.transform,500f);
            // Jumps straight to the maximum star level.
            _star = 3;
            StartCoroutine(DelayStarGeAnimation());
            Destroy(other.gameObject);
        }
    }

    private void PlaysoundItem()
    {
        if (Soundmanger._opensound)
        {
            Camera.main.transform.GetChild(5).gameObject.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Enables the animator for 0.2 s with the current star value, then disables it. Star changes
    /// therefore reach the animator even when the player is not moving.
    /// </summary>
    public IEnumerator DelayStarGeAnimation()
    {
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetInteger("star",_star);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Animator>().enabled = false;

    }

    /// <summary>
    /// Unless UImanager.getplayerdata is set, stars and lives reset to 0 and 2. Then orientation,
    /// lives display, position and tracked bullets are reset and a 5 s protection spawn starts.
    /// </summary>
    public void PlayAgain()
    {
        if (!UImanager.Instance.getplayerdata)
        {
            _star = 0;
            _life = 2;
        }
        transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        transform.GetChild(0).transform.localScale = new Vector3(1f, 1f, 1f);
        transform.GetChild(3).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);

        StartCoroutine(DelayStarGeAnimation());
        UImanager.Instance.GetTexLife(_life);
        StartCoroutine(DeLayAnimationNotDie(5f, 1.5f));

        transform.position = new Vector2(2.281f, 0.12f);
        _muvingtaget.transform.position = new Vector2(2.281f, 0.12f);

        transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        _countbulls.Clear();
    }
}
