/*
 * Shows floating score popups from a pool of child Text objects and adds each awarded score to the
 * UI totals. ShowScore reuses the pool entries in turn, and DelayForHiDe shows one popup, lifts
 * it, then hides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvatword : MonoBehaviour {
	public static Canvatword Instance;

	private List<GameObject> showtext=new List<GameObject>();
	public float scoreitem;
	//value
	private int value;
	// Use this for initialization
	void Start () {
		scoreitem = 0;
		value = 0;
		Instance = this;
		foreach (Transform item in transform.GetChild(0).gameObject.transform) {
			showtext.Add(item.gameObject);
			item.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Start must run first so the pool is filled, because an empty pool makes showtext[value]
	/// throw. Only a score of exactly 500 is added to scoreitem, while every score goes to
	/// UImanager.
	/// </summary>
	public void ShowScore(Transform position,float _score){
		if (_score == 500) {
			scoreitem += _score;
		}
		UImanager.Instance.GettxtNowScore ((int)_score);
		UImanager.score+=(int)_score;
		showtext [value].transform.position = position.position;
		showtext [value].GetComponent<Text> ().text = _score.ToString ();
	
		StartCoroutine (DelayForHiDe (showtext[value]));
		value++;
		if (value >= showtext.Count) {
			value = 0;
		}

	}
	IEnumerator DelayForHiDe(GameObject _object){
		_object.SetActive (true);
		// The loop runs 25 steps of 0.02 s, so a popup rises 0.5 units over about half a second
		// before it is hidden.
		for (int i = 0; i < 25; i++) {
			yield return new WaitForSeconds(0.02f);
			_object.transform.Translate (0, 0.02f, 0);
		}
		 _object.SetActive (false);
	
	}

}
