using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loaddatalv : MonoBehaviour {
	public static Loaddatalv Instance;
	//star of each enemy of the level, a list for each type, in the order they come
	public List<int> countemty1=new List<int>();
	public List<int> countemty2=new List<int>();
	public List<int> countemty3=new List<int>();
	public List<int> countemty4=new List<int>();
	void Start () {
		Instance = this;
	}
	//file datalv + lv: one line for each type, the stars split by spaces
	public void Loadlv(int lv){
		string[] lines = (Resources.Load ("datalv" + lv) as TextAsset).ToString ().Split ('\n');
		countemty1 = GetListemty (lines [0]);
		countemty2 = GetListemty (lines [1]);
		countemty3 = GetListemty (lines [2]);
		countemty4 = GetListemty (lines [3]);
	}
	List<int> GetListemty(string line){
		List<int> list = new List<int> ();
		foreach (string item in line.Split (new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries)) {
			list.Add (int.Parse (item));
		}
		return list;
	}
}
