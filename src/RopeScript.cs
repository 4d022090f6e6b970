using UnityEngine;

/// <summary>
/// The rope of a thrown hook. While the hook is active it holds the object tagged Player on a
/// DistanceJoint2D to destiny, no farther than the distance it had when the rope took hold, so
/// gravity swings the ball. destiny is set right after Instantiate and moved as the world scrolls.
/// </summary>
public class RopeScript : MonoBehaviour {
    public Vector2 destiny;
    DistanceJoint2D joint;

    void Update() {
        if (!joint) {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (!player) {
                return;
            }
            // The length is taken once, when the rope takes hold.
            joint = player.AddComponent<DistanceJoint2D>();
            joint.distance = Vector2.Distance(player.transform.position, destiny);
        }
        joint.connectedAnchor = destiny;
    }

    /// <summary>
    /// Destroying or deactivating the hook lets go of the ball.
    /// </summary>
    void OnDisable() {
        if (joint) {
            Destroy(joint);
        }
        joint = null;
    }
}
