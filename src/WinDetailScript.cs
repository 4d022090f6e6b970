/*
 * Animates one decorative sprite with random settings chosen once at Start. Start picks a spin
 * direction, a start scale, a drift target, a drift speed, one of five sprites and one of 24
 * colours. Update then eases the sprite toward its target, spins it in the chosen direction, and
 * pulses its scale between an upper and a lower target for as long as it exists.
 */
using UnityEngine;

public class WinDetailScript : MonoBehaviour {
    float rotateZ;
    bool startRotate;
    bool startScale;
    bool backScale;
    bool startDissapearing;
    bool rotateDirection;
    Vector3 dest, scaleUp, scaleDown;
    float speed, rotateSpeed;
    public Sprite rect, star, circle, serp1, serp2;
    void Start() {
        startRotate = true;
        // The integer Random.Range excludes its max, so this returns 1 or 2 and picks each spin
        // direction half the time.
        if (Random.Range(1,3) == 1) {
            rotateZ = transform.rotation.z + 2;
            rotateDirection = true;
        }
        else {
            rotateZ = transform.rotation.z - 2;
            rotateDirection = false;
        }
        startScale = true; backScale = false;
        startDissapearing = false;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
        // Integer ranges: the start scale is 10..21 on each axis and the target is x -100..99, y
        // -80..79.
        transform.localScale = new Vector3(Random.Range(10,22), Random.Range(10,22), 1);
        dest = new Vector3(Random.Range(-100,100), Random.Range(-80,80), 0);
        speed = Random.Range(0.008f, 0.015f);
        // Returns 1..5, one value per sprite field.
        int spriteNumber = Random.Range(1,6);
        if (spriteNumber == 1)
            GetComponent<SpriteRenderer>().sprite = rect;
        else if (spriteNumber == 2)
            GetComponent<SpriteRenderer>().sprite = star;
        else if (spriteNumber == 3)
            GetComponent<SpriteRenderer>().sprite = circle;
        else if (spriteNumber == 4)
            GetComponent<SpriteRenderer>().sprite = serp1;
        else
            GetComponent<SpriteRenderer>().sprite = serp2;
        // The pulse swings between 23..25 and 12..14 on each axis.
        scaleUp = new Vector3(Random.Range(23, 26), Random.Range(23, 26), 1);
        scaleDown = new Vector3(Random.Range(12, 15), Random.Range(12, 15), 1);
        rotateSpeed = Random.Range(2.5f, 5.5f);
        randomColor();
	}

    void Update() {
        // Moving a fixed fraction of the remaining distance each frame slows the sprite as it
        // nears dest; with speed 0.01 it covers 1% of the gap per frame and never quite arrives.
        transform.position = Vector3.Lerp(transform.position, dest, speed);
        if (startRotate) {
            if (rotateDirection) {
                // Quaternion.Lerp clamps t to 0..1, so a t of 1.5..4 sets the rotation straight to
                // the target angle each frame.
                transform.rotation = Quaternion.Lerp(transform.rotation, 
                        Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotateZ), 
                        Random.Range(1.5f, 4));
                rotateZ += rotateSpeed;
                // Wrapping at about 180 keeps the angle within -180..180 as it keeps growing.
                if (rotateZ >= 178) {
                    rotateZ = -180;
                }  
            }
            else {
                transform.rotation = Quaternion.Lerp(transform.rotation, 
                        Quaternion.Euler(transform.rotation.x, transform.rotation.y, rotateZ), 
                        Random.Range(1.5f, 4));
                rotateZ += -rotateSpeed;
                if (rotateZ <= -178) {
                    rotateZ = 180;
                }  
            }
        }
        // Ping-pong: grow until within 0.5 of scaleUp, then shrink until within 0.5 of scaleDown,
        // and repeat. When a flag flips, the second block runs in the same frame.
        if (startScale) {
            transform.localScale = Vector3.Lerp(transform.localScale, scaleUp, Random.Range(0.02f, 0.1f));
            if (Vector3.Distance(transform.localScale, scaleUp) < 0.5f) {
                startScale = false;
                backScale = true;
            }
        }
        if (backScale) {
            transform.localScale = Vector3.Lerp(transform.localScale, scaleDown, Random.Range(0.02f, 0.1f));
            if (Vector3.Distance(transform.localScale, scaleDown) < 0.5f) {
                startScale = true;
                backScale = false;
            }
        }
    }

    /// <summary>
    /// The integer range gives 1..24, and each value has a case, so a colour is always set.
    /// </summary>
    void randomColor() {
        int r = Random.Range(1,25);
        switch(r) {
            case 1: GetComponent<SpriteRenderer>().color = new Color(248f / 255f, 172f / 255f, 118f / 255f); break;
            case 2: GetComponent<SpriteRenderer>().color = new Color(245f / 255f, 145f / 255f, 121f / 255f); break;
            case 3: GetComponent<SpriteRenderer>().color = new Color(246f / 255f, 125f / 255f, 114f / 255f); break;
            case 4: GetComponent<SpriteRenderer>().color = new Color(192f / 256f, 129f / 256f, 184f / 256f); break;
            case 5: GetComponent<SpriteRenderer>().color = new Color(130f / 256f, 109f / 256f, 178f / 256f); break;
            case 6: GetComponent<SpriteRenderer>().color = new Color(91f / 256f, 105f / 256f, 180f / 256f); break;
            case 7: GetComponent<SpriteRenderer>().color = new Color(95f / 256f, 140f / 256f, 199f / 256f); break;//"5f8cc7"
            case 8: GetComponent<SpriteRenderer>().color = new Color(89f / 256f, 199f / 256f, 200f / 256f); break;//"59c7c8"
            case 9: GetComponent<SpriteRenderer>().color = new Color(103f / 256f, 194f / 256f, 151f / 256f); break;
            case 10: GetComponent<SpriteRenderer>().color = new Color(176f / 256f, 216f / 256f, 143f / 256f); break;//"b0d88f"
            case 11: GetComponent<SpriteRenderer>().color = new Color(252f / 256f, 246f / 256f, 136f / 256f); break;
            case 12: GetComponent<SpriteRenderer>().color = new Color(253f / 256f, 201f / 256f, 125f / 256f); break;
            case 13: GetComponent<SpriteRenderer>().color = new Color(244f / 256f, 134f / 256f, 39f / 256f); break;//"f48627"
            case 14: GetComponent<SpriteRenderer>().color = new Color(234f / 256f, 68f / 256f, 63f / 256f); break;//"ea443f"
            case 15: GetComponent<SpriteRenderer>().color = new Color(239f / 256f, 30f / 256f, 37f / 256f); break;//"EF1E25"
            case 16: GetComponent<SpriteRenderer>().color = new Color(167f / 256f, 35f / 256f, 145f / 256f); break;//a72391
            case 17: GetComponent<SpriteRenderer>().color = new Color(94f / 256f, 50f / 256f, 152f / 256f); break;//"5E3298"
            case 18: GetComponent<SpriteRenderer>().color = new Color(33f / 256f, 67f / 256f, 156f / 256f); break;//"21439c"
            case 19: GetComponent<SpriteRenderer>().color = new Color(3f / 256f, 105f / 256f, 180f / 256f); break;//"0369b4"
            case 20: GetComponent<SpriteRenderer>().color = new Color(1f / 256f, 175f / 256f, 176f / 256f); break;// 01afb0
            case 21: GetComponent<SpriteRenderer>().color = new Color(2f / 256f, 167f / 256f, 98f / 256f); break;//"02a762"
            case 22: GetComponent<SpriteRenderer>().color = new Color(118f / 256f, 194f / 256f, 72f / 256f); break;//"76c248"
            case 23: GetComponent<SpriteRenderer>().color = new Color(254f / 256f, 241f / 256f, 2f / 256f); break;//"fef102"
            case 24: GetComponent<SpriteRenderer>().color = new Color(249f / 256f, 168f / 256f, 27f / 256f); break;//"f9a81b"
        }
    }
}
