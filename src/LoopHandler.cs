/*
 * Holds the shared data for a screen-based game loop: integer codes for platforms, screen aspect
 * ratios, graphics levels, screens and their enter/update/exit phases, plus the live values that
 * track which of these is current. Codes and global settings are public static fields, so every
 * script can read them and they keep their values across scene loads. Instance fields hold the
 * links to this screen's UI objects. Public ones can be filled in the Unity inspector, while
 * private ones stay null or at their defaults until code assigns them. The class is partial and
 * declares only fields.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

[Serializable]
public partial class LoopHandler : MonoBehaviour {

    /// <summary>
    /// Platform codes are plain ints rather than an enum, so any int can be stored where a platform
    /// is expected. They are not const or readonly, so an assignment anywhere changes the value for
    /// every reader.
    /// </summary>
    public static int PLATFORM_ANDROID = 1;
    public static int PLATFORM_IOS     = 0;
    public static int PLATFORM_WINDOWS = 2;
    public static int PLATFORM_N3DS    = 3;
    public static int PLATFORM_PS4     = 4;
    public static int PLATFORM_XBONE   = 5;
    public static int PLATFORM_SWITCH  = 6;
    public static int PLATFORM_EDITOR  = 7;
    /// <summary>
    /// Each ratio is width divided by height, cut to two decimals rather than rounded. For example,
    /// 16/9 = 1.777… is stored as 1.77 and 5/3 = 1.666… as 1.66, so an exact equality test against
    /// a computed ratio such as 1920/1080 will not match.
    /// </summary>
    public static float SCREEN_AR_3_2    = 1.50f;
    public static float SCREEN_AR_4_3    = 1.33f;
    public static float SCREEN_AR_5_3    = 1.66f;
    public static float SCREEN_AR_5_3_B  = 1.70f;
    public static float SCREEN_AR_16_9   = 1.77f;
    public static float SCREEN_AR_16_10  = 1.60f;
    public static float SCREEN_AR_9_5    = 1.80f;
    /// <summary>
    /// Quality levels run in order from 0 to 4, so greater-than and less-than comparisons rank them
    /// from worst to best.
    /// </summary>
    public static int WORST_GFX         = 0;
    public static int LOW_GFX           = 1;
    public static int MID_GFX           = 2;
    public static int HI_GFX            = 3;
    public static int BEST_GFX          = 4;
    /// <summary>
    /// Screen codes are contiguous from 0 to 11, and each appears to pair with one of the screen
    /// transforms and button grids declared below.
    /// </summary>
    public static int SPLASH_STATE      = 0;
    public static int TITLE_STATE       = 1;
    public static int MAIN_STATE        = 2;
    public static int SETTINGS_STATE    = 3;
    public static int HOW_TO_PLAY_STATE = 4;
    public static int SOCIAL_GAMING_STATE = 5;
    public static int LEADERBOARDS_STATE  = 6;
    public static int ACHIEVEMENTS_STATE  = 7;
    public static int ARCADE_MODE_STATE = 8;
    public static int INGAME_STATE     = 9;
    public static int PAUSE_STATE      = 10;
    public static int GAMEOVER_STATE   = 11;
    /// <summary>
    /// Phase codes 0 to 2 overlap the screen codes 0 to 2, so a value is only meaningful next to
    /// the field it is stored in.
    /// </summary>
    public static int ENTER_STATE   = 0;
    public static int UPDATE_STATE  = 1;
    public static int EXIT_STATE    = 2;
    /// <summary>
    /// At -1, NONE is outside both the screen range and the phase range, so it can act as a "no
    /// value" marker for either.
    /// </summary>
    public static int NONE          = -1;
    public static int iSCENE_MENU   = 0;
    public static int iSCENE_INGAME = 1;
    public static int C_LIFE_INIT   = 2;
    /// <summary>
    /// On/off settings are stored as 1 and 0 ints rather than bools.
    /// </summary>
    public static int SET_TO_ON     = 1;
    public static int SET_TO_OFF    = 0;

    /// <summary>
    /// The loop starts on the splash screen in its enter phase. Because these fields are static,
    /// they are not reset when a scene reloads or a new instance of this component is created.
    /// </summary>
    public static int loopMainState = SPLASH_STATE;
    public static int loopSubState  = ENTER_STATE;
    /// <summary>
    /// Both start at NONE, so before any transition there is neither a previous screen nor a
    /// pending one.
    /// </summary>
    public static int loopPrevState = NONE;
    public static int loopNewState  = NONE;
    /// <summary>
    /// Graphics default to the highest level (4), and music, sound effects and the how-to-play
    /// setting all default to on.
    /// </summary>
    public static int gameGfxQuality = BEST_GFX;
    public static int gameMusicOn    = SET_TO_ON;
    public static int gameSoundsFXOn = SET_TO_ON;
    public static int gameHowToPlayOn = SET_TO_ON;
    /// <summary>
    /// Both screen sizes and the aspect ratio stay at 0 until code assigns them. Any division by
    /// them before that point yields infinity or NaN rather than throwing.
    /// </summary>
    public static float xWidth = 0.0f;
    public static float yHeight = 0.0f;
    /// <summary>
    /// The default of 0 is the same value as PLATFORM_IOS, so an unset platform reads as iOS.
    /// </summary>
    public static int devicePlatform = 0;
    public static float deviceScreenAR = 0.0f;
    public static bool gameGfxExtra = false;
    /// <summary>
    /// These static flags all start false and are shared by every script that reads them.
    /// </summary>
    public static bool gameInPause = false;
    public static bool needGamePauseState = false;
    public static bool needGameOverState = false;
    public static bool needTextBossAttack = false;
    public static bool needTextLifeUp = false;
    public static bool isTablet = false;
    public static bool isAppLicensed = false;
    public static bool gameRunsOnTablet = false;
    /// <summary>
    /// Starts at 1, unlike most counters here, which start at 0.
    /// </summary>
    public static int lastArcadeStartLevel = 1;
    /// <summary>
    /// A static Vector2 defaults to (0, 0) until assigned.
    /// </summary>
    public static Vector2 scaleFactors;
    /// <summary>
    /// timer1 starts at -1 while the other timers start at 0. Code that tests its sign can
    /// therefore tell it apart from a timer that has started at zero.
    /// </summary>
    private float timer1 = -1.0f;
    private float timer2 = 0.0f;
    private float timer3 = 0.0f;
    private float angleRot1 = 0.0f;
    private float angleRot2 = 0.0f;
    private float angleRot3 = 0.0f;
    private float scaleValue = 0.0f;
    private bool needInGameFadeIn = false;
    private bool forceHowToPlay = false;
    /// <summary>
    /// Each board holds 10 entries. The three boards are arcade, infinity and panic. Name and ID
    /// slots start as null strings, and score and time slots start at 0. The arcade board has no
    /// times array.
    /// </summary>
    public static string[] playersNamesLeaderboardArcade = new string[10];
    public static string[] playersNamesLeaderboardInfinity = new string[10];
    public static string[] playersNamesLeaderboardPanic = new string[10];
    public static int[] playersTimesLeaderboardInfinity = new int[10];
    public static int[] playersTimesLeaderboardPanic = new int[10];
    public static int[] playersScoresLeaderboardArcade = new int[10];
    public static int[] playersScoresLeaderboardInfinity = new int[10];
    public static int[] playersScoresLeaderboardPanic = new int[10];
    public static string[] playersIDsLeaderboardArcade = new string[10];
    public static string[] playersIDsLeaderboardInfinity = new string[10];
    public static string[] playersIDsLeaderboardPanic = new string[10];
    /// <summary>
    /// Results of the last run are static, so they outlive the scene that produced them.
    /// </summary>
    public static int lastScore = 0;
    public static int lastLife  = 0;
    public static float lastFTLCharge = 0;
    public static float lastBOSSCharge = 0;
    public static bool isGamepadConnected = false;
    /// <summary>
    /// Gamepad style codes are 0 and 1. GamepadStyle starts at -1, which matches neither code.
    /// </summary>
    public static int XBOX360_FOR_WIN = 0;
    public static int XBOX360_FOR_MAC = 1;
    public static int GamepadStyle = -1;
    private bool needAnalogNeutral = false;
    /// <summary>
    /// Both start at 0. Any index into the 10 by 10 grids below must be from 0 to 9 in each
    /// dimension, or an IndexOutOfRangeException is thrown.
    /// </summary>
    private int indexUI_I;
    private int indexUI_J;
    /// <summary>
    /// Private, so it is not set from the inspector and stays null until code assigns it.
    /// </summary>
    private Transform selectorUITransform;
    public SpriteRenderer selectorUIRenderer;
    public Sprite selectorCircleSprite;
    public Sprite selectorRectSprite;
    public Sprite selectorRect85Sprite;
    public Sprite selectorRect24Sprite;
    /// <summary>
    /// Unity does not serialize multidimensional arrays, so these grids come only from their
    /// initializers. There is one grid per screen, each 10 by 10, and every cell starts as null.
    /// Cells that are never filled stay null, so code that reads a cell must allow for null.
    /// </summary>
    public ButtonStandardHandler[,] titleScreenMatrixUI      = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] mainScreenMatrixUI       = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] settingsScreenMatrixUI   = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] socialGamingScreenMatrixUI = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] leaderboardsScreenMatrixUI = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] achievementsScreenMatrixUI = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] howToPlayScreenMatrixUI  = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] arcadeModeScreenMatrixUI = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] inGameScreenMatrixUI     = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] pauseScreenMatrixUI      = new ButtonStandardHandler[10,10];
    public ButtonStandardHandler[,] gameoverScreenMatrixUI   = new ButtonStandardHandler[10,10];
    public SpriteRenderer bgStaticRenderer;
    public SpriteRenderer bgFadeToBlackRenderer;
    public SpriteRenderer ePlayerIndicatorRenderer;
    public Transform eFlareIndicatorTransform;
    public Transform eTitleTransform;
    public SpriteRenderer eTitleEx2Renderer;
    public Transform eTitleSphereFxTransform;
    public Transform eGamepadNaviTransform;
    public Transform eButtonATransform;
    public Transform eInfinityALLExtraLifeTransform;
    public Transform ePanicALLExtraLifeTransform;
    public Transform ePanicWarningOtherTransform;
    public SpriteRenderer[] eStagesRenderer;
    public SpriteRenderer[] eStagesLinesRenderer;
    public SpriteRenderer buttonStartRenderer;
    public SpriteRenderer buttonBack01Renderer;
    public SpriteRenderer buttonBack02Renderer;
    public SpriteRenderer buttonBack03Renderer;
    public SpriteRenderer buttonBack04Renderer;
    public SpriteRenderer buttonBack05Renderer;
    public SpriteRenderer buttonBack06Renderer;
    public SpriteRenderer buttonBack07Renderer;
    public SpriteRenderer buttonMusicEnableRenderer;
    public SpriteRenderer buttonSoundFxEnableRenderer;
    public SpriteRenderer buttonClearDataRenderer;
    public SpriteRenderer buttonHTPLeftArrowRenderer;
    public SpriteRenderer buttonHTPRightArrowRenderer;
    public SpriteRenderer buttonACHUpArrowRenderer;
    public SpriteRenderer buttonACHDownArrowRenderer;
    public SpriteRenderer buttonLDBUpArrowRenderer;
    public SpriteRenderer buttonLDBDownArrowRenderer;
    public SpriteRenderer buttonArcadeModeRenderer;
    public SpriteRenderer buttonInfinityModeRenderer;
    public SpriteRenderer buttonSurvivalModeRenderer;
    public SpriteRenderer buttonSettingsRenderer;
    public SpriteRenderer buttonMoreGamesRenderer;
    public SpriteRenderer buttonSocialGamingRenderer;
    public SpriteRenderer buttonLeaderboardsRenderer;
    public SpriteRenderer buttonAchievementsRenderer;
    public SpriteRenderer buttonHowToPlayRenderer;
    public SpriteRenderer buttonPlayRenderer;
    public SpriteRenderer buttonArcadeGameDoneRenderer;
    public SpriteRenderer buttonInfinityGameDoneRenderer;
    public SpriteRenderer buttonLeaderboardArcadeRenderer;
    public SpriteRenderer buttonLeaderboardInfinityRenderer;
    public SpriteRenderer buttonLeaderboardPanicRenderer;
    public SpriteRenderer buttonArcadeWorld01CPoint01Renderer;
    public SpriteRenderer buttonArcadeWorld01CPoint02Renderer;
    public SpriteRenderer buttonArcadeWorld01CPoint03Renderer;
    public SpriteRenderer buttonArcadeWorld01CPoint04Renderer;
    public SpriteRenderer buttonArcadeWorld02CPoint01Renderer;
    public SpriteRenderer buttonArcadeWorld02CPoint02Renderer;
    public SpriteRenderer buttonArcadeWorld02CPoint03Renderer;
    public SpriteRenderer buttonArcadeWorld02CPoint04Renderer;
    public SpriteRenderer buttonArcadeWorld03CPoint01Renderer;
    public SpriteRenderer buttonArcadeWorld03CPoint02Renderer;
    public SpriteRenderer buttonArcadeWorld03CPoint03Renderer;
    public SpriteRenderer buttonArcadeWorld03CPoint04Renderer;
    public SpriteRenderer buttonArcadeWorld04CPoint01Renderer;
    public SpriteRenderer buttonArcadeWorld04CPoint02Renderer;
    public SpriteRenderer buttonArcadeWorld04CPoint03Renderer;
    public SpriteRenderer buttonArcadeWorld04CPoint04Renderer;
    public SpriteRenderer buttonResumeRenderer;
    public SpriteRenderer buttonRetryRenderer;
    public SpriteRenderer buttonMenu01Renderer;
    public SpriteRenderer buttonMenu02Renderer;
    public SpriteRenderer buttonPauseRenderer;
    /// <summary>
    /// None of these private colliders are serialized, so each stays null until code assigns it.
    /// </summary>
    private Collider2D buttonStartCollider;
    private Collider2D buttonBack01Collider;
    private Collider2D buttonBack02Collider;
    private Collider2D buttonBack03Collider;
    private Collider2D buttonBack04Collider;
    private Collider2D buttonBack05Collider;
    private Collider2D buttonBack06Collider;
    private Collider2D buttonBack07Collider;
    private Collider2D buttonMusicEnableCollider;
    private Collider2D buttonSoundFxEnableCollider;
    private Collider2D buttonClearDataCollider;
    private Collider2D buttonHTPLeftArrowCollider;
    private Collider2D buttonHTPRightArrowCollider;
    private Collider2D buttonACHUpArrowCollider;
    private Collider2D buttonACHDownArrowCollider;
    private Collider2D buttonLDBUpArrowCollider;
    private Collider2D buttonLDBDownArrowCollider;
    private Collider2D buttonArcadeModeCollider;
    private Collider2D buttonInfinityModeCollider;
    private Collider2D buttonSurvivalModeCollider;
    private Collider2D buttonSettingsCollider;
    private Collider2D buttonMoreGamesCollider;
    private Collider2D buttonSocialGamingCollider;
    private Collider2D buttonLeaderboardsCollider;
    private Collider2D buttonAchievementsCollider;
    private Collider2D buttonHowToPlayCollider;
    private Collider2D buttonPlayCollider;
    private Collider2D buttonArcadeGameDoneCollider;
    private Collider2D buttonInfinityGameDoneCollider;
    private Collider2D buttonLeaderboardArcadeCollider;
    private Collider2D buttonLeaderboardInfinityCollider;
    private Collider2D buttonLeaderboardPanicCollider;
    private Collider2D buttonArcadeWorld01CPoint01Collider;
    private Collider2D buttonArcadeWorld01CPoint02Collider;
    private Collider2D buttonArcadeWorld01CPoint03Collider;
    private Collider2D buttonArcadeWorld01CPoint04Collider;
    private Collider2D buttonArcadeWorld02CPoint01Collider;
    private Collider2D buttonArcadeWorld02CPoint02Collider;
    private Collider2D buttonArcadeWorld02CPoint03Collider;
    private Collider2D buttonArcadeWorld02CPoint04Collider;
    private Collider2D buttonArcadeWorld03CPoint01Collider;
    private Collider2D buttonArcadeWorld03CPoint02Collider;
    private Collider2D buttonArcadeWorld03CPoint03Collider;
    private Collider2D buttonArcadeWorld03CPoint04Collider;
    private Collider2D buttonArcadeWorld04CPoint01Collider;
    private Collider2D buttonArcadeWorld04CPoint02Collider;
    private Collider2D buttonArcadeWorld04CPoint03Collider;
    private Collider2D buttonArcadeWorld04CPoint04Collider;
    private Collider2D buttonResumeCollider;
    private Collider2D buttonRetryCollider;
    private Collider2D buttonMenu01Collider;
    private Collider2D buttonMenu02Collider;
    private Collider2D buttonPauseCollider;
    /// <summary>
    /// Unlike the button colliders above, these two are public and can be linked in the inspector.
    /// </summary>
    public Collider2D textFieldArcadeCollider;
    public Collider2D textFieldInfinityCollider;
    public LogoEffectHandler logoEffectScript; 
    /// <summary>
    /// These private script references start null and are not serialized. They must be assigned in
    /// code before they are used.
    /// </summary>
    private BounceEffect textArcadeScoreScript;
    private ScreenTransition titleScreenScript;
    private ScreenTransition mainScreenScript;
    private ScreenTransition settingsScreenScript;
    private ScreenTransition socialGamingScreenScript;
    private ScreenTransition leaderboardsScreenScript;
    private ScreenTransition achievementsScreenScript;
    private ScreenTransition howToPlayScreenScript;
    private ScreenTransition arcadeModeScreenScript;
    private ScreenTransition pauseScreenScript;
    private ScreenTransition gameoverScreenScript;
    /// <summary>
    /// There is one private handler per button renderer above, in the same order, and each starts
    /// as null.
    /// </summary>
    private ButtonStandardHandler buttonStartScript;
    private ButtonStandardHandler buttonBack01Script;
    private ButtonStandardHandler buttonBack02Script;
    private ButtonStandardHandler buttonBack03Script;
    private ButtonStandardHandler buttonBack04Script;
    private ButtonStandardHandler buttonBack05Script;
    private ButtonStandardHandler buttonBack06Script;
    private ButtonStandardHandler buttonBack07Script;
    private ButtonStandardHandler buttonMusicEnableScript;
    private ButtonStandardHandler buttonSoundFxEnableScript;
    private ButtonStandardHandler buttonClearDataScript;
    private ButtonStandardHandler buttonHTPLeftArrowScript;
    private ButtonStandardHandler buttonHTPRightArrowScript;
    private ButtonStandardHandler buttonACHUpArrowScript;
    private ButtonStandardHandler buttonACHDownArrowScript;
    private ButtonStandardHandler buttonLDBUpArrowScript;
    private ButtonStandardHandler buttonLDBDownArrowScript;
    private ButtonStandardHandler buttonArcadeModeScript;
    private ButtonStandardHandler buttonInfinityModeScript;
    private ButtonStandardHandler buttonSurvivalModeScript;
    private ButtonStandardHandler buttonSettingsScript;
    private ButtonStandardHandler buttonMoreGamesScript;
    private ButtonStandardHandler buttonSocialGamingScript;
    private ButtonStandardHandler buttonLeaderboardsScript;
    private ButtonStandardHandler buttonAchievementsScript;
    private ButtonStandardHandler buttonHowToPlayScript;
    private ButtonStandardHandler buttonPlayScript;
    private ButtonStandardHandler buttonArcadeGameDoneScript;
    private ButtonStandardHandler buttonInfinityGameDoneScript;
    private ButtonStandardHandler buttonLeaderboardArcadeScript;
    private ButtonStandardHandler buttonLeaderboardInfinityScript;
    private ButtonStandardHandler buttonLeaderboardPanicScript;
    private ButtonStandardHandler buttonArcadeWorld01CPoint01Script;
    private ButtonStandardHandler buttonArcadeWorld01CPoint02Script;
    private ButtonStandardHandler buttonArcadeWorld01CPoint03Script;
    private ButtonStandardHandler buttonArcadeWorld01CPoint04Script;
    private ButtonStandardHandler buttonArcadeWorld02CPoint01Script;
    private ButtonStandardHandler buttonArcadeWorld02CPoint02Script;
    private ButtonStandardHandler buttonArcadeWorld02CPoint03Script;
    private ButtonStandardHandler buttonArcadeWorld02CPoint04Script;
    private ButtonStandardHandler buttonArcadeWorld03CPoint01Script;
    private ButtonStandardHandler buttonArcadeWorld03CPoint02Script;
    private ButtonStandardHandler buttonArcadeWorld03CPoint03Script;
    private ButtonStandardHandler buttonArcadeWorld03CPoint04Script;
    private ButtonStandardHandler buttonArcadeWorld04CPoint01Script;
    private ButtonStandardHandler buttonArcadeWorld04CPoint02Script;
    private ButtonStandardHandler buttonArcadeWorld04CPoint03Script;
    private ButtonStandardHandler buttonArcadeWorld04CPoint04Script;
    private ButtonStandardHandler buttonResumeScript;
    private ButtonStandardHandler buttonRetryScript;
    private ButtonStandardHandler buttonMenu01Script;
    private ButtonStandardHandler buttonMenu02Script;
    private ButtonStandardHandler buttonPauseScript;
    private TextEffectHandler textBOSSAttackScript;
    private TextEffectHandler textBOSSAttackNameScript;
    /// <summary>
    /// All text objects are public, so each must be linked in the inspector or assigned before use.
    /// Otherwise it stays null.
    /// </summary>
    public TextMesh textLoading;
    public TextMesh textGameVersion;
    public TextMesh textStartGame;
    public TextMesh textStartGameShadow;
    public TextMesh textHTPPageCount;
    public TextMesh textLDBPageCount;
    public TextMesh textACHPageCount;
    public TextMesh textACHTotalPoints;
    public TextMesh textLeaderboardName;
    public TextMesh textBestPlayerName;
    public TextMesh textBestPlayerScore;
    public TextMesh textNetworkState;
    public TextMesh textArcadeScore;
    public TextMesh textScore;
    public TextMesh textScoreShadow;
    public TextMesh textLife;
    public TextMesh textLifeShadow;
    public TextMesh textLifeUp;
    public TextMesh textFTL;
    public TextMesh textFTLShadow;
    public TextMesh textBOSS;
    public TextMesh textBOSSAttack;
    public TextMesh textBOSSAttackShadow;
    public TextMesh textBOSSAttackName;
    public TextMesh textBOSSAttackNameShadow;
    public TextMesh textArcadeWorldIDCompleted;
    public TextMesh textArcadeBlockGameScore;
    public TextMesh textArcadeFinalGameScore;
    public TextMesh textInfintiyFinalGameScore;
    public TextMesh textInfinityGameTime;
    public TextMesh textPlayerNameArcade;
    public TextMesh textPlayerNameInfinity;
    public TextMesh textPause;
    public TextMesh textGameOver;
    public Transform extraUITransform;
    /// <summary>
    /// There is one root transform per screen, in the same order as the screen codes: splash,
    /// title, main, settings, social gaming, leaderboards, achievements, how to play, arcade mode,
    /// in-game, pause and game over.
    /// </summary>
    public Transform splashScreenTransform;
    public Transform titleScreenTransform;
    public Transform mainScreenTransform;
    public Transform settingsScreenTransform;
    public Transform socialGamingScreenTransform;
    public Transform leaderboardsScreenTransform;
    public Transform achievementsScreenTransform;
    public Transform howToPlayScreenTransform;
    public Transform arcadeModeScreenTransform;
    public Transform inGameScreenTransform;
    public Transform pauseScreenTransform;
    public Transform gameoverScreenTransform;
    /// <summary>
    /// Public link to the in-game handler, filled from the inspector or in code.
    /// </summary>
    public InGameHandler inGameScript;
    private Transform objectTransform;
    private Transform cameraUITransform;
    private Camera cameraUI;
    /// <summary>
    /// Static, so a single plane value is shared by all instances. As a struct, it holds a zeroed
    /// default until assigned.
    /// </summary>
    public static Plane plane;
    /// <summary>
    /// These are image effect components from the Unity Standard Assets package. They are public so
    /// they can be linked in the inspector.
    /// </summary>
    public ContrastEnhance scriptImgEffectContrast;
    public Fisheye scriptImgEffectFishEye;
    public SunShafts scriptImgEffectSunShafts;
    public VignetteAndChromaticAberration scriptImgEffectChrAberr;
    public NoiseAndGrain scriptImgEffectNoise;
    public Transform eVStickTransform;
    public Joystick eVStickButtonScript1;
    public JoystickBase eVStickButtonScript2;
    public Transform eVStickButtonATransform;
    public SpriteRenderer eFTLBarBackgroundRenderer;
    public SpriteRenderer eFTLBarForegroundRenderer;
    public SpriteRenderer eBOSSBarBackgroundRenderer;
    public SpriteRenderer eBOSSBarForegroundRenderer;
    /// <summary>
    /// Private transforms for the bar foregrounds. They are not serialized, so they are null until
    /// code assigns them.
    /// </summary>
    private Transform eFTLBarForegroundTransform;
    private Transform eBOSSBarForegroundTransform;
    /// <summary>
    /// Stage step codes are private instance fields rather than static, unlike the other codes.
    /// arcadeModeStageState starts at 0, which equals STAGE_EXPLODE.
    /// </summary>
    private int STAGE_EXPLODE    = 0;
    private int STAGE_ADD_LINE   = 1;
    private int arcadeStageId    = 0;
    private int arcadeModeStageState = 0;
    /// <summary>
    /// Starts at -1 rather than 0, in the same way as timer1.
    /// </summary>
    private float arcadeModeAnimTimer = -1;
    /// <summary>
    /// Holds 7 × 8 = 56 entries, all starting at 0. Valid indices are 0 to 55.
    /// </summary>
    private int[] stagesUnlockedState = new int[7 * 8];
    private Vector3 indicatorStartPos;
    private Vector3 indicatorEndPos;
    /// <summary>
    /// The selected world and stage both start at 0.
    /// </summary>
    private int selectedWorld = 0;
    private int selectedStage = 0;
    public Sprite eStageBlueSprite;
    public Sprite eStageRedSprite;
    public Sprite eStageBossBlueSprite;
    public Sprite eStageBossRedSprite;
    /// <summary>
    /// Each page counter (how to play, achievements, leaderboards) starts at 1, not 0. Reading a
    /// page list directly with the counter would therefore start at its second element.
    /// </summary>
    private int pageIdHTP = 1;
    public Transform[] htpPageList;
    private int pageIdACH = 1;
    public Transform[] achPageList;
    public Transform[] achPageEntriesList;
    /// <summary>
    /// Four lists of medal transforms: odd and even for arcade, and odd and even for infinity.
    /// </summary>
    public Transform[] obtainedMedalsArcadeOddList;
    public Transform[] obtainedMedalsArcadeEvenList;
    public Transform[] obtainedMedalsInfinityOddList;
    public Transform[] obtainedMedalsInfinityEvenList;
    /// <summary>
    /// Static counts of newly unlocked medals, one each for gold, silver and bronze. They start at
    /// 0 and keep their values across scene loads.
    /// </summary>
    public static int newGoldMedalsUnlockedCount   = 0;
    public static int newSilverMedalsUnlockedCount = 0;
    public static int newBronzeMedalsUnlockedCount = 0;
    public Sprite eGoldMedalSprite;
    public Sprite eSilverMedalSprite;
    public Sprite eBronzeMedalSprite;
    public Transform leaderboardColumnHeaderTransform;
    public Transform playerNamesTransform;
    public Transform playerTimesTransform;
    public Transform playerScoresTransform;
    /// <summary>
    /// Stays null until a Unity on-screen keyboard is opened and stored here.
    /// </summary>
    private TouchScreenKeyboard keyboard;
    private int pageIdLDB = 1;
    /// <summary>
    /// This initializer reads InGameHandler.ARCADE_MODE when each instance is created, so the
    /// leaderboard starts on that mode.
    /// </summary>
    private int currentSelectedLeaderboard = InGameHandler.ARCADE_MODE;
    /// <summary>
    /// Public transforms named for the N3DS platform code, linked from the inspector.
    /// </summary>
    public Transform eHomeN3DSTransform;
    public Transform ePanicWarningN3DSTransform;
    public Transform eExtraInfoN3DSTransform;
    public Transform eGameHint01N3DSTransform;
    public Transform eGameHint02N3DSTransform;
    public Transform eGameHintArcadeBoss01N3DSTransform;
    public Transform eGameHintArcadeBoss02N3DSTransform;
    public Transform eGameHintArcadeBoss03N3DSTransform;
    public Transform eGameHintInfinityBoss01N3DSTransform;
    public TextMesh textGameMode;
    public TextMesh textGameModeInfo;
    public TextMesh textScoreToBeat;
    public TextMesh textStatTotalCombos;
    public TextMesh textStatBestHitCombo;
    public TextMesh textStatEnemiesDestroyed;
    /// <summary>
    /// The last game mode details are instance fields, not static. Unlike lastScore and lastLife,
    /// they reset to null or 0 whenever a new instance of this component is created.
    /// </summary>
    private string lastGameMode;
    private string lastGameModeInfo;
    private int lastPlayTime = 0;
    private int lastNumCombos = 0;
    private int lastMaxHits = 0;
    private int lastNumKills = 0;
    /// <summary>
    /// Prefab reference used for the stage-complete effect, assigned in the inspector.
    /// </summary>
    public Transform uiStageCompleteFXPrefab;
}
