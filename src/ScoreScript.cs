/*
 * A pickup that keeps pulsing its scale while it waits. When the Player touches it, it plays a
 * bonus sound if the Music preference is 1 and reports its score to the assigned controller. It
 * then floats upward while fading and deactivates itself. Start sets the pulse bounds from the
 * starting scale, Update runs the pulse and the exit animation, and OnTriggerEnter2D starts the
 * exit.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour {

    bool shakeUp, shakeDown;
    Vector3 up, down;
    public int score;
    public GameObject controller;
    public AudioClip bonus;
    AudioSource audio;
    bool goUp;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        shakeUp = true;
        shakeDown = false;
        // The bounds are the starting scale plus or minus 2 on x and y. A scale of 1 pulses
        // between 3 and -1, and a negative scale mirrors the sprite.
        up = new Vector3(gameObject.transform.localScale.x + 2, gameObject.transform.localScale.y + 2, gameObject.transform.localScale.z);
        down = new Vector3(gameObject.transform.localScale.x - 2, gameObject.transform.localScale.y - 2, gameObject.transform.localScale.z);
        goUp = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (shakeUp == true)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, up, 0.15f);
            if (Vector3.Distance(gameObject.transform.localScale, up) < 0.2f)
            {
                shakeUp = false;
                shakeDown = true;
            }
        }

        if (shakeDown == true)
        {
            gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, down, 0.15f);
            if (Vector3.Distance(gameObject.transform.localScale, down) < 0.2f)
            {
                shakeDown = false;
                shakeUp = true;
            }
        }

        if (goUp == true)
        {
            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, GetComponent<SpriteRenderer>().color.a-0.04f);
            // Alpha drops by 0.04 each frame, so from full opacity the object deactivates after 24
            // frames. It covers only part of the way toward y = 100 in that time.
            gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, new Vector3(gameObject.transform.position.x, 100f, 0f), 0.018f);
            if (GetComponent<SpriteRenderer>().color.a < 0.05f)
            {
                gameObject.SetActive(false);
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (PlayerPrefs.GetInt("Music") == 1)
            {
                audio.PlayOneShot(bonus, 0.3f);
            }
            // controller must be assigned and must carry a Controller component.
            controller.GetComponent<Controller>().addBonusScore(score);
            goUp = true;
        }
    }
}
