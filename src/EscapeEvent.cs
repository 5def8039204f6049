/*
 * Drives the Escape key as a small state machine over the menu screens. Update passes the current
 * StyleStay to GetStyleAction. That method fires an Animator trigger on the UImanager object and
 * moves to the next state. SetStyle lets other code set the state by number.
 */
using UnityEngine;

public class EscapeEvent : MonoBehaviour {
	//value
	public AsyncOperation asynn;
	public int isMenu;
	public StyleStay _onstyke;//on action
	//ob
	public GameObject panelshowexit;
	public enum StyleStay{
		onmanmenu,
		onopenmenuexit,
		onselectlv,
		onplay,
		onopenhome

	};
	void Start () {
		isMenu = 0;
		_onstyke = StyleStay.onmanmenu;

	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GetStyleAction(_onstyke);

		}
	}
	/// <summary>
	/// Escape on the main menu opens the exit panel, and Escape again closes it, so the two states
	/// toggle. The play and home states do nothing.
	/// </summary>
	public void GetStyleAction(StyleStay style){
		switch(style){
		case StyleStay.onmanmenu:
			UImanager.Instance.gameObject.GetComponent<Animator>().SetTrigger("exit");
			panelshowexit.SetActive(true);
			_onstyke=StyleStay.onopenmenuexit;
			break;
		case StyleStay.onopenmenuexit:
			panelshowexit.SetActive(false);
			UImanager.Instance.gameObject.GetComponent<Animator>().SetTrigger("closeexit");
			_onstyke=StyleStay.onmanmenu;
			break;
		case StyleStay.onselectlv:
			UImanager.Instance.gameObject.GetComponent<Animator>().SetTrigger("closelistmenu");
			_onstyke=StyleStay.onmanmenu;
			break;
		case StyleStay.onplay:
			break;
		case StyleStay.onopenhome:
			break;
		}
	}
	/// <summary>
	/// The numbers 0 to 4 follow the order of StyleStay, and any other number leaves the state
	/// unchanged.
	/// </summary>
	public void SetStyle(int style){
		switch (style) {
		case 0:
			_onstyke=StyleStay.onmanmenu;
			break;
		case 1:
			_onstyke=StyleStay.onopenmenuexit;
			break;
		case 2:
			_onstyke=StyleStay.onselectlv;
			break;
		case 3:
			_onstyke=StyleStay.onplay;
			break;
		case 4:
			_onstyke=StyleStay.onopenhome;
			break;

		}
	}
}
