/*
 * Awake gathers the scene references and device facts that the rest of LoopHandler relies on, and
 * Start then prepares the assets and UI. Awake caches the collider and handler component of each
 * UI button, the transition script of each screen, and the UI camera. It then sorts the screen
 * into an aspect-ratio bucket, picks a platform code, and from that code sets the graphics
 * effects, tablet detection, screen sleep and the social-gaming backend. After that it loads user
 * data, fits the UI and starts gamepad polling. Because Unity runs every Awake before any Start,
 * the cached values are ready when ActivateUI runs.
 */
using UnityEngine;
using System;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Each Renderer, Transform and text field read here must be assigned in the scene, since a
	/// null one throws and the rest of Awake does not run; GetComponent itself returns null when a
	/// component is missing, and that only shows up later when the cached field is used.
	/// </summary>
	public virtual void Awake() {
		// Colliders are cached once here so that later input handling does not call GetComponent
		// every frame; each button's collider and its ButtonStandardHandler come from the same
		// game object as its renderer.
		buttonStartCollider = buttonStartRenderer.GetComponent<Collider2D>();
		buttonBack01Collider = buttonBack01Renderer.GetComponent<Collider2D>();
		buttonBack02Collider = buttonBack02Renderer.GetComponent<Collider2D>();
		buttonBack03Collider = buttonBack03Renderer.GetComponent<Collider2D>();
		buttonBack04Collider = buttonBack04Renderer.GetComponent<Collider2D>();
		buttonBack05Collider = buttonBack05Renderer.GetComponent<Collider2D>();
		buttonBack06Collider = buttonBack06Renderer.GetComponent<Collider2D>();
		buttonBack07Collider = buttonBack07Renderer.GetComponent<Collider2D>();
		buttonMusicEnableCollider = buttonMusicEnableRenderer.GetComponent<Collider2D>();
		buttonSoundFxEnableCollider = buttonSoundFxEnableRenderer.GetComponent<Collider2D>();
		buttonClearDataCollider = buttonClearDataRenderer.GetComponent<Collider2D>();
		buttonHTPLeftArrowCollider = buttonHTPLeftArrowRenderer.GetComponent<Collider2D>();
		buttonHTPRightArrowCollider = buttonHTPRightArrowRenderer.GetComponent<Collider2D>();
		buttonACHUpArrowCollider = buttonACHUpArrowRenderer.GetComponent<Collider2D>();
		buttonACHDownArrowCollider = buttonACHDownArrowRenderer.GetComponent<Collider2D>();
		buttonLDBUpArrowCollider = buttonLDBUpArrowRenderer.GetComponent<Collider2D>();
		buttonLDBDownArrowCollider = buttonLDBDownArrowRenderer.GetComponent<Collider2D>();
		buttonArcadeModeCollider = buttonArcadeModeRenderer.GetComponent<Collider2D>();
		buttonInfinityModeCollider = buttonInfinityModeRenderer.GetComponent<Collider2D>();
		buttonSurvivalModeCollider = buttonSurvivalModeRenderer.GetComponent<Collider2D>();
		buttonSettingsCollider = buttonSettingsRenderer.GetComponent<Collider2D>();
		buttonMoreGamesCollider = buttonMoreGamesRenderer.GetComponent<Collider2D>();
		buttonSocialGamingCollider = buttonSocialGamingRenderer.GetComponent<Collider2D>();
		buttonLeaderboardsCollider = buttonLeaderboardsRenderer.GetComponent<Collider2D>();
		buttonAchievementsCollider = buttonAchievementsRenderer.GetComponent<Collider2D>();
		buttonHowToPlayCollider = buttonHowToPlayRenderer.GetComponent<Collider2D>();
		buttonPlayCollider = buttonPlayRenderer.GetComponent<Collider2D>();
		buttonArcadeGameDoneCollider = buttonArcadeGameDoneRenderer.GetComponent<Collider2D>();
		buttonInfinityGameDoneCollider = buttonInfinityGameDoneRenderer.GetComponent<Collider2D>();
		buttonLeaderboardArcadeCollider = buttonLeaderboardArcadeRenderer.GetComponent<Collider2D>();
		buttonLeaderboardInfinityCollider = buttonLeaderboardInfinityRenderer.GetComponent<Collider2D>();
		buttonLeaderboardPanicCollider = buttonLeaderboardPanicRenderer.GetComponent<Collider2D>();
		buttonArcadeWorld01CPoint01Collider = buttonArcadeWorld01CPoint01Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld01CPoint02Collider = buttonArcadeWorld01CPoint02Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld01CPoint03Collider = buttonArcadeWorld01CPoint03Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld01CPoint04Collider = buttonArcadeWorld01CPoint04Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld02CPoint01Collider = buttonArcadeWorld02CPoint01Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld02CPoint02Collider = buttonArcadeWorld02CPoint02Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld02CPoint03Collider = buttonArcadeWorld02CPoint03Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld02CPoint04Collider = buttonArcadeWorld02CPoint04Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld03CPoint01Collider = buttonArcadeWorld03CPoint01Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld03CPoint02Collider = buttonArcadeWorld03CPoint02Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld03CPoint03Collider = buttonArcadeWorld03CPoint03Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld03CPoint04Collider = buttonArcadeWorld03CPoint04Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld04CPoint01Collider = buttonArcadeWorld04CPoint01Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld04CPoint02Collider = buttonArcadeWorld04CPoint02Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld04CPoint03Collider = buttonArcadeWorld04CPoint03Renderer.GetComponent<Collider2D>();
		buttonArcadeWorld04CPoint04Collider = buttonArcadeWorld04CPoint04Renderer.GetComponent<Collider2D>();
		buttonResumeCollider = buttonResumeRenderer.GetComponent<Collider2D>();
		buttonRetryCollider = buttonRetryRenderer.GetComponent<Collider2D>();
		buttonMenu01Collider = buttonMenu01Renderer.GetComponent<Collider2D>();
		buttonMenu02Collider = buttonMenu02Renderer.GetComponent<Collider2D>();
		buttonPauseCollider = buttonPauseRenderer.GetComponent<Collider2D>();
		// The score text's BounceEffect is cached here with the other components, before anything
		// that uses it runs.
		textArcadeScoreScript = textArcadeScore.GetComponent<BounceEffect>();
		// Each screen root's ScreenTransition is cached here, so the screen transitions use these
		// references and do not look the scripts up again.
		titleScreenScript = titleScreenTransform.GetComponent<ScreenTransition>();
		mainScreenScript = mainScreenTransform.GetComponent<ScreenTransition>();
		settingsScreenScript = settingsScreenTransform.GetComponent<ScreenTransition>();
		socialGamingScreenScript = socialGamingScreenTransform.GetComponent<ScreenTransition>();
		leaderboardsScreenScript = leaderboardsScreenTransform.GetComponent<ScreenTransition>();
		achievementsScreenScript = achievementsScreenTransform.GetComponent<ScreenTransition>();
		howToPlayScreenScript = howToPlayScreenTransform.GetComponent<ScreenTransition>();
		arcadeModeScreenScript = arcadeModeScreenTransform.GetComponent<ScreenTransition>();
		pauseScreenScript = pauseScreenTransform.GetComponent<ScreenTransition>();
		gameoverScreenScript = gameoverScreenTransform.GetComponent<ScreenTransition>();
		// These handlers come from the same objects as the colliders above, so a button's collider
		// and its handler always belong to one game object.
		buttonStartScript = buttonStartRenderer.GetComponent<ButtonStandardHandler>();
		buttonBack01Script = buttonBack01Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack02Script = buttonBack02Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack03Script = buttonBack03Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack04Script = buttonBack04Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack05Script = buttonBack05Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack06Script = buttonBack06Renderer.GetComponent<ButtonStandardHandler>();
		buttonBack07Script = buttonBack07Renderer.GetComponent<ButtonStandardHandler>();
		buttonMusicEnableScript = buttonMusicEnableRenderer.GetComponent<ButtonStandardHandler>();
		buttonSoundFxEnableScript = buttonSoundFxEnableRenderer.GetComponent<ButtonStandardHandler>();
		buttonClearDataScript = buttonClearDataRenderer.GetComponent<ButtonStandardHandler>();
		buttonHTPLeftArrowScript = buttonHTPLeftArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonHTPRightArrowScript = buttonHTPRightArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonACHUpArrowScript = buttonACHUpArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonACHDownArrowScript = buttonACHDownArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonLDBUpArrowScript = buttonLDBUpArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonLDBDownArrowScript = buttonLDBDownArrowRenderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeModeScript = buttonArcadeModeRenderer.GetComponent<ButtonStandardHandler>();
		buttonInfinityModeScript = buttonInfinityModeRenderer.GetComponent<ButtonStandardHandler>();
		buttonSurvivalModeScript = buttonSurvivalModeRenderer.GetComponent<ButtonStandardHandler>();
		buttonSettingsScript = buttonSettingsRenderer.GetComponent<ButtonStandardHandler>();
		buttonMoreGamesScript = buttonMoreGamesRenderer.GetComponent<ButtonStandardHandler>();
		buttonSocialGamingScript = buttonSocialGamingRenderer.GetComponent<ButtonStandardHandler>();
		buttonLeaderboardsScript = buttonLeaderboardsRenderer.GetComponent<ButtonStandardHandler>();
		buttonAchievementsScript = buttonAchievementsRenderer.GetComponent<ButtonStandardHandler>();
		buttonHowToPlayScript = buttonHowToPlayRenderer.GetComponent<ButtonStandardHandler>();
		buttonPlayScript = buttonPlayRenderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeGameDoneScript = buttonArcadeGameDoneRenderer.GetComponent<ButtonStandardHandler>();
		buttonInfinityGameDoneScript = buttonInfinityGameDoneRenderer.GetComponent<ButtonStandardHandler>();
		buttonLeaderboardArcadeScript = buttonLeaderboardArcadeRenderer.GetComponent<ButtonStandardHandler>();
		buttonLeaderboardInfinityScript = buttonLeaderboardInfinityRenderer.GetComponent<ButtonStandardHandler>();
		buttonLeaderboardPanicScript = buttonLeaderboardPanicRenderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld01CPoint01Script = buttonArcadeWorld01CPoint01Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld01CPoint02Script = buttonArcadeWorld01CPoint02Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld01CPoint03Script = buttonArcadeWorld01CPoint03Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld01CPoint04Script = buttonArcadeWorld01CPoint04Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld02CPoint01Script = buttonArcadeWorld02CPoint01Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld02CPoint02Script = buttonArcadeWorld02CPoint02Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld02CPoint03Script = buttonArcadeWorld02CPoint03Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld02CPoint04Script = buttonArcadeWorld02CPoint04Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld03CPoint01Script = buttonArcadeWorld03CPoint01Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld03CPoint02Script = buttonArcadeWorld03CPoint02Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld03CPoint03Script = buttonArcadeWorld03CPoint03Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld03CPoint04Script = buttonArcadeWorld03CPoint04Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld04CPoint01Script = buttonArcadeWorld04CPoint01Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld04CPoint02Script = buttonArcadeWorld04CPoint02Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld04CPoint03Script = buttonArcadeWorld04CPoint03Renderer.GetComponent<ButtonStandardHandler>();
		buttonArcadeWorld04CPoint04Script = buttonArcadeWorld04CPoint04Renderer.GetComponent<ButtonStandardHandler>();
		buttonResumeScript = buttonResumeRenderer.GetComponent<ButtonStandardHandler>();
		buttonRetryScript = buttonRetryRenderer.GetComponent<ButtonStandardHandler>();
		buttonMenu01Script = buttonMenu01Renderer.GetComponent<ButtonStandardHandler>();
		buttonMenu02Script = buttonMenu02Renderer.GetComponent<ButtonStandardHandler>();
		buttonPauseScript = buttonPauseRenderer.GetComponent<ButtonStandardHandler>();
		// Both boss text objects need a TextEffectHandler, or these fields stay null.
		textBOSSAttackScript = textBOSSAttack.GetComponent<TextEffectHandler>();
		textBOSSAttackNameScript = textBOSSAttackName.GetComponent<TextEffectHandler>();
		// This is the same Transform as the component's own transform, looked up by type.
		objectTransform = GetComponent(typeof(Transform)) as Transform;
		// Find with a plain name searches only direct children, so the UI camera must be an
		// immediate child named exactly this; otherwise it returns null and the next line throws.
		cameraUITransform = objectTransform.Find("Camera-UI-Top");
		cameraUI = cameraUITransform.GetComponent<Camera>();
		// The plane faces world forward and passes through a point 20 units beyond the UI camera
		// along z; it depends on the camera position at Awake time, so moving the camera later
		// does not move it.
		plane = new Plane(Vector3.forward,new Vector3(0,0,cameraUITransform.position.z+20));
		// Only the Transforms of the bar foregrounds and the selector are kept, taken from the
		// renderers' game objects.
		eFTLBarForegroundTransform = eFTLBarForegroundRenderer.GetComponent(typeof(Transform)) as Transform;
		eBOSSBarForegroundTransform = eBOSSBarForegroundRenderer.GetComponent(typeof(Transform)) as Transform;
		selectorUITransform = selectorUIRenderer.GetComponent(typeof(Transform)) as Transform;
		// These are static fields on PlayerHandler, shared by every player instance, so they are
		// filled here before any player code reads the joystick or button A.
		PlayerHandler.leftJoystick = eVStickButtonScript1;
		PlayerHandler.buttonACollider = eVStickButtonATransform.GetComponent<CircleCollider2D>();
		// The longer side always goes into xWidth, so the ratio is at least 1 in portrait and
		// landscape alike.
		if (Screen.width>=Screen.height) { 
			xWidth = Screen.width;
			yHeight = Screen.height;
		} else {
			xWidth = Screen.height;
			yHeight = Screen.width;
		}
		// The raw ratio is snapped to the nearest listed format by upper bounds checked in order;
		// for example 1920 by 1080 gives about 1.778, which is past 1.735 but within 1.785, so the
		// 16:9 constant is chosen, and anything above 1.785 becomes the 9:5 constant.
		deviceScreenAR = xWidth / yHeight;
		if (deviceScreenAR <= 1.415f) { deviceScreenAR = SCREEN_AR_4_3; }
		else if (deviceScreenAR <= 1.55f){ deviceScreenAR = SCREEN_AR_3_2; }
		else if (deviceScreenAR <= 1.63f){ deviceScreenAR = SCREEN_AR_16_10; }
		else if (deviceScreenAR <= 1.68f){ deviceScreenAR = SCREEN_AR_5_3; }
		else if (deviceScreenAR <= 1.735f){ deviceScreenAR = SCREEN_AR_5_3_B; }
		else if (deviceScreenAR <= 1.785f){ deviceScreenAR = SCREEN_AR_16_9; }
		else {deviceScreenAR = SCREEN_AR_9_5; }
		// Scaling is relative to a 480 by 320 layout, and y is then overwritten with x so the
		// scale is uniform and driven by the long side; a 960-wide screen gives 2 on both axes
		// whatever its height.
		scaleFactors = new Vector2( xWidth / 480, yHeight / 320 );
		scaleFactors.y = scaleFactors.x;	
		// The editor reports its own platform values, so it reaches the default branch; any other
		// player outside the listed cases leaves devicePlatform at its prior value.
		switch (Application.platform){
			case RuntimePlatform.IPhonePlayer: devicePlatform = PLATFORM_IOS; break;
			case RuntimePlatform.Android: devicePlatform = PLATFORM_ANDROID; break;
			case RuntimePlatform.WSAPlayerX86:
			case RuntimePlatform.WSAPlayerX64:
			case RuntimePlatform.WSAPlayerARM:
				devicePlatform = PLATFORM_WINDOWS;
				break;
			default: if (Application.isEditor){devicePlatform = PLATFORM_EDITOR;} break;
	    }
		// On Android only device models whose name contains one of the two listed substrings get
		// all three effects; every other Android device loses contrast and sun shafts and keeps
		// fish-eye only when it has more than one processor.
		if (devicePlatform == PLATFORM_ANDROID) {
			if (SystemInfo.deviceModel.Contains("SHIELD")||SystemInfo.deviceModel.Contains("D5803")) {
				gameGfxExtra = true;
				scriptImgEffectContrast.enabled = true;
				scriptImgEffectFishEye.enabled = true;
				scriptImgEffectSunShafts.enabled = true;
			} else {
				gameGfxExtra = false;
				scriptImgEffectContrast.enabled = false;
				if (SystemInfo.processorCount == 1) {scriptImgEffectFishEye.enabled = false;} else {scriptImgEffectFishEye.enabled = true;}
				scriptImgEffectSunShafts.enabled = false;
			}
		} else if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_EDITOR) {
			// The iOS branch is empty, so on iOS the effect components keep the enabled state they
			// already had in the scene and gameGfxExtra is not changed here.
			if (devicePlatform == PLATFORM_IOS) {
			} else if ((devicePlatform == PLATFORM_WINDOWS && Application.platform != RuntimePlatform.WSAPlayerARM) || devicePlatform == PLATFORM_EDITOR) {
				// Non-ARM Windows players and the editor get every effect; Windows on ARM falls to
				// the else branch, which uses the same reduced set as ordinary Android devices.
				gameGfxExtra = true;
				scriptImgEffectContrast.enabled = true;
				scriptImgEffectFishEye.enabled = true;
				scriptImgEffectSunShafts.enabled = true;
			} else {
				gameGfxExtra = false;
				scriptImgEffectContrast.enabled = false;
				if (SystemInfo.processorCount == 1) {scriptImgEffectFishEye.enabled = false;} else {scriptImgEffectFishEye.enabled = true;}
				scriptImgEffectSunShafts.enabled = false;
			}
		}
		// The diagonal in inches comes from pixel size over dpi; for example 1920 by 1080 at 200
		// dpi is 9.6 by 5.4 inches, about 11 inches and so a tablet, while the same screen at 400
		// dpi is about 5.5 inches.
		float widthInches;
		float heightInches;
		double diagSize;
		if (devicePlatform == PLATFORM_IOS) {
		} else if (devicePlatform == PLATFORM_ANDROID) {
			// Screen.dpi is 0 when the platform cannot report it, so that case is kept apart to
			// avoid dividing by zero and counts as not a tablet; a diagonal of 6 or less leaves
			// isTablet at its previous value.
			if (Screen.dpi>0) {
				widthInches = xWidth / Screen.dpi;
				heightInches = yHeight / Screen.dpi;
				diagSize = Mathf.Sqrt(Mathf.Pow(widthInches,2f)+Mathf.Pow(heightInches,2f));
				if (diagSize>6f) {isTablet=true;} // 6 inches for biggest Androids
			} else {isTablet=false;}
		} else if (devicePlatform == PLATFORM_WINDOWS) {
			if (Screen.dpi>0) {
				widthInches = xWidth / Screen.dpi;
				heightInches = yHeight / Screen.dpi;
				diagSize = Mathf.Sqrt(Mathf.Pow(widthInches,2.0f)+Mathf.Pow(heightInches,2.0f));
				if (diagSize>6f) {isTablet=true;} // 6 inches for Windows Phone?
			} else {isTablet=false;}
		}
		if (devicePlatform == PLATFORM_IOS || devicePlatform == PLATFORM_ANDROID || devicePlatform == PLATFORM_WINDOWS) {
			// NeverSleep keeps the display from dimming or locking while the game runs, because
			// there may be no touch input during gamepad play or long scenes.
			Screen.sleepTimeout = SleepTimeout.NeverSleep; // VERY IMPORTANT FOR MOBILE PLATFORMS!!!! //
		} else if (devicePlatform == PLATFORM_N3DS) { }
		// The backend is chosen only from devicePlatform, so this must come after the platform
		// switch above; any code not listed gets NONE.
		if (devicePlatform == PLATFORM_ANDROID) {
			SocialGaming.InitGameSession(SocialGaming.PLAY_GAMES);
		} else if (devicePlatform == PLATFORM_IOS) {
			SocialGaming.InitGameSession(SocialGaming.GAME_CENTER);
		} else if (devicePlatform == PLATFORM_WINDOWS || devicePlatform == PLATFORM_N3DS || devicePlatform == PLATFORM_EDITOR) {
			SocialGaming.InitGameSession(SocialGaming.LOCAL);
		} else {
			SocialGaming.InitGameSession(SocialGaming.NONE);
		}
		// The frame rate is capped at 60 here; mobile players otherwise tend to default to a lower
		// one.
		Application.targetFrameRate = 60;
		// User data is loaded only after the platform, aspect bucket, scale factors and tablet
		// flag are set, and before the UI is laid out and set up for a gamepad.
		InitUserData();
		if (devicePlatform != PLATFORM_N3DS) {
			AdjustUIToCurrentScreen();
		} else {
			AdjustUIToN3DSDualScreen();
		}
		InitUIForGamepad();
		// The gamepad check is started as a coroutine with a 2.5 argument, so it runs across
		// frames and does not hold up start-up. It is the Boo generator
		// (LoopHandler.DualScreenAndChecks.cs), which switches the whole UI between pad and touch;
		// CheckForGamepadConnected only sets the flag.
		StartCoroutine(new CheckGamepadGenerator(2.5f, this).GetEnumerator());
		// Level data is set up after the UI and gamepad setup have been started, as the last step
		// before the memory allocation.
		GameConfigurations.ConfigureLevelsData();
        // This allocates 4096 arrays of 1024 bytes, about 4 MB, reachable only through xdObj.
        object[] xdObj = new object[4096];
        for(int xCount=0;xCount<xdObj.GetLength(0);xCount++) { xdObj[xCount] = new byte[1024]; } // Preemptively allocate memory before GC takes it away
        // Clearing the only reference leaves all 4096 arrays unreferenced, so the next collection
        // can reclaim them while the heap has already grown to hold them.
        xdObj = null;
	}
	
	/// <summary>
	/// Start runs after every Awake, so the components and UI layout prepared there are in place
	/// before unused assets are unloaded and the UI is activated.
	/// </summary>
	public virtual void Start() {
		UnloadUnusedGameAssets();

        ActivateUI();

		// The check runs last, after the UI is active.
		AntiPiracyCheck();
	}
}
