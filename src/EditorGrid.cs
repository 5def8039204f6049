/*
 * Snaps the object's x and y to a grid as wide as its rendered width, every frame and in edit mode
 * too, keeping z unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorGrid : MonoBehaviour 
{
    private float x;
    private float y;
    private float z;
    private float cell_size = 1f;
	// Use this for initialization
	void Start () 
    {
        cell_size = gameObject.GetComponent<Renderer>().bounds.extents.x * 2;

        x = 0;
        y = 0;
        z = 0;
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Example: cell 0.5 and x 1.3 give round(2.6) = 3, so x becomes 1.5.
        x = Mathf.Round(transform.position.x / cell_size) * cell_size;
        y = Mathf.Round(transform.position.y / cell_size) * cell_size;
        z = transform.position.z;

        transform.position = new Vector3(x, y, z);
	}
}
