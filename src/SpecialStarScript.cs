/*
 * Drives a collectible's per-frame motion from flags set in Start and by disappear. Update runs
 * whichever of the rotate, pulse and fade branches are on, and disappear switches off the idle
 * branches so only the fade runs until it deactivates self.
 */
using UnityEngine;

/// <summary>
/// Collectible star that pulses between scales 18 and 22 while it spins. After disappear is called
/// it spins faster, grows and fades out.
/// </summary>
public class SpecialStarScript : MonoBehaviour
{
    float rotateZ;
    bool startRotate;
    bool startScale;
    bool backScale;
    public GameObject self;
    bool startDissapearing;
	void Start ()
    {
        startRotate = true;
        // The scene's angle, taken into -180 to 180 like the wrap below.
        rotateZ = (transform.rotation.eulerAngles.z + 180) % 360 - 180 + 2;
        startScale = true;
        backScale = false;
        startDissapearing = false;
	}
	
	void Update ()
    {
        if (startRotate)
        {
            // Quaternion.Lerp clamps t to 1, so this sets the angle straight to rotateZ: the spin
            // is 2 degrees per frame, wrapping from 178 to -180.
            transform.rotation = Quaternion.Lerp(transform.rotation, 
                Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, rotateZ), 2f);
            rotateZ += 2;
            if (rotateZ >= 178.0f)
            {
                rotateZ = -180.0f;
            }
        }
        // Grows toward 22 until within 0.5, then shrinks toward 18 until within 0.5, each step
        // covering 10% of the gap.
        if (startScale)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(22, 22, 1), 0.1f);
            if (Vector3.Distance(transform.localScale, new Vector3(22, 22, 1)) < 0.5f)
            {
                startScale = false;
                backScale = true;
            }
        }
        if (backScale)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(18, 18, 1), 0.1f);
            if (Vector3.Distance(transform.localScale, new Vector3(18, 18, 1)) < 0.5f)
            {
                startScale = true;
                backScale = false;
            }
        }

        if (startDissapearing)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation,
                Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, rotateZ), 8f);
            rotateZ += 8;
            if (rotateZ >= 178.0f)
            {
                rotateZ = -180.0f;
            }
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(66, 66, 1), 0.02f);
            // Alpha falls by 0.015 per frame, so from full opacity the star is deactivated after
            // about 66 frames.
            GetComponent<SpriteRenderer>().color = 
                new Color(GetComponent<SpriteRenderer>().color.r,
                GetComponent<SpriteRenderer>().color.g,
                GetComponent<SpriteRenderer>().color.b,
                GetComponent<SpriteRenderer>().color.a - 0.015f);
            if (GetComponent<SpriteRenderer>().color.a <= 0.01f)
            {
                startDissapearing = false;
                self.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Disables the CircleCollider2D so the star has no 2D physics contacts while it fades;
    /// clearing the idle flags stops their branches from also setting rotation and scale.
    /// </summary>
    public void disappear()
    {
        startDissapearing = true;
        startScale = false;
        backScale = false;
        startRotate = false;
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
