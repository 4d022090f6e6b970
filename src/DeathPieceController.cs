using UnityEngine;

/// <summary>
/// Drifts a death fragment toward a target point once setPositions has given it a colour and
/// destination.
/// </summary>
public class DeathPieceController : MonoBehaviour {

    // Use this for initialization
    Vector3 destiny;
    public bool animat;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (animat)
        {
            // Lerp by a fixed 0.002 each frame moves 0.2% of the remaining gap, so the piece slows
            // as it nears and never quite arrives, and the speed depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, destiny, 0.002f);
        }
	}

    /// <summary>
    /// Must be called before the piece moves; until then animat stays false and Update leaves the
    /// position alone.
    /// </summary>
    public void setPositions(Vector3 dest,Color myColor)
    {
        destiny = dest;
        animat = true;
        GetComponent<SpriteRenderer>().color = myColor;
    }
}
