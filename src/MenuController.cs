/*
 * Drives the main menu scene. On wake it starts analytics, fills in localized texts and signs the
 * player in to Google Play Games. On start it seeds or migrates the PlayerPrefs save data, then
 * reads it to set the sound and vibrate icons, the money, star and special counters, and the hint
 * markers. Every animation is a set of boolean flags that Update checks each frame; it eases
 * objects toward fixed local positions with Vector3.Lerp and flips flags when a distance threshold
 * is crossed, so one phase starts the next. The public button handlers snap the layout to its rest
 * pose, set loadingName and raise startLoadingLevel, after which Update slides everything off
 * screen and loads that scene. While the rate panel is up, showingRatePanel makes most buttons do
 * nothing until Later, Never or Rate hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using Assets.SimpleLocalization;
using GameAnalyticsSDK;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Needs an AudioSource on the same GameObject, fetched in Start, and every public GameObject and
/// sprite field assigned in the Inspector, since Awake and Start dereference them directly.
/// </summary>
public class MenuController : MonoBehaviour {

	/// <summary>
	/// Phase flags for the intro. startAnimationTop drops the play buttons and swing in, and its
	/// progress raises startAnimationBottom and moneyAppeared. The scaleTop pair then pulses the
	/// play buttons back and forth until a button press clears them.
	/// </summary>
	private bool startAnimationTop, startAnimationBottom, scaleTopUp, scaleTopDown, scaleBottomUp, scaleBottomDown, moneyAppeared;

	/// <summary>
	/// Set by a button handler. While it is true, Update moves the layout off screen and loads the
	/// scene named in loadingName once the layout is far enough up.
	/// </summary>
	private bool startLoadingLevel;

	private Vector3 topScaleUp, bottomScaleUp;
	/// <summary>
	/// Scene name passed to SceneManager.LoadScene; it is set only by the button handlers, just
	/// before startLoadingLevel is raised.
	/// </summary>
	private string loadingName;
	public Sprite[] clouds = new Sprite[4];
	public Sprite SoundOffSprite;
	public Sprite SoundOnSprite;
	public Sprite ChallengeOpenSprite;
	public Sprite VibrateOnSprite;
	public Sprite VibrateOffSprite;
	public AudioClip buttonClick;
	/// <summary>
	/// AudioSource for the click sound, read from this GameObject in Start; the handlers play
	/// through it only when the Music pref is 1.
	/// </summary>
	private AudioSource audio;
	/// <summary>
	/// Achievement id reported with 100 progress from Start when every level has all three stars.
	/// </summary>
	private const string ach9 = "ACHIEVEMENT_ID_9_PLACEHOLDER";
	private const string ach10 = "ACHIEVEMENT_ID_10_PLACEHOLDER";

	public GameObject mountains, holm, tree1, tree2, cloud1, cloud2, sun, playLevel, playChallenge, soundButton, adfreeButton, leaderboardButton, lookButton, vibrateButton, voskl, voskl2;
	public GameObject moneyText, moneySign, starSign, specialSign, starText, specialText, openChallenge, afterChallenge, swing, theball;
	private float rotateZ = 2f;

	/// <summary>
	/// Each Up/Down or Left/Right pair is a two-state loop: when one side reaches its target,
	/// Update clears it and sets the other, so the motion repeats. graphicsUp runs once at start,
	/// and graphicsDown runs from a button press until the scene changes.
	/// </summary>
	private bool sunMoveLeft, sunMoveRight, cloud1MoveLeft, cloud1MoveRight, cloud2MoveLeft, cloud2MoveRight, graphicsUp, graphicsDown, vosklUp, vosklDown, vosklUp2, vosklDown2;

	/// <summary>
	/// Rate prompt UI. Start decides whether it rises, and the three rate handlers send it back
	/// down.
	/// </summary>
	public GameObject ratePanel, rateText, rateNeverButton, rateLaterButton, rateButton;
	private bool ratePanelUp, ratePanelDown;

	/// <summary>
	/// True while the rate prompt is on screen; the scene, shop, challenge, sound and vibrate
	/// handlers do nothing while it is set.
	/// </summary>
	private bool showingRatePanel;

	/// <summary>
	/// Alternating flags that rock the swing between +8.5 and -8.5 degrees about z; they start once
	/// the play buttons are nearly in place.
	/// </summary>
	private bool swingLeft, swingRight;

	public void Awake () {     
		GameAnalytics.Initialize ();

		// Loads the localization table named Localization. Localize below looks keys up in it, so
		// this must come before the text assignments.
		LocalizationManager.Read ("Localization");

		switch (Application.systemLanguage) {
		case SystemLanguage.Russian:
			LocalizationManager.Language = "Russian";
			break;
		case SystemLanguage.Belarusian:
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
	
		// The texts assigned below are looked up in whatever language is set at this point.
		LocalizationManager.Language = "English";
		openChallenge.GetComponent<Text>().text = LocalizationManager.Localize("Main.Open");
		afterChallenge.GetComponent<Text>().text = LocalizationManager.Localize("Main.After");

		rateText.GetComponent<Text>().text = LocalizationManager.Localize("Main.RateText");
		rateLaterButton.GetComponentInChildren<Text>().text = LocalizationManager.Localize("Main.LaterText");
		rateNeverButton.GetComponentInChildren<Text>().text = LocalizationManager.Localize("Main.NeverText");
		rateButton.GetComponentInChildren<Text>().text = LocalizationManager.Localize("Main.RateButtonText");
       
		// Activating Play Games makes it the Social platform, so Authenticate, ReportProgress and
		// ShowLeaderboardUI in this class go to Google Play Games. It has to run before the first
		// Social call.
		GooglePlayGames.PlayGamesPlatform.Activate ();
		// ProcessAuthentication stores the player's name in PlayerPrefs on success.
		Social.localUser.Authenticate(ProcessAuthentication);

	}

	void Start () {
		// Cached here because every click sound below plays through it.
		audio = GetComponent<AudioSource> ();

		voskl2.SetActive (false);

		// TryCounter is reset to 0 each time the menu starts.
		PlayerPrefs.SetInt ("TryCounter", 0);
		// First-launch defaults, written once because FirstLaunch exists afterwards: level 1
		// unlocked, 107 levels, sound on, 20 views with only View1 owned, no money, Ad set to 1,
		// and every level given 2 stars.
		if (!PlayerPrefs.HasKey ("FirstLaunch")) {
			PlayerPrefs.SetInt ("FirstLaunch", 1);
			PlayerPrefs.SetInt ("lastLevel", 1);
			PlayerPrefs.SetInt ("LevelsCount", 107);
			PlayerPrefs.SetInt ("Music", 1);
			PlayerPrefs.SetInt ("ViewsCount", 20);
			// Loops 1..20, writing View1 to View20 as Empty; View1 is then overwritten as owned.
			for (int i = 1; i <= PlayerPrefs.GetInt ("ViewsCount"); i++) {
				PlayerPrefs.SetString ("View" + i.ToString (), "Empty");
			}
			PlayerPrefs.SetInt ("View", 1);
			PlayerPrefs.SetString ("View1", "Buyed");
			PlayerPrefs.SetInt ("Money", 0);
			PlayerPrefs.SetInt ("Ad", 1);
			// Every level from 1 to 107 starts at 2 stars, so a fresh install shows 214/321 in the
			// star counter below.
			for (int i = 1; i <= 107; i++) {
				PlayerPrefs.SetInt ("Level" + i.ToString () + "Stars", 2);
			}
		}

		// A one-time data step keyed on Show20Level; on a fresh install it runs in the same Start
		// right after the block above. It sets Vibrate and OpenChallenge, which the code below
		// reads. PlayerPrefs.GetInt returns 0 for a missing key, so without this block vibrate
		// would show as off and the challenge would count as open from level 0.
		if (!PlayerPrefs.HasKey ("Show20Level")) {
			
			PlayerPrefs.SetInt ("Show20Level", 0);
			for (int i = 0; i < 107; i++) {
				PlayerPrefs.SetInt ("Level" + i.ToString () + "Special", 0);
			}
			// Levels 1 to 14 get Special = 1, so a new player's special counter reads 14/107.
			for (int i = 1; i <= 14; i++) {
				PlayerPrefs.SetInt ("Level" + i.ToString () + "Special", 1);
			}

			// Players already past level 10 get Show20Level = 1.
			if (PlayerPrefs.GetInt ("lastLevel") > 10) {
				PlayerPrefs.SetInt ("Show20Level", 1);
			}

			// Writes Empty only into View1..View20 keys that do not exist yet, leaving owned or
			// already set views as they are.
			for (int i = 1; i <= PlayerPrefs.GetInt ("ViewsCount"); i++) {
				if (!PlayerPrefs.HasKey ("View" + i.ToString ())) {
					PlayerPrefs.SetString ("View" + i.ToString (), "Empty");
				}
			}
			for (int i = 1; i <= PlayerPrefs.GetInt ("ViewsCount"); i++) {
				PlayerPrefs.GetInt ("Level" + i.ToString () + "Special", 0);
			}
			PlayerPrefs.SetInt ("LevelsCount", 107);
			PlayerPrefs.SetInt ("ViewsCount", 20);
			PlayerPrefs.SetInt ("SecondLaunch", 1);
			PlayerPrefs.SetInt ("Vibrate", 1);
			PlayerPrefs.SetInt ("OpenChallenge", 20);
		}

		// RateOfferCount counts menu starts toward the rate prompt; the check at the end of Start
		// uses it.
		if (!PlayerPrefs.HasKey ("RateOfferCount")) {
			PlayerPrefs.SetInt ("RateOfferCount", 0);
		}


		// Icons follow the saved prefs: 0 shows the off sprite, and any other value shows the on
		// sprite.
		if (PlayerPrefs.GetInt ("Music") == 0) {
			soundButton.GetComponent<Image> ().sprite = SoundOffSprite;
		} else {
			soundButton.GetComponent<Image> ().sprite = SoundOnSprite;
		}
		if (PlayerPrefs.GetInt ("Vibrate") == 0) {
			vibrateButton.GetComponent<Image> ().sprite = VibrateOffSprite;
		} else {
			vibrateButton.GetComponent<Image> ().sprite = VibrateOnSprite;
		}

		// The first marker pulses only when the player has at least 15000 money and at least one
		// of View1..View20 is still Empty; otherwise it is hidden. Example: 20000 money with all
		// 20 views owned hides it.
		if (PlayerPrefs.GetInt ("Money") >= 15000) {
			bool hasEmptyView = false;
			for (int i = 1; i <= PlayerPrefs.GetInt ("ViewsCount"); i++) {
				if (PlayerPrefs.GetString ("View" + i.ToString ()) == "Empty") {
					hasEmptyView = true;
				}
			}
			if (hasEmptyView) {
				vosklUp = true;
				vosklDown = false;
			} else {
				voskl.SetActive (false);
				vosklUp = false;
				vosklDown = false;
			}
		} else {
			voskl.SetActive (false);
		}
		// OpenChallenge, which is 20 after the step above, is the level at which the challenge
		// counts as open. At that point the locked-challenge texts are hidden, and a player with
		// exactly 0 money also gets the second marker pulsing.
		if (PlayerPrefs.GetInt ("lastLevel") >= PlayerPrefs.GetInt ("OpenChallenge")) {
			openChallenge.SetActive (false);
			afterChallenge.SetActive (false);


			if (PlayerPrefs.GetInt ("Money") == 0) {
				voskl2.SetActive (true);
				vosklDown2 = false;
				vosklUp2 = true;
			}
		}
		if (PlayerPrefs.GetInt ("lastLevel") >= PlayerPrefs.GetInt ("OpenChallenge")) {
			openChallenge.SetActive (false);
			afterChallenge.SetActive (false);
		}

		moneyText.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Money").ToString ();

		// Start positions are off screen. The play buttons sit 1036 units above their rest spots,
		// the counters 500 and the swing 282, and the bottom buttons 600 to 900 below, so the
		// Lerps in Update slide them in.
		playLevel.transform.localPosition = new Vector3 (-169.5f, 1008f, 0f);
		playChallenge.transform.localPosition = new Vector3 (169.5f, 1008f, 0f);

		moneyText.transform.localPosition =  new Vector3 (534.4f, 827.43f, 0f);
		moneySign.transform.localPosition =  new Vector3 (406.41f, 827.43f, 0f);

		specialText.transform.localPosition =  new Vector3 (534.4f, 695f, 0f);
		specialSign.transform.localPosition =  new Vector3 (406.41f, 697.57f, 0f);

		starText.transform.localPosition =  new Vector3 (536.25f, 762.2f, 0f);
		starSign.transform.localPosition =  new Vector3 (406.41f, 765f, 0f);

		swing.transform.localPosition = new Vector3 (0f, 765f, 0f);
		theball.transform.localPosition = new Vector3 (0f, 643f, 0f);

		// Look, adfree, leaderboard and sound each start 100 lower than the one before, so with
		// their different Lerp fractions they arrive one after another.
		lookButton.transform.localPosition = new Vector3 (-350f, -830f, 0f);
		adfreeButton.transform.localPosition = new Vector3 (-175f, -930f, 0f);
		leaderboardButton.transform.localPosition = new Vector3 (0f, -1030f, 0f);
		soundButton.transform.localPosition = new Vector3 (175f, -1130f, 0f);
		vibrateButton.transform.localPosition = new Vector3 (350f, -830f, 0f);

		// Peak scale for the pulse: the play buttons ease up to 8.8 and back down to 8.
		topScaleUp = new Vector3 (8.8f, 8.8f, 1f);
		bottomScaleUp = new Vector3 (8.5f, 8.5f, 1f);

		// Only the top phase starts here; Update raises the others as it progresses.
		startAnimationTop = true;
		startAnimationBottom = false;
		moneyAppeared = false;

		scaleTopUp = false;
		scaleTopDown = false;
		scaleBottomUp = false;
		scaleBottomDown = false;

		startLoadingLevel = false;

		Social.localUser.Authenticate((bool success) => {
		});

		// Star total over levels 1..LevelsCount, shown as earned over three per level.
		int starsCount = 0;
		for (int i = 1; i <= PlayerPrefs.GetInt ("LevelsCount"); i++){
			starsCount += PlayerPrefs.GetInt ("Level" + i.ToString () + "Stars");
		}
		starText.GetComponent<Text> ().text = starsCount.ToString () + "/" + (PlayerPrefs.GetInt("LevelsCount") * 3).ToString ();


		// Counts levels whose Special pref is 1, from 1 to LevelsCount; Level0Special is outside
		// this range.
		int specialCount = 0;
		for (int i = 1; i <= PlayerPrefs.GetInt ("LevelsCount"); i++){
			if (PlayerPrefs.GetInt ("Level" + i.ToString () + "Special") == 1) {
				specialCount += 1;
			}
		}
		specialText.GetComponent<Text> ().text = specialCount.ToString () + "/" + PlayerPrefs.GetInt("LevelsCount");

		// All three stars on all 107 levels makes 321, which reports ach9.
		if (starsCount == PlayerPrefs.GetInt("LevelsCount") * 3) {
			GetAchievement (ach9);
		}

		// Background pieces also start displaced: the mountains and hill sit low and the trees far
		// off to each side. The sun and clouds are fully transparent until the graphicsUp phase
		// fades them in.
		mountains.transform.localPosition = new Vector3 (70.5f, -605.5f, 0f);
		holm.transform.localPosition = new Vector3 (-153f, -476f, 0f);
		tree1.transform.localPosition = new Vector3 (1655f, -20.4f, 0f);
		tree2.transform.localPosition = new Vector3 (-1655f, -20.4f, 0f);
		sun.transform.localPosition = new Vector3 (-548f, 240.6f, 0f);
		cloud1.transform.localPosition = new Vector3 (566.5f, 154f, 0f);
		cloud2.transform.localPosition = new Vector3 (-566.5f, -35.64f, 0f);

		sun.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
		cloud1.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);
		cloud2.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 0f);

		// The sun starts moving toward -548, where it already sits, so the first Update flips it
		// to move toward -263. cloud1 likewise flips at once to head for -439, while cloud2 heads
		// straight for 596.
		sunMoveLeft = false;
		sunMoveRight = true;
		cloud1MoveLeft = true;
		cloud1MoveRight = false;
		cloud2MoveRight = true;
		cloud2MoveLeft = false;

		graphicsUp = true;
		graphicsDown = false;

		ratePanel.transform.localPosition = new Vector3 (0f, -900f, 0f);
		showingRatePanel = false;
		ratePanelDown = false;

		// The prompt shows only when RateOfferCount is at least 4 and lastLevel is above 20. The
		// count goes up by one on every start, after this check, so from 0 it first qualifies on
		// the fifth menu start. Later resets it to 0 for another five starts, while Never and Rate
		// push it to -1000000, so it takes a million more starts to reach 4 again.
		if (PlayerPrefs.GetInt ("RateOfferCount") >= 4 && PlayerPrefs.GetInt ("lastLevel") > 20) {
			ratePanelUp = true;
			showingRatePanel = true;
		}

		PlayerPrefs.SetInt ("RateOfferCount", PlayerPrefs.GetInt ("RateOfferCount") + 1);
	}

	void Update () {

		if (ratePanelUp) {
			// Lerp with a fixed fraction closes that share of the remaining gap each frame, so the
			// motion eases out. The panel rises from -900 at 7 percent a frame, and the flag
			// clears within 1 unit of the target; the same pattern drives every animation below.
			ratePanel.transform.localPosition = Vector3.Lerp (ratePanel.transform.localPosition,new Vector3 (0f,0f,0f),0.07f);
			if (Vector3.Distance (ratePanel.transform.localPosition, new Vector3 (0, 0f, 0f)) < 1f) {
				ratePanelUp = false;
			}
		}
		if (ratePanelDown) {
			ratePanel.transform.localPosition = Vector3.Lerp (ratePanel.transform.localPosition,new Vector3 (0f,-900f,0f),0.14f);
			if (Vector3.Distance (ratePanel.transform.localPosition, new Vector3 (0, -900f, 0f)) < 1f) {
				ratePanelDown = false;
			}
		}

		// Example: playLevel starts 1036 units above its target, and at 14 percent a frame the gap
		// is about 891 after one frame. The bottom buttons, counters and swing start once the gap
		// is under 30, before this phase ends at under 1.
		if (startAnimationTop) {
			playLevel.transform.localPosition = Vector3.Lerp (playLevel.transform.localPosition, new Vector3 (-169.5f, -28f, 0f), 0.14f);
			playChallenge.transform.localPosition = Vector3.Lerp (playChallenge.transform.localPosition, new Vector3 (169.5f, -28f, 0f), 0.2f);
			swing.transform.localPosition = Vector3.Lerp(swing.transform.localPosition, new Vector3(0f, 483.29f, 0f), 0.15f);
			theball.transform.localPosition = Vector3.Lerp(theball.transform.localPosition, new Vector3(0f, 143f, 0f), 0.15f);

			if (Vector3.Distance (playLevel.transform.localPosition, new Vector3 (-169.5f, -28f, 0f)) < 30f) {
				startAnimationBottom = true;
				moneyAppeared = true;
				swingRight = true;
			}

			if (Vector3.Distance (playLevel.transform.localPosition, new Vector3 (-169.5f, -28f, 0f)) < 1f) {
				startAnimationTop = false;
			}
		}

		if (startAnimationBottom) {
			lookButton.transform.localPosition = Vector3.Lerp (lookButton.transform.localPosition, new Vector3 (-350f, -230f, 0f), 0.18f);
			adfreeButton.transform.localPosition = Vector3.Lerp (adfreeButton.transform.localPosition, new Vector3 (-175f, -230f, 0f), 0.16f);
			leaderboardButton.transform.localPosition = Vector3.Lerp (leaderboardButton.transform.localPosition, new Vector3 (0f, -230f, 0f), 0.14f);
			soundButton.transform.localPosition = Vector3.Lerp (soundButton.transform.localPosition, new Vector3 (175f, -230f, 0f), 0.12f);
			vibrateButton.transform.localPosition = Vector3.Lerp (vibrateButton.transform.localPosition, new Vector3 (350f, -230f, 0f), 0.08f);
			// The pulse is started once, when the sound button is within 30 units. After that one
			// of the two scale flags is always set, so the guard keeps it from being restarted.
			if (!scaleTopUp && !scaleTopDown) {
				if (Vector3.Distance (soundButton.transform.localPosition, new Vector3 (175f, -230f, 0f)) < 30f) {
					scaleTopUp = true;
				}
			}
			if (Vector3.Distance (soundButton.transform.localPosition, new Vector3 (175f, -230f, 0f)) < 1f) {
				startAnimationBottom = false;
				scaleBottomUp = true;
			}
		}

		if (moneyAppeared) {
			moneyText.transform.localPosition = Vector3.Lerp (moneyText.transform.localPosition, new Vector3 (534.4f, 327.43f), 0.08f);
			moneySign.transform.localPosition = Vector3.Lerp (moneySign.transform.localPosition, new Vector3 (406.41f, 327.43f), 0.08f);
		
			starText.transform.localPosition = Vector3.Lerp (starText.transform.localPosition, new Vector3 (536.25f, 262.2f, 0f), 0.08f);
			starSign.transform.localPosition = Vector3.Lerp (starSign.transform.localPosition, new Vector3 (406.41f, 265f, 0f), 0.08f);

			specialText.transform.localPosition = Vector3.Lerp (specialText.transform.localPosition, new Vector3 (534.4f, 195f, 0f), 0.08f);
			specialSign.transform.localPosition = Vector3.Lerp (specialSign.transform.localPosition, new Vector3 (406.41f, 197.57f, 0f), 0.08f);

			// All six counter pieces start 500 above their targets and use the same 0.08 fraction,
			// so testing moneySign alone stops them together.
			if (Vector3.Distance (moneySign.transform.localPosition, new Vector3 (406.41f, 327.43f)) < 0.2f) {
				moneyAppeared = false;
			}
		}

		if (scaleTopUp) {
			playLevel.transform.localScale = Vector3.Lerp (playLevel.transform.localScale, topScaleUp, 0.15f);
			lookButton.transform.localScale = Vector3.Lerp (lookButton.transform.localScale, new Vector3 (9f, 9f, 9f), 0.05f);
			// The challenge button joins the pulse only once it is open, that is, when lastLevel
			// reaches OpenChallenge. The look button eases toward 9 and then 7 alongside, at a
			// slower 0.05.
			if (PlayerPrefs.GetInt ("lastLevel") >= PlayerPrefs.GetInt ("OpenChallenge")) {
				playChallenge.transform.localScale = Vector3.Lerp (playChallenge.transform.localScale, topScaleUp, 0.15f);
			}
			// Direction switches when playLevel's scale is within 0.15 of 8.8 and within 0.05 of
			// 8, so the pulse never stops by itself; the button handlers clear both flags.
			if (Vector3.Distance (playLevel.transform.localScale, topScaleUp) < 0.15f) {
				scaleTopUp = false;
				scaleTopDown = true;
			}
		}

		if (scaleTopDown) {
			playLevel.transform.localScale = Vector3.Lerp (playLevel.transform.localScale, new Vector3 (8f, 8f, 8f), 0.15f);
			if (PlayerPrefs.GetInt ("lastLevel") >= PlayerPrefs.GetInt ("OpenChallenge")) {
				playChallenge.transform.localScale = Vector3.Lerp (playChallenge.transform.localScale, new Vector3 (8f, 8f, 8f), 0.15f);
			}
			lookButton.transform.localScale = Vector3.Lerp (lookButton.transform.localScale, new Vector3 (7f, 7f, 7f), 0.05f);
			if (Vector3.Distance (playLevel.transform.localScale, new Vector3 (8f, 8f, 8f)) < 0.05f) {
				scaleTopUp = true;
				scaleTopDown = false;
			}
		}

		// The first marker pulses between scales 0.12 and 0.08, switching when within 0.01 of
		// each.
		if (vosklUp) {
			voskl.transform.localScale = Vector3.Lerp (voskl.transform.localScale, new Vector3 (0.12f, 0.12f, 1f), 0.06f);
			if (Vector3.Distance (voskl.transform.localScale, new Vector3 (0.12f, 0.12f, 1f)) < 0.01f) {
				vosklUp = false;
				vosklDown = true;
			}
		}
		if (vosklDown) {
			voskl.transform.localScale = Vector3.Lerp (voskl.transform.localScale, new Vector3 (0.08f, 0.08f, 1f), 0.06f);
			if (Vector3.Distance (voskl.transform.localScale, new Vector3 (0.08f, 0.08f, 1f)) < 0.01f) {
				vosklDown = false;
				vosklUp = true;
			}
		}

		// The second marker pulses between scales 0.17 and 0.13 in the same way.
		if (vosklUp2) {
			voskl2.transform.localScale = Vector3.Lerp (voskl2.transform.localScale, new Vector3 (0.17f, 0.17f, 1f), 0.06f);
			if (Vector3.Distance (voskl2.transform.localScale, new Vector3 (0.17f, 0.17f, 1f)) < 0.01f) {
				vosklUp2 = false;
				vosklDown2 = true;
			}
		}
		if (vosklDown2) {
			voskl2.transform.localScale = Vector3.Lerp (voskl2.transform.localScale, new Vector3 (0.13f, 0.13f, 1f), 0.06f);
			if (Vector3.Distance (voskl2.transform.localScale, new Vector3 (0.13f, 0.13f, 1f)) < 0.01f) {
				vosklDown2 = false;
				vosklUp2 = true;
			}
		}
		if (swingRight) {
			swing.transform.localRotation = Quaternion.Lerp (swing.transform.localRotation, Quaternion.Euler (swing.transform.localRotation.x, swing.transform.localRotation.y, 8.5f), 0.03f);
			// eulerAngles.z is reported in 0..360. The rightward swing flips once z lies between
			// 7.7 and 10, just short of the 8.5 target that Lerp approaches slowly at 3 percent a
			// frame.
			if (swing.transform.localRotation.eulerAngles.z > 7.7f && swing.transform.localRotation.eulerAngles.z < 10f) {
				swingRight = false;
				swingLeft = true;
			}
		}
		if (swingLeft) {
			swing.transform.localRotation = Quaternion.Lerp (swing.transform.localRotation, Quaternion.Euler (swing.transform.localRotation.x, swing.transform.localRotation.y, -8.5f), 0.03f);
			// A rotation of -8.5 degrees reads as 351.5 here, so the leftward swing flips back
			// once z falls inside 351 to 352.3.
			if (swing.transform.localRotation.eulerAngles.z < 352.3f && swing.transform.localRotation.eulerAngles.z > 351f) {
				swingRight = true;
				swingLeft = false;
			}
		}

		// The handlers snap every piece to its rest pose before raising this flag, so the exit
		// always starts from the same layout.
		if (startLoadingLevel) {
			playLevel.transform.localPosition = Vector3.Lerp (playLevel.transform.localPosition, new Vector3 (-169.5f, 1008f, 0f), 0.2f);
			playChallenge.transform.localPosition = Vector3.Lerp (playChallenge.transform.localPosition, new Vector3 (169.5f, 1008f, 0f), 0.2f);
			swing.transform.localPosition = Vector3.Lerp(swing.transform.localPosition, new Vector3(0f, 865f, 0f), 0.25f);
			theball.transform.localPosition = Vector3.Lerp(theball.transform.localPosition, new Vector3(0f, 743f, 0f), 0.25f);


			// playChallenge's x stays at 169.5 on this path, so this distance never drops below
			// 169.5, and the bottom buttons and counters slide out on every frame of the exit.
			if (Vector3.Distance (playChallenge.transform.localPosition, new Vector3 (0f, -12.5f, 0f)) > 30f) {
				lookButton.transform.localPosition = Vector3.Lerp (lookButton.transform.localPosition, new Vector3 (-350f, -1030f, 0f), 0.14f);
				adfreeButton.transform.localPosition = Vector3.Lerp (adfreeButton.transform.localPosition, new Vector3 (-175f, -1030f, 0f), 0.14f);
				leaderboardButton.transform.localPosition = Vector3.Lerp (leaderboardButton.transform.localPosition, new Vector3 (0f, -1030f, 0f), 0.14f);
				soundButton.transform.localPosition = Vector3.Lerp (soundButton.transform.localPosition, new Vector3 (175f, -1030f, 0f), 0.14f);
				vibrateButton.transform.localPosition = Vector3.Lerp (vibrateButton.transform.localPosition, new Vector3 (350f, -1330f, 0f), 0.08f);

				moneyText.transform.localPosition = Vector3.Lerp (moneyText.transform.localPosition, new Vector3 (534.4f, 1127.43f), 0.14f);
				moneySign.transform.localPosition = Vector3.Lerp (moneySign.transform.localPosition, new Vector3 (406.41f, 1127.43f), 0.14f);

				starText.transform.localPosition = Vector3.Lerp (starText.transform.localPosition, new Vector3 (536.25f, 1062.2f, 0f), 0.14f);
				starSign.transform.localPosition = Vector3.Lerp (starSign.transform.localPosition, new Vector3 (406.41f, 1065f, 0f), 0.14f);

				specialText.transform.localPosition = Vector3.Lerp (specialText.transform.localPosition, new Vector3 (534.4f, 995f, 0f), 0.14f);
				specialSign.transform.localPosition = Vector3.Lerp (specialSign.transform.localPosition, new Vector3 (406.41f, 997.57f, 0f), 0.14f);
			}

			// The scene loads once playChallenge is within 100 of its off-screen target. It starts
			// 1036 away and closes 20 percent a frame, and 1036 × 0.8^n first falls under 100 at n
			// = 11, so the exit lasts about 11 frames.
			if (Vector3.Distance (playChallenge.transform.localPosition, new Vector3 (169.5f, 1008f, 0f)) < 100f) {
				SceneManager.LoadScene (loadingName);
			}
		}

		// Escape, which Unity also reports for the Android back key, quits from the menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}

		//Фоновые облака и прочая хрень
		if (sunMoveLeft) {
			// The background drifts with tiny fractions, so each leg takes many frames: the sun's
			// 285-unit gap at 0.0001 a frame needs about 80,000 frames to come within 0.1.
			sun.transform.localPosition = Vector3.Lerp (sun.transform.localPosition, new Vector3 (-263f, 240.6f, 0f), 0.0001f);
			if (Vector3.Distance (sun.transform.localPosition, new Vector3 (-263f, 240.6f, 0f)) < 0.1f) {
				sunMoveLeft = false;
				sunMoveRight = true;
			}
		}
		if (sunMoveRight) {
			sun.transform.localPosition = Vector3.Lerp (sun.transform.localPosition, new Vector3 (-548f, 240.6f, 0f), 0.0001f);
			if (Vector3.Distance (sun.transform.localPosition, new Vector3 (-548f, 240.6f, 0f)) < 0.1f) {
				sunMoveRight = false;
				sunMoveLeft = true;
			}
		}

		if (cloud1MoveRight) {
			cloud1.transform.localPosition = Vector3.Lerp (cloud1.transform.localPosition, new Vector3 (-439f, 154f, 0f), 0.0003f);
			if (Vector3.Distance (cloud1.transform.localPosition , new Vector3 (-439f, 154f, 0f))< 1f) {
				cloud1MoveRight = false;
				cloud1MoveLeft = true;
			}
		}
		if (cloud1MoveLeft) {
			cloud1.transform.localPosition = Vector3.Lerp (cloud1.transform.localPosition, new Vector3 (566.5f, 154f, 0f), 0.0003f);
			if (Vector3.Distance (cloud1.transform.localPosition , new Vector3 (566.5f, 154f, 0f)) < 1f) {
				cloud1MoveLeft = false;
				cloud1MoveRight = true;
			}
		}

		if (cloud2MoveRight) {
			cloud2.transform.localPosition = Vector3.Lerp (cloud2.transform.localPosition, new Vector3 (596f, -35.64f, 0f), 0.0003f);
			if (Vector3.Distance (cloud2.transform.localPosition , new Vector3 (596f, -35.64f, 0f)) < 1f) {
				cloud2MoveRight = false;
				cloud2MoveLeft = true;
			}
		}
		if (cloud2MoveLeft) {
			// cloud2 returns left at 0.0004, faster than its 0.0003 trip right.
			cloud2.transform.localPosition = Vector3.Lerp (cloud2.transform.localPosition, new Vector3 (-566.5f, -35.64f, 0f), 0.0004f);
			if (Vector3.Distance (cloud2.transform.localPosition , new Vector3 (-566.5f, -35.64f, 0f)) < 1f) {
				cloud2MoveLeft = false;
				cloud2MoveRight = true;
			}
		}



		//Графика
		if (graphicsUp) {
			mountains.transform.localPosition = Vector3.Lerp (mountains.transform.localPosition, new Vector3 (70.5f, -191f, 0f), 0.08f);
			holm.transform.localPosition = Vector3.Lerp (holm.transform.localPosition, new Vector3 (0f, -347f), 0.06f);

			// Tree x scales with screen width: at 1080 pixels it is 0.0652 × 1080 + 480.227 ≈
			// 550.6, and tree2 mirrors it to the left.
			tree1.transform.localPosition = Vector3.Lerp (tree1.transform.localPosition, new Vector3 (0.0652f * Screen.width + 480.227f, -50.4f, 0f), 0.06f);
			tree2.transform.localPosition = Vector3.Lerp (tree2.transform.localPosition, new Vector3 (-(0.0652f * Screen.width + 480.227f), -50.4f, 0f), 0.06f);
			// Alpha rises by 0.02 each frame from 0 and reaches 1 after 50 frames, well before the
			// phase ends when tree2 is within 0.2 of its target.
			sun.GetComponent<Image> ().color = new Color (1f, 1f, 1f, sun.GetComponent<Image> ().color.a + 0.02f);
			cloud1.GetComponent<Image> ().color = new Color (1f, 1f, 1f, cloud1.GetComponent<Image> ().color.a + 0.02f);
			cloud2.GetComponent<Image> ().color = new Color (1f, 1f, 1f, cloud2.GetComponent<Image> ().color.a + 0.02f);
			if (Vector3.Distance (tree2.transform.localPosition, new Vector3 (-(0.0652f * Screen.width + 480.227f), -50.4f, 0f)) < 0.2f) {
				graphicsUp = false;
			}
		}
		// graphicsDown is never cleared. From a button press until the scene changes, it keeps
		// sinking the scenery and keeps the sun and clouds hidden.
		if (graphicsDown) {
			mountains.transform.localPosition = Vector3.Lerp (mountains.transform.localPosition, new Vector3 (70.5f, -1005.5f, 0f), 0.1f);
			holm.transform.localPosition = Vector3.Lerp (holm.transform.localPosition, new Vector3 (0f, -776f), 0.08f);
			tree1.transform.localPosition = Vector3.Lerp (tree1.transform.localPosition, new Vector3 (1655f, -20.4f, 0f), 0.08f);
			tree2.transform.localPosition = Vector3.Lerp (tree2.transform.localPosition, new Vector3 (-1655f, -20.4f, 0f), 0.08f);

			sun.SetActive (false);
			cloud1.SetActive (false);
			cloud2.SetActive (false);
		}
	}

	/// <summary>
	/// Opens the Levels scene. Like the other scene handlers, it does nothing while the rate prompt
	/// is up. It stops the pulse and snaps every piece to its rest pose, so the exit in Update
	/// starts from a known layout.
	/// </summary>
	public void levelListButton() {
		if (!showingRatePanel) {
			startLoadingLevel = true;
			graphicsDown = true;
			scaleTopUp = false;
			scaleTopDown = false;
			scaleBottomUp = false;
			scaleBottomDown = false;
			swing.transform.localPosition = new Vector3 (0f, 483.29f, 0f);
			theball.transform.localPosition = new Vector3 (0f, 143f, 0f);
			playLevel.transform.localPosition = new Vector3 (-169.5f, -28f, 0f);
			playChallenge.transform.localPosition = new Vector3 (169.5f, -28f, 0f);
			lookButton.transform.localPosition = new Vector3 (-350f, -230f, 0f);
			adfreeButton.transform.localPosition = new Vector3 (-175f, -230f, 0f);
			leaderboardButton.transform.localPosition = new Vector3 (0f, -230f, 0f);
			soundButton.transform.localPosition = new Vector3 (175f, -230f, 0f);
			vibrateButton.transform.localPosition = new Vector3 (350f, -260f, 0f);
			moneyText.transform.localPosition = new Vector3 (534.4f, 327.43f);
			moneySign.transform.localPosition = new Vector3 (406.41f, 327.43f);

			starText.transform.localPosition = new Vector3 (536.25f, 262.2f, 0f);
			starSign.transform.localPosition = new Vector3 (406.41f, 265f, 0f);

			specialText.transform.localPosition = new Vector3 (534.4f, 195f, 0f);
			specialSign.transform.localPosition = new Vector3 (406.41f, 197.57f, 0f);
			loadingName = "Levels";
			if (PlayerPrefs.GetInt ("Music") == 1) {
				audio.PlayOneShot (buttonClick, 0.5f);
			}
		}
	}
	/// <summary>
	/// Loads the scene named by the lastLevel number; for example, lastLevel 12 loads scene "12".
	/// </summary>
	public void loadLevel() {
		if (!showingRatePanel) {
			graphicsDown = true;
			startLoadingLevel = true;
			scaleTopUp = false;
			scaleTopDown = false;
			scaleBottomUp = false;
			scaleBottomDown = false;
			swing.transform.localPosition = new Vector3 (0f, 483.29f, 0f);
			theball.transform.localPosition = new Vector3 (0f, 143f, 0f);
			playLevel.transform.localPosition = new Vector3 (-169.5f, -28f, 0f);
			playChallenge.transform.localPosition = new Vector3 (169.5f, -28f, 0f);
			lookButton.transform.localPosition = new Vector3 (-350f, -230f, 0f);
			adfreeButton.transform.localPosition = new Vector3 (-175f, -230f, 0f);
			leaderboardButton.transform.localPosition = new Vector3 (0f, -230f, 0f);
			soundButton.transform.localPosition = new Vector3 (175f, -230f, 0f);
			vibrateButton.transform.localPosition = new Vector3 (350f, -260f, 0f);
			moneyText.transform.localPosition = new Vector3 (534.4f, 327.43f);
			moneySign.transform.localPosition = new Vector3 (406.41f, 327.43f);

			starText.transform.localPosition = new Vector3 (536.25f, 262.2f, 0f);
			starSign.transform.localPosition = new Vector3 (406.41f, 265f, 0f);

			specialText.transform.localPosition = new Vector3 (534.4f, 195f, 0f);
			specialSign.transform.localPosition = new Vector3 (406.41f, 197.57f, 0f);
			loadingName = PlayerPrefs.GetInt ("lastLevel").ToString ();
			if (PlayerPrefs.GetInt ("Music") == 1) {
				audio.PlayOneShot (buttonClick, 0.5f);
			}
		}
	}
	/// <summary>
	/// Acts only from lastLevel 5 upward; below that the button does nothing and plays no click.
	/// </summary>
	public void loadChallenge() {
		if (!showingRatePanel) {
			if (PlayerPrefs.GetInt ("lastLevel") >= 5) {
				startLoadingLevel = true;
				graphicsDown = true;
				scaleTopUp = false;
				scaleTopDown = false;
				scaleBottomUp = false;
				scaleBottomDown = false;
				loadingName = "Challenge";
				swing.transform.localPosition = new Vector3 (0f, 483.29f, 0f);
				theball.transform.localPosition = new Vector3 (0f, 143f, 0f);
				playLevel.transform.localPosition = new Vector3 (-169.5f, -28f, 0f);
				playChallenge.transform.localPosition = new Vector3 (169.5f, -28f, 0f);
				lookButton.transform.localPosition = new Vector3 (-350f, -230f, 0f);
				adfreeButton.transform.localPosition = new Vector3 (-175f, -230f, 0f);
				leaderboardButton.transform.localPosition = new Vector3 (0f, -230f, 0f);
				soundButton.transform.localPosition = new Vector3 (175f, -230f, 0f);
				vibrateButton.transform.localPosition = new Vector3 (350f, -260f, 0f);
				moneyText.transform.localPosition = new Vector3 (534.4f, 327.43f);
				moneySign.transform.localPosition = new Vector3 (406.41f, 327.43f);

				starText.transform.localPosition = new Vector3 (536.25f, 262.2f, 0f);
				starSign.transform.localPosition = new Vector3 (406.41f, 265f, 0f);

				specialText.transform.localPosition = new Vector3 (534.4f, 195f, 0f);
				specialSign.transform.localPosition = new Vector3 (406.41f, 197.57f, 0f);
				if (PlayerPrefs.GetInt ("Music") == 1) {
					audio.PlayOneShot (buttonClick, 0.5f);
				}
			}
		}
	}
	/// <summary>
	/// Loads the Shop scene the same way.
	/// </summary>
	public void loadShop() {
		if (!showingRatePanel) {
			startLoadingLevel = true;
			graphicsDown = true;
			scaleTopUp = false;
			scaleTopDown = false;
			scaleBottomUp = false;
			scaleBottomDown = false;
			loadingName = "Shop";
			swing.transform.localPosition = new Vector3 (0f, 483.29f, 0f);
			theball.transform.localPosition = new Vector3 (0f, 143f, 0f);
			playLevel.transform.localPosition = new Vector3 (-169.5f, -28f, 0f);
			playChallenge.transform.localPosition = new Vector3 (169.5f, -28f, 0f);
			lookButton.transform.localPosition = new Vector3 (-350f, -230f, 0f);
			adfreeButton.transform.localPosition = new Vector3 (-175f, -230f, 0f);
			leaderboardButton.transform.localPosition = new Vector3 (0f, -230f, 0f);
			soundButton.transform.localPosition = new Vector3 (175f, -230f, 0f);
			vibrateButton.transform.localPosition = new Vector3 (350f, -260f, 0f);
			moneyText.transform.localPosition = new Vector3 (534.4f, 327.43f);
			moneySign.transform.localPosition = new Vector3 (406.41f, 327.43f);

			starText.transform.localPosition = new Vector3 (536.25f, 262.2f, 0f);
			starSign.transform.localPosition = new Vector3 (406.41f, 265f, 0f);

			specialText.transform.localPosition = new Vector3 (534.4f, 195f, 0f);
			specialSign.transform.localPosition = new Vector3 (406.41f, 197.57f, 0f);
			if (PlayerPrefs.GetInt ("Music") == 1) {
				audio.PlayOneShot (buttonClick, 0.5f);
			}
		}
	}
	/// <summary>
	/// Toggles Music between 1 and 0 and swaps the icon; the click plays only when sound has just
	/// been turned on.
	/// </summary>
	public void changeSound() {
		if (!showingRatePanel) {
			if (PlayerPrefs.GetInt ("Music") == 1) {
				PlayerPrefs.SetInt ("Music", 0);
			} else {
				PlayerPrefs.SetInt ("Music", 1);
			}
			if (PlayerPrefs.GetInt ("Music") == 0) {
				soundButton.GetComponent<Image> ().sprite = SoundOffSprite;
			} else {
				soundButton.GetComponent<Image> ().sprite = SoundOnSprite;
			}
			if (PlayerPrefs.GetInt ("Music") == 1) {
				audio.PlayOneShot (buttonClick, 0.5f);
			}
		}
	}
	/// <summary>
	/// Toggles Vibrate and swaps the icon; turning it on runs the Vibrate coroutine as feedback.
	/// </summary>
	public void changeVibrate() {
		if (!showingRatePanel) {
			if (PlayerPrefs.GetInt ("Vibrate") == 1) {
				PlayerPrefs.SetInt ("Vibrate", 0);
			} else {
				PlayerPrefs.SetInt ("Vibrate", 1);
			}
			if (PlayerPrefs.GetInt ("Vibrate") == 0) {
				vibrateButton.GetComponent<Image> ().sprite = VibrateOffSprite;
			} else {
				vibrateButton.GetComponent<Image> ().sprite = VibrateOnSprite;
			}
			if (PlayerPrefs.GetInt ("Vibrate") == 1) {
				StartCoroutine (Vibrate());
			}
		}
	}

	/// <summary>
	/// Reports 100 percent progress, which unlocks the achievement; the callback ignores success or
	/// failure.
	/// </summary>
	private void GetAchievement(string id) {
		Social.ReportProgress (id,100, (bool success) => {
		});
	}
		
	/// <summary>
	/// Unlike the scene and toggle handlers, this is not gated by the rate prompt.
	/// </summary>
	public void openLeaderBoard () {
		Social.ShowLeaderboardUI ();
	}

	/// <summary>
	/// Authentication callback from Awake. On success the Social user name is saved as PlayerName;
	/// on failure nothing is stored.
	/// </summary>
	void ProcessAuthentication(bool success) {
		if (success) {
			PlayerPrefs.SetString ("PlayerName", Social.localUser.userName);
		}
	}

	/// <summary>
	/// Hides the prompt and resets the offer count to 0, so the prompt can return after five more
	/// menu starts while lastLevel is above 20.
	/// </summary>
	public void LaterButton () {
		PlayerPrefs.SetInt ("RateOfferCount", 0);
		ratePanelDown = true;
		showingRatePanel = false;
	}
	/// <summary>
	/// Pushes the count to -1000000, so the check in Start, which needs 4, is not met again in
	/// practice.
	/// </summary>
	public void NeverButton () {
		PlayerPrefs.SetInt ("RateOfferCount", -1000000);
		ratePanelDown = true;
		showingRatePanel = false;
	}
	/// <summary>
	/// Opens the store page in the browser, then suppresses further prompts the same way as Never.
	/// </summary>
	public void RateButton () {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.swingtheball");
		PlayerPrefs.SetInt ("RateOfferCount", -1000000);
		ratePanelDown = true;
		showingRatePanel = false;
	}

	/// <summary>
	/// Two short buzzes. Each loop runs once, since t goes from 0 to 0.05, which fails t &lt; 0.05.
	/// With the 0.05 s wait and the 0.2 s pause, the second buzz starts about 0.25 s after the
	/// first.
	/// </summary>
	private IEnumerator Vibrate () {
		float interval = 0.05f;
		WaitForSeconds wait = new WaitForSeconds (interval);
		for (float t = 0f; t < 0.05f; t += interval) {
			Handheld.Vibrate ();
			yield return wait;
		}
		yield return new WaitForSeconds (0.2f);
		for (float t = 0f; t < 0.05f; t += interval) {
			Handheld.Vibrate ();
			yield return wait;
		}
	}

	/// <summary>
	/// Opens the privacy policy page in the default browser; it is not gated by the rate prompt.
	/// </summary>
	public void privacyPolicy () {
		Application.OpenURL ("https://privacy.example/policy");
	}

}
