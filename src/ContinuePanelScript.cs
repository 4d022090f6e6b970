/*
 * Drives a slide-in panel offering a continue for money or by ad button, with a five-second
 * countdown. startToShow prices the continue from the score and starts the slide-in. Update then
 * runs the countdown and, at five seconds, calls Controller.ContinuePanelFinishing and slides the
 * panel back down. Meanwhile the ad button pulses between 0.9 and 1.1 scale for as long as the
 * object is active.
 */
using Assets.SimpleLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ContinuePanelScript : MonoBehaviour
{
    public GameObject continueAdButton;
    public GameObject continueMoneyButton;
    public GameObject continueText;
    public GameObject timer;
    public GameObject controller;
    public GameObject restartText;
    public GameObject restartObj;
    public GameObject continueMoneyTextCont, continueMoneyTextPrice;

    /// <summary>
    /// popup is set only by startToShow and cleared when the countdown ends, which sets popdown for
    /// the slide-out.
    /// </summary>
    private bool popup, popdown;
    /// <summary>
    /// These alternate so the ad button pulses; after Start exactly one of them is true.
    /// </summary>
    private bool scaleUp, scaleDown;
    private float time;

    public void Awake()
    {
        LocalizationManager.Read("Localization");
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
        continueText.GetComponent<Text>().text = LocalizationManager.Localize("GameOver.Continue");
        continueAdButton.GetComponentInChildren<Text>().text = LocalizationManager.Localize("Game.Continue");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Parks the panel 1500 units below its rest point until startToShow begins the slide-in.
        transform.localPosition = new Vector3(0, -1500, 0);
        popup = false;
        popdown = false;
        scaleUp = true;
        scaleDown = false;
        time = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (popup)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, 0, 0), 0.18f);
            // The cast truncates, so time 0 to 0.99 shows 5 and time 4.5 shows 1.
            timer.GetComponent<Text>().text = (5 - (int)time).ToString();
            time += Time.deltaTime;
            // time is not reset here or in startToShow, so the countdown runs once per scene load.
            if (time >= 5f)
            {
                controller.GetComponent<Controller>().ContinuePanelFinishing();
                popup = false;
                popdown = true;
            }
        }
        if (popdown)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(0, -1500, 0), 0.2f);
        }
        if (scaleUp)
        {
            continueAdButton.transform.localScale = Vector3.Lerp(continueAdButton.transform.localScale, new Vector3(1.1f, 1.1f, 1), 0.07f);
            // Lerp only approaches its target and never reaches it, so a 0.05 tolerance is needed
            // for the pulse to reverse.
            if (Vector3.Distance(continueAdButton.transform.localScale, new Vector3(1.1f, 1.1f, 1)) < 0.05f)
            {
                scaleUp = false;
                scaleDown = true;
            }
        }
        if (scaleDown)
        {
            continueAdButton.transform.localScale = Vector3.Lerp(continueAdButton.transform.localScale, new Vector3(0.9f, 0.9f, 1), 0.07f);
            if (Vector3.Distance(continueAdButton.transform.localScale, new Vector3(0.9f, 0.9f, 1)) < 0.05f)
            {
                scaleUp = true;
                scaleDown = false;
            }
        }
    }

    public void startToShow(int challengeScore)
    {
        popup = true;
        // Integer division sets the price per full ten points, so a score of 47 costs 4 * 15 = 60.
        // Any score under 10 gives 0, which becomes the 50 minimum.
        int money = challengeScore / 10;
        money *= 15;
        if (money == 0)
            money = 50;
        // GetInt returns 0 when "Money" was never saved. A player who can't pay loses the money
        // button, and the restart control moves to y = -212.
        if(PlayerPrefs.GetInt("Money") < money)
        {
            continueMoneyButton.SetActive(false);
            restartText.GetComponent<Text>().text = LocalizationManager.Localize("Game.Restart");
            restartObj.transform.localPosition = new Vector3(restartObj.transform.localPosition.x, -212, 0);
        }
        else
        {
            continueMoneyTextPrice.GetComponent<Text>().text = money.ToString();
            continueMoneyTextCont.GetComponent<Text>().text = LocalizationManager.Localize("Game.Continue");
            restartText.GetComponent<Text>().text = LocalizationManager.Localize("Game.Restart");
        }
    }
}
