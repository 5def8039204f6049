/*
 * Sets the orthographic size of the attached camera from the screen's aspect ratio, rounded to two
 * decimals. Ratios that are not listed get 3.34.
 */
using UnityEngine;

public class managercamera : MonoBehaviour
{
    void Start()
    {
        EnableCamera();
    }
    

    void EnableCamera()
    {   
        // A 1920 by 1080 screen gives 1.7777…. That becomes 177.78, rounds to 178, and gives 1.78,
        // which selects 3.45.
        float aspect = (float)Screen.width / Screen.height;
        float roundaspect = Mathf.Round(aspect * 100) / 100;
        if(roundaspect == 1.67f)
        {
            GetComponent<Camera>().orthographicSize = 3.34f;
        } 
        else if(roundaspect == 1.78f)
        {
            GetComponent<Camera>().orthographicSize = 3.45f;
        }
        else if(roundaspect == 1.71f)
        {
            GetComponent<Camera>().orthographicSize = 3.55f;
        }
        else if(roundaspect == 1.6f)
        {
            GetComponent<Camera>().orthographicSize = 3.65f;
        }
        else if(roundaspect == 1.5f)
        {
            GetComponent<Camera>().orthographicSize = 3.6f;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 3.34f;
        }
    }
}
