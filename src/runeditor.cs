/*
 * Paints tiles in the editor as well as in play mode. Whenever the object moves straight along one
 * axis between frames, a copy of the selected prefab is placed at its previous position under
 * parent. In Update, the first true flag among _tree, _iron, _water and _title picks the prefab,
 * clears the other flags and copies the prefab's sprite onto this object. The instance flag turns
 * painting on and also shows or hides this object's children.
 */
using UnityEngine;

[ExecuteInEditMode]
public class runeditor : MonoBehaviour
{
    public Transform showtaget;
    public Transform parent;
    public GameObject tree;
    public GameObject iron;
    public GameObject water;
    public GameObject title;
    GameObject bettew;
    float x;
    float y;
    float z;
    public bool _tree;
    public bool _iron;
    public bool _water;
    public bool _title;
    public bool instance;
    float lastx;
    float lasty;
    void Start()
    {
        instance = true;
        bettew = tree;
    }
    /// <summary>
    /// Runs after Update, so a move is measured against the last position, which Getnew may have
    /// just reset. A diagonal move, or no move, places nothing and only updates the stored
    /// position.
    /// </summary>
    void LateUpdate()
    {
        if(instance)
        {
            if(transform.position.y > lasty)
            {
                if(transform.position.x == lastx)
                {
                    Create();
                }

            }
            if(transform.position.y < lasty)
            {
                if(transform.position.x == lastx)
                {
                    Create();
                }
            }
            if(transform.position.y == lasty)
            {
                if(transform.position.x > lastx)
                {
                    Create();
                }

            }
            if(transform.position.y == lasty)
            {
                if(transform.position.x < lastx)
                {
                    Create();
                }
            }
            lastx = transform.position.x;
            lasty = transform.position.y;
        }
    }
    /// <summary>
    /// Also moves the last-position mark to the current spot, so the next move is measured from
    /// here.
    /// </summary>
    void Getnew()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = bettew.GetComponent<SpriteRenderer>().sprite;

        lastx = transform.position.x;
        lasty = transform.position.y;
    }
    /// <summary>
    /// The tile goes where the object was, not where it is now. For example, moving from (2, 3) to
    /// (3, 3) places a tile at (2, 3).
    /// </summary>
    void Create()
    {

        GameObject tile = Instantiate(bettew,new Vector2(lastx,lasty)  , transform.rotation);
        tile.transform.SetParent(parent);

        lastx = transform.position.x;
        lasty = transform.position.y;
    }
    /// <summary>
    /// The flags are checked in a fixed order. If several are set, the earliest one wins and the
    /// rest are cleared.
    /// </summary>
    void Update()
    {
        if(_tree)
        {
            bettew = tree;
            _iron = false;
            _water = false;
            _title = false;
            Getnew();
        }
        else if(_iron)
        {
            bettew = iron;
            _tree = false;
            _water = false;
            _title = false;
            Getnew();
        }
        else if(_water)
        {
            bettew = water;
            _tree = false;
            _iron = false;
            _title = false;
            Getnew();
        }
        else if(_title)
        {
            bettew = title;
            _tree = false;
            _iron = false;
            _water = false;
            Getnew();
        }
        if(instance)
        {
            foreach(Transform show in transform)
            {
                show.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach(Transform show in transform)
            {
                show.gameObject.SetActive(false);
            }
        }
    }
}
