/*
 * Runs a level: builds the tile map from a text resource, spawns a boss and up to 20 enemies at
 * random spawn points, and places timed pickups. Static flags such as _isplay, _itemFreeze and
 * _gunx2 are shared with other scripts, and Start sets Instance. PlayAgain rebuilds the level and
 * resets the counters, and Update then spawns enemies while _isplay is true. Bullets and gun
 * effects come from child pools of _getlisbullet that are reused in turn instead of being created.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManaGer : MonoBehaviour {
	//manger
	//get
	public GameObject _createcheck;
	//value
	public static ManaGer Instance;
	private int _position;
	//list gameobject
	public GameObject emty1;
	public GameObject emty2;
	public GameObject emty3;
	public GameObject emty4;
	public GameObject emtyforcreate;
	public static int _countemty;
	public static bool _itemFreeze;
	public static bool _isplay;
	public static bool _gunx2;

	private Vector2 _vec2 = new Vector2 (0.12f, 0.12f);
	private GameObject _makeemty;
	public int valueemty1;
	public int valueemty2;
	public int valueemty3;
	public int valueemty4;
	public int lvitem;

	public List<Transform> _creareemty=new List<Transform>();
	private int getlastposition;
	public List<GameObject> _emtyinsceen=new List<GameObject>();
	//creat emty and control
	public float _delayforcreateemty=1.5f;
	private float _timeforcreateemty;
	public GameObject _bettent;
	public List<GameObject> allitem=new List<GameObject>();
	private float _xposition;
	private float _yposition;
	private int getcount;
	public GameObject _mapinsceen;
	public GameObject _bosinsceen;
	private float _xdetal;
	private float _ydetal;
	public GameObject _tille;
	public GameObject iron;
	public GameObject tree;
	public GameObject water;
	public GameObject create;
	/// <summary>
	/// Start coordinate for the pickup grid, which GetvalueRandumItem advances by 0.24 per cell.
	/// </summary>
	private float valuecheck=0.12f;
	private List<float> _lisposition=new List<float>();
	public List<GameObject> listgameitem=new List<GameObject>();
	private bool texmap=true;
	private Vector2 make = new Vector2 (0, 0);
	private List<GameObject> maplv = new List<GameObject> ();
	//animation
	public GameObject makeeffct;
	//get transform
	public Transform _getlisbullet;
	//list
	public List<GameObject> bulletplayer=new List<GameObject>();
	public List<GameObject> bulletemty=new List<GameObject>();
	private int _getcountbulletplayer=-1;
	private int _getcountbulleemty=-1;
	//effct
	public List<GameObject> getlisteffctgun=new List<GameObject>();
	//value check
	private int checkguneffct;
	//time for freet
	public IEnumerator DelayItem_itemFreeze(){
		_itemFreeze = true;
		yield return new WaitForSeconds(20.0f);
		_itemFreeze = false;
	}
	void Start () {
		_itemFreeze = false;
		Instance = this;
		_gunx2 = false;
		for (int i = 0; i < _creareemty.Count; i++) {
			_creareemty [i].gameObject.SetActive (false);
		}
		_countemty = 20;
		_isplay = false;
		GetvalueRandumItem ();
		//get pool
		foreach (Transform item in _getlisbullet.GetChild(4).gameObject.transform) {
			bulletplayer.Add (item.gameObject);
		}
		foreach (Transform item in _getlisbullet.GetChild(5).gameObject.transform) {
			bulletemty.Add (item.gameObject);
		}
		foreach (Transform item in _getlisbullet.GetChild(6).gameObject.transform) {
			getlisteffctgun.Add (item.gameObject);
		}
	}
	/// <summary>
	/// Picks a spawn point different from the previous one, shows its marker for 0.8 s, then
	/// reveals the enemy with its star level. Enemy types are taken in order: every entry of
	/// countemty1 first, then countemty2, and so on, with each entry giving the star level. Once
	/// all four lists are used up, the last emtyforcreate and lvitem are reused. The retry loop
	/// needs at least two spawn points, or it never ends.
	/// </summary>
	IEnumerator CreateEmty(){

		_position = Random.Range (0, _creareemty.Count);//create count
		while (_position == getlastposition) {
			_position = Random.Range (0, _creareemty.Count);
		}
		getlastposition = _position;
		_creareemty [_position].gameObject.SetActive (true);//active gameobject
		//value control
		if (valueemty1 < Loaddatalv.Instance.countemty1.Count) {
			emtyforcreate=emty1;
			lvitem=Loaddatalv.Instance.countemty1[valueemty1];
			valueemty1++;
		} else if (valueemty2 < Loaddatalv.Instance.countemty2.Count) {
			emtyforcreate=emty2;
			lvitem=Loaddatalv.Instance.countemty2[valueemty2];
			valueemty2++;
		} else if (valueemty3 < Loaddatalv.Instance.countemty3.Count) {
			emtyforcreate=emty3;
			lvitem=Loaddatalv.Instance.countemty3[valueemty3];
			valueemty3++;
		} else if (valueemty4 < Loaddatalv.Instance.countemty4.Count) {
			emtyforcreate=emty4;
			lvitem=Loaddatalv.Instance.countemty4[valueemty4];
			valueemty4++;
		} 
		//make object and control
		_makeemty=Instantiate (emtyforcreate, _creareemty [_position].position, transform.rotation);
		_emtyinsceen.Add (_makeemty);
		_makeemty.SetActive (false);
		yield return new WaitForSeconds (0.8f);
		_creareemty [_position].gameObject.SetActive (false);
		// The enemy may have been destroyed during the wait, for example by PlayAgain or
		// Itemdestroiallitem, so it is checked before use.
		if (_makeemty != null) {
			_makeemty.SetActive(true);
			_makeemty.GetComponent<Emty> ()._starenamy=lvitem;
			_makeemty.GetComponent<Animator> ().SetInteger("star",lvitem);
		}

	}
	void Update () {
		if (_isplay) {
			// At most four enemies are on screen. The timer only runs while fewer are present,
			// giving one spawn per 1.5 s by default until _countemty reaches zero.
			if (_emtyinsceen.Count < 4) {
				_timeforcreateemty += Time.deltaTime;
				if (_timeforcreateemty >= _delayforcreateemty) {
					_timeforcreateemty = 0;
					if (_countemty > 0) {
						_countemty--;
						UImanager.Instance.Disnable (_countemty);
						StartCoroutine (CreateEmty ());
					}
				}
			}
		}
	}
	#region manggeritem
	/// <summary>
	/// Fills 26 positions: 0.12, 0.36, 0.60 and so on, up to 0.12 + 25*0.24 = 6.12.
	/// </summary>
	private void GetvalueRandumItem(){
		for (int i = 0; i < 26; i++) {
			_lisposition.Add (valuecheck);
			valuecheck += 0.24f;
		}
	}
	public void GetRandumItem(){
		// The x index uses Range(0, 25), so it never picks the last of the 26 positions, while y
		// can pick any of the 26.
		getcount = Random.Range (0, 25);
		_xposition = _lisposition [getcount];
		getcount = Random.Range (0, 26);
		_yposition = _lisposition [getcount];
		//destroi first item
		if (listgameitem.Count != 0) {
			Destroy (listgameitem [listgameitem.Count - 1]);
			listgameitem.Clear ();	
		}
		int randumitem = Random.Range (0, allitem.Count);
		_bettent = allitem [randumitem];

		listgameitem.Add (Instantiate (_bettent, new Vector2 (_xposition, _yposition), transform.rotation));
		//make delay for destroi item
		StartCoroutine (DelayDistroiitemone (listgameitem [listgameitem.Count - 1]));
	}
	//distroi when more times
	IEnumerator DelayDistroiitemone(GameObject _object){
		// After 20 seconds the pickup is removed from the list before it is destroyed, so the list
		// no longer refers to it.
		yield return new WaitForSeconds(20);
		listgameitem.Remove (_object);
		Destroy (_object);

	}
	//play again
	public void PlayAgain(int lv){
		//value delay
		valueemty1=valueemty2=valueemty3=valueemty4=lvitem=0;
		//remove all lasg map
		Destroy (_bosinsceen);
		for (int i = 0; i < maplv.Count; i++) {
			Destroy (maplv [i]);
		}
		//clear item old
		maplv.Clear ();
		// Reads resource "matrixmap" plus the level number one character at a time. Digits 1 to 4
		// place tile, iron, tree or water. Every character, including a newline or an unknown one,
		// moves x on by 0.24. A newline then resets x to 0 and moves down one row from y = 6. For
		// example, the line "12" puts a tile at (0,6) and iron at (0.24,6).
		char[] darray= (Resources.Load("matrixmap"+lv) as TextAsset).ToString().ToCharArray();
		//reset value
		_xdetal = 0;
		_ydetal = 6;
		foreach (var item in darray) {
			string _cell = item.ToString ();
			switch (_cell) {
			case "1":
				create = _tille;
				break;
			case "2":
				create = iron;
				break;
			case "3":
				create = tree;
				break;
			case "4":
				create = water;
				break;
			default:
				break;
			}
			if(_cell=="1" || _cell=="2" || _cell=="3" || _cell=="4" ){
				maplv.Add(Instantiate(create,new Vector2(_xdetal,_ydetal),
					transform.rotation));
			}
			_xdetal += 0.24f;
			if (_cell == "\n") {
				_xdetal = 0;
				_ydetal -= 0.24f;
			}
		}
		//creatboss
		_xdetal = 0;
		_ydetal = 0;
		// The boss is loaded from Resources and placed at the origin, after the previous round's
		// boss was destroyed above.
		_bosinsceen=Instantiate(Resources.Load("bos/Boss", typeof(GameObject))) as GameObject;
		_bosinsceen.transform.position=new Vector2(0,0);
		//destroi emty
		for (int i = 0; i < _emtyinsceen.Count; i++) {
			Destroy (_emtyinsceen [i]);
		}
		_emtyinsceen.Clear ();
		//count emty
		_countemty = 20;
		//play again
		Playermuving.Instance.PlayAgain ();
		//destroi last item
		StartCoroutine (delaydestroiitem (0f));
	}
	/// <summary>
	/// Waits up to delay whole seconds and stops early once the pickup list is empty, then destroys
	/// the current pickup. With delay 0 this happens at once.
	/// </summary>
	public IEnumerator delaydestroiitem(float delay){
		for (int i = 0; i < delay; i++) {
			yield return new WaitForSeconds(1.0f);
			if (listgameitem.Count == 0) {
				break;
			}
		}
		if (listgameitem.Count != 0) {
			Destroy (listgameitem [listgameitem.Count - 1]);
			listgameitem.Clear ();
		}
	}
	public void Itemdestroiallitem(){
		for (int i = 0; i < _emtyinsceen.Count; i++) {
			GameObject effect=Instantiate(makeeffct,_emtyinsceen[i].gameObject.transform.position,transform.rotation);
			// Adding 1 to each axis enlarges the effect, so a scale of 1 becomes 2.
			effect.transform.localScale+=new Vector3(1,1,1);
			Destroy (_emtyinsceen[i]);
		}
		_emtyinsceen.Clear ();
	}
	//show boss when on time
	public IEnumerator Delayshowboss(){
		// Child 3 blinks three times over 1.2 s, stays on for up to 60 s (ending early when play
		// stops), then blinks again. The boss is then replaced with a new one at the origin.
		_bosinsceen.transform.GetChild (3).gameObject.SetActive (true);
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds(0.2f);
			if(i%2==0){
				_bosinsceen.transform.GetChild (3).gameObject.SetActive (true);
			}else{
				_bosinsceen.transform.GetChild (3).gameObject.SetActive (false);
			}
		}

		_bosinsceen.transform.GetChild (3).gameObject.SetActive (true);
		_bosinsceen.transform.GetChild (2).gameObject.SetActive (false);

		for (int i = 0; i < 60; i++) {
			yield return new WaitForSeconds(1.0f);
			if(!_isplay){
				break;
			}
		}
		for (int i = 0; i < 6; i++) {
			yield return new WaitForSeconds(0.2f);
			if(i%2==0){
				_bosinsceen.transform.GetChild (3).gameObject.SetActive (true);
			}else{
				_bosinsceen.transform.GetChild (3).gameObject.SetActive (false);
			}
		}

		_bosinsceen.transform.GetChild (3).gameObject.SetActive (true);
		_bosinsceen.transform.GetChild (2).gameObject.SetActive (false);
		Destroy (_bosinsceen);
		_bosinsceen=Instantiate(Resources.Load("bos/Boss", typeof(GameObject))) as GameObject;
		_bosinsceen.transform.position=new Vector2(0,0);
	}
	//gun x2
	public IEnumerator GetGunx2(){
		_gunx2 = true;
		// The doubled gun lasts up to 60 s, or ends at the next one-second check after _isplay
		// turns false.
		for (int i = 0; i < 60; i++) {
			yield return new WaitForSeconds(1.0f);
			if(!_isplay){
				break;
			}
		}
		_gunx2 = false;
	}
	#endregion
	#region gamemanager bullete
	//get bullet
	public GameObject GetBulletPlayer(){
		// The index starts at -1, so the first call returns element 0. After the last element it
		// wraps back to 0, so bullets are reused in order.
		_getcountbulletplayer++;
		if (_getcountbulletplayer == bulletplayer.Count) {
			_getcountbulletplayer = 0;
		}
		return bulletplayer [_getcountbulletplayer];
	}
	public GameObject GetBulletEmty(){
		_getcountbulleemty++;
		if (_getcountbulleemty == bulletemty.Count) {
			_getcountbulleemty = 0;
		}
		return bulletemty [_getcountbulleemty];
	}
	//back position
	public void BackPosition(GameObject _object){
		// Sends a pooled object back to the pool's position instead of destroying it.
		_object.transform.position = _getlisbullet.transform.position;
	}
	#endregion
	#region 
	//effct
	public GameObject ShowEffctgun(){
		// Unlike the bullet counters, this starts at 0 and is incremented first, so the first
		// effect returned is element 1.
		checkguneffct++;
		if (checkguneffct == getlisteffctgun.Count) {
			checkguneffct = 0;
		}
		getlisteffctgun [checkguneffct].SetActive (true);
		return getlisteffctgun [checkguneffct];
	}
	#endregion
}
