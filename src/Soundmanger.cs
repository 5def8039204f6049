/*
 * Plays sound effects while the static _opensound flag is set. Bullet sounds reuse the children of
 * child 2 in turn, so several can overlap, and each one is enabled, played and disabled after one
 * second. Start stores a default of 1 under the "soundmanager" preference key if none exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Soundmanger : MonoBehaviour {

	public static bool _opensound;
	public static Soundmanger Instance;
	public List<GameObject> lissound=new List<GameObject>();
	private int _valueget;
	void Start () {
		Instance = this;
		foreach (Transform item in transform.GetChild(2)) {
			lissound.Add(item.gameObject);
			}
		if (!PlayerPrefs.HasKey ("soundmanager")) {
			PlayerPrefs.SetInt ("soundmanager", 1);
			PlayerPrefs.Save ();
		}

	
	}
	public void SaveDataSound(){
	}
	//intro
	public void Playsownditro(){
		if (_opensound) {
			transform.GetChild (0).gameObject.GetComponent<AudioSource> ().Play ();
		} 
	}
	public void GetSoundBullet(){
		if (_opensound) {
			StartCoroutine(SoundBullet(_valueget));
			_valueget++;
			if (_valueget == lissound.Count) {
				_valueget=0;
			}
		}
	}
	/// <summary>
	/// The parameter hides the field, so each coroutine uses the index it was given and ignores
	/// later changes to the counter.
	/// </summary>
	public IEnumerator SoundBullet(int _valueget){
		lissound [_valueget].SetActive (true);
		lissound [_valueget].GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds (1.0f);
		lissound [_valueget].SetActive (false);
	}
	//win
	public void PlaysowWin(){
		if (_opensound) {
			transform.GetChild (6).gameObject.GetComponent<AudioSource> ().Play ();
		}
	}
}
