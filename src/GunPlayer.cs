/*
 * Exposes static flags for what the player's gun trigger overlaps: __stayemty for objects tagged
 * emty, and _intheenter for anything not tagged player.
 */
using UnityEngine;

public class GunPlayer : MonoBehaviour {

    public static GunPlayer Instance;
    public static bool __stayemty, _intheenter;
	void Start () 
    {
        Instance = this;
        __stayemty = false;
        _intheenter = false;
	}

    void OnTriggerStay2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "emty")
        {
            __stayemty = true;
        }
        if(coll.gameObject.tag != "player")
        {
            _intheenter = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "emty")
        {
            // An exit clears a flag even if another overlap remains; the next OnTriggerStay2D sets
            // it again.
            __stayemty = false;
        }
        if(coll.gameObject.tag != "player")
        {
            _intheenter = false;
        }
    }

}
