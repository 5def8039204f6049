/*
 * Checks that a first network request succeeds, then downloads a JSON list of games and shows one
 * at random as a clickable ad with its icon. The flow runs Start, checkInternetConnection, Check
 * and LoadJson, then ShowGameADS one second later, which starts Getimage. ClicAds opens the chosen
 * game's link. If the first request fails, the ad object is hidden and nothing else runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using Alledor.MiniJSONlordavio;


public class Loaddatajson : MonoBehaviour {
	//list
	public List<object> socorelist;
	//object
	public GameObject showads;
	private string jsondata;
	private string urlgame;
	private string urlicon;
	private List<Listgame> Listlinkgame = new List<Listgame> ();
	private int numbergame;
	//settings: the connection check and the list of games
	public string urlcheck = "http://google.com";
	public string urlmoregame = "http://203.0.113.10/moregame.txt";

	void Start () {
		StartCoroutine (checkInternetConnection ());
	}
	public void ShowGameADS(){
		// Random.Range with int arguments excludes the upper bound, so the index is 0 to
		// numbergame-1, which matches the list LoadJson fills.
		int randumgame = UnityEngine.Random.Range (0, numbergame);

		showads.transform.Find("name").gameObject.GetComponent<Text>().text=Listlinkgame[randumgame].Name;
		urlgame=Listlinkgame[randumgame].Link;
		urlicon = Listlinkgame [randumgame].Linkimg;
		StartCoroutine (Getimage ());
	}
	IEnumerator checkInternetConnection(){
		WWW www = new WWW (urlcheck);
		yield return www;
		if (www.error != null) {
			showads.SetActive (false);
			
		} else {
			showads.SetActive (true);
			StartCoroutine (Check ());
		}
	}
	public void ClicAds(){
		Application.OpenURL (urlgame);
	}
	//call image
	IEnumerator Getimage(){
		WWW www = new WWW (urlicon);
		yield return www;
		// The sprite covers the whole downloaded texture, with its pivot at the bottom-left
		// corner.
		showads.GetComponent<Image> ().sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0));
	}
	/// <summary>
	/// Expects top-level objects "moregame" and "amount". amount.number gives the count, and games
	/// are read from the keys "1" through that count, so for number 3 the keys "1", "2" and "3" are
	/// read. A missing key or a number that isn't numeric throws.
	/// </summary>
	void LoadJson(){
		Listlinkgame.Clear ();
		var dict = Json.Deserialize (jsondata) as Dictionary<string, object>;
		Dictionary<string,object> Dictmoregame= (Dictionary<string,object>) dict["moregame"];
		Dictionary<string,object> Dictamount= (Dictionary<string,object>)dict["amount"];
		Dictionary<string,object> detail= (Dictionary<string,object>)Dictmoregame["1"];
		numbergame = Int32.Parse(Dictamount["number"].ToString());
		for (int i = 1; i <= numbergame; i++) {
			Dictionary<string,object> moreitem= (Dictionary<string,object>)Dictmoregame[i.ToString()];
			Listgame listitem=new Listgame(moreitem["name"].ToString(),moreitem["link"].ToString(),moreitem["icon"].ToString());
			Listlinkgame.Add(listitem);
		}
		Invoke ("ShowGameADS",1);
	}

	IEnumerator Check(){
		WWW w=new WWW(urlmoregame);
		yield return w;
		if(w.error!=null){
			Debug.Log("Error .. "+w.error);
		}else{
			jsondata=w.text;
			Debug.Log("Found ... ==>" + w.text+"<==");
			LoadJson();
		}
	}

}
/// <summary>
/// Holds one game's name, link and icon link as read from the JSON list.
/// </summary>
public class Listgame{
    private string name;
    private string link;
    private string linkimg;
    public Listgame(){
    name = string.Empty;
    link=string.Empty;
    linkimg=string.Empty;
    }
	public Listgame(string _name,string _link,string _linkimg){
		name=_name;
		link=_link;
		linkimg=_linkimg;
	}
	public string Name {
		set { name = value; }
		get { return name; }
	}
	public string Link {
		set { link = value; }
		get { return link; }
	}
	public string Linkimg {
		set { linkimg = value; }
		get { return linkimg; }
	}
}
