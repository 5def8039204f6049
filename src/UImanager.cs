/*
 * Runs the menus and result screens. A level starts only when its number is no higher than the
 * unlocked count saved under "dataopenlv". After a level, the per-kind counts from ManaGer become
 * a score that counts up on screen, then a new high score and the best stars for that level are
 * saved. Start builds the level buttons and the count-up list, so it must run before any level
 * ends. LostMenu hands off to DelayforLost, which fills the texts and starts DelayWinShowdatatxt.
 * Time.timeScale is 0 while paused or while an overlay is up, and 1 otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UImanager : MonoBehaviour
{
    /// <summary>
    /// Its children are shown all at once by EnnableAll and hidden one by one, by index, through
    /// Disnable.
    /// </summary>
    public GameObject listshowcountemty;
    public static UImanager Instance;

    public List<GameObject> listmenu = new List<GameObject>();
    

    public GameObject _mainmenu;
    public GameObject _sowmenusceen;
    public GameObject _lostmenu;
    public GameObject _playmenu;
    public GameObject _txtstay;
    public Text _txtlife;
    public Text _txtlost;
    public GameObject _soundsetting;
    public GameObject _soundsettinginmainmenu;
    public Text besscore;
    public Text nowscoretxt;
    /// <summary>
    /// Score for the current level. PlayMenu resets it to 0, and GettxtNowScore adds to it.
    /// </summary>
    public int nowscore;
    public GameObject ButtonAds;
    /// <summary>
    /// The level being played. It is the key suffix for "starlv" and the base for the next unlock
    /// in voidNecklv.
    /// </summary>
    public int select;
    public Text texlv;
    public Text texlvstate;
    public bool getplayerdata;
    /// <summary>
    /// Addlist must run here, before any result screen, because DelayWinShowdatatxt walks the list
    /// it fills. Both sound toggles are loaded so their icons match the stored setting from the
    /// first frame.
    /// </summary>
    void Start()
    {
        EnnableAll();
        Instance = this;
        MainMenu();
        GetTexLife(2);
        GetDatalv();
        Addlist();
        LoadSoundseting(_soundsetting);
        LoadSoundseting(_soundsettinginmainmenu);
    }
    
	////////////////////menu////////////////
	public void MainMenu()
    {
        // Shows only the main menu panel. _isplay stays false until the end of Delaymenuplay sets
        // it true.
        ManaGer._isplay = false;
        _mainmenu.gameObject.SetActive(true);
        _lostmenu.gameObject.SetActive(false);
        _sowmenusceen.gameObject.SetActive(false);
        _playmenu.gameObject.SetActive(false);
    }
    /// <summary>
    /// Replays the current level by writing select into texlv and passing it through PlayMenu,
    /// which checks the unlock again.
    /// </summary>
    public void PlayGain()
    {
        texlv.text = select.ToString();
        PlayMenu(texlv);
    }
    /// <summary>
    /// Raises the unlocked count if needed, then plays the next level. For example, with select 3
    /// and dataopenlv 3, it stores 4, turns texlv "3" into "4", and PlayMenu lets 4 through. texlv
    /// must hold an integer, or int.Parse throws.
    /// </summary>
    public void voidNecklv()
    {
        if(select + 1 > PlayerPrefs.GetInt("dataopenlv"))
        {
            PlayerPrefs.SetInt ("dataopenlv", select + 1);
            PlayerPrefs.Save ();
        }
        Debug.Log(texlv.text); 
        texlv.text = (int.Parse(texlv.text) + 1).ToString();
        PlayMenu(texlv);
    }
    /// <summary>
    /// Passing 0 only refreshes the label.
    /// </summary>
    public void GettxtNowScore(int scoreadd)
    {
        nowscore += scoreadd;
        nowscoretxt.text = nowscore.ToString();
    }
    /// <summary>
    /// The level number is read from the text of lv, which may be texlv itself. The state and level
    /// labels are written before the unlock check, so they change even for a locked level. When the
    /// check fails, nothing else changes.
    /// </summary>
    public void PlayMenu (Text lv)
    {
        besscore.text = PlayerPrefs.GetInt("hightscore").ToString();
        nowscore = 0;
        GettxtNowScore(0);
        Canvatword.Instance.scoreitem = 0;
        LoadSoundseting(_soundsetting);
        texlvstate.text = "STATE " +lv.text;
        texlv.text = lv.text;
        int getinttext = int.Parse(lv.text);

        // With dataopenlv at 5, level 5 starts and level 6 is ignored.
        if(getinttext <= PlayerPrefs.GetInt("dataopenlv"))
        { 
            // Clears the star count and new-best flag from the last result before triggering
            // "play".
            GetComponent<Animator>().SetInteger("star", 0);
            GetComponent<Animator>().SetBool("newbest",false);
            aniamtionshowbestcoin.SetActive(false);
            GetComponent<Animator>().SetTrigger("play");
            select = getinttext;
            ManaGer.Instance.PlayAgain(getinttext);
            Loaddatalv.Instance.Loadlv(getinttext);
            _txtlost.gameObject.SetActive(false);
            _mainmenu.gameObject.SetActive(false);
            _sowmenusceen.gameObject.SetActive(true);
            _lostmenu.gameObject.SetActive(false);
            _playmenu.gameObject.SetActive(true);
            // Delaymenuplay keeps _isplay false for about 1.2 seconds before play begins.
            StartCoroutine(Delaymenuplay());     
            EnnableAll();
            score = 0;

        }
	}
    /// <summary>
    /// A win shows only the next-level button, and a loss shows only the again and home buttons.
    /// The else-if branch covers every remaining case.
    /// </summary>
    public void LostMenu (bool win)
    {
        getplayerdata = win;
        if(win)
        {
            _btn_neck.SetActive(true);
            _btn_again.SetActive(false);
            _btn_hoame.SetActive(false);   
        }
        else if(!win)
        {
            _btn_neck.SetActive(false);
            _btn_again.SetActive(true);
            _btn_hoame.SetActive(true);                  
        }
        StartCoroutine(DelayforLost(win));
    }
    /// <summary>
    /// On a loss, it plays the main camera's child 8 audio if sound is on and flashes _txtlost ten
    /// times, 0.25 seconds apart. A win waits the same 2.5 seconds. Both paths then show the result
    /// panel and fill it from ManaGer.
    /// </summary>
    IEnumerator DelayforLost(bool win)
    {
        if(!win)
        {
            if(Soundmanger._opensound == true)
            {
               Camera.main.gameObject.transform.GetChild(8).gameObject.GetComponent<AudioSource>().Play(); 
            }
            // Even passes set the text to (1, 0.8, 0.5) and odd passes set it to white. The tenth
            // pass, i = 9, is odd, so the text ends white.
            Color _cl = new Color();
            _cl.r = 1f;
            _cl.g = 0.8f;
            _cl.b = 0.5f;
            _cl.a = 1f;
            _txtlost.gameObject.SetActive(true);
            for (int i = 0; i < 10;i++)
            {   
                // Repeated on every pass so the player stays stopped for the whole flash.
                Playermuving.Instance.ExitMuving();
                Playermuving.Instance._ismuving = false;
                yield return new WaitForSeconds(0.25f);
                if(i % 2 == 0)
                {
                    _cl.g = 0.8f;
                    _cl.b = 0.5f;
                }
                else
                {
                    _cl.g = 1f;
                    _cl.b = 1f;
                }
                _txtlost.color = _cl;
            }
        }
        else
        {  
            yield return new WaitForSeconds(2.5f);
        }
        _mainmenu.gameObject.SetActive(false);
        _sowmenusceen.gameObject.SetActive(true);
        _lostmenu.gameObject.SetActive(true);
        _playmenu.gameObject.SetActive(false);  
        _sowmenusceen.GetComponent<Animator>().SetBool("play",false);

        _txt_emty1.text = ManaGer.Instance.valueemty1.ToString();
        _txt_emty2.text = ManaGer.Instance.valueemty2.ToString();
        _txt_emty3.text = ManaGer.Instance.valueemty3.ToString();
        _txt_emty4.text = ManaGer.Instance.valueemty4.ToString();

        // Each kind is worth 100, 200, 300 or 400 per count. Counts of 2, 1, 0 and 3 give 200,
        // 200, 0 and 1200.
        _txt_scoreemty1.text = (ManaGer.Instance.valueemty1 * 100).ToString();
        _txt_scoreemty2.text = (ManaGer.Instance.valueemty2 * 200).ToString();
        _txt_scoreemty3.text = (ManaGer.Instance.valueemty3 * 300).ToString();
        _txt_scoreemty4.text = (ManaGer.Instance.valueemty4 * 400).ToString();

        // This total is the number of items across all four kinds, not a score.
        _txt_atltol.text = (ManaGer.Instance.valueemty1 + ManaGer.Instance.valueemty2 + ManaGer.Instance.valueemty3 + ManaGer.Instance.valueemty4).ToString();

        // With the counts above and a scoreitem of 50, this gives 1650. scoreitem is cast to int,
        // so any fraction is dropped.
        yourscore = ManaGer.Instance.valueemty1 * 100 +
                    ManaGer.Instance.valueemty2 * 200 +
                    ManaGer.Instance.valueemty3 * 300 +
                    ManaGer.Instance.valueemty4 * 400 +
                    (int)Canvatword.Instance.scoreitem;
        _txt_nowscore.text = yourscore.ToString();
        
        // Creates the key so the best-score text shows a stored value on the first run.
        if(!PlayerPrefs.HasKey("hightscore"))
        {
            PlayerPrefs.SetInt("hightscore", 0);
            PlayerPrefs.Save();
        }
        _txt_bestscore.text = PlayerPrefs.GetInt("hightscore").ToString();
        _txt_state.text = "state " + select.ToString(); 

        StartCoroutine(DelayWinShowdatatxt(win)); 

    }
    /// <summary>
    /// Carries the final score from DelayforLost to DelayWinShowdatatxt, where it is compared with
    /// the saved high score.
    /// </summary>
    int yourscore;

    [SerializeField]
    public GameObject _btn_neck;
    ////victory///

    [SerializeField]
    public Text _txt_emty1;
    [SerializeField]
    public Text _txt_emty2;
    [SerializeField]
    public Text _txt_emty3;
    [SerializeField]
    public Text _txt_emty4;

    [SerializeField]
    public Text _txt_nowscore;
    [SerializeField]
    public Text _txt_bestscore;
    [SerializeField]
    public Text _txt_atltol;

    [SerializeField]
    public Text _txt_scoreemty1;
    [SerializeField]
    public Text _txt_scoreemty2;
    [SerializeField]
    public Text _txt_scoreemty3;
    [SerializeField]
    public Text _txt_scoreemty4;
    [SerializeField]
    public Text _txt_state;
    /// <summary>
    /// Reset to 0 each time PlayMenu starts a level.
    /// </summary>
    public static int score;
    public GameObject aniamtionshowbestcoin;
    [SerializeField]
    public GameObject _showwinlv;
    /// <summary>
    /// The order here is the order in which DelayWinShowdatatxt counts the texts up. Each of these
    /// texts must hold an integer by then, or int.Parse throws.
    /// </summary>
    void Addlist()
    {
        liseffctdelay.Add(_txt_nowscore);
        liseffctdelay.Add(_txt_emty1);
        liseffctdelay.Add(_txt_scoreemty1);
        liseffctdelay.Add(_txt_emty2);
        liseffctdelay.Add(_txt_scoreemty2);
        liseffctdelay.Add(_txt_emty3);
        liseffctdelay.Add(_txt_scoreemty3);
        liseffctdelay.Add(_txt_emty4);
        liseffctdelay.Add(_txt_scoreemty4);
        liseffctdelay.Add(_txt_atltol);
    }
    List<Text> liseffctdelay = new List<Text>();
    List<int> datalist = new List<int>();
    Color _color;
    int add = 1;
    /// <summary>
    /// Saves each text's number, blanks the text, then shows the number in five steps 0.02 seconds
    /// apart and finishes on the exact value with a sound. For 1650 the steps are 330, 660, 990,
    /// 1320 and 1650. For 7 the step is 1 under integer division, so it shows 1 to 5 and then 7.
    /// </summary>
    IEnumerator DelayWinShowdatatxt(bool iswin)
    {
        // Hides the three star children under the win panel before the count-up.
        _showwinlv.transform.GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(false);
        _showwinlv.transform.GetChild(0).GetChild(3).GetChild(1).gameObject.SetActive(false);
        _showwinlv.transform.GetChild(0).GetChild(3).GetChild(2).gameObject.SetActive(false);
        datalist.Clear();
        for (int a = 0;a < liseffctdelay.Count;a++)
        {
            datalist.Add(int.Parse(liseffctdelay[a].text));
            liseffctdelay[a].text = string.Empty;
        }
        for (int i = 0; i < datalist.Count; i++)
        {
            int jumpdelay = datalist[i] / 5;
            for (int j = 0; j < 5;j++)
            {
                yield return new WaitForSeconds(0.02f);
                liseffctdelay[i].text = jumpdelay.ToString();
                jumpdelay += datalist[i] / 5;
            }
            Soundmanger.Instance.PlaysowWin();
            liseffctdelay[i].text = datalist[i].ToString();
        }
        yield return new WaitForSeconds(0.25f);
        if(iswin)
        {
            // Only a higher star count than the one stored for this level overwrites it.
            GetComponent<Animator>().SetInteger("star", Playermuving.GetStarlv);
            // The level's button shows the best stars won on it.
            if(Playermuving.GetStarlv > PlayerPrefs.GetInt("starlv" + select.ToString()))
            {
                PlayerPrefs.SetInt("starlv" + select.ToString(), Playermuving.GetStarlv);
                PlayerPrefs.Save();
            }
        }
        else
        {
            _showwinlv.transform.GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(false);
            _showwinlv.transform.GetChild(0).GetChild(3).GetChild(1).gameObject.SetActive(false);
            _showwinlv.transform.GetChild(0).GetChild(3).GetChild(2).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1.25f);
        // This check comes before the save below. After the save, the stored high score would
        // equal the new score and the new-best effect would never play. The text equals yourscore
        // once the count-up has finished.
        if(int.Parse(_txt_nowscore.text) > PlayerPrefs.GetInt("hightscore")) 
	    {
            if(Soundmanger._opensound == true)
            {
                Camera.main.gameObject.transform.GetChild(12).gameObject.GetComponent<AudioSource>().Play(); 
            }
            aniamtionshowbestcoin.SetActive(true);
            aniamtionshowbestcoin.GetComponent<Animator>().Play("aninewbest");
        }
        if(yourscore > PlayerPrefs.GetInt("hightscore"))
        {
            PlayerPrefs.SetInt ("hightscore", yourscore);
            PlayerPrefs.Save ();
            _txt_bestscore.text = PlayerPrefs.GetInt("hightscore").ToString();
        }
    }
    /// <summary>
    /// Starts the intro sound and the stay text. After 0.2 seconds it starts the scene animator and
    /// calls PlayGame. After 1 more second it hides the text, sets _isplay and calls PlayGame
    /// again.
    /// </summary>
    IEnumerator Delaymenuplay()
    {
        Soundmanger.Instance.Playsownditro();
        _txtstay.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        _sowmenusceen.GetComponent<Animator>().SetBool("play",true);
        Playermuving.Instance.PlayGame();
        yield return new WaitForSeconds(1f);
        _txtstay.SetActive(false);
        ManaGer._isplay = true;
        Playermuving.Instance.PlayGame();
    }

    

    public void EnnableAll()
    {
        foreach (Transform show in listshowcountemty.transform)
        {
            show.gameObject.SetActive(true);
        }
    }
    public void Disnable(int value)
    {
        listshowcountemty.transform.GetChild(value).gameObject.SetActive(false);
    }
    public void GetTexLife(int value)
    {
        _txtlife.text = value.ToString();
    }
    /// <summary>
    /// Resets the time scale before reloading scene 0, so the scene does not open frozen if the
    /// game was paused or an overlay was up.
    /// </summary>
    public void BackToMainmenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(0);
    }
  
////iems////
   
    /// <summary>
    /// pause
    /// </summary>
    bool pause;
    int gettexint;
    public Text SHOW;
    float deltaTime;
    float time;
    
    /// <summary>
    /// Each call flips the state. While paused, children 0 and 3 are shown. While running, children
    /// 1 and 2 are shown. A time scale of 0 also halts the WaitForSeconds waits in this class's
    /// coroutines.
    /// </summary>
    public void Pause(GameObject make)
    {
        pause = !pause;
        if(pause)
        {
            make.transform.GetChild(0).gameObject.SetActive(true);
            make.transform.GetChild(1).gameObject.SetActive(false);
            make.transform.GetChild(2).gameObject.SetActive(false);
            make.transform.GetChild(3).gameObject.SetActive(true);
            Time.timeScale = 0;
        }
        else
        {
            make.transform.GetChild(0).gameObject.SetActive(false);
            make.transform.GetChild(1).gameObject.SetActive(true);
            make.transform.GetChild(2).gameObject.SetActive(true);
            make.transform.GetChild(3).gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }
    /// <summary>
    /// Flips the stored "soundmanager" value between 1 and 0. Any value other than 1, including a
    /// missing key, switches sound on. Child 1 is shown when sound is on and child 0 when it is
    /// off.
    /// </summary>
    public void SetingSound(GameObject _soundseting)
    {

        if(PlayerPrefs.GetInt("soundmanager") == 1)
        {
            PlayerPrefs.SetInt("soundmanager", 0);
            PlayerPrefs.Save();
            Soundmanger._opensound = false;
        }
        else
        {
            PlayerPrefs.SetInt("soundmanager", 1);
            PlayerPrefs.Save();
            Soundmanger._opensound = true;
        }
        if(Soundmanger._opensound)
        {
            _soundseting.transform.GetChild(0).gameObject.SetActive(false);
            _soundseting.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {

            _soundseting.transform.GetChild(0).gameObject.SetActive(true);
            _soundseting.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// A missing key reads as 0 here, so sound starts off until it is toggled.
    /// </summary>
    public void LoadSoundseting(GameObject _soundseting)
    {
        
        if(PlayerPrefs.GetInt("soundmanager") == 1)
        {
            Soundmanger._opensound = true;
            _soundseting.transform.GetChild(0).gameObject.SetActive(false);
            _soundseting.transform.GetChild(1).gameObject.SetActive(true);
        } 
        else
        {
            Soundmanger._opensound = false;
            _soundseting.transform.GetChild(0).gameObject.SetActive(true);
            _soundseting.transform.GetChild(1).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// muving
    /// </summary>
    public GameObject getmuving;
    /// <summary>
    /// uimuving
    ///0 = stil not moveing
    ///1 = Turn up
    ///2 = Turn down
    /// 3 = Turn left
    /// 4 = Turn right
    /// </summary>
    public void UiMuving(int stilemuving)
    {
        // Case 0 hides all four children. The other cases only show one child and never hide the
        // rest, so a caller has to pass 0 to clear them. Values 3 and 4 map to children 3 and 2.
        switch(stilemuving)
        {
            case 0:
            getmuving.transform.GetChild(0).gameObject.SetActive(false);
            getmuving.transform.GetChild(1).gameObject.SetActive(false);
            getmuving.transform.GetChild(2).gameObject.SetActive(false);
            getmuving.transform.GetChild(3).gameObject.SetActive(false);
            break;
            case 1:
            getmuving.transform.GetChild(0).gameObject.SetActive(true);
            break;
            case 2:
            getmuving.transform.GetChild(1).gameObject.SetActive(true);
            break;
            case 3:
            getmuving.transform.GetChild(3).gameObject.SetActive(true);
            break;
            case 4:
            getmuving.transform.GetChild(2).gameObject.SetActive(true);
            break;
        }
    }
     /// <summary>
     /// Freezes game time while the confirm panel is shown, and HideBackTomain restores it.
     /// </summary>
     public void ShowBackTomain(GameObject show)
    {
        show.SetActive(true);
        Time.timeScale = 0;
    }
    public void HideBackTomain(GameObject show)
    {
        show.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Collects every button from each page under child 1, then child 2, then child 0, in order, so
    /// listmenu index a is level a + 1. With dataopenlv at 3, indices 0 to 2 (levels 1 to 3) are
    /// unlocked, with a yellow label, child 1 shown and child 2 hidden. The rest have a white label
    /// and the opposite children shown.
    /// </summary>
    private void GetDatalv()
    {
        if(!PlayerPrefs.HasKey("dataopenlv"))
        {
            PlayerPrefs.SetInt("dataopenlv", 1);
            PlayerPrefs.Save();
        }
        foreach(Transform pagelv in transform.GetChild(1).gameObject.transform.GetChild(2).transform.GetChild(0).transform)
        {
            foreach(Transform buttonlv in pagelv.transform)
            {
                listmenu.Add(buttonlv.gameObject);
            }
        }
        Color _showcolor = new Color();
        _showcolor.r = 1f;
        _showcolor.g = 1f;
        _showcolor.b = 0f;
        _showcolor.a = 1f;

        Color _showcolor2 = new Color();
        _showcolor2.r = 1f;
        _showcolor2.g =1f;
        _showcolor2.b =1f;
        _showcolor2.a =1f;
        for(int a = 0; a < listmenu.Count;a++)
        {
            if(a < PlayerPrefs.GetInt("dataopenlv"))
            {
                listmenu[a].gameObject.transform.GetChild(2).gameObject.SetActive(false);
                listmenu[a].gameObject.transform.GetChild(1).gameObject.SetActive(true);
                listmenu[a].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().color = _showcolor;
            }        
            else
            {
                listmenu[a].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().color = _showcolor2;
                listmenu[a].gameObject.transform.GetChild(2).gameObject.SetActive(true);
                listmenu[a].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            // Hides the number label from the 101st button onward.
            if(a >= 100)
            {
                listmenu[a].gameObject.transform.GetChild(3).gameObject.GetComponent<Text>().enabled = false;
            }
        }
        // A missing "starlv1" marks the first run. Keys from starlv0 up to one below the button
        // count are then seeded with 0.
        if(!PlayerPrefs.HasKey("starlv1"))
        {
            for(int ad = 0; ad < listmenu.Count;ad++)
            {
                

                PlayerPrefs.SetInt("starlv" + ad.ToString(), 0);
                PlayerPrefs.Save();
            }
            
        }
        // The label shows b + 1, and the stars come from "starlv" plus b + 1. A value of N from 1
        // to 3 shows the first N children of the star row under child 0, then child 3. A value of
        // 0 hides all three, and any other value leaves the row unchanged.
        for(int b = 0; b < listmenu.Count;b++)
        {
            
            listmenu[b].transform.GetChild(3).gameObject.GetComponent<Text>().text = (b + 1).ToString();
            
            if(listmenu[b].transform.GetChildCount() > 1)
            {
               switch(PlayerPrefs.GetInt("starlv" + (b + 1).ToString()))
               {
                case 0:
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
                break;
                case 1:
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
                break;
                case 2:
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
                break;
                case 3:
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
                    listmenu[b].transform.GetChild(0).transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(true);
                break;
               }
            }
        }
    }
    public GameObject _btn_again;
    public GameObject _btn_hoame;

    public void ExitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Plays this object's AudioSource only when sound is on.
    /// </summary>
    public void SoundStar()
    {
        if(Soundmanger._opensound == true)
        {
             GetComponent<AudioSource>().Play();
        }

    }
    /// <summary>
    /// Freezes game time while the info panel is open, and restores it on close.
    /// </summary>
    public void OpenInfo(bool isopen)
    {
        if(isopen)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
	
}
