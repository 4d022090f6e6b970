/*
 * Animates an object every frame by bouncing its position between MoveFrom and MoveTo, spinning it
 * about Z, and pulsing its scale between two sizes. Start turns on each motion whose inspector
 * toggle is set. Update then runs each motion as its own flag-driven loop. Each loop eases toward
 * its current target with a fixed Lerp factor, and switches to the other end once within a
 * threshold distance.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    public bool startMove;
    public bool isMove;
    public bool isRotate;
    public bool isScale;
    public bool startScale;
    public bool shakerObject;
    public Vector2 MoveFrom;
    public Vector2 MoveTo;
    public float moveSpeed;
    public float rotateSpeed;
    public float scaleXFrom;
    public float scaleXTo;
    public float scaleYFrom;
    public float scaleYTo;
    public float scaleSpeed;
    public float rotateZ;
    public float eyeX;
    public float eyeY;
    bool backMove;
    bool startRotate;
    bool backScale;
    bool startShake;
    float shakeSpeed;

    void Start()
    {

        if (isMove == true)
        {
            startMove = true;
        }

        if (isRotate == true)
        {
            startRotate = true;
            // The first target is one step past the current Z angle, so rotation begins on the
            // first frame.
            rotateZ = transform.rotation.eulerAngles.z + rotateSpeed;
        }

        if (isScale == true)
        {
            startScale = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (startMove == true)
        {
            // moveSpeed is the fraction of the remaining distance covered per frame; 0.1 closes
            // 10% each frame, so speed depends on frame rate.
            gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, MoveFrom, moveSpeed);
            // Lerp only approaches its target, so the turnaround uses a 2-unit margin instead of
            // exact arrival.
            if (Vector2.Distance(gameObject.transform.position, MoveFrom) < 2f)
            {
                startMove = false;
                backMove = true;
            }
        }

        if (backMove == true)
        {
            gameObject.transform.position = Vector2.Lerp(gameObject.transform.position, MoveTo, moveSpeed);
            if (Vector2.Distance(gameObject.transform.position, MoveTo) < 2f)
            {
                startMove = true;
                backMove = false;
            }
        }

        if (startRotate == true)
        {

            // rotateSpeed serves both as the Lerp factor and as the per-frame step added to the
            // target angle, so the target keeps moving ahead.
            gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, Quaternion.Euler(gameObject.transform.rotation.eulerAngles.x, gameObject.transform.rotation.eulerAngles.y, rotateZ), rotateSpeed);
            rotateZ += rotateSpeed;
            // Once the target passes 360 it restarts at 0; for example, 358 plus 5 gives 363,
            // which becomes 0.
            if(rotateZ > 360)
            {
                rotateZ = 0;
            }
        }

        if(startScale == true)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, new Vector3(scaleXTo, scaleYTo, 1f), scaleSpeed);
            // The margin is 1 scale unit. If the two sizes are under 1 apart, both checks pass in
            // the same frame and the pulse never moves.
            if (Vector3.Distance(gameObject.transform.localScale, new Vector3(scaleXTo, scaleYTo, 1f)) < 1f)
            {
                startScale = false;
                backScale = true;
            }
        }

        if (backScale == true)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, new Vector3(scaleXFrom, scaleYFrom, 1f), scaleSpeed);
            if (Vector3.Distance(gameObject.transform.localScale, new Vector3(scaleXFrom, scaleYFrom, 1f)) < 1f)
            {
                startScale=true;
                backScale = false;
            }
        }

    }
}
