/*
 * Keeps a static flag, _muving, that says whether this trigger collider is touching an object
 * tagged wall, iron, water, emty or die. The flag starts true in Start. Entering or staying in
 * contact with one of those objects clears it, and leaving one sets it again.
 */
using UnityEngine;

public class Checkmuving : MonoBehaviour
{
    public static Checkmuving Instance;
    public static bool _muving;
    void Start()
    {
        Instance = this;
        _muving = true;
    }
    float delay;
    void OnTriggerEnter2D(Collider2D coll)
    {
        if( coll.gameObject.tag == "wall" || 
            coll.gameObject.tag == "iron" || 
            coll.gameObject.tag == "water" ||
            coll.gameObject.tag == "emty" ||
            coll.gameObject.tag == "die"
          )
        {
             _muving = false;
        }
    }
    /// <summary>
    /// This repeats the clear on every physics step while the overlap lasts. If one of two
    /// overlapping blockers exits and sets the flag true, the next stay callback from the other
    /// blocker sets it back to false.
    /// </summary>
    void OnTriggerStay2D(Collider2D coll)
    {
        if( coll.gameObject.tag == "wall" || 
            coll.gameObject.tag == "iron" || 
            coll.gameObject.tag == "water" ||
            coll.gameObject.tag == "emty" ||
            coll.gameObject.tag == "die"
          )
        {
            _muving = false;
            delay = 0;
        }
    }
    void OnTriggerExit2D(Collider2D coll)
    {
        if( coll.gameObject.tag == "wall" || 
            coll.gameObject.tag == "iron" || 
            coll.gameObject.tag == "water" ||
            coll.gameObject.tag == "emty" ||
            coll.gameObject.tag == "die"
          )
        {
            _muving = true;
        }
    }
}
