/*
 * Runs scripted tutorial lessons and a challenge notice. In each, a localized phrase and a
 * pointing finger ease on and off screen, and the player's physics body is frozen and released at
 * set moments. Start sets the text and starting positions for educationNumber, and Update then
 * runs that number's per-frame state machine, driven by small timers and boolean flags. Taps
 * arrive through the PlayerPrefs key EducationPressed. Update consumes a tap by writing the key
 * back to 0. It sets ThrowTheHook.educationMode to true after a tap and to false once a phrase has
 * arrived.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.SimpleLocalization;

public class EducationScript : MonoBehaviour {

    /// <summary>
    /// Chooses the lesson. The values 1 to 6 and 100 each have setup in Start and a branch in
    /// Update. Any other value keeps the phrase's existing text, and only the finger sprite logic
    /// at the end of Update runs.
    /// </summary>
    public int educationNumber;
    public GameObject phrase;
    public GameObject finger;
    public GameObject player;
    public GameObject finishRound;
    public Sprite fingerOn;
    public Sprite fingerOff;

    private bool startEducation;
    private bool showFingerOff;
    private bool showFingerOn;
    private bool beginShowPhrase;
    private bool finishShowPhrase;
    private float timer;
    private Vector3 fingerDest;

    /// <summary>
    /// Step flags for the multi-tap lessons. firstStop is true until the first tap. secondStop is
    /// raised when the second prompt arrives and cleared by the second tap. The two pause timers
    /// count up to the moment the player is frozen, and showSecond and showThird let each later
    /// stage be raised only once.
    /// </summary>
    private bool stopTimer;
    private float timerForPause;
    private bool firstStop;
    private bool secondStop;
    private bool thirdStop;
    private bool showSecond;
    private bool showThird;
    private bool stopTimer2;
    private float timerForPause2;
    /// <summary>
    /// The velocity saved just before the player is frozen, later scaled and applied as a force to
    /// restart its motion.
    /// </summary>
    private Vector3 playerForce;

    private bool beginShowPhraseGround;
    private bool groundShowEnd;

    private bool startShowAboutStars;
    private bool beginShowAboutStars;
    private bool finishShowAboutStars;

    private bool beginShowAboutSpecial;

    /// <summary>
    /// Gates the educationNumber 100 branch. This class sets it false in Start and again once the
    /// phrase has left, and never sets it true.
    /// </summary>
    public bool timeToShowChallenge;

    public void Awake()
    {
        // Loads the localization tables in Awake, ahead of this object's Start, so the Localize
        // calls there can find their keys.
        LocalizationManager.Read("Localization");

        // Maps the device language onto a table name. Ukrainian shares the Russian table, and any
        // language not listed falls to English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian:
                LocalizationManager.Language = "Russian";
                break;

            case SystemLanguage.Ukrainian:
                LocalizationManager.Language = "Russian";
                break;

            case SystemLanguage.Portuguese:
                LocalizationManager.Language = "Portuguese";
                break;

            case SystemLanguage.Italian:
                LocalizationManager.Language = "Italian";
                break;

            case SystemLanguage.Spanish:
                LocalizationManager.Language = "Spanish";
                break;

            case SystemLanguage.German:
                LocalizationManager.Language = "German";
                break;

            case SystemLanguage.French:
                LocalizationManager.Language = "French";
                break;

            default:
                LocalizationManager.Language = "English";
                break;
        }

        LocalizationManager.Language = "English";
    }

    // Use this for initialization
    void Start () {
        // Start resets the flags and places the phrase off screen at local (-1669, 411) and the
        // finger at world (283, 0). These are the same points the leaving slides return to, so
        // each lesson begins from its hidden state.
        finger.GetComponent<SpriteRenderer>().sprite = fingerOff;
        PlayerPrefs.SetInt("Education", 1);
        startEducation = true;
        timer = 0;
        timerForPause = 0;
        timerForPause2 = 0;
        showFingerOff = true;
        showFingerOn = false;
        beginShowPhrase = true;
        timeToShowChallenge = false;
        phrase.transform.localPosition = new Vector3(-1669, 411, 0);
        finger.transform.position = new Vector3(283, 0, 0);
        // educationMode stays true until the first phrase finishes sliding in, when Update sets it
        // false.
        player.GetComponent<ThrowTheHook>().educationMode = true;
        // Cases 2 to 5 aim the finger at (83.6, 37), while case 1 slides it to a fixed (83.6, 0)
        // in Update. Cases 6 and 100 start the phrase on the right at x = 1669 because their
        // slides come from that side.
        switch (educationNumber)
        {
            case 1:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.One.TapToCut");
                break;
            case 2:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Two.TapToCut");
                fingerDest = new Vector3(83.6f, 37, 0);
                break;
            case 3:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Three.TapToCut");
                fingerDest = new Vector3(83.6f, 37, 0);
                break;
            case 4:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Four.TapToCut");
                fingerDest = new Vector3(83.6f, 37, 0);
                break;
            case 5:              
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Five.TapToCut");
                fingerDest = new Vector3(83.6f, 37, 0);
                break;
            case 6:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Six.CollectSpecial");
                phrase.transform.localPosition = new Vector3(1669, 411, 0);
                break;
            case 100:
                phrase.GetComponent<Text>().text = LocalizationManager.Localize("Challenge.Continue1");
                phrase.transform.localPosition = new Vector3(1669, 411, 0);
                break;
        }
        firstStop = true;
        secondStop = false;
        thirdStop = false;
        stopTimer = false;
        showSecond = false;
        showThird = false;
        groundShowEnd = false;
        startShowAboutStars = false;
        beginShowAboutStars = false;
        finishShowAboutStars = false;
        PlayerPrefs.SetInt("4Ed", 0);
        // Clearing the tap key here means a value left in PlayerPrefs from an earlier session is
        // not taken as the first tap.
        PlayerPrefs.SetInt("EducationPressed", 0);
        
    }
	
	// Update is called once per frame
	void Update () {
		// startEducation is set once in Start and never cleared, so this body runs on every frame
		// after Start.
		if(startEducation == true)
        {
            switch (educationNumber)
            {
                case 1:
                    // Every 0.5 s the two finger flags flip together, which alternates the finger
                    // between its two sprites at the end of Update.
                    timer += Time.deltaTime;
                    if(timer > 0.5f)
                    {
                        timer = 0;
                        // Lesson 1 reads the tap key only inside the half-second tick, so a tap
                        // can wait up to 0.5 s before the phrase starts to leave.
                        if(PlayerPrefs.GetInt("EducationPressed") == 1)
                        {
                            finishShowPhrase = true;
                            PlayerPrefs.SetInt("EducationPressed",0);
                            player.GetComponent<ThrowTheHook>().educationMode = true;
                        }
                        showFingerOn = !showFingerOn;
                        showFingerOff = !showFingerOff;
                    }
                    if (beginShowPhrase == true)
                    {
                        // Lerp with a fixed factor moves the phrase a tenth of the remaining gap
                        // each frame, so timing depends on frame rate. From (-1669, 411) to (-500,
                        // 50) is about 1223 units, and 0.9^n × 1223 falls below the 5-unit stop
                        // after 53 frames.
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500,50,0), 0.1f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(83.6f, 0, 0), 0.1f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 50, 0)) < 5f)
                        {
                            beginShowPhrase = false;
                            // Only once the phrase has arrived is educationMode cleared on the
                            // player.
                            player.GetComponent<ThrowTheHook>().educationMode = false;
                        }
                    }

                    if(finishShowPhrase == true)
                    {
                        // The leaving slide uses 0.2 per frame, so the same 1223-unit trip back
                        // takes about 25 frames.
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.2f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(283, 0, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-1669, 411, 0)) < 5f)
                        {
                            finishShowPhrase = false;
                        }
                    }
                    break;
                case 2:
                    timer += Time.deltaTime;
                    if (timer > 0.5f)
                    {
                        timer = 0;
                        showFingerOn = !showFingerOn;
                        showFingerOff = !showFingerOff;
                    }
                    // Lesson 2 reads the tap key every frame. The first tap starts a 0.7 s pause
                    // timer. The second tap is recognised through fingerDest, which holds (71,
                    // 26.8) only after that pause has ended.
                    if(PlayerPrefs.GetInt("EducationPressed") == 1)
                    {
                        PlayerPrefs.SetInt("EducationPressed", 0);
                        finishShowPhrase = true;
                        if (firstStop)
                        {
                            stopTimer = true;
                            firstStop = false;
                        }
                        beginShowPhrase = false;
                        Debug.Log("education pressed");

                        // Unity's Vector3 == compares within a small tolerance, so this matches
                        // the literal assigned when the pause ends. The match releases the frozen
                        // player by making its body Dynamic again.
                        if(fingerDest == new Vector3(71f, 26.8f, 0))
                        {
                            Debug.Log("finger dest eq");
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        }

                        player.GetComponent<ThrowTheHook>().educationMode = true;

                    }
                    if(stopTimer == true)
                    {
                        timerForPause += Time.deltaTime;
                        // After 0.7 s the player is frozen with a Static body, and the second
                        // prompt slides in with the finger turned to 135 degrees.
                        if(timerForPause > 0.7f)
                        {
                            stopTimer = false;
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Two.TapToStay");
                            beginShowPhrase = true;
                            fingerDest = new Vector3(71f, 26.8f, 0);
                            finger.transform.rotation = Quaternion.Euler(0, 0, 135);
                        }
                    }           

                    if (beginShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500, 50, 0), 0.1f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, fingerDest, 0.1f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 50, 0)) < 5f)
                        {
                            beginShowPhrase = false;
                            // When a prompt has arrived, the Pause key is written to 0 as
                            // educationMode is cleared.
                            PlayerPrefs.SetInt("Pause", 0);
                            player.GetComponent<ThrowTheHook>().educationMode = false;
                        }
                    }

                    if (finishShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.2f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(283, 0, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-1669, 411, 0)) < 5f)
                        {
                            finishShowPhrase = false;
                        }
                    }
                    break;
                case 3:
                    timer += Time.deltaTime;
                    if (timer > 0.5f)
                    {
                        timer = 0;
                        showFingerOn = !showFingerOn;
                        showFingerOff = !showFingerOff;
                    }
                    // Lesson 3 takes three taps in order. The first starts a 0.7 s pause, the
                    // second releases the player and starts a 1 s timer, and the third releases it
                    // again with a push.
                    if (PlayerPrefs.GetInt("EducationPressed") == 1)
                    {
                        PlayerPrefs.SetInt("EducationPressed", 0);
                        finishShowPhrase = true;
                        // This check must stay before the secondStop block. On the second tap
                        // secondStop is still true here, so only the later block runs and clears
                        // it, and this branch waits for the third tap.
                        if (firstStop == false && secondStop == false)
                        {
                            Debug.Log("3 time");
                            
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            // The velocity saved when the player was frozen is scaled into a
                            // force. A saved velocity of (2, -1) gives a push of (480, -240).
                            player.GetComponent<Rigidbody2D>().AddForce(playerForce * 240);
                            stopTimer = false;
                            stopTimer2 = false;
                            beginShowPhrase = false;
                        }
                        if (firstStop)
                        {
                            Debug.Log("1 time");
                            stopTimer = true;
                            firstStop = false;
                        }
                        
                        beginShowPhrase = false;
                        if (secondStop)
                        {
                            Debug.Log("2 time");
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            fingerDest = new Vector3(83.6f, 37, 0);
                            secondStop = false;
                            stopTimer2 = true;
                        }
                        player.GetComponent<ThrowTheHook>().educationMode = true;

                    }
                    if (stopTimer == true)
                    {
                        timerForPause += Time.deltaTime;
                        if (timerForPause > 0.7f)
                        {
                            stopTimer = false;
                            // 4Ed is set to 11 here, 10 in lesson 4 and 12 in lesson 5. This class
                            // only writes the key.
                            PlayerPrefs.SetInt("4Ed", 11);
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Three.TapToStay");
                            beginShowPhrase = true;
                            fingerDest = new Vector3(-45.9f, 30, 0);
                            finger.transform.rotation = Quaternion.Euler(0, 0, 135);
                        }
                    }

                    if (stopTimer2 == true)
                    {
                        timerForPause2 += Time.deltaTime;
                        if (timerForPause2 > 1.0f)
                        {
                            stopTimer2 = false;
                            // The velocity is read before the body is made Static, because the
                            // saved value is what the third tap pushes with.
                            playerForce = player.GetComponent<Rigidbody2D>().velocity;
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Three.TapToCutAgain");
                            beginShowPhrase = true;
                            finger.transform.rotation = Quaternion.Euler(0, 0, 45);
                        }
                    }

                    if (beginShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500, 400, 0), 0.1f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, fingerDest, 0.1f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 400, 0)) < 5f)
                        {
                            beginShowPhrase = false;
                            // Stage flags advance when a prompt finishes arriving. After the first
                            // pause, secondStop is raised so the next tap takes the release
                            // branch. After the second pause, secondStop is already false, so only
                            // the third-stage flag is raised.
                            if (showSecond == false && firstStop == false)
                            {
                                secondStop = true;
                                showSecond = true;
                            }
                            if (showThird == false && secondStop == false)
                            {
                                thirdStop = true;
                                showThird = true;
                            }
                            player.GetComponent<ThrowTheHook>().educationMode = false;
                        }
                    }

                    if (finishShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.2f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(283, 0, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-1669, 411, 0)) < 5f)
                        {
                            finishShowPhrase = false;
                        }
                    }
                    break;
                // Lesson 4 follows lesson 3's three-tap order with different numbers. It uses a
                // 0.3 s first pause, a 1.65 s second pause, a finger aimed at (71, 26.8) and then
                // (89, 34), a push of 340 times the saved velocity, and faster phrase slides.
                case 4:
                    timer += Time.deltaTime;
                    if (timer > 0.5f)
                    {
                        timer = 0;
                        showFingerOn = !showFingerOn;
                        showFingerOff = !showFingerOff;
                    }
                    if (PlayerPrefs.GetInt("EducationPressed") == 1)
                    {
                        PlayerPrefs.SetInt("EducationPressed", 0);
                        finishShowPhrase = true;
                        beginShowPhrase = false;
                        if (firstStop == false && secondStop == false)
                        {
                            Debug.Log("3 time");
                         
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            player.GetComponent<Rigidbody2D>().AddForce(playerForce * 340);
                            stopTimer = false;
                            stopTimer2 = false;
                            beginShowPhrase = false;
                        }
                        if (firstStop)
                        {
                            Debug.Log("1 time");
                            stopTimer = true;
                            firstStop = false;
                        }
                        
                        if (secondStop)
                        {
                            Debug.Log("2 time");
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            fingerDest = new Vector3(89f, 34, 0);
                            secondStop = false;
                            stopTimer2 = true;
                        }
                        player.GetComponent<ThrowTheHook>().educationMode = true;

                    }
                    if (stopTimer == true)
                    {
                        timerForPause += Time.deltaTime;
                        if (timerForPause > 0.3f)
                        {
                            stopTimer = false;
                            PlayerPrefs.SetInt("4Ed", 10);
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Four.TapToStay");
                            beginShowPhrase = true;
                            fingerDest = new Vector3(71f, 26.8f, 0);
                            finger.transform.rotation = Quaternion.Euler(0, 0, 135);
                        }
                    }

                    if (stopTimer2 == true)
                    {
                        timerForPause2 += Time.deltaTime;
                        if (timerForPause2 > 1.65f)
                        {
                            stopTimer2 = false;
                            playerForce = player.GetComponent<Rigidbody2D>().velocity;
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Four.TapToCutAgain");
                            beginShowPhrase = true;
                            finger.transform.rotation = Quaternion.Euler(0, 0, 45);
                        }
                    }

                    if (beginShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500, 50, 0), 0.2f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, fingerDest, 0.1f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 50, 0)) < 5f)
                        {
                            beginShowPhrase = false;
                            if (showSecond == false && firstStop == false)
                            {
                                secondStop = true;
                                showSecond = true;
                            }
                            if (showThird == false && secondStop == false)
                            {
                                thirdStop = true;
                                showThird = true;
                            }
                            player.GetComponent<ThrowTheHook>().educationMode = false;
                        }
                    }

                    if (finishShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.3f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(283, 0, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-1669, 411, 0)) < 5f)
                        {
                            finishShowPhrase = false;
                        }
                    }
                    break;
                // Lesson 5 uses two taps. The first starts a 0.7 s pause that freezes the player,
                // and the second releases it with a push of 250 times the saved velocity.
                case 5:
                    timer += Time.deltaTime;
                    if (timer > 0.5f)
                    {
                        timer = 0;
                        showFingerOn = !showFingerOn;
                        showFingerOff = !showFingerOff;
                    }
                    if (PlayerPrefs.GetInt("EducationPressed") == 1)
                    {
                        PlayerPrefs.SetInt("EducationPressed", 0);
                        finishShowPhrase = true;
                        if (firstStop)
                        {
                            Debug.Log("1 time");
                            stopTimer = true;
                            firstStop = false;
                        }
                        beginShowPhrase = false;
                        if (secondStop)
                        {
                            Debug.Log("2 time");
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            player.GetComponent<Rigidbody2D>().AddForce(playerForce * 250);
                            fingerDest = new Vector3(83.6f, 37, 0);
                            secondStop = false;
                            stopTimer2 = true;
                            // The text goes back to the first prompt while the phrase is sliding
                            // away, ready for a later showing.
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Five.TapToCut");
                        }
                        player.GetComponent<ThrowTheHook>().educationMode = true;

                    }
                    if (stopTimer == true)
                    {
                        timerForPause += Time.deltaTime;
                        if (timerForPause > 0.7f)
                        {
                            stopTimer = false;
                            PlayerPrefs.SetInt("4Ed", 12);
                            // Velocity is captured before the body turns Static so the second tap
                            // can restore the motion.
                            playerForce = player.GetComponent<Rigidbody2D>().velocity;
                            player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Five.TapToStay");
                            beginShowPhrase = true;
                            fingerDest = new Vector3(142.9f, -36.1f, 0);
                            finger.transform.rotation = Quaternion.Euler(0, 0, 135);
                        }
                    }

                    if (beginShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500, 50, 0), 0.2f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, fingerDest, 0.1f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 50, 0)) < 5f)
                        {
                            beginShowPhrase = false;
                            if (showSecond == false && firstStop == false)
                            {
                                secondStop = true;
                                showSecond = true;
                            }
                            player.GetComponent<ThrowTheHook>().educationMode = false;
                        }
                    }

                    if (finishShowPhrase == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.3f);
                        finger.transform.position = Vector3.Lerp(finger.transform.position, new Vector3(283, 0, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-1669, 411, 0)) < 5f)
                        {
                            finishShowPhrase = false;
                        }
                    }

                    // Once ThrowTheHook reports educationFinish, the stars message is set a single
                    // time. startShowAboutStars stays true afterwards, so the text is not
                    // rewritten each frame.
                    if(player.GetComponent<ThrowTheHook>().educationFinish == true && startShowAboutStars == false)
                    {
                        startShowAboutStars = true;
                        beginShowAboutStars = true;
                        phrase.GetComponent<Text>().text = LocalizationManager.Localize("Education.Five.AboutStars");
                    }

                    if (beginShowAboutStars == true)
                    {
                        // The stars message stops at (-500, 125), higher than the other lesson 5
                        // prompts.
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-500, 125, 0), 0.2f);
                        if (Vector3.Distance(phrase.transform.localPosition, new Vector3(-500, 125, 0)) < 5f)
                        {
                            beginShowAboutStars = false;
                        }
                    }

                    // While FinishRoundScript reports everybodyDissapear, the phrase keeps easing
                    // toward its hidden spot with no stop condition.
                    if (finishRound.GetComponent<FinishRoundScript>().everybodyDissapear == true)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(-1669, 411, 0), 0.3f);

                    }

                    break;
                case 6:
                    // Lesson 6 has no tap handling. The phrase eases toward (500, 50) from the
                    // right and, after 5 s, toward (1800, 50). The finger flags are never flipped
                    // here, so the finger keeps the fingerOff sprite.
                    if (!finishShowPhrase)
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(500, 50, 0), 0.2f);
                    }
                    else
                    {
                        phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(1800, 50, 0), 0.2f);
                    }
                    timer += Time.deltaTime;
                    if (timer > 5f)
                    {
                        timer = 0;
                        finishShowPhrase = true;
                    }
                    break;
                case 100:
                    // Nothing moves until timeToShowChallenge is true, and the timer advances only
                    // while it is. The text changes between 2.2 s and 2.5 s, the phrase leaves
                    // after 4.4 s, and the flag is cleared within 1 unit of (1800, 50), which
                    // halts this branch.
                    if (timeToShowChallenge)
                    {
                        if (!finishShowPhrase)
                        {
                            phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(500, 50, 0), 0.2f);
                        }
                        else
                        {
                            phrase.transform.localPosition = Vector3.Lerp(phrase.transform.localPosition, new Vector3(1800, 50, 0), 0.2f);
                            if (Vector3.Distance(phrase.transform.localPosition, new Vector3(1800, 50, 0)) < 1f)
                            {
                                timeToShowChallenge = false;
                            }
                        }
                        timer += Time.deltaTime;
                        // The text is rewritten with the same string on every frame inside this
                        // 0.3 s window.
                        if (timer > 2.2f && timer < 2.5f)
                        {
                            phrase.GetComponent<Text>().text = LocalizationManager.Localize("Challenge.Continue2");
                        }
                        if (timer > 4.4f)
                        {
                            finishShowPhrase = true;
                        }
                    }
                    break;
                    
            }

            // The two flags start opposite and every toggle flips both, so exactly one of these
            // blocks runs each frame. The pressed sprite is drawn at scale 18 and the idle one at
            // 20.
            if (showFingerOn)
            {
                finger.GetComponent<SpriteRenderer>().sprite = fingerOn;
                finger.transform.localScale = new Vector3(18, 18, 1);
            }
            if (showFingerOff)
            {
                finger.GetComponent<SpriteRenderer>().sprite = fingerOff;
                finger.transform.localScale = new Vector3(20, 20, 1);
            }
        }
	}
}
