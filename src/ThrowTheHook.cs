/*
 * Drives a ball that hangs from hook objects, turning clicks into attach or cut actions and
 * collisions into death, bounce, teleport and finish outcomes. Each click either destroys the
 * current hook or spawns a new one aimed at the clicked world point, and global Physics2D gravity
 * is switched between a base of -30 while hooked and -12 while free, plus an offset that
 * setGravity accumulates. A ten-point trail of sprites follows the ball, fed from a coordinate
 * buffer that Update shifts every frame using the Controller's getDist value. Start must run
 * before Update, because it creates the trail objects that Update moves.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ThrowTheHook : MonoBehaviour {
    public GameObject hook;
    public GameObject StartPoint;
    public GameObject Controller;
    public GameObject PortalEnter;
    public GameObject PortalExit;
    /// <summary>
    /// Prefab cloned ten times in Start to make the trail sprites.
    /// </summary>
    public GameObject traceObject;
    public int lowGravityY;
    public int highGravityY;
    public int lowGravityX;
    public int highGravityX;
    /// <summary>
    /// The single live hook; Unity's bool test on a GameObject is false once it is destroyed, so a
    /// falsy value means the ball is swinging free.
    /// </summary>
    GameObject curHook;
    GameObject[] traceObjects;
    /// <summary>
    /// gravity is an offset built up by setGravity and added on top of the -12 or -30 base whenever
    /// Physics2D.gravity is set.
    /// </summary>
    Vector2 vel, gravity;
    Vector3 lastPosition;
    /// <summary>
    /// Velocity from the last Update, read by the Jumper and SafeWall collision branches to size
    /// their push force.
    /// </summary>
    public Vector2 lastVel;
    /// <summary>
    /// Set by Enemy and Pol collisions and cleared by setNewHook; while set, a non-zero Pause pref
    /// blocks input and Finish does not end the level.
    /// </summary>
    public bool firstDeath;
    float rotationSpeed;
    float angleZ;
    /// <summary>
    /// One loop counter shared by every loop in the class.
    /// </summary>
    int i;
    /// <summary>
    /// Row 0 holds x and row 1 holds y; index 9 is the newest trail point and index 0 the oldest.
    /// </summary>
    float[,] traceCoords = new float[2,10];
    Vector2 destiny;
    public bool educationMode;
    public bool educationFinish;
    public bool startRotate;
    public Sprite Ball, BallBreake;
    public AudioClip setHookSound, cutHookSound, jumpSound, portalSound,
                     finishSound;
    AudioSource audio;

    void Awake() {
        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, null);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }

    private void InitCallback ()
    {
        // Signal an app activation App Event
        FB.ActivateApp();
    }

    /// <summary>
    /// Plays one-time setup and attaches the first hook to StartPoint before any click.
    /// </summary>
    void Start() {
        audio = GetComponent<AudioSource>();
        startRotate = true;
        // Temporary gravity that holds until the first click attaches or cuts a hook.
        Physics2D.gravity = new Vector2(0, -28.8f);
        curHook = Instantiate(hook, transform.position, Quaternion.identity);
        // The hook's target is read from StartPoint's local position before StartPoint is
        // destroyed on the next line.
        curHook.GetComponent<RopeScript>().destiny = new Vector2(StartPoint.transform.localPosition.x, StartPoint.transform.localPosition.y);
        Destroy(StartPoint);
        Time.timeScale = 1;
        gravity = new Vector2(0, 0);
        firstDeath = false;
        educationMode = false;
        educationFinish = false;
        // Trail sprites are parked at 3000 so they stay out of view until the buffer fills; scale
        // is (i+1)/2, so index 0 is 0.5 and the newest, index 9, is 5.
        traceObjects = new GameObject[10];
        for (i = 0; i < 10; i ++) {
            traceObjects[i] = Instantiate(traceObject);
            traceObjects[i].transform.position = new Vector3(3000, 3000, 3000);
            traceCoords[0,i] = 3000;
            traceCoords[1,i] = 3000;
            traceObjects[i].transform.localScale = new Vector3((i + 1) / 2f, (i + 1) / 2f, 1);
            traceObjects[i].GetComponent<SpriteRenderer>().color = whatIsPlayerColor();
        }
        PlayerPrefs.SetInt("EducationPressed", 0);
	}

    /// <summary>
    /// Per frame: shift the trail buffer, handle a click, apply swing force or free spin, then
    /// place the trail sprites.
    /// </summary>
    void Update() {
        // Each point takes its newer neighbour's x minus getDist, so old points drift by that
        // amount every frame; with getDist returning 2, a point written at x=10 reads 8, then 6, 4
        // and so on.
        for (i = 0; i < 9; i ++) {
            traceCoords[0,i] = traceCoords[0,i + 1] - Controller.GetComponent<Controller>().getDist();
            traceCoords[1,i] = traceCoords[1,i + 1];
        }
        traceCoords[0,9] = transform.position.x - Controller.GetComponent<Controller>().getDist();
        traceCoords[1,9] = transform.position.y;
        // Input is handled when the Pause pref is 0, or at any time before the first death.
        if (PlayerPrefs.GetInt("Pause") == 0 || !firstDeath) {
            if (!educationMode) {
                if (Input.GetMouseButtonDown(0)) {
                    // With "4Ed" below 10 any click counts; at 10, 11 or 12 only a click within 7
                    // units of a fixed point counts.
                    if (PlayerPrefs.GetInt("4Ed") < 10) {
                        PlayerPrefs.SetInt("EducationPressed", 1);
                        destiny = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        // A click is refused only when both x is below -100 and y is below -76.4;
                        // for example (-120, -80) is ignored and (-120, 0) is accepted.
                        if (destiny.x >= -100 || destiny.y >= -76.4) {
                            // Cutting: spin speed is |vx+vy|/30, so velocity (30, 15) spins 1.5
                            // degrees per frame; a force of 45 times the velocity flings the ball
                            // onward and gravity drops to the free value.
                            if (curHook) {
                                Destroy(curHook);
                                rotationSpeed = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x + GetComponent<Rigidbody2D>().velocity.y) / 30;
                                GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x * 45, GetComponent<Rigidbody2D>().velocity.y * 45));
                                Physics2D.gravity = new Vector2(0, -12) + gravity;
                                // Spin resumes from the current angle so the ball does not jump to
                                // a new rotation.
                                angleZ = transform.rotation.eulerAngles.z;
                                if (PlayerPrefs.GetInt("Music") == 1) {
                                    audio.PlayOneShot(cutHookSound, 0.1f);
                                }
                            }
                            else {
                                // Attaching: the hook spawns at the ball and aims at the click,
                                // gravity rises to the hooked value, and the Controller's score
                                // call runs once per attach.
                                curHook = Instantiate(hook, transform.position, Quaternion.identity);
                                lastPosition = destiny;
                                curHook.GetComponent<RopeScript>().destiny = destiny;
                                Physics2D.gravity = new Vector2(0, -30) + gravity;
                                Controller.GetComponent<Controller>().increaseScore();
                                if (PlayerPrefs.GetInt("Music") == 1) {
                                    audio.PlayOneShot(setHookSound, 0.1f);
                                }
                            }
                        }
                    } else {
                        // Default point, kept when "4Ed" is above 12.
                        Vector2 v = new Vector2(66.9f, -10);
                        if (PlayerPrefs.GetInt("4Ed") == 10) {
                            v = new Vector2(66.9f, -10);
                        }
                        if (PlayerPrefs.GetInt("4Ed") == 11) {
                            v = new Vector2(-64.3f, -1.3f);
                        }
                        if (PlayerPrefs.GetInt("4Ed") == 12) {
                            v = new Vector2(134.4f, -63);
                        }
                        if (Vector2.Distance(Camera.main.ScreenToWorldPoint(Input.mousePosition), v) < 7) {
                            // Resetting "4Ed" to 0 sends later clicks through the unrestricted
                            // branch.
                            PlayerPrefs.SetInt("4Ed", 0);
                            PlayerPrefs.SetInt("EducationPressed", 1);
                            destiny = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                            // Here a click is refused only when x is below -115 and y is above 77.
                            if (destiny.x >= -115 || destiny.y <= 77) {
                                if (curHook) {
                                    Destroy(curHook);
                                    rotationSpeed = Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x + GetComponent<Rigidbody2D>().velocity.y) / 30;
                                    GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x * 45, GetComponent<Rigidbody2D>().velocity.y * 45));
                                    Physics2D.gravity = new Vector2(0, -12) + gravity;
                                    angleZ = transform.rotation.eulerAngles.z;
                                    if (PlayerPrefs.GetInt("Music") == 1) {
                                        audio.PlayOneShot(cutHookSound, 0.1f);
                                    }
                                }
                                else {
                                    curHook = Instantiate(hook, transform.position, Quaternion.identity);
                                    lastPosition = destiny;
                                    curHook.GetComponent<RopeScript>().destiny = destiny;
                                    Physics2D.gravity = new Vector2(0, -30) + gravity;
                                    Controller.GetComponent<Controller>().increaseScore();
                                    if (PlayerPrefs.GetInt("Music") == 1) {
                                        audio.PlayOneShot(setHookSound, 0.1f);
                                    }
                                }
                            }
                        }
                    }
                }
                // While hooked, each frame adds a force of velocity/1.5 along the direction of
                // motion.
                if (curHook)
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(GetComponent<Rigidbody2D>().velocity.x / 1.5f, GetComponent<Rigidbody2D>().velocity.y / 1.5f));
                else {
                    if (startRotate) {
                        angleZ += rotationSpeed; 
                        // The angle wraps to 0 at 359 so it stays small over a long spin.
                        if (angleZ >= 359) {
                            angleZ = 0;
                        }
                        transform.rotation = Quaternion.Euler(0, 0, angleZ);
                    }
                }
            }
        }
        vel = GetComponent<Rigidbody2D>().velocity;
        lastVel = vel;
        // While dead, any remaining hook is destroyed here; the Enemy branch only deactivates it.
        if (firstDeath && curHook) {
            Destroy(curHook);
        }
        // Trail sprites are moved every frame, even while hidden, so activateTrace can show them
        // already in place.
        for (i = 0; i < 10; i ++) {
            traceObjects[i].transform.position = new Vector3(traceCoords[0,i], traceCoords[1,i], 0);   
        }
    }

    public void destroyCurHook() {
        if (curHook) {
            Destroy(curHook);
        }
    }

    /// <summary>
    /// Spawns a hook at pos, reapplies the skin sprite from the Skins object's array at index
    /// View-1, and clears firstDeath so input and Finish handling resume.
    /// </summary>
    public void setNewHook(Vector2 pos) {
        GetComponent<SpriteRenderer>().sprite = GameObject.Find("Skins").GetComponent<SkinScripts>().skins[PlayerPrefs.GetInt("View") - 1];
        if (curHook) {
            Destroy(curHook);
        }
        curHook = Instantiate(hook, pos, Quaternion.identity);
        curHook.GetComponent<RopeScript>().destiny = pos;
        Physics2D.gravity = new Vector2(0, -30) + gravity;
        if (curHook) {
            Debug.Log(curHook.GetComponent<RopeScript>().destiny);
        }
        firstDeath = false;
    }

    /// <summary>
    /// Moves the live hook's target left by pos; does nothing when no hook exists.
    /// </summary>
    public void setCurHookCoords(float pos) {
        if (curHook) {
            curHook.GetComponent<RopeScript>().destiny.x -= pos;
        }
    }

    /// <summary>
    /// Works once per grant: only when the "Turn" pref is 1, which is then reset to 0, is the fixed
    /// (18000, 18000) force applied.
    /// </summary>
    public void turn() {
        if (PlayerPrefs.GetInt("Turn") == 1) {
            PlayerPrefs.SetInt("Turn", 0);
            Controller.GetComponent<Controller>().offTurnButton();
            GetComponent<Rigidbody2D>().AddForce(new Vector2(18000, 18000));
        }
    }

    /// <summary>
    /// Each tag is tested on its own, and the order of these blocks sets which sound and state
    /// changes follow a contact.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision) {
        // Enemy: hide the trail, freeze the body by making it Static, report the death, and show
        // the broken sprite.
        if (collision.gameObject.tag == "Enemy") {
            PlayerPrefs.SetInt("PodskazkaOff", 1);
            for (i = 0; i < 10; i ++) {
                traceObjects[i].SetActive(false);
            }
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Controller.GetComponent<Controller>().firstDeath();
            firstDeath = true;
            GetComponent<SpriteRenderer>().sprite = BallBreake;
            if (curHook)
                curHook.SetActive(false);
        }
        // Pol: the same death handling, but the hook is destroyed instead of deactivated.
        if (collision.gameObject.tag == "Pol") {
            PlayerPrefs.SetInt("PodskazkaOff", 1);
            for (i = 0; i < 10; i ++) {
                traceObjects[i].SetActive(false);
            }
            GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            Controller.GetComponent<Controller>().firstDeath();
            firstDeath = true;
            GetComponent<SpriteRenderer>().sprite = BallBreake;
            if (curHook) {
                Destroy(curHook);
            }
        }
        // Jumper: x and y start as 100 times and -261 times the last velocity and are then
        // clamped; lastVel (150, -10) gives x=15000, replaced by 11000..13999, and y=2610,
        // replaced by 34000..36999.
        if (collision.gameObject.tag == "Jumper") {
            if (curHook) {
                Destroy(curHook);
            }
            Physics2D.gravity = new Vector2(0, -12) + gravity;
            float x = lastVel.x * 100;
            float y = -261 * lastVel.y;
            if (Mathf.Abs(x) > 10000) {
                x = Random.Range(11000, 14000);
            }
            // The upper clamp runs first, so a y above 90000 in magnitude becomes 91000..92999 and
            // the low check after it leaves that value alone; any y ends with a magnitude of at
            // least 30000.
            if (Mathf.Abs(y) > 90000) {
                y = Random.Range(91000, 93000);
            }
            if (Mathf.Abs(y) < 30000) {
                y = Random.Range(34000, 37000);
            }
            GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y));
            if (PlayerPrefs.GetInt("Music") == 1) {
                audio.PlayOneShot(jumpSound, 0.5f);
            }
        }
        // SafeWall: the horizontal force is -150 times the last x velocity, reversing it
        // (lastVel.x 20 gives -3000), while the last y velocity passes through as a small force.
        if (collision.gameObject.tag == "SafeWall") {
            if (curHook) {
                Destroy(curHook);
            }
            Physics2D.gravity = new Vector2(0, -12) + gravity;
            float x = lastVel.x * -150;
            float y = lastVel.y;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y));
            if (PlayerPrefs.GetInt("Music") == 1) {
                audio.PlayOneShot(jumpSound, 0.5f);
            }
        }
        if (collision.gameObject.tag == "Finish") {
            PlayerPrefs.SetInt("PodskazkaOff", 1);
            if (PlayerPrefs.GetInt("Music") == 1) {
                audio.PlayOneShot(finishSound, 0.3f);
            }
            for (i = 0; i < 10; i ++) {
                traceObjects[i].SetActive(false);
            }
            // A ball that already died can reach Finish without winning.
            if (!firstDeath) {
                Controller.GetComponent<Controller>().gameOver();
                LogAchievedLevelEvent(SceneManager.GetActiveScene().name);
                educationFinish = true;
            }
        }
        // Only a portal whose PortalScript has iEnter set teleports; the velocity saved in the
        // last Update is restored so speed carries through the jump.
        if (collision.gameObject.tag == "Portal") {
            Debug.Log("portal");
            if (collision.gameObject.GetComponent<PortalScript>().iEnter) {
                if (curHook) {
                    Destroy(curHook);
                }
                transform.position = PortalExit.transform.position;
                GetComponent<Rigidbody2D>().velocity = vel;
                if (PlayerPrefs.GetInt("Music") == 1) {
                    audio.PlayOneShot(portalSound, 0.1f);
                }
            }
        }
        if (collision.gameObject.tag == "Special") {
            if (PlayerPrefs.GetInt("Music") == 1) {
                audio.PlayOneShot(portalSound, 0.1f);
            }
            Controller.GetComponent<Controller>().getSpecialStar();
        }
    }

    /// <summary>
    /// The offset accumulates across calls; two calls with (0, -5) give (0, -10), making free
    /// gravity (0, -22). It takes effect at once for the current hook state.
    /// </summary>
    public void setGravity(float x, float y) {
        gravity += new Vector2(x, y);
        if (!curHook) {
            Physics2D.gravity = new Vector2(0, -12) + gravity;
        } else {
            Physics2D.gravity = new Vector2(0, -30) + gravity;
        }
    }

    /// <summary>
    /// Sends one AchievedLevel App Event with the level name as its parameter.
    /// </summary>
    public void LogAchievedLevelEvent(string level) {
        var parameters = new Dictionary<string, object>();
        parameters [AppEventParameterName.Level] = level;
        FB.LogAppEvent(AppEventName.AchievedLevel, 1, parameters);
    }

    /// <summary>
    /// Maps the "View" pref values 1 to 40 to fixed trail colours, with a fallback colour for any
    /// other value, 0 included.
    /// </summary>
    Color whatIsPlayerColor() {
        switch (PlayerPrefs.GetInt("View")) {
            case 1: return new Color(179f / 255f, 64f / 255f, 55f / 255f);
            case 2: return new Color(231f / 255f, 30f / 255f, 97f / 255f);
            case 3: return new Color(56f / 255f, 64f / 255f, 69f / 255f);
            case 4: return new Color(154f / 255f, 38f / 255f, 174f / 255f);
            case 5: return new Color(101f / 255f, 58f / 255f, 182f / 255f);
            case 6: return new Color(64f / 255f, 80f / 255f, 179f / 255f);
            case 7: return new Color(32f / 255f, 149f / 255f, 243f / 255f);
            case 8: return new Color(4f / 255f, 169f / 255f, 243f / 255f);
            case 9: return new Color(0f / 255f, 187f / 255f, 211f / 255f);
            case 10: return new Color(0f / 255f, 149f / 255f, 134f / 255f);
            case 11: return new Color(77f / 255f, 175f / 255f, 81f / 255f);
            case 12: return new Color(138f / 255f, 195f / 255f, 73f / 255f);
            case 13: return new Color(203f / 255f, 219f / 255f, 56f / 255f);
            case 14: return new Color(255f / 255f, 233f / 255f, 59f / 255f);
            case 15: return new Color(255f / 255f, 193f / 255f, 8f / 255f);
            case 16: return new Color(255f / 255f, 151f / 255f, 0f / 255f);
            case 17: return new Color(255f / 255f, 86f / 255f, 32f / 255f);
            case 18: return new Color(121f / 255f, 84f / 255f, 73f / 255f);
            case 19: return new Color(158f / 255f, 158f / 255f, 158f / 255f);
            case 20: return new Color(97f / 255f, 124f / 255f, 138f / 255f);
            case 21: return new Color(255f / 255f, 113f / 255f, 198f / 255f);
            case 22: return new Color(255f / 255f, 73f / 255f, 9f / 255f);
            case 23: return new Color(238f / 255f, 161f / 255f, 3f / 255f);
            case 24: return new Color(255f / 255f, 104f / 255f, 119f / 255f);
            case 25: return new Color(151f / 255f, 185f / 255f, 91f / 255f);
            case 26: return new Color(255f / 255f, 171f / 255f, 4f / 255f);
            case 27: return new Color(54f / 255f, 104f / 255f, 240f / 255f);
            case 28: return new Color(250f / 255f, 148f / 255f, 1f / 255f);
            case 29: return new Color(187f / 255f, 102f / 255f, 221f / 255f);
            case 30: return new Color(170f / 255f, 221f / 255f, 15f / 255f);
            case 31: return new Color(234f / 255f, 127f / 255f, 80f / 255f);
            case 32: return new Color(164f / 255f, 192f / 255f, 214f / 255f);
            case 33: return new Color(251f / 255f, 221f / 255f, 85f / 255f);
            case 34: return new Color(211f / 255f, 233f / 255f, 88f / 255f);
            case 35: return new Color(255f / 255f, 255f / 255f, 255f / 255f);
            case 36: return new Color(231f / 255f, 215f / 255f, 199f / 255f);
            case 37: return new Color(253f / 255f, 19f / 255f, 15f / 255f);
            case 38: return new Color(0f / 255f, 221f / 255f, 221f / 255f);
            case 39: return new Color(239f / 255f, 119f / 255f, 65f / 255f);
            case 40: return new Color(255f / 255f, 193f / 255f, 16f / 255f);
            default: return new Color(195f / 255f, 0f / 255f, 11f / 255f);
        }
    }

    /// <summary>
    /// Shows the trail again and snaps each sprite to its buffered point.
    /// </summary>
    public void activateTrace() {
        for (i = 0; i < 10; i ++) {
            traceObjects[i].SetActive(true);
            traceObjects[i].transform.position = new Vector3(traceCoords[0,i], traceCoords[1,i], 0);
        }
    }
}
