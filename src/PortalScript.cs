/*
 * At start, registers this object with the Player-tagged object's ThrowTheHook component, as
 * PortalEnter when iEnter is set and as PortalExit otherwise.
 */
using UnityEngine;

public class PortalScript : MonoBehaviour {
    public bool iEnter;

    // Use this for initialization
    void Start () {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        if (iEnter)
        {
            // Skipped when no Player-tagged object exists.
            if (player)
            {
                player.GetComponent<ThrowTheHook>().PortalEnter = gameObject;
            }
        }
        else
        {
            if (player)
            {
                player.GetComponent<ThrowTheHook>().PortalExit = gameObject;
            }
        } 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
