/*
 * Deactivates its own game object when DestroiBom is called, leaving it in the scene.
 */
using UnityEngine;

public class DestroiEffcts : MonoBehaviour {

    public void DestroiBom()
    {
        gameObject.SetActive(false);
    }
}
