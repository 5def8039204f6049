/*
 * Gives UI objects a click response: GetObject plays a sound and runs a short shrink-then-grow
 * pulse on the clicked object. The alow flag lets only one pulse run at a time. The class also
 * stores an integer set by the UI and opens links.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UImanagerinput : MonoBehaviour
{
    GameObject instan;
    float child;
    bool alow;
    public int _valuecheck;
    /// <summary>
    /// Scale change applied on each physics step of the pulse.
    /// </summary>
    float deta = 0.015f;
    // Start is called before the first frame update
    void Start()
    {
         alow = true;
     
    }
   public void GetObject(GameObject _object)
    {
        StartCoroutine(DelayObject(_object));
       instan = _object;

    }
    /// <summary>
    /// Over 20 fixed steps the object shrinks by 0.015 on steps 0 to 9, is unchanged on step 10 and
    /// grows on steps 11 to 19. The saved scale is then restored exactly. Clicks during a pulse are
    /// ignored.
    /// </summary>
    IEnumerator DelayObject(GameObject make)
    {
        if (alow)
        {    alow = false;
            if (Soundmanger._opensound)
            {
                Camera.main.gameObject.transform.GetChild(11).gameObject.GetComponent<AudioSource>().Play();
            }
            Vector3 data = make.transform.localScale;
            for (int i = 0; i < 20; i++)
            {
                yield return new WaitForFixedUpdate();
                if (i < 10)
                {
                    make.transform.localScale -= new Vector3(deta, deta, deta);
                }
                if (i > 10)
                {
                    make.transform.localScale += new Vector3(deta, deta, deta);
                }
            }
            make.transform.localScale = data;
            alow = true;
        }
      
    }

    public void GetStyle(int _style)
    {
        _valuecheck = _style;
    }
    void OurtCheck()
    {
        _valuecheck = 0;
    }
    // Update is called once per frame
    void Update()
    {
        if (instan != null)
        {
          
        }
    }
    public void OpenRating(string url)
    {
        Application.OpenURL(url);
    }
}
