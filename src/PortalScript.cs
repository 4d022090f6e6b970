using UnityEngine;

public class PortalScript : MonoBehaviour {
    public bool iEnter;

    // Use this for initialization
    void Start () {
        GameObject Player;
        Player = GameObject.FindGameObjectWithTag("Player");

        // Hands itself to the player's hook as entry or exit. If several portals share a flag, the
        // last one to start wins.
        if (iEnter)
        {
            // With no object tagged Player, nothing is registered.
            if (Player)
            {
                Player.GetComponent<ThrowTheHook>().PortalEnter = gameObject;
            }
        }
        else
        {
            if (Player)
            {
                Player.GetComponent<ThrowTheHook>().PortalExit = gameObject;
            }
        } 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
