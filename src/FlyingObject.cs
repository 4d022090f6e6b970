using UnityEngine;

/// <summary>
/// A bird or balloon of the endless run. It moves along x by speed every frame; the Controller sets
/// speed and finishDistance on each copy and destroys it when its x is within 5 of finishDistance.
/// </summary>
public class FlyingObject : MonoBehaviour {
    public float speed;
    public float finishDistance;

    void Update() {
        transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);
    }
}
