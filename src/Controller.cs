/*
 * Runs one level scene in one of two modes chosen by IsStory: a story level built from fixed,
 * tagged scene objects, or an endless challenge run that holds the player at x = 50 and scrolls
 * the spawned lists left by the player's overshoot. Awake localizes the UI, Start builds the scene
 * and starts an intro, and Update then drives everything each frame through boolean flags that act
 * as small state machines for intro fades, phrase animations, spawning, cleanup, the death fade
 * and the menus. A death goes from firstDeath through the Update fade into death, which reloads a
 * story level or shows the challenge continue panel. A continue returns through an ad or coin
 * callback into createStartPlaceAndContinueGame and a two-click placement of hook and player.
 * Progress, money, records and settings live in PlayerPrefs, and results go to analytics,
 * achievements and a leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

/// <summary>
/// Fields are shared state between Awake, Start, Update and the public button and ad callback
/// methods. Most are reset in Start and then flipped by Update as its frame-by-frame phases
/// advance, so a new flag normally needs both a reset in Start and a gated block in Update.
/// </summary>
public class Controller : MonoBehaviour {

  /// <summary>
  /// Id passed to Advertisement.Initialize in Start, and only when the platform reports ads as
  /// supported.
  /// </summary>
  private string gameId = "YOUR_UNITY_ADS_GAME_ID";
  bool testMode = true;


  public Sprite[] playerViews;
  

  /// <summary>
  /// Chooses the mode for the whole scene: true runs the fixed story level, false the endless
  /// challenge. Awake, Start, Update, gameOver, firstDeath, death, Restart and Home all branch on
  /// it. Awake already reads it, so it has to be set on the component in the scene rather than at
  /// run time.
  /// </summary>
  public bool IsStory;
  public bool goToNext;

  /// <summary>
  /// Story finish thresholds. When the finish menu opens, score is compared with each one, and each
  /// threshold the score is below sets more take-star flags on FinishRoundScript and replaces the
  /// praise text.
  /// </summary>
  public int Star1;
  public int Star2;
  public int Star3;

  public Text ScoreText;
  public GameObject actionPanel;
  public GameObject finishRoundUI;
  public GameObject TurnObject;
  public GameObject LeftWall;
  public GameObject RightWall;
  public GameObject highscoreText;
  public GameObject highscoreFlag;
  public GameObject worldHighscoreFlag;
  public GameObject heightMark;
  public GameObject prefabSquare;
  public GameObject prefabTriangle;
  public GameObject prefabCircle;
  public GameObject prefabPortalEnter;
  public GameObject prefabPortalExit;
  public GameObject prefabPotolok;
  public GameObject prefabGravity;
  public GameObject prefabTree;
  public GameObject prefabMountain;
  public GameObject prefabMountains;
  public GameObject gameOverKulis;
  public GameObject moneySign;
  public Sprite starOn;
  public Sprite starOff;

  /// <summary>
  /// Story counter. It is raised only through increaseScore, is forced to 100 by a finished skip
  /// ad, and is the value the finish menu compares with Star1, Star2 and Star3.
  /// </summary>
  private int score;
  /// <summary>
  /// Challenge distance points. Each frame the whole-number part of the scroll is added. It picks
  /// the bonus size, the spawn tiers, the jumper width, the praise key range and the background
  /// tint. bonusScore is added to it wherever a total is shown, saved or spent.
  /// </summary>
  private int challengeScore;
  private GameObject player;
  private GameObject[] taggedObjects;
  /// <summary>
  /// Set by ContinuePanelFinishing while the game-over panel swings into view. Update clears it
  /// once the swing reaches zero degrees and then reveals the buttons. While it is set, the in-run
  /// phrase block is skipped.
  /// </summary>
  private bool gameOverStop = false;
  /// <summary>
  /// Two-step continue placement. createStartPlaceAndContinueGame arms the first flag. The next
  /// mouse press stores the hook point and arms the second flag, and the press after that places
  /// the player.
  /// </summary>
  private bool waitForFirstClickToInstallHook = false;
  private bool waitForSecondClickToInstallPlayer = false;

  /// <summary>
  /// World points of the two placement presses: the hook anchor first, then the player's new
  /// position.
  /// </summary>
  private Vector2 firstPoint;
  private Vector2 secondPoint;

  private Color newColor, deathColor;
  public Image backgroundImage;
  
  /// <summary>
  /// Scroll distance since the last barrier was created. Once it passes maxDistance a barrier is
  /// due. It goes back to 0 only when a barrier is actually spawned, not when the spawn roll fails.
  /// </summary>
  private float creationDistance;
  private float dist;
  private float creationTreeDistance;
  private float creationMountainDistance;
  /// <summary>
  /// Barrier spacing threshold. It starts at 340 in each challenge run and shrinks while barriers
  /// are due, so obstacles come closer together as the run goes on.
  /// </summary>
  private float maxDistance;
  /// <summary>
  /// Seconds gathered while a barrier is due. After more than 0.15 s, one spawn roll and one
  /// cleanup pass run and the timer starts again from 0.
  /// </summary>
  private float checkDistanceTime;

  private float objScaleX;
  private float objScaleY;
  /// <summary>
  /// One roll in [0, 1] per spawn. It picks both the flying decoration and the barrier shape, so
  /// the two are tied: 0.3 gives birds coming from the right together with a square.
  /// </summary>
  private float randomObject;

  public GameObject startPoint;
  public GameObject prefabJumper;
  public GameObject yourRecord_YOUR;
  public GameObject yourRecord_RECORD;
  public GameObject worldRecord_WORLD;
  public GameObject worldRecord_RECORD;
  public GameObject prefabBirds;
  public GameObject prefabBaloon;

  /// <summary>
  /// Live obstacles of the challenge run, oldest first. They scroll 1:1 with the player's overshoot
  /// and their eyes follow the player. Cleanup only ever removes index 0, so new objects must be
  /// appended in spawn order.
  /// </summary>
  private List<GameObject> goList;
  /// <summary>
  /// Faded preview copies of each new barrier, placed at x = 177.8. They don't scroll. They lose
  /// alpha as the run scrolls, and the head copy is destroyed once any copy drops below alpha 0.05.
  /// </summary>
  private List<GameObject> preList;
  /// <summary>
  /// Bonus pickups created with each barrier. They scroll 1:1 with obstacles and fade with the
  /// scene on death.
  /// </summary>
  private List<GameObject> scoreList;
  /// <summary>
  /// Parallax layer of prefabTree copies, moved by dist / 1.4 per frame. The prefabMountain layer
  /// moves by dist / 4 and the prefabMountains layer by dist / 45, so the farther layers lag
  /// behind.
  /// </summary>
  private List<GameObject> forwardBackgroundList;
  private List<GameObject> backwardBackgroundList;
  /// <summary>
  /// Holds the prefabMountains copies. The challenge starts with two of them 840 units apart, and
  /// nothing in the scroll code adds more.
  /// </summary>
  private List<GameObject> mountainBackgroundList;
  /// <summary>
  /// Jumper strips, scrolled 1:1. When the head strip is far enough left, a new strip is made at x
  /// = 350 and the head is destroyed, so usually one strip exists at a time.
  /// </summary>
  private List<GameObject> jumperList;
  /// <summary>
  /// Birds and balloons that travel until they reach their own finishDistance. New ones are
  /// requested only while needFlyingObject is true.
  /// </summary>
  private List<GameObject> flyingBackgroundList;

  /// <summary>
  /// Count of spawned challenge objects. It rises once per barrier and once more for each extra
  /// ceiling, floor or gravity piece, and it selects the difficulty tiers and the odds of those
  /// extras.
  /// </summary>
  private int dynObjCount;
  /// <summary>
  /// Each remove flag is set by one cleanup pass when any member of its list is past the left
  /// limit. The next pass consumes it and destroys only that list's first element, so at most one
  /// object per list goes per pass.
  /// </summary>
  private bool timeToRemoveObject;
  private bool timeToRemoveObjectTree;
  private bool timeToRemoveObjectMountains;
  private bool createBarrier;
  private bool firstDeathTimer;
  private bool hideSceneElements;
  private bool stopCreatingTrees;
  private bool stopCreatingMountains;
  private bool timeToRemoveObjectJumper;
  /// <summary>
  /// Becomes true on every frame the player spends placing hook and player after a continue. Any
  /// later death then goes straight to ContinuePanelFinishing instead of offering another continue.
  /// </summary>
  private bool secondLife;
  /// <summary>
  /// Cleared once two or more flying objects exist. It is set again when one of them is destroyed
  /// at its finish point.
  /// </summary>
  private bool needFlyingObject;
  private bool startAnimationBeginLevel;
  private int playerZ;

  /// <summary>
  /// Six-phase background tint cycle in which exactly one flag is true. Red, green and blue each
  /// fall from 1 to 0.85 in turn and then rise back, all driven by challengeScore.
  /// </summary>
  private bool redDown;
  private bool greenDown;
  private bool blueDown;
  private bool redUp;
  private bool greenUp;
  private bool blueUp;
  /// <summary>
  /// challengeScore at the start of the current tint phase. A channel moves 0.15 over 1500 points,
  /// so the full six-phase cycle spans 9000 points.
  /// </summary>
  private int colorDelta;

  /// <summary>
  /// Targets for the pulsing game-over buttons. Continue and double grow toward 1.4, restart and
  /// home toward 1.1, and all of them shrink back to 1.
  /// </summary>
  private Vector3 normalScale;
  private Vector3 contScale;
  private Vector3 overScale;
  private Vector3 startPointPosition;
  private Vector3 playerPosition;

  /// <summary>
  /// Alphas of the staged story intro. Each group starts fading in once the previous group passes
  /// 0.5, in the order finish, enemies with background, portals, gravity. alphaJumper also drives
  /// the challenge intro.
  /// </summary>
  private float alphaFinish;
  private float alphaEnemy;
  private float alphaJumper;
  private float alphaPortal;
  private float alphaGravity;

  public GameObject cloudBack;
  public GameObject cloudForward;

  [Header("GAME OVER UI")]
  public GameObject youEarned;
  public GameObject yourScore;
  public GameObject doubleButton;
  public GameObject continueButton;
  public GameObject restartButton;
  public GameObject homeButton;
  public GameObject UICanvas;
  public GameObject congratsNewRecord;
  public GameObject prefabDeathPiece;
  /// <summary>
  /// Twenty shards created by firstDeath. They fade during the death phase, are hidden when it
  /// ends, and are destroyed in ContinuePanelFinishing.
  /// </summary>
  private GameObject[] deathPieces;
  public GameObject skipButton;
  /// <summary>
  /// skipLevelAnimation runs one bounce of the skip button: skipDown moves it to y 463, skipUp
  /// moves it back to y 772, and then the animation stops.
  /// </summary>
  private bool skipLevelAnimation;
  private bool skipDown, skipUp;
  private float skipTime;
  private int textAngle;

  [Header("PHRASES")]
  private string supportDeathPhrase;
  private string supportGamePhrase;
  private string supportRecordPhrase;
  private string supportHighPhrase;
  private string supportStartPhrase;

  public GameObject supportDeathPhraseText;
  public GameObject supportGamePhraseText;
  public GameObject supportRecordPhraseText;
  public GameObject supportHighPhraseText;
  public GameObject supportStartPhraseText;


  /// <summary>
  /// True while no praise phrase is on screen. Update then waits for randomPhraseCounter to pass
  /// its threshold before it starts the next phrase.
  /// </summary>
  private bool showPhrase;
  private bool upAnimation;
  private bool downAnimation;
  private bool isNewRecord;
  private bool recordPhraseUp;
  private bool recordPhraseDown;
  private bool highPhraseUp;
  private bool highPhraseDown;
  /// <summary>
  /// Arms the height phrase. It is set while the player is below y = 108 and no height phrase is
  /// playing, and it is used up when the next climb above height 80 triggers the phrase, so each
  /// climb counts once.
  /// </summary>
  private bool highSkyEnds;
  private bool startPhraseUp;
  private bool startPhraseDown;
  private bool startAnimateFinishMenu;
  private bool startChallengeBeginLevel;
  private bool scaleUp;
  private bool scaleDown;
  private bool showHiddenSceneObjects;
  private int randomCenterX, randomCenterY;
  /// <summary>
  /// Scroll gathered since the last praise phrase, compared with 700 × (1 + phraseCount).
  /// </summary>
  private int randomPhraseCounter;
  private int phraseCount;
  private int highAngle;
  private int startAngle;

  [Header("PLAYER LOOK")]
  public GameObject leftPupil;
  public GameObject rightPupil;

  [Header("ENEMY LOOK")]
  public GameObject leftPupilEnemy;
  public GameObject rightPupilEnemy;
  public GameObject leftEyeEnemy;
  public GameObject rightEyeEnemy;


  public AudioClip buttonClickSound;
  public AudioClip backgroundMusic;
  public AudioClip highscoreSound;
  public AudioClip flySound;
  public AudioClip praiseSound;
  public AudioClip kulisMusic;
  public AudioClip finishKulisMusic;
  /// <summary>
  /// AudioSource on this object, fetched in Start. Every one-shot sound checks the Music preference
  /// first.
  /// </summary>
  private AudioSource audio;
  public AudioClip[] deathSound;

  public GameObject sun;
  public GameObject cloud1;
  public GameObject cloud2;
  
  /// <summary>
  /// Paired direction flags. Each pair swaps when its object gets within 1 unit of its end point,
  /// so the sun and the two clouds drift back and forth forever.
  /// </summary>
  private bool sunMoveLeft;
  private bool sunMoveRight;
  private bool cloud1MoveLeft;
  private bool cloud1MoveRight;
  private bool cloud2MoveLeft;
  private bool cloud2MoveRight;

  /// <summary>
  /// Set by getSpecialStar. At the story finish it makes FinishRoundScript show its special result.
  /// </summary>
  private bool weGetSpecial;
  /// <summary>
  /// Story-only object found by name in Start. It is null when no active object of that name
  /// exists, so each use checks it first.
  /// </summary>
  private GameObject special;
  /// <summary>
  /// Scene templates for the three bonus sizes, cloned as the challenge score grows past 2000 and
  /// 5000.
  /// </summary>
  private GameObject score200;
  private GameObject score500;
  private GameObject score1000;
  
  /// <summary>
  /// Runs before any Start, so the localized texts are in place before Start and Update touch them.
  /// </summary>
  void Awake() {
    // Activates the Google Play Games platform, which makes the Social calls for achievements and
    // the leaderboard go through it. Also starts GameAnalytics before Start sends its first
    // progression event.
    GooglePlayGames.PlayGamesPlatform.Activate ();
    GameAnalytics.Initialize();

    // Loads the localization tables. Every Localize call in this class depends on this read.
    Assets.SimpleLocalization.LocalizationManager.Read("Localization");
      switch (Application.systemLanguage)
      {
          case SystemLanguage.Russian:
          case SystemLanguage.Ukrainian:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "Russian";
                  break;
              }
          case SystemLanguage.Portuguese:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "Portuguese";
                  break;
              }
          case SystemLanguage.Italian:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "Italian";
                  break;
              }
          case SystemLanguage.Spanish:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "Spanish";
                  break;
              }
          case SystemLanguage.German:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "German";
                  break;
              }
          case SystemLanguage.French:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "French";
                  break;
              }
          default:
              {
                  Assets.SimpleLocalization.LocalizationManager.Language = "English";
                  break;
              }
      }
      Assets.SimpleLocalization.LocalizationManager.Language = "English";
      // Random.Range with int arguments excludes the upper bound, so the start phrase key ends in
      // 1 through 10.
      supportStartPhraseText.GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Start" + Random.Range(1, 11).ToString());
      youEarned.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Earned");
      doubleButton.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Double");
      continueButton.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Continue");
      congratsNewRecord.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.OverNewRecord");

      // The record labels exist only in the challenge layout, so they are filled only there.
      if (IsStory == false)
      {
          yourRecord_YOUR.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Your");
          yourRecord_RECORD.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Record");
          worldRecord_WORLD.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.World");
          worldRecord_RECORD.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.NewRecord");
      }
      
      // The label shows the scene name after the localized prefix. nextLevel also parses the same
      // name as a number.
      ScoreText.GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.LevelCounter") + SceneManager.GetActiveScene().name;
      Scene scene = SceneManager.GetActiveScene();
      // Reports the level start to Unity Analytics with the scene name and build index.
      AnalyticsEvent.LevelStart(scene.name, scene.buildIndex);
  }

 /// <summary>
 /// Builds the scene for the chosen mode. Both modes hide the player and push the action panel down
 /// to y −600, so the intros in Update can bring them in. Common state is reset after the mode
 /// branch.
 /// </summary>
 void Start () {

    // Fields declared at the end of the class are reset here too. winDetails gets room for the 30
    // copies that gameOver makes for the story finish.
    weGetSpecial = false;

    timeToRemovePre = false;
    timeToRemoveScore = false;
    finishCongrTimer = 0f;
    startGameOver = false;
    winDetails = new GameObject[30];
    bonusScore = 0;

    // When this level's Special preference is 1, the Special-tagged object is hidden for the run.
    // GameObject.Find further down then no longer sees it.
    if (PlayerPrefs.GetInt("Level" + SceneManager.GetActiveScene().name + "Special") == 1) {
       GameObject.FindGameObjectWithTag("Special").SetActive(false);
    }

    GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, SceneManager.GetActiveScene().name);
    // Every sound in the class plays through this AudioSource, so the component has to sit on the
    // same object.
    audio = GetComponent<AudioSource>();

    AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
    AppsFlyer.setAppID("YOUR_APP_ID");
    AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY", "AppsFlyerTrackerCallbacks");

    firstDeathTimer = false;
    hideSceneElements = false;

    // All game-over UI starts hidden. Update's gameOverStop branch reveals it after a final
    // challenge death.
    youEarned.SetActive(false);
    yourScore.SetActive(false);
    doubleButton.SetActive(false);
    continueButton.SetActive(false);
    restartButton.SetActive(false);
    homeButton.SetActive(false);
    congratsNewRecord.SetActive(false);
    startAnimateFinishMenu = false;

    goList = new List<GameObject>();
    preList = new List<GameObject>();
    scoreList = new List<GameObject>();

    // The player is found by tag once and reused for the whole scene. It is switched off during
    // intros and deaths and never destroyed.
    player = GameObject.FindGameObjectWithTag("Player");

    Debug.Log("View = " + PlayerPrefs.GetInt("View"));
    // View is 1-based because the skin index is View − 1, so it must be at least 1 and no larger
    // than the skins array length.
    player.GetComponent<SpriteRenderer>().sprite = GameObject.Find("Skins").GetComponent<SkinScripts>().skins[PlayerPrefs.GetInt("View") - 1];

    if (IsStory == false) {

      // GameObject.Find returns only active objects, so the bonus templates and the arrow must be
      // active in the scene when Start runs.
      score200 = GameObject.Find("Bonus200");
      score500 = GameObject.Find("Bonus500");
      score1000 = GameObject.Find("Bonus1000");

      // The hint arrow starts fully transparent and fades in with the challenge intro.
      challengeArrow = GameObject.Find("Arrow");

      challengeArrow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

      arrowTime = 0f;
      arrowLeft = false;
      arrowRight = true;

      ScoreText.text = "";
  
      // Each challenge run allows one doubling. DoubleHandleShowResult sets this back to 0 once it
      // has been used.
      PlayerPrefs.SetInt("DoubleMoney", 1);
      // Only the left wall takes part in the challenge.
      RightWall.SetActive(false);
      challengeScore = 0;
      highscoreText.SetActive(true);
      highscoreText.GetComponent<Text>().text = challengeScore.ToString();
  
      // The record flag stays hidden when no record is stored (GetInt defaults to 0). Otherwise it
      // starts at x = record + 116 and moves left by the same whole number that the score gains
      // each frame, so it stands at x = 116 when the score equals the record. A record of 500
      // starts it at x = 616.
      if (PlayerPrefs.GetInt("Highscore") <= 0)
      {
          highscoreFlag.SetActive(false);
      }
      else
      {
          highscoreFlag.transform.position = new Vector3(PlayerPrefs.GetInt("Highscore") + 116, -84, 0);
          if (PlayerPrefs.HasKey("PlayerName"))
          {
              highscoreFlag.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("PlayerName");
          }
          else
          {
              highscoreFlag.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<Text>().text = "YOU";
          }
          highscoreFlag.GetComponentInChildren<Canvas>().transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("Highscore").ToString();
      }

      // Whether this flag shows depends on WorldHighscore, while its position and texts come from
      // WorldHighscoreScore and WorldHighscoreName. It moves with the scroll the same way as the
      // personal flag.
      if (PlayerPrefs.GetInt("WorldHighscore") <= 0)
      {
          worldHighscoreFlag.SetActive(false);
      }
      else
      {
          worldHighscoreFlag.transform.position = new Vector3(PlayerPrefs.GetInt("WorldHighscoreScore") + 116, -80.1f, 0);
          worldHighscoreFlag.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetString("WorldHighscoreName");
          worldHighscoreFlag.GetComponentInChildren<Canvas>().transform.GetChild(1).GetComponent<Text>().text = PlayerPrefs.GetInt("WorldHighscoreScore").ToString();
      }
      
      // The spacing threshold starts at 340 scroll units in each run. Update lowers it while
      // barriers are due.
      maxDistance = 340f;

      dynObjCount = 0;
  
      forwardBackgroundList = new List<GameObject>();
      backwardBackgroundList = new List<GameObject>();
      mountainBackgroundList = new List<GameObject>();
      jumperList = new List<GameObject>();
      flyingBackgroundList = new List<GameObject>();

      // Two copies of the mountain range placed 840 units apart and kept transparent until the
      // intro fades them in. At dist / 45 per frame they take 37,800 units of scroll to move one
      // gap.
      GameObject tempObj = Instantiate(prefabMountains);

      tempObj.GetComponent<SpriteRenderer>().color = new Color(tempObj.GetComponent<SpriteRenderer>().color.r, tempObj.GetComponent<SpriteRenderer>().color.g, tempObj.GetComponent<SpriteRenderer>().color.b, 0f);
      tempObj.transform.position = new Vector3(200f, 0f, 0f);
      mountainBackgroundList.Add(tempObj);

      tempObj = Instantiate(prefabMountains);

      tempObj.GetComponent<SpriteRenderer>().color = new Color(tempObj.GetComponent<SpriteRenderer>().color.r, tempObj.GetComponent<SpriteRenderer>().color.g, tempObj.GetComponent<SpriteRenderer>().color.b, 0f);
      tempObj.transform.position = new Vector3(1040f, 0f, 0f);
      mountainBackgroundList.Add(tempObj);

      creationMountainDistance = 0f;

      // The first jumper strip starts transparent. Later strips come only from the cleanup pass,
      // at full scale rules.
      tempObj = Instantiate(prefabJumper);
      tempObj.GetComponent<SpriteRenderer>().color = new Color(tempObj.GetComponent<SpriteRenderer>().color.r, tempObj.GetComponent<SpriteRenderer>().color.g, tempObj.GetComponent<SpriteRenderer>().color.b, 0f);
      tempObj.transform.position = new Vector3(4.4f, -97f, 0f);
      jumperList.Add(tempObj);

      timeToRemoveObject = false;
      timeToRemoveObjectTree = false;
      timeToRemoveObjectMountains = false;
      stopCreatingTrees = false;
      timeToRemoveObjectJumper = false;
      stopCreatingMountains = false;

      // A Turn preference of 1 shows TurnObject after the mode branch.
      PlayerPrefs.SetInt("Turn", 1);

      // Starts the challenge intro in Update, where the action panel and the score UI slide in and
      // the background fades in.
      startChallengeBeginLevel = true;
      
      // The action panel starts 660 units below its resting y of 60, and the intro pulls it up.
      actionPanel.transform.position = new Vector3(165.18f, -600, 0f);
      player.SetActive(false);
      PlayerPrefs.SetInt("Pause", 1);

      alphaJumper = 0f;
      
      startPoint.transform.localScale = new Vector3(0.01f, 0.01f, 1f);

      // The score UI starts 400 units above where the intro puts it (y 890 against 490).
      moneySign.transform.localPosition = new Vector3(889.95f, 890f, 0f);
      highscoreText.transform.localPosition = new Vector3(1025f, 890f, 0f);

      cloudBack.transform.position = new Vector3(160.5f, 86.1f, 0f);
      cloudForward.transform.position = new Vector3(160.5f, 89.6f, 0f);

      cloudBack.GetComponent<SpriteRenderer>().color = new Color(cloudBack.GetComponent<SpriteRenderer>().color.r, cloudBack.GetComponent<SpriteRenderer>().color.g, cloudBack.GetComponent<SpriteRenderer>().color.b, 0f);
      cloudForward.GetComponent<SpriteRenderer>().color = new Color(cloudForward.GetComponent<SpriteRenderer>().color.r, cloudForward.GetComponent<SpriteRenderer>().color.g, cloudForward.GetComponent<SpriteRenderer>().color.b, 0f);
   }
    else {

      // GameObject.Find sees only active objects, so a star hidden by the Special check above
      // leaves special null here.
      special = GameObject.Find("SpecialStar");

      if (special) {
        special.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
      }

      cloudBack.transform.position = new Vector3(160.5f, 200f, 0f);
      cloudForward.transform.position = new Vector3(160.5f, 200f, 0f);
      
      // TryCounter counts story reloads after deaths. From the third one on, the skip button is
      // set up to bounce in. Below that it is destroyed, and the finish code checks it before use.
      if (PlayerPrefs.HasKey("TryCounter")) {
        
        if (PlayerPrefs.GetInt("TryCounter") >= 3) {

          skipLevelAnimation = true;
          skipButton.GetComponentInChildren<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.SkipText");
          skipButton.transform.localPosition = new Vector3(888f, 772f, 0f);
          skipDown = true;
          skipUp = false;

        } else {
          // Destroy runs at the end of the frame. The object then reads as null in the `if
          // (skipButton)` check at the story finish.
          Destroy(skipButton);
        }

      } else {
        // On the first story attempt the counter starts at 0.
        PlayerPrefs.SetInt("TryCounter", 0);
      }

      highscoreFlag.SetActive(false);
      highscoreText.SetActive(false);
      
      PlayerPrefs.SetInt("Turn", 0); 

      // Story objects are made transparent so the staged intro in Update can fade them in. Enemy
      // eye circles are moved far off to y = 2000.
      taggedObjects = GameObject.FindGameObjectsWithTag("Enemy");
      foreach (GameObject go in taggedObjects) {
        
        go.transform.Find("EyeCircleLeft").transform.position = new Vector3(0f, 2000f, 0f);
        go.transform.Find("EyeCircleRight").transform.position = new Vector3(0f, 2000f, 0f);
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("Finish");
      foreach (GameObject go in taggedObjects) {      
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
      foreach (GameObject go in taggedObjects) {      
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
      foreach (GameObject go in taggedObjects) {      
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("Gravity");
      foreach (GameObject go in taggedObjects) {      
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
      foreach (GameObject go in taggedObjects) {      
        go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, 0f);      
      }

      // Every story fade stage starts at zero, and the intro raises them one after another.
      alphaFinish = 0f;
      alphaEnemy = 0f;
      alphaJumper = 0f;
      alphaPortal = 0f;
      alphaGravity = 0f;
      // Starts the staged story intro in Update. Its last stage also restores timeScale 1 and
      // clears the Pause preference.
      startAnimationBeginLevel = true;

      startPoint.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
      player.SetActive(false);
      heightMark.SetActive(false);
      actionPanel.transform.position = new Vector3(165.18f, -600, 0f);
      PlayerPrefs.SetInt("Pause", 1);
    }
  
    // The walls follow the screen width. At 1080 pixels wide, x = ±(0.0296 × 1080 + 146.36) ≈
    // ±178.3.
    LeftWall.transform.position = new Vector3(-0.0296f * Screen.width - 146.36f, 204.34f, 0f);
    LeftWall.transform.localScale = new Vector3(20f, 650f, 1f);
    RightWall.transform.position = new Vector3(0.0296f * Screen.width + 146.36f, 204.34f, 0f);
    RightWall.transform.localScale = new Vector3(20f, 650f, 1f);

    // The tint cycle starts from white with red going down first.
    redDown = true;
    greenDown = false;
    blueDown = false;
    redUp = false;
    greenUp = false;
    blueUp = false;
    colorDelta = 0;
    
    newColor = new Color(1f, 1f, 1f);

    goToNext = false;
    score = 0;
    PlayerPrefs.SetInt("Pause", 0);
    // TurnObject shows only when Turn is 1, which the challenge branch set above and the story
    // branch set to 0.
    if (PlayerPrefs.GetInt("Turn") == 1) {
      TurnObject.SetActive(true);
    }
    else {
      TurnObject.SetActive(false);
    }
    
    // Ads are initialized only where supported. The ad buttons later also check IsReady before
    // showing anything.
    if (Advertisement.isSupported) {
      Debug.Log("Advertisement.isSupported");
      Advertisement.Initialize(gameId);
    }

    gameOverStop = false;

    waitForFirstClickToInstallHook = false;
    waitForSecondClickToInstallPlayer = false;

    heightMark.SetActive(false);

    // Phrase state for the run: no praise on screen, no record yet, and the start phrase animating
    // in.
    showPhrase = true;
    randomPhraseCounter = 0;
    phraseCount = 0;
    isNewRecord = false;
    recordPhraseUp = false;
    recordPhraseDown = false;
    highPhraseUp = false;
    highPhraseDown = false;
    // The start phrase plays once per scene. It goes toward (580, 0) and then off to (1600, −180).
    startPhraseUp = true;
    startPhraseDown = false;
    supportStartPhraseText.GetComponent<Text>().color = getRandomColor();
    // Random.Range(0, 10) <= 5 matches 6 of its 10 values, so 60% of tilts fall in 20..39 and the
    // rest in −20..39.
    if (Random.Range(0, 10) <= 5)
    {
        startAngle = Random.Range(20, 40);
    }
    else
    {
        startAngle = Random.Range(-20, 40);
    }
    // Room for the twenty shards that firstDeath creates.
    deathPieces = new GameObject[20];
    secondLife = false;
    
    playerZ = 0;

    needFlyingObject = true;

    // Initial background pieces, transparent until an intro fades them in. Challenge pieces start
    // to the right of the held player so they scroll past. Story pieces can sit anywhere in the
    // fixed view, because only the challenge scrolls.
    if (IsStory == false)
    {
        GameObject tempObject = Instantiate(prefabTree);
        tempObject.transform.position = new Vector3(Random.Range(40, 120), Random.Range(-73, -68), 0);
        tempObject.GetComponent<SpriteRenderer>().color = new Color(tempObject.GetComponent<SpriteRenderer>().color.r, tempObject.GetComponent<SpriteRenderer>().color.g, tempObject.GetComponent<SpriteRenderer>().color.b, 0f);
        forwardBackgroundList.Add(tempObject);

        tempObject = Instantiate(prefabMountain);
        tempObject.GetComponent<SpriteRenderer>().color = new Color(tempObject.GetComponent<SpriteRenderer>().color.r, tempObject.GetComponent<SpriteRenderer>().color.g, tempObject.GetComponent<SpriteRenderer>().color.b, 0f);
        tempObject.transform.position = new Vector3(Random.Range(50, 110), -73, 0);
        backwardBackgroundList.Add(tempObject);
    }
    else
    {
        // Story hides the money sign and builds fresh background lists, since the challenge branch
        // that creates them did not run.
        moneySign.SetActive(false);
        forwardBackgroundList = new List<GameObject>();
        backwardBackgroundList = new List<GameObject>();
        mountainBackgroundList = new List<GameObject>();
       
        GameObject tempObject = Instantiate(prefabMountain);
        tempObject.GetComponent<SpriteRenderer>().color = new Color(tempObject.GetComponent<SpriteRenderer>().color.r, tempObject.GetComponent<SpriteRenderer>().color.g, tempObject.GetComponent<SpriteRenderer>().color.b, 0f);
        tempObject.transform.position = new Vector3(Random.Range(-96, 96), -73, 0);
        backwardBackgroundList.Add(tempObject);

        tempObject = Instantiate(prefabTree);
        tempObject.transform.position = new Vector3(Random.Range(-190, 190), -68, 0);
        tempObject.GetComponent<SpriteRenderer>().color = new Color(tempObject.GetComponent<SpriteRenderer>().color.r, tempObject.GetComponent<SpriteRenderer>().color.g, tempObject.GetComponent<SpriteRenderer>().color.b, 0f);
        forwardBackgroundList.Add(tempObject);

        tempObject = Instantiate(prefabMountains);
        tempObject.GetComponent<SpriteRenderer>().color = new Color(tempObject.GetComponent<SpriteRenderer>().color.r, tempObject.GetComponent<SpriteRenderer>().color.g, tempObject.GetComponent<SpriteRenderer>().color.b, 0f);
        tempObject.transform.position = new Vector3(Random.Range(-200, 200), 0f, 0);
        mountainBackgroundList.Add(tempObject);
    }

    // Button pulse targets used by the game-over menu animation.
    normalScale = new Vector3(1f, 1f, 1f);
    contScale = new Vector3(1.4f, 1.4f, 1.4f);
    overScale = new Vector3(1.1f, 1.1f, 1.1f);

    showHiddenSceneObjects = false;

    // Starting points of the sun and cloud drift. Update then moves each one between its two end
    // points.
    sun.transform.position = new Vector3(-224.8f, 43.1f, 0f);
    cloud1.transform.position = new Vector3(236.5f, 55.1f, 0f);
    cloud2.transform.position = new Vector3(-250f, 16.1f, 0f);

    sunMoveLeft = true;
    sunMoveRight = false;
    cloud1MoveLeft = true;
    cloud1MoveRight = false;
    cloud2MoveLeft = false;
    cloud2MoveRight = true;

  }
  /// <summary>
  /// Per-frame driver. Its blocks run in a fixed order: ambient drift, skip button, intros, pupils,
  /// game-over panel, challenge phrases, eye tracking, challenge scrolling and spawning, tint,
  /// continue placement, height mark, death fade, scene restore, scene hide and story finish. Most
  /// motions are Lerp calls with a fixed factor per frame, so their speed follows the frame rate,
  /// not Time.deltaTime.
  /// </summary>
  void Update () {

      // A factor of 0.0002 closes 0.02% of the gap per frame. Going from x = −224.8 to within 1 of
      // −94.7 takes about ln(130.1) / 0.0002 ≈ 24,000 frames, after which the sun turns toward
      // −177.4.
      if (sunMoveLeft) {
        sun.transform.position = Vector3.Lerp(sun.transform.position, new Vector3(-94.7f, 43.1f, 0f), 0.0002f);

        if (Vector3.Distance(sun.transform.position, new Vector3(-94.7f, 43.1f, 0f)) < 1f) {
          sunMoveLeft = false;
          sunMoveRight = true;
        }
      }

      if (sunMoveRight) {
        sun.transform.position = Vector3.Lerp(sun.transform.position, new Vector3(-177.4f, 43.1f, 0f), 0.0002f);

        if (Vector3.Distance(sun.transform.position, new Vector3(-177.4f, 43.1f, 0f)) < 1f) {
          sunMoveRight = false;
          sunMoveLeft = true;
        }
      }
  
      // Cloud 1 drifts between x = ±236.5 and cloud 2 between ±250. Their factors, 0.00024 and
      // 0.0003, keep the three objects out of step.
      if (cloud1MoveLeft) {
        cloud1.transform.position = Vector3.Lerp(cloud1.transform.position, new Vector3(-236.5f, 55.1f, 0f), 0.00024f);

        if (Vector3.Distance(cloud1.transform.position, new Vector3(-236.5f, 55.1f, 0f)) < 1f) {
          cloud1MoveRight = true;
          cloud1MoveLeft = false;
        }
      }

      if (cloud1MoveRight) {
        cloud1.transform.position = Vector3.Lerp(cloud1.transform.position, new Vector3(236.5f, 55.1f, 0f), 0.00024f);

        if (Vector3.Distance(cloud1.transform.position, new Vector3(236.5f, 55.1f, 0f)) < 1f) {
          cloud1MoveLeft = true;
          cloud1MoveRight = false;
        }
      }

      if (cloud2MoveLeft) {
        cloud2.transform.position = Vector3.Lerp(cloud2.transform.position, new Vector3(-250f, 16.1f, 0f), 0.0003f);

        if (Vector3.Distance(cloud2.transform.position, new Vector3(-250f, 16.1f, 0f)) < 1f) {
          cloud2MoveRight = true;
          cloud2MoveLeft = false;
        }
      }

      if (cloud2MoveRight) {
        cloud2.transform.position = Vector3.Lerp(cloud2.transform.position, new Vector3(250f, 16.1f, 0f), 0.0003f);

        if (Vector3.Distance(cloud2.transform.position, new Vector3(250f, 16.1f, 0f)) < 1f) {
          cloud2MoveLeft = true;
          cloud2MoveRight = false;
        }
      }

      // One bounce of the skip button: down to y 463 at 1% of the gap per frame, then back to y
      // 772 at 3%, after which skipLevelAnimation ends.
      if (skipLevelAnimation) {
        
        if (skipDown) {
          skipButton.transform.localPosition = Vector3.Lerp(skipButton.transform.localPosition, new Vector3(888f, 463f, 0f), 0.01f);
          if (Vector3.Distance(skipButton.transform.localPosition, new Vector3(888f, 463f, 0f)) < 0.1f) {
            skipDown = false;
            skipUp = true;
          }
        }
        
        if (skipUp) {
          skipButton.transform.localPosition = Vector3.Lerp(skipButton.transform.localPosition, new Vector3(888f, 772f, 0f), 0.03f);
          if (Vector3.Distance(skipButton.transform.localPosition, new Vector3(888f, 772f, 0f)) < 0.5f) {
            skipUp = false;
            skipLevelAnimation = false;
          }
        }

      }
   
      // Staged story fade-in. Each stage adds 0.015 alpha per frame and starts the next stage at
      // 0.5, and every frame the tagged objects are looked up again with FindGameObjectsWithTag.
      if (startAnimationBeginLevel) {
        
        // The <= 1 check lets the alpha pass 1 by at most one step, ending no higher than 1.015.
        if (alphaFinish <= 1f)
          alphaFinish += 0.015f;
        
				taggedObjects = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject go in taggedObjects) {      
          go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaFinish);      
        }
       
        // A factor of 0.05 leaves 95% of the gap each frame, so the panel's 660-unit climb comes
        // within 50 units after about 50 frames.
        actionPanel.transform.position = Vector3.Lerp(actionPanel.transform.position, new Vector3(165.18f, 60, 0f), 0.05f);

        if (alphaFinish > 0.5f) {
          
          // With steps of 0.015, alphaFinish lands inside (0.5, 0.52) on a single frame (at about
          // 0.51), so the player is switched on once.
          if (alphaFinish < 0.52f) {
            player.SetActive(true);
            heightMark.SetActive(false);
          }

          if (alphaEnemy <= 1f)
            alphaEnemy += 0.015f;
          
          taggedObjects = GameObject.FindGameObjectsWithTag("Enemy");
          foreach (GameObject go in taggedObjects) {      
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaEnemy);      
          }
          // The background pieces share the enemy alpha, so they appear in the second stage.
          foreach (GameObject go in mountainBackgroundList)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaEnemy);
          }
          foreach (GameObject go in forwardBackgroundList)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaEnemy);
          }
          foreach (GameObject go in backwardBackgroundList)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaEnemy);
          }

          taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
          foreach (GameObject go in taggedObjects)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaEnemy);
          }

          if (special) {
            special.GetComponent<SpriteRenderer>().color = new Color(special.GetComponent<SpriteRenderer>().color.r, special.GetComponent<SpriteRenderer>().color.g, special.GetComponent<SpriteRenderer>().color.b, alphaEnemy);      
          }
        }

        if (alphaEnemy > 0.5f) {
          if (alphaPortal <= 1f)
            alphaPortal += 0.015f;
 
          taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
          foreach (GameObject go in taggedObjects) {      
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaPortal);      
          }

          taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
          foreach (GameObject go in taggedObjects) {      
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaPortal);      
          }
        }

        if (alphaPortal > 0.5f) {

          if (alphaGravity <= 1f)
            alphaGravity += 0.015f;
 
          taggedObjects = GameObject.FindGameObjectsWithTag("Gravity");
          foreach (GameObject go in taggedObjects) {      
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaGravity);      
          }

        }

        // About 166 frames in total: 34 steps per stage to pass 0.5 for three stages, then 64 more
        // steps for gravity to pass 0.95. Then time and the Pause preference are released.
        if (alphaGravity > 0.95f) {
          startAnimationBeginLevel = false;
          Time.timeScale = 1f;
          PlayerPrefs.SetInt("Pause", 0);
        }
        
      }

      // Challenge intro. The action panel and score UI slide in while the jumper, background,
      // arrow and clouds fade in together at 0.015 alpha per frame.
      if (startChallengeBeginLevel) {

        actionPanel.transform.position = Vector3.Lerp(actionPanel.transform.position, new Vector3(165.18f, 60, 0f), 0.05f);
        moneySign.transform.localPosition = Vector3.Lerp(moneySign.transform.localPosition, new Vector3(889.95f, 490f, 0f), 0.05f);
        
        highscoreText.transform.localPosition = Vector3.Lerp(highscoreText.transform.localPosition, new Vector3(1025f, 490f, 0f), 0.05f);

        
        // The player appears once the panel is within 50 units of its resting y. This runs again
        // on every later intro frame.
        if (Vector3.Distance(actionPanel.transform.position, new Vector3(165.18f, 60, 0f)) < 50f) {
          player.SetActive(true);
          heightMark.SetActive(false);
        }

          if (alphaJumper <= 1f)
            alphaJumper += 0.015f;

          taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
          foreach (GameObject go in taggedObjects)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaJumper);
          }

          foreach (GameObject go in mountainBackgroundList)
          {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaJumper);
          }

          foreach (GameObject go in forwardBackgroundList)
          {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaJumper);
          }

          foreach (GameObject go in backwardBackgroundList)
          {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, alphaJumper);
          }

          challengeArrow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alphaJumper);
          
          cloudBack.GetComponent<SpriteRenderer>().color = new Color(cloudBack.GetComponent<SpriteRenderer>().color.r, cloudBack.GetComponent<SpriteRenderer>().color.g, cloudBack.GetComponent<SpriteRenderer>().color.b, alphaJumper);
          cloudForward.GetComponent<SpriteRenderer>().color = new Color(cloudForward.GetComponent<SpriteRenderer>().color.r,  cloudForward.GetComponent<SpriteRenderer>().color.g, cloudForward.GetComponent<SpriteRenderer>().color.b, alphaJumper);
      

          // alphaJumper passes 0.99 after about 66 steps of 0.015. The intro then ends and the
          // Pause preference is cleared.
          if (alphaJumper >= 0.99f) {
            startChallengeBeginLevel = false;
            PlayerPrefs.SetInt("Pause", 0);
          }

      }

      // The player's pupils lean with the hook script's last velocity: a velocity of (350, 0)
      // moves both 0.1 to the right.
      leftPupil.transform.localPosition = player.GetComponent<ThrowTheHook>().lastVel / 3500.0f;
    rightPupil.transform.localPosition = player.GetComponent<ThrowTheHook>().lastVel / 3500.0f;
    
    // The game-over panel swings from −180° to 0°, closing 8 × deltaTime of the remaining angle
    // each frame.
    if (gameOverStop)
    {
        gameOverKulis.transform.rotation = Quaternion.Lerp(gameOverKulis.transform.rotation, Quaternion.Euler(0f, 0f, 0f), Time.deltaTime * 8f);

        // eulerAngles.z wraps into [0, 360), so arriving at zero can read just under 360 or just
        // over 0. Both count as arrived.
        if (gameOverKulis.transform.localRotation.eulerAngles.z > 359.99f || gameOverKulis.transform.localRotation.eulerAngles.z < 0.01f)
        {
            gameOverStop = false;

            youEarned.SetActive(true);
            yourScore.SetActive(true);
            
            // The double button shows only while DoubleMoney is 1. Start sets it for each
            // challenge run, and a finished double ad clears it.
            if (PlayerPrefs.GetInt("DoubleMoney") == 1)
            {
                doubleButton.SetActive(true);
            }

            if (secondLife == false)
            {
                continueButton.SetActive(false);
            }

            restartButton.SetActive(true);
            homeButton.SetActive(true);
            startAnimateFinishMenu = true;
            scaleUp = true;

            if (isNewRecord == true)
            {
                congratsNewRecord.SetActive(true);
            }
            // The shown total includes bonus points, as in ContinuePanelFinishing.
            yourScore.GetComponent<Text>().text = (challengeScore + bonusScore).ToString();
        }
    }

    // Pulse loop. The buttons grow until continue is within 0.1 of 1.4, shrink until it is within
    // 0.1 of 1, and repeat for as long as the menu shows.
    if (startAnimateFinishMenu)
    {
        if (scaleUp)
        {
            continueButton.transform.localScale = Vector3.Lerp(continueButton.transform.localScale, contScale, 0.04f);
            restartButton.transform.localScale = Vector3.Lerp(restartButton.transform.localScale, overScale, 0.03f);
            doubleButton.transform.localScale = Vector3.Lerp(doubleButton.transform.localScale, contScale, 0.03f);
            homeButton.transform.localScale = Vector3.Lerp(homeButton.transform.localScale, overScale, 0.03f);

            if (Vector3.Distance(continueButton.transform.localScale, contScale) < 0.1f)
            {
                scaleUp = false;
                scaleDown = true;
            }
        }

        if (scaleDown)
        {
            continueButton.transform.localScale = Vector3.Lerp(continueButton.transform.localScale, normalScale, 0.04f);
            restartButton.transform.localScale = Vector3.Lerp(restartButton.transform.localScale, normalScale, 0.03f);
            doubleButton.transform.localScale = Vector3.Lerp(doubleButton.transform.localScale, normalScale, 0.03f);
            homeButton.transform.localScale = Vector3.Lerp(homeButton.transform.localScale, normalScale, 0.03f);

            if (Vector3.Distance(normalScale, continueButton.transform.localScale) < 0.1f)
            {
                scaleUp = true;
                scaleDown = false;
            }
        }
    }

    // Challenge-only phrase layer. It runs while neither the game-over swing nor the death fade is
    // active.
    if (gameOverStop == false && firstDeathTimer == false && IsStory == false)
    {
        if (showPhrase)
        {
            // A praise becomes possible after 700 scroll units while phraseCount is 0, and then
            // grows likelier. At a counter of 800, Random.Range(0, 100) must exceed 50, which is
            // 49 of 100 values.
            if (randomPhraseCounter > (700 * (1 + phraseCount)))
            {
                if (Random.Range(0, randomPhraseCounter - 700 * (1 + phraseCount)) > 50)
                {
                    showPhrase = false;
                    randomPhraseCounter = 0;
                    // The praise key range widens with the score: 1..8 below 2000 points, and
                    // 1..10 at 4000 (9 + 4000 / 2000 = 11, exclusive).
                    supportGamePhraseText.GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Praise" + Random.Range(1, 9 + challengeScore / 2000));
                    supportGamePhraseText.transform.localPosition = new Vector3(-1600, 800, 0);
                    supportGamePhraseText.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    supportGamePhraseText.GetComponent<Text>().color = getRandomColor();
                    // The tilt is steep, −80..−51 or 50..79, and is eased to a fifth of that on
                    // the way in.
                    if (Random.Range(0, 10) < 5)
                    {
                        textAngle = Random.Range(-80, -50);
                    }
                    else
                    {
                        textAngle = Random.Range(50, 80);
                    }
                    supportGamePhraseText.transform.rotation = Quaternion.Euler(new Vector3(0, 0, textAngle));

                    randomCenterX = Random.Range(-50, 50);
                    randomCenterY = Random.Range(-20, 20);

                    upAnimation = true;
                    downAnimation = false;

                    if (PlayerPrefs.GetInt("Music") == 1)
                    {
                        audio.PlayOneShot(praiseSound, 0.1f);
                    }
                }
            }
        }
        else
        {
            if (upAnimation)
            {
                
                    // The phrase flies in from (−1600, 800) toward a random spot near the centre,
                    // grows to 2.5 and eases its tilt to textAngle / 5, an int division, so −63
                    // becomes −12.
                    supportGamePhraseText.transform.localPosition = Vector3.Lerp(supportGamePhraseText.transform.localPosition, new Vector3(randomCenterX, randomCenterY, 0), 0.07f);
                    supportGamePhraseText.transform.localScale = Vector3.Lerp(supportGamePhraseText.transform.localScale, new Vector3(2.5f, 2.5f, 2.5f), 0.07f);
                    supportGamePhraseText.transform.rotation = Quaternion.Lerp(supportGamePhraseText.transform.rotation, Quaternion.Euler(0, 0, textAngle / 5), 0.07f);
                    if (Vector3.Distance(supportGamePhraseText.transform.localPosition, new Vector3(randomCenterX, randomCenterY, 0)) < 10f)
                    {
                        upAnimation = false;
                        downAnimation = true;
                        // The exit target sits far off to the upper right, at x 1900–1999 and y
                        // 750–849.
                        randomCenterX = Random.Range(1900, 2000);
                        randomCenterY = Random.Range(750, 850);
                        // The exit tilt takes the opposite sign of the entry tilt.
                        if (textAngle < 0)
                        {
                            textAngle = Random.Range(50, 80);
                        }
                        else
                        {
                            textAngle = Random.Range(-50, -80);
                        }
                    }
            }

            if (downAnimation)
            {
                supportGamePhraseText.transform.localPosition = Vector3.Lerp(supportGamePhraseText.transform.localPosition, new Vector3(randomCenterX, randomCenterY, 0), 0.07f);
                supportGamePhraseText.transform.localScale = Vector3.Lerp(supportGamePhraseText.transform.localScale, new Vector3(0.5f, 0.5f, 0.5f), 0.07f);
                supportGamePhraseText.transform.rotation = Quaternion.Lerp(supportGamePhraseText.transform.rotation, Quaternion.Euler(0, 0, textAngle), 0.07f);
                if (Vector3.Distance(supportGamePhraseText.transform.localPosition, new Vector3(randomCenterX, randomCenterY, 0)) < 10f)
                {
                    upAnimation = false;
                    downAnimation = false;
                    // Parking the text back at its start spot with scale 0.5 prepares the next
                    // fly-in. showPhrase then reopens the counter check.
                    supportGamePhraseText.transform.localPosition = new Vector3(-1600, 800, 0);
                    supportGamePhraseText.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    showPhrase = true;
                }
            }
        }

        // The first time the distance points beat the stored record in a run, the record phrase
        // plays once. isNewRecord also makes the game-over panel show its congratulation.
        if (isNewRecord == false)
        {
            if (challengeScore > PlayerPrefs.GetInt("Highscore"))
            {
                isNewRecord = true;
                recordPhraseUp = true;
                if (PlayerPrefs.GetInt("Music") == 1)
                {
                    audio.PlayOneShot(highscoreSound, 0.1f);
                }
                supportRecordPhraseText.GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Record" + Random.Range(1, 4));
                supportRecordPhraseText.transform.localPosition = new Vector3(1489, -355, 0);
                supportRecordPhraseText.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -60));
                supportRecordPhraseText.GetComponent<Text>().color = getRandomColor();
            }
        }

        // The record phrase slides in from (1489, −355) to (770, −450), then back out while it
        // turns to −80°.
        if (recordPhraseUp)
        {
            supportRecordPhraseText.transform.localPosition = Vector3.Lerp(supportRecordPhraseText.transform.localPosition, new Vector3(770, -450, 0), 0.05f);
            supportRecordPhraseText.transform.rotation = Quaternion.Lerp(supportRecordPhraseText.transform.rotation, Quaternion.Euler(0, 0, 10), 0.05f);
            if (Vector3.Distance(supportRecordPhraseText.transform.localPosition, new Vector3(770, -450, 0)) < 1f)
            {
                recordPhraseUp = false;
                recordPhraseDown = true;
            }
        }

        if (recordPhraseDown)
        {
            supportRecordPhraseText.transform.localPosition = Vector3.Lerp(supportRecordPhraseText.transform.localPosition, new Vector3(1489, -355, 0), 0.05f);
            supportRecordPhraseText.transform.rotation = Quaternion.Lerp(supportRecordPhraseText.transform.rotation, Quaternion.Euler(0, 0, -80), 0.05f);
            // Once the phrase is back within 10 units of its start, the animation stops.
            // isNewRecord stays true, so it won't play again in this run.
            if (Vector3.Distance(supportRecordPhraseText.transform.localPosition, new Vector3(1489, -355, 0)) < 10f)
            {
                recordPhraseDown = false;
            }
        }

        // The cast truncates toward zero, so a height over 80 needs y ≥ 189 and a height below 0
        // needs y ≤ 107. That leaves a band where the phrase neither fires nor re-arms.
        if ((int)(player.transform.position.y - 108f) > 80)
        {
            if (highPhraseUp == false)
            {
                if (highPhraseDown == false)
                {
                    // highSkyEnds begins false, so the phrase can fire only after the player has
                    // been below y = 108 once.
                    if (highSkyEnds == true)
                    {
                        highPhraseUp = true;
                        highSkyEnds = false;

                        // The achievement is reported on each triggered height phrase. Reporting
                        // 100% again is accepted by the platform call.
                        if ((int)(player.transform.position.y - 108f) > 80) {
                            GetAchievement(ach8);
                        }

                        if (PlayerPrefs.GetInt("Music") == 1)
                        {
                            audio.PlayOneShot(highscoreSound, 0.1f);
                        }
                        supportHighPhraseText.GetComponent<Text>().text = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Flight" + Random.Range(1, 6));
                        supportHighPhraseText.transform.localPosition = new Vector3(0, -730, 0);
                        supportHighPhraseText.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                        supportHighPhraseText.GetComponent<Text>().color = getRandomColor();
                        // Same 60/40 tilt split as the start phrase.
                        if (Random.Range(0, 10) <= 5)
                        {
                            highAngle = Random.Range(20, 40);
                        }
                        else
                        {
                            highAngle = Random.Range(-20, 40);
                        }
                        supportHighPhraseText.transform.rotation = Quaternion.Euler(new Vector3(0, 0, highAngle));
                    }
                }
            }
        }
        else
        {
            if (highPhraseUp == false)
            {
                if (highPhraseDown == false)
                {
                    if ((int)(player.transform.position.y - 108f) < 0)
                    {
                        highSkyEnds = true;
                    }
                }
            }
        }

        // The height phrase rises from (0, −730) to (0, −208) while growing to 1.5, then drops
        // back and shrinks to 0.3 with its tilt mirrored.
        if (highPhraseUp)
        {
            supportHighPhraseText.transform.localPosition = Vector3.Lerp(supportHighPhraseText.transform.localPosition, new Vector3(0, -208, 0), 0.07f);
            supportHighPhraseText.transform.rotation = Quaternion.Lerp(supportHighPhraseText.transform.rotation, Quaternion.Euler(0, 0, highAngle/4), 0.07f);
            supportHighPhraseText.transform.localScale = Vector3.Lerp(supportHighPhraseText.transform.localScale, new Vector3(1.5f, 1.5f, 1.5f), 0.07f);
            if (Vector3.Distance(supportHighPhraseText.transform.localPosition, new Vector3(0, -208, 0)) < 10f)
            {
                highPhraseUp = false;
                highPhraseDown = true;
            }
        }

        if (highPhraseDown)
        {
            supportHighPhraseText.transform.localPosition = Vector3.Lerp(supportHighPhraseText.transform.localPosition, new Vector3(0, -730, 0), 0.09f);
            supportHighPhraseText.transform.rotation = Quaternion.Lerp(supportHighPhraseText.transform.rotation, Quaternion.Euler(0, 0, -highAngle), 0.09f);
            supportHighPhraseText.transform.localScale = Vector3.Lerp(supportHighPhraseText.transform.localScale, new Vector3(0.3f, 0.3f, 0.3f), 0.09f);
            if (Vector3.Distance(supportHighPhraseText.transform.localPosition, new Vector3(0, -730, 0)) < 10f)
            {
                highPhraseDown = false;
            }
        }

        // The hint arrow swings between x 104 and 147.7. Each leg switches 5 units early because
        // the Lerp only approaches its target.
        if (arrowLeft) {

          challengeArrow.transform.position = Vector3.Lerp(challengeArrow.transform.position, new Vector3(104f, 55f, 0f), 0.1f);

          if (Vector3.Distance(challengeArrow.transform.position, new Vector3(104f, 55f, 0f)) < 5f) {
            arrowLeft = false;
            arrowRight = true;
          }
        }

        if (arrowRight) {

          challengeArrow.transform.position = Vector3.Lerp(challengeArrow.transform.position, new Vector3(147.7f, 55f, 0f), 0.1f);

          if (Vector3.Distance(challengeArrow.transform.position, new Vector3(147.7f, 55f, 0f)) < 5f) {
            arrowRight = false;
            arrowLeft = true;
          }

        }

        // The start phrase runs only in the challenge, because this whole block requires IsStory
        // to be false.
        if (startPhraseUp)
        {
            supportStartPhraseText.transform.localPosition = Vector3.Lerp(supportStartPhraseText.transform.localPosition, new Vector3(580f, 0f, 0), 0.06f);
            supportStartPhraseText.transform.rotation = Quaternion.Lerp(supportStartPhraseText.transform.rotation, Quaternion.Euler(0f, 0f, startAngle/4), 0.04f);
            supportStartPhraseText.transform.localScale = Vector3.Lerp(supportStartPhraseText.transform.localScale, new Vector3(1.3f, 1.3f, 1.3f), 0.07f);
            if (Vector3.Distance(supportStartPhraseText.transform.localPosition, new Vector3(580, 0f, 0)) < 1f)
            {
                startPhraseUp = false;
                startPhraseDown = true;
            }
        }

        if (startPhraseDown)
        {
            supportStartPhraseText.transform.localPosition = Vector3.Lerp(supportStartPhraseText.transform.localPosition, new Vector3(1600f, -180f, 0f), 0.07f);

            supportStartPhraseText.transform.rotation = Quaternion.Lerp(supportStartPhraseText.transform.rotation, Quaternion.Euler(0, 0, -startAngle), 0.09f);
            supportStartPhraseText.transform.localScale = Vector3.Lerp(supportStartPhraseText.transform.localScale, new Vector3(0.3f, 0.3f, 0.3f), 0.09f);

            // The arrow loses 0.02 alpha per frame while the start phrase leaves, about 50 frames
            // to zero, and it is destroyed when the phrase reaches (1600, −180).
            challengeArrow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, challengeArrow.GetComponent<SpriteRenderer>().color.a - 0.02f);

            if (Vector3.Distance(supportStartPhraseText.transform.localPosition, new Vector3(1600, -180, 0)) < 1f)
            {
                startPhraseDown = false;
                arrowRight = false;
                arrowLeft = false;
                Destroy(challengeArrow);
            }
        }
    }

    // Eye tracking for spawned obstacles. Gravity objects are skipped because they are handled
    // without the eye children.
    foreach (GameObject go in goList)
    {
        if (go.tag != "Gravity")
        {
            // The offset is measured from the left eye only and then used for both eyes.
            Vector3 delta = player.transform.position - go.transform.Find("EyeCircleLeft").transform.position;

            // The expression reduces to dX = delta.x / 5000 and dY = delta.y / 4000, a shift
            // toward the player: a player 500 units to the right moves each pupil 0.1 right.
            float dX = Mathf.Sign(-1f * delta.x) * (0.06f - (0.06f + Mathf.Abs(delta.x) / 5000f));
            float dY = Mathf.Sign(-1f * delta.y) * (0.06f - (0.06f + Mathf.Abs(delta.y) / 4000f));

            // The eye circles spread apart by |delta.x| / 2400 each and move up or down with
            // delta.y / 1300. At 240 units away, each circle is 0.1 farther from the middle than
            // its Mover offset.
            go.transform.Find("EyeCircleLeft").transform.localPosition = new Vector3(go.GetComponent<Mover>().eyeX - Mathf.Abs(delta.x) / 2400f, go.GetComponent<Mover>().eyeY + delta.y / 1300f, 0);
            go.transform.Find("EyeCircleRight").transform.localPosition = new Vector3(-go.GetComponent<Mover>().eyeX + Mathf.Abs(delta.x) / 2400f, go.GetComponent<Mover>().eyeY + delta.y / 1300f, 0);

            go.transform.Find("EyeCircleLeft").transform.Find("LeftPupil").transform.localPosition = new Vector3(dX, dY, 0);
            go.transform.Find("EyeCircleRight").transform.Find("RightPupil").transform.localPosition = new Vector3(dX, dY, 0);
        }
    }


    // Challenge scrolling and spawning. The world moves instead of the player, so every list that
    // must stay aligned with the obstacles gets the same shift here.
    if (IsStory == false) {
      // The player is held at x = 50. Any step past that line becomes scroll for everything else.
      if (player.transform.position.x >= 50)
      {
        // dist is kept in a field, so getDist() returns the scroll amount of the latest frame (0
        // when the player stayed left of x = 50). Example: the player reaches x = 53.7, so dist =
        // 3.7 and the score grows by (int)3.7 = 3.
        dist = (player.transform.position.x - 50);
        challengeScore += (int)dist;
        creationDistance += dist;
        randomPhraseCounter += (int)dist;
        // Lerp clamps its factor to 1, so a factor of 100 lands on the target at once. Every shift
        // in this block is an immediate move written as a Lerp.
        player.transform.position = Vector3.Lerp(player.transform.position, new Vector3(50, player.transform.position.y, 0), 100f);

        foreach (GameObject go in goList)
        {
          go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist, go.transform.position.y, 0), 100f);
        }

        foreach (GameObject go in scoreList)
        {
          go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist, go.transform.position.y, 0), 100f);
        }

        // Previews fade by dist / 190 per frame, so they drop below 0.05 after about 180 units of
        // scroll from full alpha.
        if (preList.Count > 0)
        {
          foreach (GameObject go in preList)
          {
              go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - dist / 190f);
              if (go.GetComponent<SpriteRenderer>().color.a < 0.05f)
              {
                  timeToRemovePre = true;
              }
          }
        }
      
        // For a frame with dist = 3.7, trees move 2.64, single mountains 0.925 and the range about
        // 0.082.
        foreach (GameObject go in forwardBackgroundList)
        {
           go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist / 1.4f, go.transform.position.y, 0), 100f);
        }

        foreach (GameObject go in backwardBackgroundList)
        {
           go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist / 4f, go.transform.position.y, 0), 100f);
        }

        foreach (GameObject go in mountainBackgroundList)
        {
          go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist / 45f, go.transform.position.y, 0), 100f);
        }
     
        // The two clouds move at dist / 40 and dist / 36, which separates them slowly as the run
        // goes on.
        cloudBack.transform.position = Vector3.Lerp(cloudBack.transform.position, new Vector3(cloudBack.transform.position.x - dist / 40f, cloudBack.transform.position.y, 0f), 100f);
        cloudForward.transform.position = Vector3.Lerp(cloudForward.transform.position, new Vector3(cloudForward.transform.position.x - dist / 36f, cloudForward.transform.position.y, 0f), 100f);

        foreach (GameObject go in jumperList)
        {
          go.transform.position = Vector3.Lerp(go.transform.position, new Vector3(go.transform.position.x - dist, go.transform.position.y, 0), 100f);
        }           

        // ThrowTheHook gets the same scroll amount that moved the obstacles this frame.
        player.GetComponent<ThrowTheHook>().setCurHookCoords(dist);

        // The flag shifts are cast to int, so fractional scroll is dropped. The flags can slowly
        // fall behind objects that move by the exact float dist.
        highscoreFlag.transform.position = Vector3.Lerp(highscoreFlag.transform.position, new Vector3(highscoreFlag.transform.position.x - (int)dist, highscoreFlag.transform.position.y, 0), 100f);
        worldHighscoreFlag.transform.position = Vector3.Lerp(worldHighscoreFlag.transform.position, new Vector3(worldHighscoreFlag.transform.position.x - (int)dist, worldHighscoreFlag.transform.position.y, 0), 100f);

      }
      else
      {
        dist = 0;
      }

      // When the shown total changes, the text jumps to scale 1.08. It then eases back to 1 at 8%
      // of the gap per frame until the total changes again.
      if (highscoreText.GetComponent<Text>().text == (challengeScore + bonusScore).ToString())
        highscoreText.transform.localScale = Vector3.Lerp(highscoreText.transform.localScale, new Vector3(1f, 1f, 1f), 0.08f);
      else
      {
          highscoreText.GetComponent<Text>().text = (challengeScore + bonusScore).ToString();
          highscoreText.transform.localScale = new Vector3(1.08f, 1.08f, 1f);
      }

      // While a barrier is due, the threshold drops by 2 on every frame until it is at or below
      // 220. With more than 50 spawned objects it also drops by 1 per frame, down to 80.
      if (creationDistance > maxDistance)
      {
          createBarrier = true;
          if (maxDistance > 220f)
          {
              maxDistance -= 2;
          }
          if (dynObjCount > 50 && maxDistance > 80f)
          {
              maxDistance -= 1;
          }
      }

      // A tree has a 1% chance per frame. After one appears, no new tree comes until 70 more units
      // have scrolled.
      if (stopCreatingTrees == false)
      {
          if (Random.Range(0f, 1f) < 0.01f)
          {
              GameObject tempObject = Instantiate(prefabTree);
              tempObject.transform.position = new Vector3(Random.Range(240, 260), Random.Range(-73, -68), 0);
              forwardBackgroundList.Add(tempObject);
              stopCreatingTrees = true;
              creationTreeDistance = 70f;
          }
      }
      else
      {
          creationTreeDistance -= dist;
          if (creationTreeDistance < 0f)
          {
              stopCreatingTrees = false;
          }
      }
      // A mountain has a 0.5% chance per frame, with a 1100-unit scroll gap after each one, so
      // they are much rarer than trees.
      if (stopCreatingMountains == false)
      {
          if (Random.Range(0f, 1f) < 0.005f)
          {
              GameObject tempObject = Instantiate(prefabMountain);
              tempObject.transform.position = new Vector3(Random.Range(320, 480), -73, 0);
              backwardBackgroundList.Add(tempObject);
              stopCreatingMountains = true;
              creationMountainDistance = 1100f;
          }
      }
      else
      {
          creationMountainDistance -= dist;
          if (creationMountainDistance < 0f)
          {
              stopCreatingMountains = false;
          }
      }

      // Spawning and cleanup run only while a barrier is due, with one attempt per 0.15 s of
      // gathered time.
      if (createBarrier)
      {
          if (checkDistanceTime > 0.15f)
          {
            
              // Half the attempts spawn. A failed roll keeps creationDistance, so the barrier
              // stays due.
              if (Random.Range(0f, 1f) < 0.5f)
              {
                  dynObjCount++;
        
                  creationDistance = 0f;
                  randomObject = Random.Range(0f, 1f);

                  GameObject scoreObject;

                  // Bonus size follows the distance points: 200 below 2000, 500 below 5000, 1000
                  // from then on.
                  if (challengeScore < 2000)
                    scoreObject = Instantiate(score200);
                  else if (challengeScore < 5000)
                    scoreObject = Instantiate(score500);
                  else
                    scoreObject = Instantiate(score1000);

                  // The pickup starts ahead of the barrier, at x 460–579 and y −90..89.
                  scoreObject.transform.position = new Vector3(Random.Range(460, 580), Random.Range(-90, 90), 0f);
                  scoreList.Add(scoreObject);

                  // Flying objects enter off-screen and fly across. A roll ≤ 0.25 gives birds from
                  // the left, ≤ 0.5 birds from the right, ≤ 0.75 a balloon from the left, and
                  // anything higher a balloon from the right.
                  if (needFlyingObject)
                  {
                      if (randomObject <= 0.5f)
                      {
                          if (randomObject <= 0.25f)
                          {
                              GameObject flyObject = Instantiate(prefabBirds);
                              flyObject.transform.position = new Vector3(Random.Range(-350, -250), Random.Range(-30, -10), 0f);
                              flyObject.GetComponent<FlyingObject>().speed = Random.Range(0.1f, 0.3f);
                              flyObject.GetComponent<FlyingObject>().finishDistance = Random.Range(350, 500);
                              flyingBackgroundList.Add(flyObject);
                          }
                          else
                          {
                              GameObject flyObject = Instantiate(prefabBirds);
                              flyObject.transform.position = new Vector3(Random.Range(300, 450), Random.Range(-30, -10), 0f);
                              flyObject.GetComponent<FlyingObject>().speed = Random.Range(-0.3f, -0.1f);
                              flyObject.GetComponent<FlyingObject>().finishDistance = Random.Range(-350, -250);
                              flyingBackgroundList.Add(flyObject);
                          }

                      }
                      else
                      {
                          if (randomObject <= 0.75f)
                          {
                              GameObject flyObject = Instantiate(prefabBaloon);
                              flyObject.transform.position = new Vector3(Random.Range(-400, -250), Random.Range(20, 40), 0f);
                              flyObject.GetComponent<FlyingObject>().speed = Random.Range(0.05f, 0.15f);
                              flyObject.GetComponent<FlyingObject>().finishDistance = Random.Range(350, 500);
                              flyingBackgroundList.Add(flyObject);
                          }
                          else
                          {
                              GameObject flyObject = Instantiate(prefabBaloon);
                              flyObject.transform.position = new Vector3(Random.Range(500, 350), Random.Range(20, 40), 0f);
                              flyObject.GetComponent<FlyingObject>().speed = Random.Range(-0.15f, -0.05f);
                              flyObject.GetComponent<FlyingObject>().finishDistance = Random.Range(-350, -250);
                              flyingBackgroundList.Add(flyObject);
                          }

                      }

                      // After the second flying object no new ones are requested until one reaches
                      // its finish.
                      if (flyingBackgroundList.Count >= 2)
                          needFlyingObject = false;
                  }

                  // Flying objects are checked only on spawn rolls, so one can pass its finish
                  // point between checks and stay within 5 units of it only briefly.
                  if (flyingBackgroundList.Count > 0)
                  {
                      int ii = 0;
                      int delNum = -1;
                      // Every object found at its finish point is hidden and destroyed, and all of
                      // them leave the list after the pass.
                      foreach (var go in flyingBackgroundList)
                      {
                          if (Mathf.Abs(go.transform.position.x - go.GetComponent<FlyingObject>().finishDistance) < 5f)
                          {
                              go.SetActive(false);
                              GameObject.Destroy(go);
                              needFlyingObject = true;
                              delNum = ii;
                              Debug.Log("ПОРА УДАЛИТЬ ОБЪЕКТ ЛЕТАЮЩИЙ, delnum = " + delNum + ", ii = " + ii);
                          }
                          ii++;
                      }

                      Debug.Log("ii = " + ii + ", delnum = " + delNum);
                      if (delNum >= 0)
                          flyingBackgroundList.RemoveAll(o => !o.activeSelf);
                  }


                  GameObject tempObject;

                  // The same roll picks the shape: below 0.33 square, below 0.66 triangle,
                  // otherwise circle. Each shape gets the eye offsets that suit its sprite.
                  if (randomObject < 0.33f)
                  {
                      tempObject = Instantiate(prefabSquare);
                      tempObject.GetComponent<Mover>().eyeX = -0.18f;
                      tempObject.GetComponent<Mover>().eyeY = 0.193f;
                      tempObject.GetComponent<Mover>().shakerObject = true;
                  }
                  else if (randomObject < 0.66f)
                  {
                      tempObject = Instantiate(prefabTriangle);
                      tempObject.GetComponent<Mover>().eyeX = -0.134f;
                      tempObject.GetComponent<Mover>().eyeY = -0.28f;
                      tempObject.GetComponent<Mover>().shakerObject = true;
                  }
                  else
                  {
                      tempObject = Instantiate(prefabCircle);
                      tempObject.GetComponent<Mover>().eyeX = -0.167f;
                      tempObject.GetComponent<Mover>().eyeY = 0f;
                      tempObject.GetComponent<Mover>().shakerObject = true;
                  }
                  // The clone is activated explicitly, so an inactive template still gives a live
                  // obstacle.
                  tempObject.SetActive(true);

                  // Barriers start off-screen to the right, at x 260–439 and y −80..39.
                  tempObject.transform.position = new Vector3(Random.Range(260, 440), Random.Range(-80, 40), 0);

                  // Difficulty tiers by spawn count. Below 5 the prefab shape stays as it is, 5–9
                  // may get a fixed stretch, 10–14 may also get a fixed tilt, 15–19 mostly pulse
                  // in size, and 20 or more may also spin.
                  if (dynObjCount >= 5)
                  {
                      if (dynObjCount < 10)
                      {
                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              // The stretch pairs a wide shape with a short one and a narrow shape
                              // with a tall one: X 50 gives Y in 30..44, X 40 gives Y in 45..59.
                              // Int ranges exclude 60.
                              objScaleX = Random.Range(30, 60);
                              if (objScaleX > 45)
                              {
                                  objScaleY = Random.Range(30, 45);
                              }
                              else
                              {
                                  objScaleY = Random.Range(45, 60);
                              }
                              tempObject.transform.localScale = new Vector3(objScaleX, objScaleY, 0);
                          }
                      }
                      else if (dynObjCount < 15)
                      {
                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              objScaleX = Random.Range(30, 60);
                              if (objScaleX > 45)
                              {
                                  objScaleY = Random.Range(30, 45);
                              }
                              else
                              {
                                  objScaleY = Random.Range(45, 60);
                              }
                              tempObject.transform.localScale = new Vector3(objScaleX, objScaleY, 0);
                          }
                          // The tilt roll is separate from the stretch roll, so a barrier can get
                          // either, both or neither.
                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              tempObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(30, 150));
                          }
                      }
                      else if (dynObjCount < 20)
                      {
                          if (Random.Range(0f, 1f) < 0.3f)
                          {
                              objScaleX = Random.Range(30, 60);
                              if (objScaleX > 45)
                              {
                                  objScaleY = Random.Range(30, 45);
                              }
                              else
                              {
                                  objScaleY = Random.Range(45, 60);
                              }
                              tempObject.transform.localScale = new Vector3(objScaleX, objScaleY, 0);
                          }
                          else
                          {
                              // Pulsing barriers are handed to Mover, which changes their scale
                              // between the from and to values at the given speed.
                              tempObject.GetComponent<Mover>().isScale = true;
                              tempObject.GetComponent<Mover>().startScale = true;
                              tempObject.GetComponent<Mover>().scaleXFrom = Random.Range(10, 40);
                              tempObject.GetComponent<Mover>().scaleXTo = Random.Range(60, 80);
                              tempObject.GetComponent<Mover>().scaleYFrom = Random.Range(10, 40);
                              tempObject.GetComponent<Mover>().scaleYTo = Random.Range(60, 80);
                              tempObject.GetComponent<Mover>().scaleSpeed = Random.Range(0f, 0.1f);
                          }

                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              tempObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(30, 150));
                          }
                      }
                      else
                      {
                          if (Random.Range(0f, 1f) < 0.3f)
                          {
                              objScaleX = Random.Range(30, 60);
                              if (objScaleX > 45)
                              {
                                  objScaleY = Random.Range(30, 45);
                              }
                              else
                              {
                                  objScaleY = Random.Range(45, 60);
                              }
                              tempObject.transform.localScale = new Vector3(objScaleX, objScaleY, 0);
                          }
                          else
                          {
                              tempObject.GetComponent<Mover>().isScale = true;
                              tempObject.GetComponent<Mover>().startScale = true;
                              tempObject.GetComponent<Mover>().scaleXFrom = Random.Range(10, 40);
                              tempObject.GetComponent<Mover>().scaleXTo = Random.Range(60, 80);
                              tempObject.GetComponent<Mover>().scaleYFrom = Random.Range(10, 40);
                              tempObject.GetComponent<Mover>().scaleYTo = Random.Range(60, 80);
                              tempObject.GetComponent<Mover>().scaleSpeed = Random.Range(0f, 0.1f);
                          }

                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              tempObject.transform.rotation = Quaternion.Euler(0, 0, Random.Range(30, 150));
                          }
                          else
                          {
                              // Spinning is handed to Mover with a speed of 0.05..0.15. The other
                              // half get a fixed tilt instead.
                              tempObject.GetComponent<Mover>().isRotate = true;
                              tempObject.GetComponent<Mover>().rotateSpeed = Random.Range(0.05f, 0.15f);
                          }
                      }
                  }

                  // Clearing the flag ends the due state until creationDistance passes maxDistance
                  // again.
                  createBarrier = false;
                  goList.Add(tempObject);
                  // The preview copies the barrier as it is now, with its scale, tilt and Mover
                  // settings. It sits at x = 177.8, at the right wall for a 1080-pixel screen, and
                  // at z = 1, with its eyes transparent.
                  GameObject preObject = Instantiate(tempObject);
                  preObject.transform.position = new Vector3(177.8f, tempObject.transform.position.y, 1f);

                  preObject.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                  preObject.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                  preObject.transform.Find("EyeCircleLeft").transform.Find("LeftPupil").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                  preObject.transform.Find("EyeCircleRight").transform.Find("RightPupil").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);

                  preList.Add(preObject);
                  Debug.Log("preList.Add (temp);");

                  // Past 20 spawned objects, extra pieces from prefabPotolok may appear near the
                  // top or bottom edge. At a count of 25 the top chance is 6/300 = 2% and the
                  // bottom chance 24/100 = 24%.
                  if (dynObjCount > 20)
                  {
                      if (Random.Range(0f, 1f) < (dynObjCount - 19) / 300f)
                      {
                          dynObjCount++;
                          GameObject tempPotolok = Instantiate(prefabPotolok);
                          tempPotolok.SetActive(true);
                          tempPotolok.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(-6, -2));
                          tempPotolok.transform.position = new Vector3(Random.Range(320, 480), 132f - tempPotolok.transform.rotation.z, 0f);
                          goList.Add(tempPotolok);
                      }

                      // Each extra raises dynObjCount, so the next roll in this same frame already
                      // uses the higher count.
                      if (Random.Range(0f, 1f) < (dynObjCount - 1) / 100f)
                      {
                          dynObjCount++;
                          GameObject tempFloor = Instantiate(prefabPotolok);
                          tempFloor.SetActive(true);
                          tempFloor.transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(5, 10));
                          tempFloor.transform.position = new Vector3(Random.Range(320, 480), -129f - tempFloor.transform.rotation.z, 0f);
                          goList.Add(tempFloor);
                      }
                  }

                  // A gravity area becomes possible past 15 spawned objects, with chance (count −
                  // 15) / 500, which is 2% at 25.
                  if (dynObjCount > 15 && Random.Range(0f, 1f) < (dynObjCount - 15) / 500f)
                  {
                      Debug.Log("Создаю гравитационную область");
                      dynObjCount++;
                      GameObject tempGravity = Instantiate(prefabGravity);
                      tempGravity.SetActive(true);
                      tempGravity.transform.position = new Vector3(Random.Range(220, 380), Random.Range(-80, 80), 0f);
                      goList.Add(tempGravity);

                      // Half the gravity areas are vertical and allow only right or left, the
                      // other half horizontal with only top or bottom. One of four sides is then
                      // flagged from a separate roll.
                      if (Random.Range(0f, 1f) < 0.5f)
                      {
                          tempGravity.GetComponent<GravityBoard>().Vertical = true;
                          float randSide = Random.Range(0f, 1f);
                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              tempGravity.GetComponent<GravityBoard>().OnlyRight = true;
                          }
                          else
                          {
                              tempGravity.GetComponent<GravityBoard>().OnlyLeft = true;
                          }
                          if (randSide < 0.25f)
                          {
                              tempGravity.GetComponent<GravityBoard>().top = true;
                          }
                          else
                          if (randSide < 0.5f)
                          {
                              tempGravity.GetComponent<GravityBoard>().left = true;
                          }
                          else
                          if (randSide < 0.75f)
                          {
                              tempGravity.GetComponent<GravityBoard>().right = true;
                          }
                          else
                          {
                              tempGravity.GetComponent<GravityBoard>().bottom = true;
                          }
                      }
                      else
                      {
                          tempGravity.GetComponent<GravityBoard>().Horizontal = true;
                          float randSide = Random.Range(0f, 1f);
                          if (Random.Range(0f, 1f) < 0.5f)
                          {
                              tempGravity.GetComponent<GravityBoard>().OnlyTop = true;
                          }
                          else
                          {
                              tempGravity.GetComponent<GravityBoard>().OnlyBottom = true;
                          }
                          if (randSide < 0.25f)
                          {
                              tempGravity.GetComponent<GravityBoard>().top = true;
                          }
                          else
                          if (randSide < 0.5f)
                          {
                              tempGravity.GetComponent<GravityBoard>().left = true;
                          }
                          else
                          if (randSide < 0.75f)
                          {
                              tempGravity.GetComponent<GravityBoard>().right = true;
                          }
                          else
                          {
                              tempGravity.GetComponent<GravityBoard>().bottom = true;
                          }
                      }
                      // Force is an int from 10 to 29.
                      tempGravity.GetComponent<GravityBoard>().Force = Random.Range(10, 30);
                  }
              }

              // The timer restarts whether or not the roll spawned anything.
              checkDistanceTime = 0f;

              // The flags set in the previous pass are consumed here, so an object is destroyed at
              // the earliest one full pass after it crosses its limit.
              if (timeToRemoveObject)
              {
                  GameObject.Destroy(goList.ElementAt(0));
                  goList.RemoveAt(0);
                  timeToRemoveObject = false;
              }
              if (timeToRemoveScore)
              {
                  GameObject.Destroy(scoreList.ElementAt(0));
                  scoreList.RemoveAt(0);
                  timeToRemoveScore = false;
              }
              if (timeToRemoveObjectTree)
              {
                  GameObject.Destroy(forwardBackgroundList.ElementAt(0));
                  forwardBackgroundList.RemoveAt(0);
                  timeToRemoveObjectTree = false;
              }
              if (timeToRemoveObjectMountains)
              {
                  GameObject.Destroy(backwardBackgroundList.ElementAt(0));
                  backwardBackgroundList.RemoveAt(0);
                  timeToRemoveObjectMountains = false;
              }
              // A fresh strip is made before the old head goes. Its width shrinks with the score,
              // 335 × e^(−0.0002 × score): 335 at 0 points and about 123 at 5000.
              if (timeToRemoveObjectJumper)
              {
                  GameObject tempJumper = Instantiate(prefabJumper);
                  tempJumper.transform.position = new Vector3(350, -97, 0);
                  // The y scale of 10 is fixed. Only the width shrinks with the score.
                  tempJumper.transform.localScale = new Vector3(335f * Mathf.Exp(-0.0002f * challengeScore), 10f, 1f);
                  jumperList.Add(tempJumper);
                  GameObject.Destroy(jumperList.ElementAt(0));
                  jumperList.RemoveAt(0);
                  timeToRemoveObjectJumper = false;
              }
              if (timeToRemovePre)
              {
                 GameObject.Destroy(preList.ElementAt(0));
                 preList.RemoveAt(0);
                 timeToRemovePre = false;
              }

              // Any member past x = −300 flags its list. The later removal still takes index 0,
              // which relies on the oldest object being the one farthest left.
              foreach (GameObject go in goList)
              {
                  if (go.transform.position.x < -300)
                  {
                      timeToRemoveObject = true;
                  }
              }

              foreach (GameObject go in scoreList) {
                if (go.transform.position.x < -300)
                {
                  timeToRemoveScore = true;
                }
              }

              foreach (GameObject go in forwardBackgroundList)
              {
                  if (go.transform.position.x < -300)
                  {
                      timeToRemoveObjectTree = true;
                  }
              }

              foreach (GameObject go in backwardBackgroundList)
              {
                  if (go.transform.position.x < -300)
                  {
                      timeToRemoveObjectMountains = true;
                  }
              }

              foreach (GameObject go in jumperList)
              {
                  // The jumper limit moves left as the score grows: at 1234 points it is −300 −
                  // 123 = −423, with int division.
                  if (go.transform.position.x < -300 - challengeScore / 10)
                  {
                      timeToRemoveObjectJumper = true;
                  }
              }

          }
              
          else
          {
              // Time counts only while a barrier is due, so a run with no scroll never starts a
              // spawn check.
              checkDistanceTime += Time.deltaTime;
          }


        }
      }

      // Tint phases. With colorDelta 0 and a score of 750, red is 1 − 750 / 10000 = 0.925. At 1500
      // it reaches 0.85, and the green phase starts from that score.
      if (redDown)
      {
          // The float divisor keeps the channel changing smoothly. An int divisor would give whole
          // steps only.
          newColor = new Color(1f - (challengeScore - colorDelta) / 10000f, newColor.g, newColor.b);
          if (newColor.r <= 0.85f)
          {
              colorDelta = challengeScore;
              redDown = false;
              greenDown = true;
          }
      }
      if (greenDown)
      {
          newColor = new Color(newColor.r, 1f - (challengeScore - colorDelta) / 10000f, newColor.b);
          if (newColor.g <= 0.85f)
          {
              colorDelta = challengeScore;
              greenDown = false;
              blueDown = true;
          }
      }
      if (blueDown)
      {
          newColor = new Color(newColor.r, newColor.g, 1f - (challengeScore - colorDelta) / 10000f);
          if (newColor.b <= 0.85f)
          {
              colorDelta = challengeScore;
              blueDown = false;
              redUp = true;
          }
      }
      if (redUp)
      {
          newColor = new Color(0.85f + (challengeScore - colorDelta) / 10000f, newColor.g, newColor.b);
          if (newColor.r >= 1f)
          {
              colorDelta = challengeScore;
              redUp = false;
              greenUp = true;
          }
      }
      if (greenUp)
      {
          newColor = new Color(newColor.r, 0.85f + (challengeScore - colorDelta) / 10000f, newColor.b);
          if (newColor.g >= 1f)
          {
              colorDelta = challengeScore;
              greenUp = false;
              blueUp = true;
          }
      }
      if (blueUp)
      {
          newColor = new Color(newColor.r, newColor.g, 0.85f + (challengeScore - colorDelta) / 10000f);
          if (newColor.b >= 1f)
          {
              colorDelta = challengeScore;
              blueUp = false;
              redDown = true;
          }
      }

      // The tint is written every frame, even when no phase changed it.
      backgroundImage.GetComponent<Image>().color = newColor;

      // This check runs before the first-press check below, so the press that sets the hook can't
      // also place the player in the same frame.
      if (waitForSecondClickToInstallPlayer)
      {
          if (Input.GetMouseButtonDown(0))
          {
              // Time is restored on the placing press.
              Time.timeScale = 1f;
              Debug.Log("второй клик получен, размещаем игрока");
              secondPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
              waitForSecondClickToInstallPlayer = false;
              player.SetActive(true);
              player.GetComponent<ThrowTheHook>().activateTrace();
              player.transform.position = secondPoint;
              // The player is placed at the second press point and the new hook at the first, so
              // the hook must be set after the position.
              player.GetComponent<ThrowTheHook>().setNewHook(firstPoint);

              deathColor = new Color(player.GetComponent<SpriteRenderer>().color.r, player.GetComponent<SpriteRenderer>().color.g, player.GetComponent<SpriteRenderer>().color.b, 1f);
              player.GetComponent<SpriteRenderer>().color = deathColor;
              player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
          }
          // These lines run on every frame of the wait, not only on the press. secondLife is
          // therefore already true before the player is placed.
          supportGamePhraseText.SetActive(true);
          supportHighPhraseText.SetActive(true);
          supportRecordPhraseText.SetActive(true);
          supportStartPhraseText.SetActive(true);
          supportDeathPhraseText.SetActive(true);

          startAnimateFinishMenu = false;
          secondLife = true;
      }
    

    // First press of the continue placement. It stores the hook point and hands over to the second
    // step.
    if (waitForFirstClickToInstallHook)
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Первый клик получен, размещаем крюк");
            firstPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            waitForFirstClickToInstallHook = false;
            waitForSecondClickToInstallPlayer = true;
        }
    }

    // The mark sits at y = 94 under the player and shows the height above y = 108 as an int, so y
    // = 150.7 reads 42.
    if (player.transform.position.y > 108f)
    {
        heightMark.SetActive(true);
        heightMark.transform.position = new Vector3(player.transform.position.x, 94f, 0);
        // The text is expected as the first child of the mark's Canvas.
        heightMark.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<Text>().text = ((int)(player.transform.position.y - 108f)).ToString();
    }
    else
    {
        heightMark.SetActive(false);
    }

    // Death fade. Scene objects lose 0.04–0.05 alpha per frame, the shards 0.01 and the player
    // 0.015, so the player drops below 0.02 after about 66 frames and ends the phase.
    if (firstDeathTimer)
    {
        actionPanel.transform.position = Vector3.Lerp(actionPanel.transform.position, new Vector3(165.18f, -600, 0f), 0.03f);

        // Tagged objects are searched again on every frame of the fade, so objects made during the
        // fade are included.
        taggedObjects = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
            if (go.tag != "Gravity")
            {
                go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color = new Color(go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.r, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.g, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.b, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.a - 0.04f);
                go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color = new Color(go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.r, go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.g, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.b, go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.a - 0.04f);
                go.transform.Find("EyeCircleLeft").transform.Find("LeftPupil").GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
                go.transform.Find("EyeCircleRight").transform.Find("RightPupil").GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
            }
        }

        foreach (GameObject go in scoreList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        foreach (GameObject go in mountainBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }
        foreach (GameObject go in forwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }
        foreach (GameObject go in backwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Gravity");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        cloudBack.GetComponent<SpriteRenderer>().color = new Color(cloudBack.GetComponent<SpriteRenderer>().color.r, cloudBack.GetComponent<SpriteRenderer>().color.g, cloudBack.GetComponent<SpriteRenderer>().color.b, cloudBack.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloudForward.GetComponent<SpriteRenderer>().color = new Color(cloudForward.GetComponent<SpriteRenderer>().color.r, cloudForward.GetComponent<SpriteRenderer>().color.g, cloudForward.GetComponent<SpriteRenderer>().color.b, cloudForward.GetComponent<SpriteRenderer>().color.a - 0.04f);

        sun.GetComponent<SpriteRenderer>().color = new Color(sun.GetComponent<SpriteRenderer>().color.r, sun.GetComponent<SpriteRenderer>().color.g, sun.GetComponent<SpriteRenderer>().color.b, sun.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloud1.GetComponent<SpriteRenderer>().color = new Color(cloud1.GetComponent<SpriteRenderer>().color.r, cloud1.GetComponent<SpriteRenderer>().color.g, cloud1.GetComponent<SpriteRenderer>().color.b, cloud1.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloud2.GetComponent<SpriteRenderer>().color = new Color(cloud2.GetComponent<SpriteRenderer>().color.r, cloud2.GetComponent<SpriteRenderer>().color.g, cloud2.GetComponent<SpriteRenderer>().color.b, cloud2.GetComponent<SpriteRenderer>().color.a - 0.04f);

        if (special) {
            special.GetComponent<SpriteRenderer>().color = new Color(special.GetComponent<SpriteRenderer>().color.r, special.GetComponent<SpriteRenderer>().color.g, special.GetComponent<SpriteRenderer>().color.b, special.GetComponent<SpriteRenderer>().color.a - 0.04f);      
        }
            
        // The shards fade slowly, so they are still near alpha 0.34 when the player's fade ends
        // and they are hidden.
        for (int ii = 0; ii < 20; ii++)
        {
            deathPieces[ii].GetComponent<SpriteRenderer>().color = new Color(deathPieces[ii].GetComponent<SpriteRenderer>().color.r, deathPieces[ii].GetComponent<SpriteRenderer>().color.g, deathPieces[ii].GetComponent<SpriteRenderer>().color.b, deathPieces[ii].GetComponent<SpriteRenderer>().color.a - 0.01f);      
        }

        // The player is inactive here, but its renderer colour still drives the phase timing.
        deathColor = new Color(player.GetComponent<SpriteRenderer>().color.r, player.GetComponent<SpriteRenderer>().color.g, player.GetComponent<SpriteRenderer>().color.b, player.GetComponent<SpriteRenderer>().color.a - 0.015f);
        player.GetComponent<SpriteRenderer>().color = deathColor;

        // The death phrase flies to the canvas centre, grows to scale 3 and turns to half its tilt
        // in the opposite direction.
        supportDeathPhraseText.transform.localPosition = Vector3.Lerp(supportDeathPhraseText.transform.localPosition, new Vector3(0, 0, 0), 0.02f);
        supportDeathPhraseText.transform.localScale = Vector3.Lerp(supportDeathPhraseText.transform.localScale, new Vector3(3, 3, 3), 0.03f);
        supportDeathPhraseText.transform.rotation = Quaternion.Lerp(supportDeathPhraseText.transform.rotation, Quaternion.Euler(0, 0, textAngle / -2f), Time.deltaTime * 3); 

        // When the player is fully faded, death() picks what comes next, and the phrase and shards
        // are cleared.
        if (player.GetComponent<SpriteRenderer>().color.a < 0.02f)
        {
            firstDeathTimer = false;
            death();
            supportDeathPhraseText.GetComponent<Text>().text = "";
            supportDeathPhraseText.SetActive(false);
            for (int ii = 0; ii < 20; ii++)
            {
                deathPieces[ii].SetActive(false);
            }
        }

        // The praise text stays parked off-canvas during the fade, so it can't show over the death
        // phrase.
        supportGamePhraseText.transform.localPosition = new Vector2(-1800f, 790f);
    }

    // Restores the scene after a continue, mirroring the death fade in reverse. It stops when any
    // Finish object reaches alpha 1 or cloud 2 reaches 0.7.
    if (showHiddenSceneObjects)
    {
        Debug.Log("Восстановление сцены");
        actionPanel.transform.position = Vector3.Lerp(actionPanel.transform.position, new Vector3(165.18f, 60, 0f), 0.03f);

        taggedObjects = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
            // Any Finish object reaching full alpha ends the restore, but the rest of this frame
            // still runs.
            if (go.GetComponent<SpriteRenderer>().color.a >= 1)
            {
                showHiddenSceneObjects = false;
            }
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
            if (go.tag != "Gravity")
            {
                go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color = new Color(go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.r, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.g, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.b, go.transform.Find("EyeCircleLeft").GetComponent<SpriteRenderer>().color.a + 0.04f);
                go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color = new Color(go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.r, go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.g, go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.b, go.transform.Find("EyeCircleRight").GetComponent<SpriteRenderer>().color.a + 0.04f);
                go.transform.Find("EyeCircleLeft").transform.Find("LeftPupil").GetComponent<SpriteRenderer>().color = go.GetComponent<SpriteRenderer>().color;
                go.transform.Find("EyeCircleRight").transform.Find("RightPupil").GetComponent<SpriteRenderer>().color = go.GetComponent<SpriteRenderer>().color;
            }
        }

        foreach (GameObject go in scoreList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Gravity");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        foreach (GameObject go in mountainBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }
        foreach (GameObject go in forwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }
        foreach (GameObject go in backwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a + 0.04f);
        }

        cloudBack.GetComponent<SpriteRenderer>().color = new Color(cloudBack.GetComponent<SpriteRenderer>().color.r, cloudBack.GetComponent<SpriteRenderer>().color.g, cloudBack.GetComponent<SpriteRenderer>().color.b, cloudBack.GetComponent<SpriteRenderer>().color.a + 0.04f);
        cloudForward.GetComponent<SpriteRenderer>().color = new Color(cloudForward.GetComponent<SpriteRenderer>().color.r, cloudForward.GetComponent<SpriteRenderer>().color.g, cloudForward.GetComponent<SpriteRenderer>().color.b, cloudForward.GetComponent<SpriteRenderer>().color.a + 0.04f);

        sun.GetComponent<SpriteRenderer>().color = new Color(sun.GetComponent<SpriteRenderer>().color.r, sun.GetComponent<SpriteRenderer>().color.g, sun.GetComponent<SpriteRenderer>().color.b, sun.GetComponent<SpriteRenderer>().color.a + 0.04f);
        cloud1.GetComponent<SpriteRenderer>().color = new Color(cloud1.GetComponent<SpriteRenderer>().color.r, cloud1.GetComponent<SpriteRenderer>().color.g, cloud1.GetComponent<SpriteRenderer>().color.b, cloud1.GetComponent<SpriteRenderer>().color.a + 0.028f);
        cloud2.GetComponent<SpriteRenderer>().color = new Color(cloud2.GetComponent<SpriteRenderer>().color.r, cloud2.GetComponent<SpriteRenderer>().color.g, cloud2.GetComponent<SpriteRenderer>().color.b, cloud2.GetComponent<SpriteRenderer>().color.a + 0.028f);
        // Cloud 2 gains 0.028 per frame, so from 0 it reaches 0.7 after 25 frames, about when the
        // 0.04 fades reach 1.
        if (cloud2.GetComponent<SpriteRenderer>().color.a >= 0.7f)
        {
            showHiddenSceneObjects = false;
        }

        if (special) {
            special.GetComponent<SpriteRenderer>().color = new Color(special.GetComponent<SpriteRenderer>().color.r, special.GetComponent<SpriteRenderer>().color.g, special.GetComponent<SpriteRenderer>().color.b, special.GetComponent<SpriteRenderer>().color.a + 0.04f);      
        }

    }

    // Hides the scene behind the story finish menu. Nothing clears this flag, so the fade
    // continues until the scene changes.
    if (hideSceneElements)
    {
        actionPanel.transform.position = Vector3.Lerp(actionPanel.transform.position, new Vector3(165.18f, -600, 0f), 0.05f);

        taggedObjects = GameObject.FindGameObjectsWithTag("Finish");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        foreach (GameObject go in scoreList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        foreach (GameObject go in mountainBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }
        foreach (GameObject go in forwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }
        foreach (GameObject go in backwardBackgroundList)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.05f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Jumper");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        taggedObjects = GameObject.FindGameObjectsWithTag("Gravity");
        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        // SafeWall objects fade only in this phase.
        taggedObjects = GameObject.FindGameObjectsWithTag("SafeWall");

        foreach (GameObject go in taggedObjects)
        {
            go.GetComponent<SpriteRenderer>().color = new Color(go.GetComponent<SpriteRenderer>().color.r, go.GetComponent<SpriteRenderer>().color.g, go.GetComponent<SpriteRenderer>().color.b, go.GetComponent<SpriteRenderer>().color.a - 0.04f);
        }

        if (special) {
            special.GetComponent<SpriteRenderer>().color = new Color(special.GetComponent<SpriteRenderer>().color.r, special.GetComponent<SpriteRenderer>().color.g, special.GetComponent<SpriteRenderer>().color.b, special.GetComponent<SpriteRenderer>().color.a - 0.04f);      
        }

        cloudBack.GetComponent<SpriteRenderer>().color = new Color(cloudBack.GetComponent<SpriteRenderer>().color.r, cloudBack.GetComponent<SpriteRenderer>().color.g, cloudBack.GetComponent<SpriteRenderer>().color.b, cloudBack.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloudForward.GetComponent<SpriteRenderer>().color = new Color(cloudForward.GetComponent<SpriteRenderer>().color.r, cloudForward.GetComponent<SpriteRenderer>().color.g, cloudForward.GetComponent<SpriteRenderer>().color.b, cloudForward.GetComponent<SpriteRenderer>().color.a - 0.04f);

        sun.GetComponent<SpriteRenderer>().color = new Color(sun.GetComponent<SpriteRenderer>().color.r, sun.GetComponent<SpriteRenderer>().color.g, sun.GetComponent<SpriteRenderer>().color.b, sun.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloud1.GetComponent<SpriteRenderer>().color = new Color(cloud1.GetComponent<SpriteRenderer>().color.r, cloud1.GetComponent<SpriteRenderer>().color.g, cloud1.GetComponent<SpriteRenderer>().color.b, cloud1.GetComponent<SpriteRenderer>().color.a - 0.04f);
        cloud2.GetComponent<SpriteRenderer>().color = new Color(cloud2.GetComponent<SpriteRenderer>().color.r, cloud2.GetComponent<SpriteRenderer>().color.g, cloud2.GetComponent<SpriteRenderer>().color.b, cloud2.GetComponent<SpriteRenderer>().color.a - 0.04f);
    }

    // Story finish. gameOver starts it, and the menu opens after 0.7 s of game time.
    if (startGameOver)
    {
        // finishCongrTimer grows by deltaTime, so it stands still while timeScale is 0.
        if (finishCongrTimer > 0.7f)
        {
              for (int ii = 0; ii < 30; ii++) {
                  winDetails[ii].SetActive(false);      
              }

              // Freezing time stops physics and the deltaTime-based motion behind the menu.
              Time.timeScale = 0f;

              if (weGetSpecial) {
                finishRoundUI.GetComponent<FinishRoundScript>().activateSpecial();
              }

              finishRoundUI.SetActive(true);
              
              if (skipButton) {
                skipButton.SetActive(false);
              }
              
              // A completed level resets the failure counter that unlocks the skip button.
              PlayerPrefs.SetInt("TryCounter", 0);

              player.GetComponent<ThrowTheHook>().destroyCurHook();
              player.SetActive(false);
              finishRoundUI.GetComponent<FinishRoundScript>().scaleBackground = true;

              Debug.Log("score = " + score + ", star1 = " + Star1 + ", star2 = " + Star2 + ", star3 = " + Star3);
              // Each threshold the score is below adds stars and replaces the praise. A score
              // below all three keeps the last praise key, in 11..15, and sets all three flags.
              if (score < Star1)
              {
                  finishRoundUI.GetComponent<FinishRoundScript>().setPraise(Assets.SimpleLocalization.LocalizationManager.Localize("GameOver.Praise" + Random.Range(1, 6)));
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar1 = true;
              }
              if (score < Star2)
              {
                  finishRoundUI.GetComponent<FinishRoundScript>().setPraise(Assets.SimpleLocalization.LocalizationManager.Localize("GameOver.Praise" + Random.Range(6, 11)));
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar1 = true;
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar2 = true;
              }
              if (score < Star3)
              {
                  finishRoundUI.GetComponent<FinishRoundScript>().setPraise(Assets.SimpleLocalization.LocalizationManager.Localize("GameOver.Praise" + Random.Range(11, 16)));
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar1 = true;
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar2 = true;
                  finishRoundUI.GetComponent<FinishRoundScript>().takeStar3 = true;
              }
              GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, SceneManager.GetActiveScene().name);
              hideSceneElements = true;
              startGameOver = false;
              return;
        }
        finishCongrTimer += Time.deltaTime;
    }

  }

  /// <summary>
  /// Loads the build index that equals the current scene's numeric name. Scene "3" loads build
  /// index 3, and a non-numeric name makes int.Parse throw.
  /// </summary>
  public void nextLevel() {
    if (PlayerPrefs.GetInt("Music") == 1) {
      audio.PlayOneShot(buttonClickSound, 0.1f);
    }
    SceneManager.LoadScene(int.Parse(SceneManager.GetActiveScene().name));
  }

  public void offTurnButton() {   
    TurnObject.SetActive(false);
  }

  /// <summary>
  /// With Pause at 0, this banks the run's total into Money and goes to the Menu scene. With Pause
  /// already set, it only resumes time.
  /// </summary>
  public void pause() {
    if (PlayerPrefs.GetInt("Pause") == 0) {
      Time.timeScale = 0f;      
      PlayerPrefs.SetInt("Pause", 1);
      PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") + challengeScore + bonusScore);
      SceneManager.LoadScene("Menu");
    } else {
      Time.timeScale = 1f;      
      PlayerPrefs.SetInt("Pause", 0);
    }
  }

  /// <summary>
  /// Ends the level. A story level starts the finish sequence in Update; a challenge only freezes
  /// time.
  /// </summary>
  public void gameOver() {
      PlayerPrefs.SetInt("Pause", 1);
      if (IsStory)
      {
          Debug.Log("IsStory - startGameOver");
          startGameOver = true;

          // The finish burst needs active scene objects named WinRect and Finish, because
          // GameObject.Find skips inactive ones.
          winRect = GameObject.Find("WinRect");
          GameObject go = GameObject.Find("Finish");

          for (int ii = 0; ii < 30; ii++) {
              // Thirty WinRect copies scattered within ±10 units of the Finish object and drawn at
              // sorting order 9. Update hides them when the menu opens.
              winDetails[ii] = Instantiate(winRect);
              winDetails[ii].GetComponent<SpriteRenderer>().sortingOrder = 9;
              winDetails[ii].transform.position = go.transform.position + new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), 0);
          }

          // A static body stops the player during the finish delay.
          player.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
          player.GetComponent<ThrowTheHook>().startRotate = false;
      }
      else
          Time.timeScale = 0f;     
  }

  /// <summary>
  /// Only story levels count these calls. Challenge points come from the scroll instead.
  /// </summary>
  public void increaseScore() {
    if (IsStory == true) {
      score++;
    }
  }

  /// <summary>
  /// Reports an achievement as fully reached. The result of the callback is ignored.
  /// </summary>
  void GetAchievement(string id)
  {
      Social.ReportProgress(id,
                    100.0f, (bool success) => {
                    });
  }

  /// <summary>
  /// Starts the death sequence. It picks a death phrase, spawns twenty shards flying away from the
  /// player's last motion, hides the player and starts the Update fade, which ends in death().
  /// </summary>
  public void firstDeath() {
    if (IsStory == false)
    {
        // Runs under 200 points use the two mild phrases (keys 1..2); longer runs draw from keys
        // 3..13.
        if (challengeScore < 200)
        {
            supportDeathPhrase = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Over" + Random.Range(1, 3));
        }
        else
        {
            supportDeathPhrase = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Over" + Random.Range(3, 14));
        }
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, SceneManager.GetActiveScene().name, challengeScore + bonusScore);
    }
    else
    {
        supportDeathPhrase = Assets.SimpleLocalization.LocalizationManager.Localize("Game.Over" + Random.Range(1, 14));
    }
    // Vibration runs as a coroutine, so the death setup carries on without waiting for it.
    if (PlayerPrefs.GetInt("Vibrate") == 1) {
      StartCoroutine(Vibrate());
    }

    // The player's world position is mapped onto the canvas: (102.5, 50) becomes (450, 200).
    supportDeathPhraseText.transform.localPosition = new Vector3(player.transform.position.x / 205 * 900, (player.transform.position.y / 100f * 400f), 0f);
    if (Random.Range(0, 11) < 5) {
      textAngle = Random.Range(-40, -20);
    } else {
      textAngle = Random.Range(40, 20);
    }

    // The other phrases are hidden while the death phrase plays. The continue placement turns them
    // back on.
    supportGamePhraseText.SetActive(false);
    supportHighPhraseText.SetActive(false);
    supportRecordPhraseText.SetActive(false);
    supportStartPhraseText.SetActive(false);

    supportDeathPhraseText.transform.rotation = Quaternion.Euler(new Vector3(0, 0, textAngle));    
    supportDeathPhraseText.GetComponent<Text>().text = supportDeathPhrase;
    supportDeathPhraseText.GetComponent<Text>().color = getRandomColor();

    if (PlayerPrefs.GetInt("Music") == 1) {
      // The index is drawn from 1..6, so deathSound needs at least seven entries.
      audio.PlayOneShot(deathSound[Random.Range(1,7)], 0.5f);
    }

    player.SetActive(false);
    
    // Shards are thrown opposite to the last velocity on each axis. A later index widens the
    // random spread, and a wider spread means a smaller shard.
    for (int ii = 0; ii < 20; ii++)
    {
        deathPieces[ii] = Instantiate(prefabDeathPiece);
        deathPieces[ii].SetActive(true);
        int tempX;
        int tempY;
        // Velocity exactly zero counts as positive, so the shards then go toward negative x or y.
        if (player.GetComponent<ThrowTheHook>().lastVel.x < 0)
        {
            tempX = 1;
        }
        else
        {
            tempX = -1;
        }
        if (player.GetComponent<ThrowTheHook>().lastVel.y < 0)
        {
            tempY = 1;
        }
        else
        {
            tempY = -1;
        }
        // delX ranges over 1..(9 + ii) and delY over 2..(7 + ii), so the last shard can spread up
        // to 28 by 26.
        int delX = Random.Range(1, 10 + ii);
        int delY = Random.Range(2, 8 + ii);
        int objSize;
        // A total spread over 40 gives size 3..7, over 20 gives 8..11, and otherwise 13..16.
        if (delX + delY > 40)
        {
            objSize = Random.Range(3, 8);
        }
        else 
        if (delX + delY > 20)
        {
            objSize = Random.Range(8, 12);
        }
        else
        {
            objSize = Random.Range(13, 17);
        }
        deathPieces[ii].transform.localScale = new Vector3(objSize, objSize, 1);
        // delX / 2 is int division: a spread of 5 starts the shard 2 units out.
        deathPieces[ii].transform.position = player.transform.position + new Vector3(tempX * delX / 2, tempY * delY / 2, 0);
        // The target lies 10..49 times the spread away, and the shard is tinted to match the
        // player's skin.
        deathPieces[ii].GetComponent<DeathPieceController>().setPositions(deathPieces[ii].transform.position + new Vector3(tempX * delX * Random.Range(10, 50), tempY * delY * Random.Range(10, 50), 0), whatIsPlayerColor());
    }

      // Update's death fade starts only after every shard exists, because it reads all twenty.
      firstDeathTimer = true;
  }

  /// <summary>
  /// Final challenge game over. It swings the panel in, removes the shards, saves a higher total as
  /// the record, sends it to the leaderboard and reports score achievements.
  /// </summary>
  public void ContinuePanelFinishing()
  {
      PlayerPrefs.SetInt("Pause", 1);
      // Update's gameOverStop branch reveals the buttons when the swing ends.
      gameOverStop = true;

      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(kulisMusic, 0.9f);
      }

      gameOverKulis.transform.rotation = Quaternion.Euler(0, 0, -180);
      // Shards are destroyed here, after the death fade only hid them.
      for (int ii = 0; ii < 20; ii++)
      {
          GameObject.Destroy(deathPieces[ii]);
      }
      player.SetActive(false);
      yourScore.GetComponent<Text>().text = (challengeScore + bonusScore).ToString();
      // The saved record includes bonus points, unlike the in-run record check.
      if ((challengeScore + bonusScore) > PlayerPrefs.GetInt("Highscore"))
      {
          PlayerPrefs.SetInt("Highscore", (challengeScore + bonusScore));
          Social.ReportScore((challengeScore + bonusScore), leaderBoard, (bool success) => {
          });
      }
      // The in-game UI canvas is hidden while the game-over panel shows.
      UICanvas.SetActive(false);

      // Score achievements at totals over 3000 and over 8000. Both fire for an 8001 total.
      if (challengeScore + bonusScore > 3000) {
            GetAchievement(ach4);
      }
      if (challengeScore + bonusScore > 8000) {
            GetAchievement(ach5);
      }
  }

  /// <summary>
  /// Called when the death fade ends. A challenge offers the continue panel unless the second life
  /// is used. A story level counts the failure and reloads.
  /// </summary>
  public void death() {
    if(IsStory == false)
    {
        Debug.Log("Мы не в режиме истории, можем предложить рекламу");
        GameObject panel = GameObject.Find("ContinuePanel");
        // ContinuePanel must be active, because GameObject.Find skips inactive objects.
        if (secondLife == false)
            panel.GetComponent<ContinuePanelScript>().startToShow(challengeScore + bonusScore);
        else
            ContinuePanelFinishing();
    }
    else
    {
        // A story failure sets PodskazkaOff, reports the fail and raises TryCounter, which unlocks
        // the skip button from 3 on.
        PlayerPrefs.SetInt("PodskazkaOff", 1);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, SceneManager.GetActiveScene().name);
        PlayerPrefs.SetInt("TryCounter", PlayerPrefs.GetInt("TryCounter") + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
  }

  /// <summary>
  /// Achievement and leaderboard ids used by GetAchievement and ContinuePanelFinishing.
  /// </summary>
  const string ach4 = "YOUR_ACHIEVEMENT_ID_4";
  const string ach5 = "YOUR_ACHIEVEMENT_ID_5";
  const string ach8 = "YOUR_ACHIEVEMENT_ID_8";
  const string leaderBoard = "YOUR_LEADERBOARD_ID";

  /// <summary>
  /// Reloads the level. A challenge first banks its total into Money.
  /// </summary>
  public void Restart() {
      Debug.Log("Нажали restart");
      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      // Story levels bank nothing, so restarting them never changes Money.
      if (IsStory == false)
      PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") + (challengeScore + bonusScore));
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }
  
  /// <summary>
  /// Returns to the menu after resetting the story failure counter and banking a challenge total.
  /// </summary>
  public void Home() {
      Debug.Log("Нажали main menu");
      // Leaving the level clears the count of failed story attempts.
      PlayerPrefs.SetInt("TryCounter", 0);
      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      if (IsStory == false)
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + (challengeScore + bonusScore));
      SceneManager.LoadScene("Menu");
  }

  /// <summary>
  /// Shared continue path for ads and coins. It hides the game-over UI, resets the panel swing,
  /// releases time, disables portal scripts and hides the player until the two placement presses.
  /// </summary>
  public void createStartPlaceAndContinueGame()
  {
      Debug.Log("Рекламу посмотрели, возвращаемся в игру и даём игроку возможность установить позицию");
      // GameObject.Find reaches the panel only while it is active.
      GameObject.Find("ContinuePanel").SetActive(false);
      youEarned.SetActive(false);
      yourScore.SetActive(false);
      doubleButton.SetActive(false);
      continueButton.SetActive(false);
      congratsNewRecord.SetActive(false);
      restartButton.SetActive(false);
      homeButton.SetActive(false);
      gameOverStop = false;
      gameOverKulis.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, -180f));
      Time.timeScale = 1f;
      PlayerPrefs.SetInt("Pause", 0);
      UICanvas.SetActive(true);

      // Portal scripts stay disabled for the rest of the run after a continue.
      taggedObjects = GameObject.FindGameObjectsWithTag("Portal");
      foreach (GameObject go in taggedObjects)
      {
          go.GetComponent<PortalScript>().enabled = false;
      }

      taggedObjects = GameObject.FindGameObjectsWithTag("PortalEnd");
      foreach (GameObject go in taggedObjects)
      {
          go.GetComponent<PortalScript>().enabled = false;
      }


      // The player stays hidden until the second placement press in Update.
      player.SetActive(false);
      waitForFirstClickToInstallHook = true;
  }

  /// <summary>
  /// Declining the continue banks the total and reloads the scene.
  /// </summary>
  public void iDontWantAd()
  {
      Debug.Log("iDontWantAd");
      PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + (challengeScore + bonusScore));
      SceneManager.LoadScene(SceneManager.GetActiveScene().name);
  }

  /// <summary>
  /// Shows a rewarded video for a continue. When no ad is ready, nothing happens.
  /// </summary>
  public void iWantAdToContinue()
  {
      Debug.Log("iWantAdToContinue");
      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      // The reward is granted only in ContinueHandleShowResult, when the ad finishes.
      if (Advertisement.IsReady("rewardedVideo"))
      {
          var options = new ShowOptions { resultCallback = ContinueHandleShowResult };
          Advertisement.Show("rewardedVideo", options);
      }
  }

  /// <summary>
  /// Buys a continue with coins, using the same total as the shown score. With too few coins
  /// nothing happens.
  /// </summary>
  public void spendMoneyToContinue() {
      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      // The continue cost is the price the panel shows: 15 coins per full 10 points of the score
      // with its bonus points, and 50 below 10 points. Example: 1234 points give 123 × 15 = 1845.
      int costToContinue = (challengeScore + bonusScore) / 10;
      costToContinue *= 15;
      if (costToContinue == 0)
          costToContinue = 50;
      // The deduction and the continue happen only when the balance covers the whole cost.
      if (PlayerPrefs.GetInt("Money") >= costToContinue) {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") - costToContinue);
        createStartPlaceAndContinueGame();
        // Fades the hidden scene back in and asks EducationScript to show its challenge help.
        showHiddenSceneObjects = true;
        GameObject.Find("EducationCanvas").GetComponent<EducationScript>().timeToShowChallenge = true;
      }

  }

  /// <summary>
  /// Shows a rewarded video that doubles the total. The reward comes from DoubleHandleShowResult.
  /// </summary>
  public void iWantAdToDouble()
  {
      Debug.Log("iWantAdToDouble");
      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      if (Advertisement.IsReady("rewardedVideo"))
      {
          var options = new ShowOptions { resultCallback = DoubleHandleShowResult };
          Advertisement.Show("rewardedVideo", options);
      }
  }

  /// <summary>
  /// Shows a rewarded video that skips a story level. Time and input are paused only when an ad is
  /// ready.
  /// </summary>
  public void iWantAdToSkip()
  {
      Debug.Log("iWantAdToSkip");

      if (PlayerPrefs.GetInt("Music") == 1) {
        audio.PlayOneShot(buttonClickSound, 0.5F);
      }
      // The skip button is hidden and time frozen before the ad, so the level can't go on behind
      // it.
      if (Advertisement.IsReady("rewardedVideo")) {
          skipButton.SetActive(false);
          PlayerPrefs.SetInt("Pause", 1);
          Time.timeScale = 0f;
          var options = new ShowOptions { resultCallback = SkipHandleShowResult };
          Advertisement.Show("rewardedVideo", options);
      }
  }

  /// <summary>
  /// Reward handler for the continue ad. Only a finished ad continues the run.
  /// </summary>
  private void ContinueHandleShowResult(ShowResult result)
  {
      switch (result)
      {
          case ShowResult.Finished:
              Debug.Log("Вознаграждение игрока");
              // After the continue, the scene is faded back in and EducationScript is told to show
              // its challenge help.
              createStartPlaceAndContinueGame();
              GameObject.Find("EducationCanvas").GetComponent<EducationScript>().timeToShowChallenge = true;
              showHiddenSceneObjects = true;
              break;
          case ShowResult.Skipped:
              Debug.Log("The ad was skipped before reaching the end.");
              break;
          case ShowResult.Failed:
              Debug.LogError("The ad failed to be shown.");
              break;
      }
  }

  /// <summary>
  /// Reward handler for doubling. Both parts of the total are doubled, so banking and display stay
  /// consistent.
  /// </summary>
  private void DoubleHandleShowResult(ShowResult result)
  {
      switch (result)
      {
          case ShowResult.Finished:
              Debug.Log("Вознаграждение игрока, умножаем очки на два");
              // The doubled points are banked later by Restart, Home or pause.
              challengeScore *= 2;
              bonusScore *= 2;
              yourScore.GetComponent<Text>().text = (challengeScore + bonusScore).ToString();
              // Clearing DoubleMoney stops the double button from showing again in this run.
              // Continue is hidden too.
              PlayerPrefs.SetInt("DoubleMoney", 0);
              doubleButton.SetActive(false);
              continueButton.SetActive(false);
              break;
          case ShowResult.Skipped:
              Debug.Log("The ad was skipped before reaching the end.");
              break;
          case ShowResult.Failed:
              Debug.LogError("The ad failed to be shown.");
              break;
      }
  }

  /// <summary>
  /// Reward handler for the skip. It finishes the level as if it were completed.
  /// </summary>
  private void SkipHandleShowResult(ShowResult result)
  {

      switch (result)
      {
          case ShowResult.Finished:
              Debug.Log("Вознаграждение игрока, пропускаем уровень");
              // finishCongrTimer grows by deltaTime, so time must run again before gameOver, or
              // the finish menu would never open.
              Time.timeScale = 1f;
              PlayerPrefs.SetInt("Pause", 0);
              score = 100;  
              gameOver();
              break;
          case ShowResult.Skipped:
              Debug.Log("The ad was skipped before reaching the end.");
              break;
          case ShowResult.Failed:
              Debug.LogError("The ad failed to be shown.");
              break;
      }

  }

  /// <summary>
  /// Picks one of eight fixed phrase colours. Random.Range(1, 9) gives 1..8, so the default branch
  /// is never reached.
  /// </summary>
  Color getRandomColor() {
    switch (Random.Range(1, 9))
    {
        case 1:
            return new Color(0.0f, 0.5372f, 0.7075f);
        case 2:
            return new Color(0.9333f, 0.3391f, 0f);
        case 3:
            return new Color(0.1098f, 0.6981f, 0f);
        case 4:
            return new Color(0.1267f, 0.5377f, 0.1192f);
        case 5:
            return new Color(0.0f, 0.6554f, 1f);
        case 6:
            return new Color(0.7736f, 0.0046f, 0.9811f);
        case 7:
            return new Color(0.7641f, 0.0f, 0.3538f);
        case 8:
            return new Color(0.7647f, 0.0f, 0.0431f);
        default:
            return new Color(0.7647f, 0.0f, 0.0431f);
    }
  }

  /// <summary>
  /// Shard tint by the View preference. Views 1..120 have their own colour, and any other value
  /// gets the default.
  /// </summary>
  Color whatIsPlayerColor() 
  {
      switch (PlayerPrefs.GetInt("View"))
      {
          case 1:
              return new Color(0.7019f, 0.2509f, 0.2156f);
          case 2:
              return new Color(0.9058f, 0.117f, 0.3803f);
          case 3:
              return new Color(0.2196f, 0.2509f, 0.2705f);
          case 4:
              return new Color(0.6039f, 0.149f, 0.6823f);
          case 5:
              return new Color(0.396f, 0.2274f, 0.7137f);
          case 6:
              return new Color(0.2509f, 0.3137f, 0.7019f);
          case 7:
              return new Color(0.1254f, 0.5843f, 0.9529f);
          case 8:
              return new Color(0.0156f, 0.6627f, 0.9529f);
          case 9:
              return new Color(0.0f, 0.7333f, 0.8274f);
          case 10:
              return new Color(0.0f, 0.5843f, 0.5254f);
          case 11:
              return new Color(0.3019f, 0.6862f, 0.3176f);
          case 12:
              return new Color(0.5411f, 0.7647f, 0.2862f);
          case 13:
              return new Color(0.796f, 0.8588f, 0.2196f);
          case 14:
              return new Color(1f, 0.9137f, 0.2313f);
          case 15:
              return new Color(1f, 0.7568f, 0.0313f);
          case 16:
              return new Color(1f, 0.5921f, 0f);
          case 17:
              return new Color(1f, 0.3372f, 0.1254f);
          case 18:
              return new Color(0.4745f, 0.3294f, 0.2862f);
          case 19:
              return new Color(0.6196f, 0.6196f, 0.6196f);
          case 20:
              return new Color(0.3803f, 0.4862f, 0.5411f);
          case 21:
              return new Color(1f, 0.4431f, 0.7764f);
          case 22:
              return new Color(1f, 0.2862f, 0.0352f);
          case 23:
              return new Color(0.9333f, 0.6313f, 0.0117f);
          case 24:
              return new Color(1f, 0.4078f, 0.4666f);
          case 25:
              return new Color(0.5921f, 0.7254f, 0.3568f);
          case 26:
              return new Color(1f, 0.6705f, 0.0156f);
          case 27:
              return new Color(0.2117f, 0.4078f, 0.9411f);
          case 28:
              return new Color(0.9803f, 0.5803f, 0.0039f);
          case 29:
              return new Color(0.7333f, 0.4f, 0.8666f);
          case 30:
              return new Color(0.666f, 0.8666f, 0.0588f);
          case 31:
              return new Color(0.796f, 0.5294f, 0.7137f);
          case 32:
              return new Color(0.9529f, 0.8274f, 0.3882f);
          case 33:
              return new Color(0.8901f, 0.5058f, 0.5058f);
          case 34:
              return new Color(0.5254f, 0.898f, 0.666f);
          case 35:
              return new Color(0.8901f, 0.4509f, 0.4431f);
          case 36:
              return new Color(0.9294f, 0.7803f, 0.345f);
          case 37:
              return new Color(0.9058f, 0.6078f, 0.1411f);
          case 38:
              return new Color(0.8274f, 0.4823f, 0.5882f);
          case 39:
              return new Color(0.7294f, 0.8666f, 0.9647f);
          case 40:
              return new Color(0.9372f, 0.749f, 0.1921f);
          case 41:
              return new Color(0.945f, 0.8352f, 0.2705f);
          case 42:
              return new Color(0.6313f, 0.8039f, 0.3215f);
          case 43:
              return new Color(0.8745f, 0.4862f, 0.4862f);
          case 44:
              return new Color(0.8274f, 0.3176f, 0.4039f);
          case 45:
              return new Color(0.945f, 0.8235f, 0.3137f);
          case 46:
              return new Color(0.9843f, 0.7568f, 0.1254f);
          case 47:
              return new Color(0.9568f, 0.9254f, 0.9019f);
          case 48:
              return new Color(0.7294f, 0.8274f, 0.3764f);
          case 49:
              return new Color(0.9098f, 0.2627f, 0.4235f);
          case 50:
              return new Color(0.9058f, 0.796f, 0.6509f);
          case 51:
              return new Color(0.9058f, 0.9607f, 0.9882f);
          case 52:
              return new Color(0.9882f, 0.7137f, 0.7725f);
          case 53:
              return new Color(0.7921f, 0.647f, 0.9607f);
          case 54:
              return new Color(1f, 0.647f, 0.9333f);
          case 55:
              return new Color(0.7529f, 0.8823f, 0.9607f);
          case 56:
              return new Color(1f, 0.7333f, 0.5803f);
          case 57:
              return new Color(1f, 0.5294f, 0.6039f);
          case 58:
              return new Color(0.8392f, 1f, 1f);
          case 59:
              return new Color(1f, 0.7568f, 0.3843f);
          case 60:
              return new Color(1f, 0.8627f, 0.3294f);
          case 61:
              return new Color(1f, 0.8823f, 0.4941f);
          case 62:
              return new Color(0.9411f, 0.2941f, 0.3254f);
          case 63:
              return new Color(0.9215f, 0.6274f, 0.2f);
          case 64:
              return new Color(1f, 0.8901f, 0.7568f);
          case 65:
              return new Color(0.996f, 0.8039f, 0.9372f);
          case 66:
              return new Color(0.9725f, 0.6235f, 0.9019f);
          case 67:
              return new Color(1f, 0.8666f, 0.666f);
          case 68:
              return new Color(0.8392f, 0.8901f, 0.2235f);
          case 69:
              return new Color(0.9882f, 0.5176f, 0.5176f);
          case 70:
              return new Color(0.8156f, 0.9725f, 1f);
          case 71:
              return new Color(1f, 0.8823f, 0.9372f);
          case 72:
              return new Color(0.7568f, 0.5686f, 0.4705f);
          case 73:
              return new Color(0.4f, 0.8f, 1f);
          case 74:
              return new Color(0.7921f, 0.9254f, 0.8588f);
          case 75:
              return new Color(0.8117f, 0.9529f, 1f);
          case 76:
              return new Color(0.9882f, 0.9019f, 0.3843f);
          case 77:
              return new Color(1f, 0.7019f, 0.6588f);
          case 78:
              return new Color(1f, 0.7882f, 0.8274f);
          case 79:
              return new Color(1f, 0.8274f, 0.8627f);
          case 80:
              return new Color(0.8549f, 0.698f, 0.8941f);
          case 81:
              return new Color(0.9176f, 0.498f, 0.3137f);
          case 82:
              return new Color(0.6431f, 0.7529f, 0.8392f);
          case 83:
              return new Color(0.9843f, 0.8666f, 0.3333f);
          case 84:
              return new Color(0.9568f, 0.8705f, 0.6196f);
          case 85:
              return new Color(1f, 1f, 1f);
          case 86:
              return new Color(0.9058f, 0.8431f, 0.7803f);
          case 87:
              return new Color(0.9921f, 0.0745f, 0.0588f);
          case 88:
              return new Color(0.0f, 0.8666f, 0.8666f);
          case 89:
              return new Color(0.9372f, 0.4666f, 0.2549f);
          case 90:
              return new Color(1f, 0.7568f, 0.0627f);
          case 91:
              return new Color(1f, 0.847f, 0.4274f);
          case 92:
              return new Color(0.6901f, 0.9568f, 1f);
          case 93:
              return new Color(1f, 0.9764f, 0.9764f);
          case 94:
              return new Color(0.9725f, 0.3568f, 0.3568f);
          case 95:
              return new Color(0.7843f, 0.8039f, 0.8235f);
          case 96:
              return new Color(1f, 0.9607f, 0.8705f);
          case 97:
              return new Color(0.5725f, 0.4f, 0.2705f);
          case 98:
              return new Color(0.9882f, 0.8745f, 0.4588f);
          case 99:
              return new Color(1f, 0.9607f, 0.7294f);
          case 100:
              return new Color(1f, 0.8823f, 0.5098f);
          case 101:
              return new Color(0.8117f, 0.996f, 1f);
          case 102:
              return new Color(0.8509f, 0.5294f, 0.498f);
          case 103:
              return new Color(0.5647f, 0.4f, 0.3058f);
          case 104:
              return new Color(1f, 0.8627f, 0.8627f);
          case 105:
              return new Color(0.9921f, 0.9215f, 0.7294f);
          case 106:
              return new Color(0.8745f, 0.9294f, 0.9529f);
          case 107:
              return new Color(0.9647f, 0.9137f, 0.8431f);
          case 108:
              return new Color(1f, 0.9137f, 0.5568f);
          case 109:
              return new Color(1f, 0.9411f, 0.7254f);
          case 110:
              return new Color(0.9764f, 0.8627f, 0.6901f);
          case 111:
              return new Color(0.9647f, 0.7607f, 0.5215f);
          case 112:
              return new Color(0.9529f, 0.8509f, 0.6039f);
          case 113:
              return new Color(1f, 0.9843f, 0.4901f);
          case 114:
              return new Color(0.3843f, 0.749f, 0.8745f);
          case 115:
              return new Color(0.9215f, 0.298f, 0.5882f);
          case 116:
              return new Color(1f, 0.8745f, 0.396f);
          case 117:
              return new Color(0.8745f, 0.9294f, 0.9529f);
          case 118:
              return new Color(0.8588f, 0.4941f, 0.4666f);
          case 119:
              return new Color(0.9686f, 0.8862f, 0.6745f);
          case 120:
              return new Color(0.9333f, 0.4666f, 0.4f);
          default:
          return new Color(0.7647f, 0.0f, 0.0431f);
      }
  }


  
  public float getDist() {
    return dist;
  }
  
  /// <summary>
  /// Called when the player takes the special star. It makes the Special-tagged object disappear
  /// and marks the run so the finish menu shows the special result.
  /// </summary>
  public void getSpecialStar() {
    GameObject.FindGameObjectWithTag("Special").GetComponent<SpecialStarScript>().disappear();
    weGetSpecial = true;
    Debug.Log("GET SPECIAL STAR!");
  }

  /// <summary>
  /// Two short vibrations. Each loop runs once, because t reaches 0.05 after one interval, and a
  /// 0.1 s pause separates them.
  /// </summary>
  IEnumerator Vibrate()
  {
      var interval = 0.05f;
      var wait = new WaitForSeconds(interval);
      var t = 0.0f;

      // The loop ends after its first pass: 0.0 + 0.05 is not below 0.05.
      while (t < 0.05f)
      {
          Handheld.Vibrate();
          yield return wait;
          t += interval;
      }

      // WaitForSeconds uses scaled time, so the pause lasts 0.1 s of game time.
      yield return new WaitForSeconds(0.1f);

      t = 0.0f;
      while (t < 0.05f)
      {
          Handheld.Vibrate();
          yield return wait;
          t += interval;
      }
  }

  
  /// <summary>
  /// Story finish state. The timer and flag drive the 0.7 s delay, and winRect is the template that
  /// gameOver copies into winDetails.
  /// </summary>
  private float finishCongrTimer;
  private bool startGameOver;
  private GameObject winRect;
  /// <summary>
  /// Exactly 30 entries, filled by gameOver and hidden by the finish block in Update.
  /// </summary>
  private GameObject[] winDetails;

  /// <summary>
  /// Challenge hint arrow. It is destroyed when the start phrase finishes, after which the arrow
  /// code stops because its flags are cleared.
  /// </summary>
  private GameObject challengeArrow;

  /// <summary>
  /// Exactly one of the two is true while the arrow swings, and both become false when it is
  /// destroyed.
  /// </summary>
  private bool arrowRight;
  private bool arrowLeft;

  private float arrowTime;

  /// <summary>
  /// Deferred removal flags for the preview and bonus lists, with the same one-pass delay as the
  /// other remove flags.
  /// </summary>
  bool timeToRemovePre;
  bool timeToRemoveScore;

  private int bonusScore;

  /// <summary>
  /// Bonus points are kept apart from distance points. The display, the continue cost and the
  /// banked money add them, but the in-run record check does not.
  /// </summary>
  public void addBonusScore(int score) {
    bonusScore += score;
  }

}
