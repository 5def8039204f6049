/*
 * Drives an enemy on a 2D field: it moves in one of four directions at a fixed speed, turns its
 * first child so the gun faces that way, fires bullets taken from ManaGer at a set interval, and
 * blinks an item marker if it rolled one at spawn. Direction changes come through GetRundum, which
 * is called by a timer coroutine every 5 to 9 seconds, by GunEmty on the gun child when it touches
 * blocking objects, and after standing still for 2 seconds. GetRundum halts the enemy and lets
 * only one DelayforRandum run at a time; that coroutine picks a direction unlike the last, snaps
 * the position to a 0.12 grid and sets the state that FixedUpdate turns into velocity. Movement
 * and firing stop while ManaGer._isplay is false or ManaGer._itemFreeze is true. On touching
 * another enemy or the player, the colliders become triggers and turn solid again half a second
 * after they separate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Emty : MonoBehaviour
{
    /// <summary>
    /// Movement states read by FixedUpdate; nullmuving holds the enemy still while a new direction
    /// is chosen.
    /// </summary>
    private enum StylemuvingEmty
    {
        up,
        down,
        left,
        right,
        nullmuving
    }

    public float _speed = 0.5f;
    public float _timedelay = 3f;
    private int _valuerandum;

    private GameObject _gun;
    public GameObject _bull;

    public bool _haveitem;
    /// <summary>
    /// Guard so only one DelayforRandum runs at once; GetRundum clears it and DelayforRandum sets
    /// it again at its end.
    /// </summary>
    private bool _alowcall = true;
    public int _checkhaveitem;

    private Rigidbody2D rb2d;
    private GameObject _haveitemshow;
    private float _timeforfire;
    private StylemuvingEmty stylemuving;

    private GameObject _bullet;
    float _delayshowitem;
    public int _starenamy;

    /// <summary>
    /// Seconds spent in nullmuving, accumulated in FixedUpdate and reset by any moving state.
    /// </summary>
    float checkstopmuving;

	void Start () 
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();

        // Exact clone names select variants: this one moves at twice the speed, so the default 0.5
        // becomes 1.
        if (gameObject.name == "Emty_fast(Clone)")
        {
            _speed = _speed * 2f;
        }
        _haveitemshow = transform.GetChild(0).gameObject.transform.GetChild(1).gameObject;
        // The integer Random.Range excludes the top value, so the roll is 0 to 6 and gives a 1 in
        // 7 chance of carrying an item.
        _checkhaveitem = Random.Range(0, 7);
        if (_checkhaveitem == 0)
        {
            _haveitem = true;
        }
        else
        {
            _haveitem = false;
        }

        stylemuving = StylemuvingEmty.right;
        _valuerandum = 1;
        // Seeding the last choice as 1 (right) makes the first DelayforRandum, started by
        // GetRundum below, pick up, down or left.
        lasrandum = 1;

        _gun = transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
        StartCoroutine(ChangeStylemuving());
        GetRundum();
	}
    private int lasrandum;
	void Update () 
    {
        if (ManaGer._isplay && !ManaGer._itemFreeze)
        {
            _timeforfire += Time.deltaTime;
            // Fires once per _timedelay seconds of play time; the timer does not advance while
            // play is stopped or frozen.
            if (_timeforfire > _timedelay)
            {
                _bullet = ManaGer.Instance.GetBulletEmty();
                _bullet.transform.position = _gun.transform.position;
                // The bullet copies the rotation of the first child, which DelayforRandum sets to
                // face the moving direction.
                _bullet.transform.rotation = transform.transform.GetChild(0).gameObject.transform.rotation;
                _bullet.SetActive(true);
                if (gameObject.name == "Emty_gun(Clone)")
                {
                    _bullet.gameObject.GetComponent<bull>()._speed = 10;
                }
                _timeforfire = 0;
            }
        }
        if (_haveitem)
        {
            _delayshowitem += Time.deltaTime;
            // The marker blinks on a 0.4 s cycle: it is shown for the first 0.2 s, hidden for the
            // rest, and then the timer restarts.
            if (_delayshowitem < 0.2)
            {
                _haveitemshow.SetActive(true);
            }
            if (_delayshowitem >= 0.2)
            {
                _haveitemshow.SetActive(false);
            }
            if (_delayshowitem >= 0.4)
            {
                _delayshowitem = 0;
            }
        }


    }

    private void FixedUpdate()
    {
        if (ManaGer._isplay && !ManaGer._itemFreeze)
        {
            switch (stylemuving)
            {
                case StylemuvingEmty.up:
                    {
                        rb2d.velocity = new Vector2(0, _speed);
                        checkstopmuving = 0; 
                        break;
                    }
                case StylemuvingEmty.down:
                    {
                        rb2d.velocity = new Vector2(0, -_speed);
                        checkstopmuving = 0; 
                        break;
                    }
                case StylemuvingEmty.left:
                    {
                        rb2d.velocity = new Vector2(-_speed, 0);
                        checkstopmuving = 0; 
                        break;
                    }
                case StylemuvingEmty.right:
                    {
                        rb2d.velocity = new Vector2(_speed, 0);
                        checkstopmuving = 0; 
                        break;
                    }
                case StylemuvingEmty.nullmuving:
                    {
                        rb2d.velocity = new Vector2(0, 0);
                        checkstopmuving += Time.deltaTime; 
                        // Retry: if the enemy is still halted after 2 s of play, it asks for a new
                        // direction again.
                        if(checkstopmuving >= 2)
                        {
                            GetRundum();
                            checkstopmuving = 0;
                        }
                        break;
                    }
            }
        }
        else
        {
            rb2d.velocity = Vector2.zero;
        }
        // The clamp runs every physics step, even when play is stopped, keeping the enemy inside x
        // 0.12 to 5.88 and y 0.05 to 6.
        transform.position = new Vector2(Mathf.Clamp(transform.position.x, 0.12f, 5.88f), Mathf.Clamp(transform.position.y, 0.05f, 6f));
    }

    IEnumerator ChangeStylemuving()
    {
        // The int overload gives 5 to 9 whole seconds between random turns.
        float valuechange = Random.Range(5, 10);
        yield return new WaitForSeconds(valuechange);
        // While frozen the turn is skipped, but the cycle still continues below.
        if (!ManaGer._itemFreeze)
        {
            GetRundum();
        }
        // Each cycle starts a fresh copy of itself and then ends, so the timer repeats.
        StartCoroutine(ChangeStylemuving());
    }

    /// <summary>
    /// Halts the enemy at once; if no choice is pending, it starts DelayforRandum, which sets the
    /// actual direction 0.05 s later.
    /// </summary>
    public void GetRundum()
    {
        stylemuving = StylemuvingEmty.nullmuving;
        if (_alowcall)
        {
            _alowcall = false;
            StartCoroutine(DelayforRandum());
        }
    }
    IEnumerator DelayforRandum()
    {
        _valuerandum = Random.Range(0, 4);
        // Redraws until the result differs from the previous direction, so a turn never repeats
        // the last one.
        while (_valuerandum == lasrandum)
        {
            _valuerandum = Random.Range(0, 4);
        }
        lasrandum = _valuerandum;
        yield return new WaitForSeconds(0.05f);
        float xx = 0.12f;
        float gridvalue = 0.12f;
        // Snaps x to the nearest of the 50 values 0.12, 0.24 up to about 6.00, and a tie keeps the
        // smaller value. Example: x 1.30 is 0.02 from 1.32 and 0.10 from 1.20, so xx becomes 1.32.
        float distancemin = Vector2.Distance(new Vector2(this.transform.position.x, 0), new Vector2(gridvalue, 0));
        for (int x = 0; x < 50; x++)
        {
            if (Vector2.Distance(new Vector2(this.transform.position.x, 0), new Vector2(gridvalue, 0)) < distancemin)
            {
                distancemin = Vector2.Distance(new Vector2(this.transform.position.x, 0), new Vector2(gridvalue, 0));
                xx = gridvalue;
            }
            gridvalue += 0.12f;
        }

        float yy = 0.12f;
        gridvalue = 0.12f;
        distancemin = Vector2.Distance(new Vector2(0, this.transform.position.y), new Vector2(0, gridvalue));
        // The same search for y runs over 52 values, 0.12 up to about 6.24.
        for (int y = 0; y < 52; y++)
        {
            if (Vector2.Distance(new Vector2(0, this.transform.position.y), new Vector2(0, gridvalue)) < distancemin)
            {
                distancemin = Vector2.Distance(new Vector2(0, this.transform.position.y), new Vector2(0, gridvalue));
                yy = gridvalue;
            }
            gridvalue += 0.12f;
        }
        transform.position = new Vector2(xx, yy);

        // The rotation of child 0 matches the direction (0 up, -90 right, 180 down, 90 left),
        // which aims the gun and the bullets it spawns.
        switch (_valuerandum)
        {
            case 0:
                {
                    stylemuving = StylemuvingEmty.up;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                    break;
                }
            case 1:
                {
                    stylemuving = StylemuvingEmty.right;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, -90);
                    break;
                }
            case 2:
                {
                    stylemuving = StylemuvingEmty.down;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 180);
                    break;
                }
            case 3:
                {
                    stylemuving = StylemuvingEmty.left;
                    transform.GetChild(0).gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                    break;
                }
        }
        _alowcall = true;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Touching another enemy or the player turns both of this enemy's colliders into triggers
        // so the two can pass through each other.
        if (coll.gameObject.tag == "emty" || coll.gameObject.tag == "player")
        {
            gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
            gameObject.GetComponent<EdgeCollider2D>().isTrigger = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "emty" || other.gameObject.tag == "player")
        {
            // Solid colliders come back after leaving another enemy or the player.
            StartCoroutine(Delayforexit(gameObject, other.gameObject));
        }
    }

    /// <summary>
    /// After 0.5 s, restores solid colliders on this enemy, and on the other object only if it is
    /// tagged emty; the player's colliders are left as they are.
    /// </summary>
    IEnumerator Delayforexit(GameObject _this, GameObject other)
    {
        yield return new WaitForSeconds(0.5f);
        if (_this.gameObject != null)
        {
            _this.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
            _this.gameObject.GetComponent<EdgeCollider2D>().isTrigger = false;
        }
        if (other.gameObject != null && other.gameObject.tag == "emty")
        {
            other.gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
            other.gameObject.GetComponent<EdgeCollider2D>().isTrigger = false;
        }
    }

    private void OnDestroy()
    {
        // Clears GunPlayer's static flag that marks an object tagged emty inside its trigger, so a
        // destroyed enemy does not leave it set.
        if(GunPlayer.Instance != null)
        {
            GunPlayer.__stayemty = false;
        }
    }
}
