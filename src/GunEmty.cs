/*
 * Trigger on an enemy's gun child that makes the Emty on the root object pick a new direction when
 * the gun meets blocking objects, chosen by tag.
 */
using UnityEngine;

public class GunEmty : MonoBehaviour 
{
    private float delay;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "iron" || coll.gameObject.tag == "die" || coll.gameObject.tag == "wall" ||
            coll.gameObject.tag == "water" ||coll.gameObject.tag == "player" || coll.gameObject.tag == "emty")
        {
            gameObject.transform.root.gameObject.GetComponent<Emty>().GetRundum();
        }
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "iron" || coll.gameObject.tag == "die" || coll.gameObject.tag == "wall" ||
            coll.gameObject.tag == "water" || coll.gameObject.tag == "player" || coll.gameObject.tag == "emty")
        {
            // While the overlap continues, it asks again once more than 0.3 s has built up; the
            // timer is shared across all contacts and is not reset on exit.
            delay += Time.deltaTime;
            if (delay > 0.3f)
            {
                gameObject.transform.root.gameObject.GetComponent<Emty>().GetRundum();
                delay = 0;
            }
        }
    }


}
