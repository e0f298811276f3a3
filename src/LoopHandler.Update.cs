/*
 * Runs once per frame as the game's top-level loop. It first picks background music and turns
 * touch, mouse, gamepad and Escape input into one-frame action flags. It then animates the shared
 * menu backdrop and advances a two-level state machine. loopMainState names the screen (splash,
 * title, main, settings, social, leaderboards, achievements, how-to-play, arcade map, in-game,
 * pause or game over), and loopSubState steps that screen through ENTER, UPDATE and EXIT. During
 * EXIT, loopNewState holds the target screen, and loopPrevState tells the next ENTER where control
 * came from, so the four fields are always set together on a switch. Moves between menus and play
 * fade bgFadeToBlackRenderer to full black, swap asset sets while the screen is hidden, and let
 * the next ENTER fade back in.
 */
using UnityEngine;
using System;

public partial class LoopHandler : MonoBehaviour
{
	
	/// <summary>
	/// Unity calls this once per frame, and all work runs in a fixed order: music, then input, then
	/// backdrop, then the current state. The order matters because the action flags are locals that
	/// the state code reads later in the same call. Music changes only while gameMusicOn is
	/// SET_TO_ON and gameInPause is false. Menu music plays on every screen except splash, in-game,
	/// pause and game over. In-game music plays on non-boss levels. Boss music plays only in arcade
	/// mode once EnemyGenerator.bossPhase has left NONE. PlayMusic is called only when
	/// AudioManager.currentMusic differs, so a track is not restarted every frame.
	/// </summary>
	public virtual void Update ()
	{
		
		// Frame step for every fade and menu animation in this method: Time.deltaTime capped at
		// 0.0625 s. After a 0.2 s stall, a fade still moves by only 0.0625, so a full 1-to-0 fade
		// always spans at least 16 frames; at 60 fps each step is about 0.0167 and the same fade
		// takes about one second. Time.deltaTime is scaled time, so this value is 0 while
		// Time.timeScale is 0.
		float constMaxFPSTest;
		if (Time.deltaTime > 0.0625f) {
			constMaxFPSTest = 0.0625f;
		}
		else{
			constMaxFPSTest = Time.deltaTime;
		}
		
		
		//music playing
		if ((gameMusicOn == SET_TO_ON) && 
		    (!gameInPause) && 
		    (loopMainState != SPLASH_STATE) && 
		    (loopMainState != INGAME_STATE) && 
		    (loopMainState != PAUSE_STATE) && 
		    (loopMainState != GAMEOVER_STATE) && 
		    (AudioManager.currentMusic != AudioManager.MENU_MUSIC)
		    ) AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
		else if ((gameMusicOn == SET_TO_ON) && 
		         (!gameInPause) && 
		         (loopMainState == INGAME_STATE) && 
		         (AudioManager.currentMusic != AudioManager.INGAME_MUSIC) && 
		         (!EnemyGenerator.isBossLevel)
		         ) AudioManager.PlayMusic(AudioManager.INGAME_MUSIC);
		else if ((gameMusicOn == SET_TO_ON) && 
		         (!gameInPause) && 
		         (loopMainState == INGAME_STATE) && 
		         (AudioManager.currentMusic != AudioManager.BOSS_MUSIC) && 
		         (EnemyGenerator.isBossLevel) &&
		         (EnemyGenerator.bossPhase != BossCommon.NONE) &&
		         (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		         ) AudioManager.PlayMusic(AudioManager.BOSS_MUSIC);
		
		
		// World-space point under the finger or mouse, filled by the touch and mouse blocks and
		// passed to each button collider's OverlapPoint test. If neither block runs this frame it
		// stays at the origin, but nothing reads it then.
		Vector2 touchPosition2D = new Vector2();
		
		// One-frame action flags. Each starts false on every call and is raised by the touch,
		// mouse or gamepad blocks below. Only the state code further down in this same call reads
		// them, so a press that the current screen does not handle is simply dropped. actionBack01
		// is shared by the back buttons of all menu screens, and loopMainState decides which
		// screen it leaves.
		var actionBack01 = false;
		
		var actionStart = false;
		var actionArcadeMode = false;
		var actionInfinityMode = false;
		var actionSurvivalMode = false;
		var actionSettings = false;
		var actionHowToPlay = false;
		var actionMoreGames = false;
		var actionSocialGaming = false;
		
		// Settings toggles. Each press flips its setting once, because the flag lasts one frame
		// and the touch and mouse paths only react to the first frame of a press.
		var actionMusicEnableSettings = false;
		var actionSoundFxEnableSettings = false;
		var actionClearDataSettings = false;
		
		var actionLeaderboards = false;
		var actionAchievements = false;
		
		// Board selectors for the in-game leaderboard screen. The "Top 100" part of the names
		// matches only the online label, since the offline label reads "Top 10".
		var actionLDBArcadeModeTop100 = false;
		var actionLDBInfinityModeTop100 = false;
		var actionLDBPanicModeTop100 = false;
		
		// Page arrows for the leaderboard and achievement lists. Their handlers clamp the page
		// number rather than wrapping it.
		var actionLDBUp = false;
		var actionLDBDown = false;
		
		var actionACHUp = false;
		var actionACHDown = false;
		
		var actionHTPLeft = false;
		var actionHTPRight = false;

		
		var actionPlay = false;
		
		// Raised by the done button of either the arcade or the infinity results panel, so one
		// flag serves every results screen, including the panel used for panic mode.
		var actionInGameDoneArcade = false;
		
		var actionResume = false;
		var actionToMenu01 = false;
		
		var actionRetry = false;
		var actionToMenu02 = false;
		
		var actionPause = false;
		
		// Checkpoint flags, four per world over four worlds. The arcade map handler turns each one
		// into a fixed InGameHandler.arcadeStartLevel, but only if that checkpoint is already
		// unlocked.
		var actionWorld01CPoint01 = false;
		var actionWorld01CPoint02 = false;
		var actionWorld01CPoint03 = false;
		var actionWorld01CPoint04 = false;
		
		var actionWorld02CPoint01 = false;
		var actionWorld02CPoint02 = false;
		var actionWorld02CPoint03 = false;
		var actionWorld02CPoint04 = false;
		
		var actionWorld03CPoint01 = false;
		var actionWorld03CPoint02 = false;
		var actionWorld03CPoint03 = false;
		var actionWorld03CPoint04 = false;
		
		var actionWorld04CPoint01 = false;
		var actionWorld04CPoint02 = false;
		var actionWorld04CPoint03 = false;
		var actionWorld04CPoint04 = false;
		
		// Raised by tapping either the arcade or the infinity name field while in play. The
		// results code uses it to open the on-screen keyboard for entering a player name.
		var actionTextFieldArcade = false;
		
		
		//touch input
		if ((devicePlatform == PLATFORM_IOS) || 
		    (devicePlatform == PLATFORM_ANDROID) || 
		    (devicePlatform == PLATFORM_N3DS) || 
		   	(devicePlatform == PLATFORM_WINDOWS)
		   	)
		{
				
			// Touches are read only when the device reports touch support. PLATFORM_WINDOWS also
			// appears in the mouse block, which requires the opposite, so on any one Windows
			// device exactly one of the two paths feeds the flags.
			if (Input.touchSupported)
			{
				// Each active touch is tested in turn, so two fingers landing in the same frame
				// can raise two different flags. A single touch raises at most one flag, because
				// each screen's checks form an else-if chain in which the first matching button
				// wins.
				for (int i = 0; i < Input.touches.Length; i++)
				{
					// Projects the screen point into UI space: a ray from cameraUI through the
					// touch is intersected with plane, and the hit becomes the position used for
					// hit tests. The camera's own z is passed as the screen depth.
					var ray = cameraUI.ScreenPointToRay(new Vector3(Input.touches[i].position.x, Input.touches[i].position.y, cameraUITransform.position.z));
					float distToHit = 0; //distance to plane
					// Raycast writes the distance along the ray to the plane, and GetPoint walks
					// that far to get the world point.
					plane.Raycast(ray, out distToHit);
					var hitPoint = ray.GetPoint(distToHit);
					// Assigning the Vector3 hit to a Vector2 keeps x and y and drops z, which is
					// the form the OverlapPoint tests take.
					touchPosition2D = hitPoint;
					
					// Only the frame in which a finger first lands counts. Holding or dragging
					// never repeats an action, and lifting a finger does nothing.
					if (Input.touches[i].phase == TouchPhase.Began)
					{
						//splash state inputs detection
						if (loopMainState == SPLASH_STATE)
						{
						}
						
						//title state inputs detection
						else if (loopMainState == TITLE_STATE)
						{
							// A button fires only when its script reports RELEASED and the touch
							// lies inside its collider. A RELEASED check blocks a second tap while
							// the button's press animation from the first tap is still running.
							if ((buttonStartScript.state == ButtonStandardHandler.RELEASED) && 
						 	 	(buttonStartCollider.OverlapPoint(touchPosition2D))
						 	 	) actionStart = true;
						}
						
						//main state inputs detection
						else if (loopMainState == MAIN_STATE)
						{
							// Main-menu chain. The order of these tests decides which button wins
							// if colliders overlap, since the first match stops the chain.
							if ((buttonBack01Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack01Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonArcadeModeScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeModeCollider.OverlapPoint(touchPosition2D))
							 	 	) actionArcadeMode = true;
							else if ((buttonInfinityModeScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonInfinityModeCollider.OverlapPoint(touchPosition2D))
							 	 	) actionInfinityMode = true;
							else if ((buttonSurvivalModeScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonSurvivalModeCollider.OverlapPoint(touchPosition2D))
							 	 	) actionSurvivalMode = true;
							else if ((buttonSettingsScript.state == ButtonStandardHandler.RELEASED) &&
								 	   (buttonSettingsCollider.OverlapPoint(touchPosition2D))
							 	 	 ) actionSettings = true;
							else if ((buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED) &&
							 		   (buttonMoreGamesCollider.OverlapPoint(touchPosition2D))
							 	 	 ) actionMoreGames = true;
							else if ((buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED) &&
							 		   (buttonSocialGamingCollider.OverlapPoint(touchPosition2D))
							 	 	 ) actionSocialGaming = true;
							else if ((buttonHowToPlayScript.state == ButtonStandardHandler.RELEASED) &&
							 		   (buttonHowToPlayCollider.OverlapPoint(touchPosition2D))
							 	 	 ) actionHowToPlay = true;
						}
						
						
						//settings state inputs detection
						else if (loopMainState == SETTINGS_STATE)
						{
							// The settings screen's back button is buttonBack02, yet it raises the
							// same actionBack01 flag. The settings state handler then starts
							// buttonBack02's animation.
							if ((buttonBack02Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack02Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonMusicEnableScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonMusicEnableCollider.OverlapPoint(touchPosition2D))
							 	 	) actionMusicEnableSettings = true;
							else if ((buttonSoundFxEnableScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonSoundFxEnableCollider.OverlapPoint(touchPosition2D))
							 	 	) actionSoundFxEnableSettings = true;
							else if ((buttonClearDataScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonClearDataCollider.OverlapPoint(touchPosition2D))
							 	 	) actionClearDataSettings = true;
						}
						
						else if (loopMainState == SOCIAL_GAMING_STATE)
						{
							// The social screen's back, leaderboards and achievements buttons.
							// Whether leaderboards and achievements open local screens or platform
							// views is decided later, in the state handler.
							if ((buttonBack03Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack03Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonLeaderboardsScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonLeaderboardsCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLeaderboards = true;
							else if ((buttonAchievementsScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonAchievementsCollider.OverlapPoint(touchPosition2D))
							 	 	) actionAchievements = true;
						}
							 	 	
						else if (loopMainState == LEADERBOARDS_STATE)
						{
							// Leaderboard screen: back, three board selectors and two page arrows.
							if ((buttonBack04Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack04Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonLeaderboardArcadeScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonLeaderboardArcadeCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLDBArcadeModeTop100 = true;
							else if ((buttonLeaderboardInfinityScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonLeaderboardInfinityCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLDBInfinityModeTop100 = true;
							else if ((buttonLeaderboardPanicScript.state == ButtonStandardHandler.RELEASED) &&
									 (buttonLeaderboardPanicCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLDBPanicModeTop100 = true;
							else if ((buttonLDBUpArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonLDBUpArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLDBUp = true;
							else if ((buttonLDBDownArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonLDBDownArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionLDBDown = true;
						}
						
						else if (loopMainState == ACHIEVEMENTS_STATE)
						{
							// Achievement screen: back plus the two page arrows.
							if ((buttonBack05Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack05Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonACHUpArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonACHUpArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionACHUp = true;
							else if ((buttonACHDownArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonACHDownArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionACHDown = true;
						}
						
						else if (loopMainState == HOW_TO_PLAY_STATE)
						{
							// How-to-play screen: back plus left and right page arrows.
							if ((buttonBack06Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack06Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonHTPLeftArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonHTPLeftArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionHTPLeft = true;
							else if ((buttonHTPRightArrowScript.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonHTPRightArrowCollider.OverlapPoint(touchPosition2D))
							 	 	) actionHTPRight = true;
						}

						else if (loopMainState == ARCADE_MODE_STATE)
						{
							// Arcade map: back, play and sixteen checkpoint buttons. A tap on a
							// locked checkpoint still raises its flag, and the state handler
							// rejects it by comparing against
							// InGameHandler.arcadeLatestCheckPoint.
							if ((buttonBack07Script.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonBack07Collider.OverlapPoint(touchPosition2D))
							 	) actionBack01 = true;
							else if ((buttonPlayScript.state == ButtonStandardHandler.RELEASED) &&
							 		 (buttonPlayCollider.OverlapPoint(touchPosition2D))
							 	 	) actionPlay = true;
							else if ((buttonArcadeWorld01CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
							 		 (buttonArcadeWorld01CPoint01Collider.OverlapPoint(touchPosition2D))
							 	 	) actionWorld01CPoint01 = true;
							else if ((buttonArcadeWorld01CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
							 		 (buttonArcadeWorld01CPoint02Collider.OverlapPoint(touchPosition2D))
							 	 	) actionWorld01CPoint02 = true;
							else if ((buttonArcadeWorld01CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld01CPoint03Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld01CPoint03 = true;
							else if ((buttonArcadeWorld01CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld01CPoint04Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld01CPoint04 = true;
							else if ((buttonArcadeWorld02CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld02CPoint01Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld02CPoint01 = true;
							else if ((buttonArcadeWorld02CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld02CPoint02Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld02CPoint02 = true;
							else if ((buttonArcadeWorld02CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld02CPoint03Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld02CPoint03 = true;
							else if ((buttonArcadeWorld02CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld02CPoint04Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld02CPoint04 = true;
							else if ((buttonArcadeWorld03CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld03CPoint01Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld03CPoint01 = true;
							else if ((buttonArcadeWorld03CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld03CPoint02Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld03CPoint02 = true;
							else if ((buttonArcadeWorld03CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld03CPoint03Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld03CPoint03 = true;
							else if ((buttonArcadeWorld03CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld03CPoint04Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld03CPoint04 = true;
							else if ((buttonArcadeWorld04CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld04CPoint01Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld04CPoint01 = true;
							else if ((buttonArcadeWorld04CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld04CPoint02Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld04CPoint02 = true;
							else if ((buttonArcadeWorld04CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld04CPoint03Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld04CPoint03 = true;
							else if ((buttonArcadeWorld04CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
									 (buttonArcadeWorld04CPoint04Collider.OverlapPoint(touchPosition2D))
							 		) actionWorld04CPoint04 = true;
						}
						
						//ingame state inputs detection
						else if (loopMainState == INGAME_STATE)
						{
							// In play, pause and the two results-panel done buttons need RELEASED,
							// but the two name fields are bare collider tests because they have no
							// button script. Both name fields raise actionTextFieldArcade.
							if ((buttonPauseScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonPauseCollider.OverlapPoint(touchPosition2D))
							 ) actionPause = true;
							else if ((buttonArcadeGameDoneScript.state == ButtonStandardHandler.RELEASED) &&
							 	(buttonArcadeGameDoneCollider.OverlapPoint(touchPosition2D))
							 	) actionInGameDoneArcade = true;
							else if ((buttonInfinityGameDoneScript.state == ButtonStandardHandler.RELEASED) &&
							 	    (buttonInfinityGameDoneCollider.OverlapPoint(touchPosition2D))
							 	) actionInGameDoneArcade = true;
							else if (textFieldArcadeCollider.OverlapPoint(touchPosition2D)) actionTextFieldArcade = true;
							else if (textFieldInfinityCollider.OverlapPoint(touchPosition2D)) actionTextFieldArcade = true;
							
						}
						
						//pause state inputs detection
						else if (loopMainState == PAUSE_STATE)
						{
							// Pause screen: resume, or leave to the main menu through
							// buttonMenu01.
							if ((buttonResumeScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonResumeCollider.OverlapPoint(touchPosition2D))
							 ) actionResume = true;
							else if ((buttonMenu01Script.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonMenu01Collider.OverlapPoint(touchPosition2D))
							 	) actionToMenu01 = true;
						}
						
						//gameover state inputs detection
						else if (loopMainState == GAMEOVER_STATE)
						{
							// Game-over screen: retry the same mode, or leave to the main menu
							// through buttonMenu02.
							if ((buttonRetryScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonRetryCollider.OverlapPoint(touchPosition2D))
							 ) actionRetry = true;
							else if ((buttonMenu02Script.state == ButtonStandardHandler.RELEASED) &&
								 	 (buttonMenu02Collider.OverlapPoint(touchPosition2D))
							 	) actionToMenu02 = true;
						}
					}
				}
			}
		}
		

		
		//mouse input
		if ((devicePlatform == PLATFORM_EDITOR) || (devicePlatform == PLATFORM_WINDOWS))
		{
				
			// Mouse input runs only where touch is not supported, so a touch-capable Windows
			// device uses the touch block instead.
			if (!Input.touchSupported)
			{
				// Same screen-to-plane projection as for touch, but done every frame from
				// Input.mousePosition, whether or not a button is pressed.
				var ray2 = cameraUI.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, cameraUITransform.position.z));
				float distToHit2 = 0; //distance to plane
				plane.Raycast(ray2, out distToHit2);
				var hitPoint2 = ray2.GetPoint(distToHit2);
				touchPosition2D = hitPoint2;
				
				// Only the frame the left mouse button goes down counts, matching TouchPhase.Began
				// on touch.
				if (Input.GetMouseButtonDown(0))
				{
					//splash state inputs detection
					if (loopMainState == SPLASH_STATE)
					{
					}
					
					//title state inputs detection
					else if (loopMainState == TITLE_STATE)
					{
						// The mouse checks repeat the touch checks state by state with the same
						// buttons and the same order. A change to a button's hit test in one block
						// needs the same change in the other.
						if ((buttonStartScript.state == ButtonStandardHandler.RELEASED) && 
					 	 	(buttonStartCollider.OverlapPoint(touchPosition2D))
					 	 	) actionStart = true;
					}
					
					//main state inputs detection
					else if (loopMainState == MAIN_STATE)
					{
						// Same main-menu order as the touch chain, so overlapping colliders
						// resolve the same way with either input.
						if ((buttonBack01Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack01Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonArcadeModeScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeModeCollider.OverlapPoint(touchPosition2D))
						 	 	) actionArcadeMode = true;
						else if ((buttonInfinityModeScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonInfinityModeCollider.OverlapPoint(touchPosition2D))
						 	 	) actionInfinityMode = true;
						else if ((buttonSurvivalModeScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonSurvivalModeCollider.OverlapPoint(touchPosition2D))
						 	 	) actionSurvivalMode = true;
						else if ((buttonSettingsScript.state == ButtonStandardHandler.RELEASED) &&
							 	   (buttonSettingsCollider.OverlapPoint(touchPosition2D))
						 	 	 ) actionSettings = true;
						else if ((buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED) &&
						 		   (buttonMoreGamesCollider.OverlapPoint(touchPosition2D))
						 	 	 ) actionMoreGames = true;
						else if ((buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED) &&
						 		   (buttonSocialGamingCollider.OverlapPoint(touchPosition2D))
						 	 	 ) actionSocialGaming = true;
						else if ((buttonHowToPlayScript.state == ButtonStandardHandler.RELEASED) &&
						 		   (buttonHowToPlayCollider.OverlapPoint(touchPosition2D))
						 	 	 ) actionHowToPlay = true;
					}
					
					
					//settings state inputs detection
					else if (loopMainState == SETTINGS_STATE)
					{
						// Settings by mouse, mirroring the touch settings chain.
						if ((buttonBack02Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack02Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonMusicEnableScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonMusicEnableCollider.OverlapPoint(touchPosition2D))
						 	 	) actionMusicEnableSettings = true;
						else if ((buttonSoundFxEnableScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonSoundFxEnableCollider.OverlapPoint(touchPosition2D))
						 	 	) actionSoundFxEnableSettings = true;
						else if ((buttonClearDataScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonClearDataCollider.OverlapPoint(touchPosition2D))
						 	 	) actionClearDataSettings = true;
					}
					
					else if (loopMainState == SOCIAL_GAMING_STATE)
					{
						if ((buttonBack03Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack03Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonLeaderboardsScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonLeaderboardsCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLeaderboards = true;
						else if ((buttonAchievementsScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonAchievementsCollider.OverlapPoint(touchPosition2D))
						 	 	) actionAchievements = true;
					}
						 	 	
					else if (loopMainState == LEADERBOARDS_STATE)
					{
						// Leaderboard screen by mouse.
						if ((buttonBack04Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack04Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonLeaderboardArcadeScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonLeaderboardArcadeCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLDBArcadeModeTop100 = true;
						else if ((buttonLeaderboardInfinityScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonLeaderboardInfinityCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLDBInfinityModeTop100 = true;
						else if ((buttonLeaderboardPanicScript.state == ButtonStandardHandler.RELEASED) &&
								 (buttonLeaderboardPanicCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLDBPanicModeTop100 = true;
						else if ((buttonLDBUpArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonLDBUpArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLDBUp = true;
						else if ((buttonLDBDownArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonLDBDownArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionLDBDown = true;
					}
					
					else if (loopMainState == ACHIEVEMENTS_STATE)
					{
						if ((buttonBack05Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack05Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonACHUpArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonACHUpArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionACHUp = true;
						else if ((buttonACHDownArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonACHDownArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionACHDown = true;
					}
					
					else if (loopMainState == HOW_TO_PLAY_STATE)
					{
						if ((buttonBack06Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack06Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonHTPLeftArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonHTPLeftArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionHTPLeft = true;
						else if ((buttonHTPRightArrowScript.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonHTPRightArrowCollider.OverlapPoint(touchPosition2D))
						 	 	) actionHTPRight = true;
					}

					else if (loopMainState == ARCADE_MODE_STATE)
					{
						// Arcade map by mouse. As with touch, locked checkpoints are filtered
						// later, not here.
						if ((buttonBack07Script.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonBack07Collider.OverlapPoint(touchPosition2D))
						 	) actionBack01 = true;
						else if ((buttonPlayScript.state == ButtonStandardHandler.RELEASED) &&
						 		 (buttonPlayCollider.OverlapPoint(touchPosition2D))
						 	 	) actionPlay = true;
						else if ((buttonArcadeWorld01CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
						 		 (buttonArcadeWorld01CPoint01Collider.OverlapPoint(touchPosition2D))
						 	 	) actionWorld01CPoint01 = true;
						else if ((buttonArcadeWorld01CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
						 		 (buttonArcadeWorld01CPoint02Collider.OverlapPoint(touchPosition2D))
						 	 	) actionWorld01CPoint02 = true;
						else if ((buttonArcadeWorld01CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld01CPoint03Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld01CPoint03 = true;
						else if ((buttonArcadeWorld01CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld01CPoint04Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld01CPoint04 = true;
						else if ((buttonArcadeWorld02CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld02CPoint01Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld02CPoint01 = true;
						else if ((buttonArcadeWorld02CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld02CPoint02Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld02CPoint02 = true;
						else if ((buttonArcadeWorld02CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld02CPoint03Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld02CPoint03 = true;
						else if ((buttonArcadeWorld02CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld02CPoint04Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld02CPoint04 = true;
						else if ((buttonArcadeWorld03CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld03CPoint01Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld03CPoint01 = true;
						else if ((buttonArcadeWorld03CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld03CPoint02Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld03CPoint02 = true;
						else if ((buttonArcadeWorld03CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld03CPoint03Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld03CPoint03 = true;
						else if ((buttonArcadeWorld03CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld03CPoint04Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld03CPoint04 = true;
						else if ((buttonArcadeWorld04CPoint01Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld04CPoint01Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld04CPoint01 = true;
						else if ((buttonArcadeWorld04CPoint02Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld04CPoint02Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld04CPoint02 = true;
						else if ((buttonArcadeWorld04CPoint03Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld04CPoint03Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld04CPoint03 = true;
						else if ((buttonArcadeWorld04CPoint04Script.state == ButtonStandardHandler.RELEASED) &&
								 (buttonArcadeWorld04CPoint04Collider.OverlapPoint(touchPosition2D))
						 		) actionWorld04CPoint04 = true;
					}
					
					//ingame state inputs detection
					else if (loopMainState == INGAME_STATE)
					{
						// In play the mouse can also press the name fields, which raise
						// actionTextFieldArcade just as a tap does.
						if ((buttonPauseScript.state == ButtonStandardHandler.RELEASED) &&
							 (buttonPauseCollider.OverlapPoint(touchPosition2D))
						 ) actionPause = true;
						else if ((buttonArcadeGameDoneScript.state == ButtonStandardHandler.RELEASED) &&
						 	(buttonArcadeGameDoneCollider.OverlapPoint(touchPosition2D))
						 	) actionInGameDoneArcade = true;
						else if ((buttonInfinityGameDoneScript.state == ButtonStandardHandler.RELEASED) &&
						 	    (buttonInfinityGameDoneCollider.OverlapPoint(touchPosition2D))
						 	) actionInGameDoneArcade = true;
						else if (textFieldArcadeCollider.OverlapPoint(touchPosition2D)) actionTextFieldArcade = true;
						else if (textFieldInfinityCollider.OverlapPoint(touchPosition2D)) actionTextFieldArcade = true;
						
					}
					
					//pause state inputs detection
					else if (loopMainState == PAUSE_STATE)
					{
						if ((buttonResumeScript.state == ButtonStandardHandler.RELEASED) &&
							 (buttonResumeCollider.OverlapPoint(touchPosition2D))
						 ) actionResume = true;
						else if ((buttonMenu01Script.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonMenu01Collider.OverlapPoint(touchPosition2D))
						 	) actionToMenu01 = true;
					}
					
					//gameover state inputs detection
					else if (loopMainState == GAMEOVER_STATE)
					{
						if ((buttonRetryScript.state == ButtonStandardHandler.RELEASED) &&
							 (buttonRetryCollider.OverlapPoint(touchPosition2D))
						 ) actionRetry = true;
						else if ((buttonMenu02Script.state == ButtonStandardHandler.RELEASED) &&
							 	 (buttonMenu02Collider.OverlapPoint(touchPosition2D))
						 	) actionToMenu02 = true;
					}
				}
			}

		}
		
		
		//gamepad input	
		if (isGamepadConnected && (Input.GetJoystickNames().Length >= 1))
		{
			// The gamepad is read only while a screen is in UPDATE, plus the in-game EXIT step.
			// That second case is when the results panel is on screen and its done button must
			// still be reachable by pad.
			if ((loopSubState == UPDATE_STATE) || ((loopSubState == EXIT_STATE) && (loopMainState == INGAME_STATE)))
			{
				
				// The current screen's navigation grid. It stays null for states with no grid,
				// such as the splash screen, and a null grid turns off the selector movement
				// below.
				ButtonStandardHandler[,] matrixUI = null;
				
				
				// axisH and axisV hold the analog stick, and axisH2 and axisV2 hold the d-pad. The
				// stick moves the selector past ±0.5, while the d-pad must reach a full ±1.
				float axisH = 0;
				float axisV = 0;
				float axisH2 = 0;
				float axisV2 = 0;
				
				// All pad buttons use GetButtonDown, so each is true only on the frame it is
				// pressed, like TouchPhase.Began.
				var actionPadA = false;
				var actionPadB = false;
				var actionPadX = false;
				var actionPadY = false;
				var actionPadStart = false;
				var actionPadSelectLeft = false;
				var actionPadSelectRight = false;
				
				// On iOS every value comes from the axis and button names set up for iOS
				// controllers in the project's input settings.
				if (devicePlatform == PLATFORM_IOS)
				{
					axisH = Input.GetAxis("MFI-Horizontal");
					axisH2 = Input.GetAxis("MFI-DPad-Horizontal");
					axisV = Input.GetAxis("MFI-Vertical");
					axisV2 = Input.GetAxis("MFI-DPad-Vertical");
					
					actionPadA = Input.GetButtonDown("MFI-Button-A");
					actionPadB = Input.GetButtonDown("MFI-Button-B");
					actionPadX = Input.GetButtonDown("MFI-Button-X");
					actionPadY = Input.GetButtonDown("MFI-Button-Y");
					actionPadStart = Input.GetButtonDown("MFI-Button-PAUSE");
					actionPadSelectLeft = Input.GetButtonDown("MFI-Button-SLEFT");
					actionPadSelectRight = Input.GetButtonDown("MFI-Button-SRIGHT");
					
					// These extra d-pad axes override axisH2 and axisV2 with a full ±1 whenever
					// they read nonzero. Any reading at all on them therefore passes the ±1 d-pad
					// threshold. Left is tested before right and up before down.
					if (Input.GetAxis("MFI-DPad-LX-Horizontal-Ext") != 0) axisH2 = -1.0f;
					else if (Input.GetAxis("MFI-DPad-RX-Horizontal-Ext") != 0) axisH2 = 1.0f;
					
					if (Input.GetAxis("MFI-DPad-UP-Vertical-Ext") != 0) axisV2 = 1.0f;
					else if (Input.GetAxis("MFI-DPad-DW-Vertical-Ext") != 0) axisV2 = -1.0f;
	
				}
				else if ((devicePlatform == PLATFORM_ANDROID) || (devicePlatform == PLATFORM_WINDOWS) || (devicePlatform == PLATFORM_EDITOR))
				{
					// Android, Windows and the editor share one set of axis names. Only the A
					// button is read the same way for every pad.
					axisH = Input.GetAxis("HID-Horizontal");
					axisH2 = Input.GetAxis("HID-DPad-Horizontal");
					axisV = Input.GetAxis("HID-Vertical");
					axisV2 = Input.GetAxis("HID-DPad-Vertical");
					
					actionPadA = Input.GetButtonDown("HID-Button-A");
					
					// The name of the first connected joystick picks the Start and shoulder
					// mappings. A pad whose name matches none of the three substring tests gets
					// only the axes and A, so Start, SelectLeft and SelectRight stay false for it.
					string padName = Input.GetJoystickNames()[0];
					
					if (padName.Contains("Moga")) 
					{
						actionPadStart = Input.GetButtonDown("HID-Button-START-Moga");
						actionPadSelectLeft = Input.GetButtonDown("HID-Button-SLEFT");
						actionPadSelectRight = Input.GetButtonDown("HID-Button-SRIGHT");
					}
					else if (padName.Contains("NVIDIA"))
					{
						actionPadStart = Input.GetButtonDown("HID-Button-START");
						actionPadSelectLeft = Input.GetButtonDown("HID-Button-SLEFT");
						actionPadSelectRight = Input.GetButtonDown("HID-Button-SRIGHT");
					}
					else if ((padName.Contains("Xbox")) || (padName.Contains("X-Box")))
					{
						// For this pad family the d-pad is read from its own axis names, replacing
						// the generic d-pad values read above.
						axisH2 = Input.GetAxis("HID-DPad-Horizontal-XBox");
						axisV2 = Input.GetAxis("HID-DPad-Vertical-XBox");
						
						actionPadStart = Input.GetButtonDown("HID-Button-START-XBox");
						actionPadSelectLeft = Input.GetButtonDown("HID-Button-SLEFT");
						actionPadSelectRight = Input.GetButtonDown("HID-Button-SRIGHT");
					}
				}
				
				
				// Each screen branch first selects its grid, which the selector movement further
				// down needs, and then maps A to whichever button sits in the selected cell.
				if (loopMainState == TITLE_STATE)
				{
					matrixUI = titleScreenMatrixUI;
					
					if (actionPadA)
					{
						// matrixUI[indexUI_I, indexUI_J] is the selected cell. indexUI_I moves
						// with horizontal input and indexUI_J with vertical input, as the movement
						// code below shows. A fires a button only when it is that cell and
						// RELEASED.
						if ((matrixUI[indexUI_I,indexUI_J] == buttonStartScript) && 
					 	 	(buttonStartScript.state == ButtonStandardHandler.RELEASED) 
					 	 	) actionStart = true;
					}
				}
				else if (loopMainState == MAIN_STATE)
				{
					matrixUI = mainScreenMatrixUI;
					
					if (actionPadA)
					{
						// Compares references: a button fires only if the selected cell holds that
						// exact script instance.
						if ((matrixUI[indexUI_I,indexUI_J] == buttonArcadeModeScript) &&
								 (buttonArcadeModeScript.state == ButtonStandardHandler.RELEASED) 
								) actionArcadeMode = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonInfinityModeScript) &&
								 (buttonInfinityModeScript.state == ButtonStandardHandler.RELEASED) 
						 	 	) actionInfinityMode = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonSurvivalModeScript) &&
							 	 (buttonSurvivalModeScript.state == ButtonStandardHandler.RELEASED) 
						 	 	) actionSurvivalMode = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonMoreGamesScript) &&
						 		 (buttonMoreGamesScript.state == ButtonStandardHandler.RELEASED) 
						 	 	 ) actionMoreGames = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonSocialGamingScript) &&
						 		 (buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED) 
						 	 	 ) actionSocialGaming = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonSettingsScript) &&
							 	 (buttonSettingsScript.state == ButtonStandardHandler.RELEASED) 
						 	 	 ) actionSettings = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonHowToPlayScript) &&
						 		 (buttonHowToPlayScript.state == ButtonStandardHandler.RELEASED) 
						 	 	 ) actionHowToPlay = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonBack01Script) &&
							 	 (buttonBack01Script.state == ButtonStandardHandler.RELEASED)
							 	) actionBack01 = true;
					}

				}
				
				
				else if (loopMainState == SETTINGS_STATE)
				{
					// Settings by pad. A acts on the selected cell just as a click would.
					matrixUI = settingsScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack02Script) &&
						 	(buttonBack02Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonMusicEnableScript) &&
								 (buttonMusicEnableScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionMusicEnableSettings = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonSoundFxEnableScript) &&
							 	 (buttonSoundFxEnableScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionSoundFxEnableSettings = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonClearDataScript) &&
							 	 (buttonClearDataScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionClearDataSettings = true;
					}
				}
				
				else if (loopMainState == SOCIAL_GAMING_STATE)
				{
					matrixUI = socialGamingScreenMatrixUI;

					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack03Script) &&
						 	(buttonBack03Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLeaderboardsScript) &&
								 (buttonLeaderboardsScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLeaderboards = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonAchievementsScript) &&
							 	 (buttonAchievementsScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionAchievements = true;
					}
				}
				
				else if (loopMainState == LEADERBOARDS_STATE)
				{
					matrixUI = leaderboardsScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack04Script) &&
						 	(buttonBack04Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLeaderboardArcadeScript) &&
								 (buttonLeaderboardArcadeScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLDBArcadeModeTop100 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLeaderboardInfinityScript) &&
								 (buttonLeaderboardInfinityScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLDBInfinityModeTop100 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLeaderboardPanicScript) &&
							 	 (buttonLeaderboardPanicScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLDBPanicModeTop100 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLDBUpArrowScript) &&
							 	 (buttonLDBUpArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLDBUp = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonLDBDownArrowScript) &&
							 	 (buttonLDBDownArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionLDBDown = true;
					 }
				}
				
				else if (loopMainState == ACHIEVEMENTS_STATE)
				{
					matrixUI = achievementsScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack05Script) &&
						 	(buttonBack05Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						
						// These tests are separate ifs rather than an else-if chain. A cell holds
						// one button, so at most one of them can match in any case.
						if ((matrixUI[indexUI_I,indexUI_J] == buttonACHUpArrowScript) &&
							 	 (buttonACHUpArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionACHUp = true;
						if ((matrixUI[indexUI_I,indexUI_J] == buttonACHDownArrowScript) &&
							 	 (buttonACHDownArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionACHDown = true;
					}
				}
				
				else if (loopMainState == HOW_TO_PLAY_STATE)
				{
					matrixUI = howToPlayScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack06Script) &&
						 	(buttonBack06Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						
						// Same pattern as the achievement arrows: independent ifs, with at most
						// one match per press.
						if ((matrixUI[indexUI_I,indexUI_J] == buttonHTPLeftArrowScript) &&
							 	 (buttonHTPLeftArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionHTPLeft = true;
						if ((matrixUI[indexUI_I,indexUI_J] == buttonHTPRightArrowScript) &&
							 	 (buttonHTPRightArrowScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionHTPRight = true;
					}
				}

				else if (loopMainState == ARCADE_MODE_STATE)
				{
					// The arcade map uses A for back and play only. Checkpoints are chosen with
					// the shoulder buttons, stepping from the current selectedWorld and
					// selectedStage.
					matrixUI = arcadeModeScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonBack07Script) &&
						 	(buttonBack07Script.state == ButtonStandardHandler.RELEASED)
						 	) actionBack01 = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonPlayScript) &&
								 (buttonPlayScript.state == ButtonStandardHandler.RELEASED)
						 	 	) actionPlay = true;
					}
					
					else if (actionPadSelectLeft)
					{
						// The left shoulder raises the flag of the checkpoint before the current
						// one, crossing into the previous world after stage 1. For example, world
						// 2 stage 1 raises World01CPoint04. At world 1 stage 1 it raises
						// World01CPoint01 again, so the selection stays put. The RELEASED test is
						// on the currently selected button, not on the target.
						if ((selectedWorld == 1) && (selectedStage == 1))
						{
							if (buttonArcadeWorld01CPoint01Script.state == ButtonStandardHandler.RELEASED) 
							{
								actionWorld01CPoint01 = true;
							}
						} 
						else if ((selectedWorld == 1) && (selectedStage == 2))
						{
							if (buttonArcadeWorld01CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 1) && (selectedStage == 3))
						{
							if (buttonArcadeWorld01CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint02 = true;
							} 
						} 
						else if ((selectedWorld == 1) && (selectedStage == 4))
						{
							if (buttonArcadeWorld01CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint03 = true;
							} 
						} 
						else if ((selectedWorld == 2) && (selectedStage == 1))
						{
							if (buttonArcadeWorld02CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 2)) 
						{
							if (buttonArcadeWorld02CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 3)) 
						{
							if (buttonArcadeWorld02CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 4)) 
						{
							if (buttonArcadeWorld02CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 1)) 
						{
							if (buttonArcadeWorld03CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 2)) 
						{
							if (buttonArcadeWorld03CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 3)) 
						{
							if (buttonArcadeWorld03CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 4)) 
						{
							if (buttonArcadeWorld03CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 1)) 
						{
							if (buttonArcadeWorld04CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 2)) 
						{
							if (buttonArcadeWorld04CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 3)) 
						{
							if (buttonArcadeWorld04CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 4)) 
						{
							if (buttonArcadeWorld04CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint03 = true;
							} 
							
						}
					}

					else if (actionPadSelectRight)
					{
						// The right shoulder raises the next checkpoint, wrapping into the next
						// world after stage 4. For example, world 1 stage 4 raises
						// World02CPoint01. World 4 stage 4 raises World04CPoint04 again, so it
						// stops at the last checkpoint. A locked target is still rejected by the
						// arcade state handler.
						if ((selectedWorld == 1) && (selectedStage == 1))
						{
							if (buttonArcadeWorld01CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 1) && (selectedStage == 2))
						{
							if (buttonArcadeWorld01CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 1) && (selectedStage == 3))
						{
							if (buttonArcadeWorld01CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld01CPoint04 = true;
							} 
						} 
						else if ((selectedWorld == 1) && (selectedStage == 4))
						{
							if (buttonArcadeWorld01CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint01 = true;
							} 
						} 
						else if ((selectedWorld == 2) && (selectedStage == 1))
						{
							if (buttonArcadeWorld02CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 2))
						{
							if (buttonArcadeWorld02CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 3))
						{
							if (buttonArcadeWorld02CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld02CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 2) && (selectedStage == 4))
						{
							if (buttonArcadeWorld02CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 1))
						{
							if (buttonArcadeWorld03CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 2))
						{
							if (buttonArcadeWorld03CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 3))
						{
							if (buttonArcadeWorld03CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld03CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 3) && (selectedStage == 4))
						{
							if (buttonArcadeWorld03CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint01 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 1))
						{
							if (buttonArcadeWorld04CPoint01Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint02 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 2))
						{
							if (buttonArcadeWorld04CPoint02Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint03 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 3))
						{
							if (buttonArcadeWorld04CPoint03Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint04 = true;
							} 
							
						} 
						else if ((selectedWorld == 4) && (selectedStage == 4))
						{
							if (buttonArcadeWorld04CPoint04Script.state == ButtonStandardHandler.RELEASED)
							{
								actionWorld04CPoint04 = true;
							}
						}
					}
				}
				
				//ingame state inputs detection
				else if (loopMainState == INGAME_STATE)
				{
					// In play, A reaches only the two results-panel done buttons. When A is not
					// pressed, Start raises actionPause; both platform clauses of that test come
					// down to actionPadStart being true.
					matrixUI = inGameScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonArcadeGameDoneScript) &&
							 (buttonArcadeGameDoneScript.state == ButtonStandardHandler.RELEASED)
						 	 ) actionInGameDoneArcade = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonInfinityGameDoneScript) &&
							 (buttonInfinityGameDoneScript.state == ButtonStandardHandler.RELEASED)
						 	 ) actionInGameDoneArcade = true;
					}
					else if (((actionPadStart) && (devicePlatform == PLATFORM_IOS)) || 
					         ((actionPadStart != false) && (devicePlatform != PLATFORM_IOS))
					        ) actionPause = true;
				}
				
				else if (loopMainState == PAUSE_STATE)
				{
					// Pause screen by pad: resume or go to the menu.
					matrixUI = pauseScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonResumeScript) &&
							 (buttonResumeScript.state == ButtonStandardHandler.RELEASED)
						 	 ) actionResume = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonMenu01Script) &&
							 	 (buttonMenu01Script.state == ButtonStandardHandler.RELEASED)
						 	) actionToMenu01 = true;
					}
				}
				
				else if (loopMainState == GAMEOVER_STATE)
				{
					// Game-over screen by pad: retry or go to the menu.
					matrixUI = gameoverScreenMatrixUI;
					
					if (actionPadA)
					{
						if ((matrixUI[indexUI_I,indexUI_J] == buttonRetryScript) &&
							 (buttonRetryScript.state == ButtonStandardHandler.RELEASED)
						 	 ) actionRetry = true;
						else if ((matrixUI[indexUI_I,indexUI_J] == buttonMenu02Script) &&
							 	 (buttonMenu02Script.state == ButtonStandardHandler.RELEASED)
						 	) actionToMenu02 = true;
					}
				}
				
				
				// Set when the selector moves this frame, so the highlight is updated once.
				// needAnalogNeutral latches after each move and blocks further moves, arrow keys
				// included, until all four axes are back within ±0.4. The gap between 0.4 and 0.5
				// keeps a stick resting near the threshold from stepping again each frame.
				var justChanged = false;
				
				
				//joystick left
				
				if ((needAnalogNeutral == false) && (matrixUI != null))
				{
					// Move left on a stick reading of -0.5 or less, a full d-pad left, or the left
					// arrow key. Left, right, down and up are tested in that order, and only the
					// first that matches runs.
					if ((axisH <= -0.5f) || (axisH2 <= -1.0f) || (Input.GetKeyDown(KeyCode.LeftArrow)))
					{
						// Clears the old highlight before moving. The null test covers the first
						// move, when no cell has been highlighted yet.
						if (selectorUIRenderer != null) selectorUIRenderer.color = Color.white;
						// Indices wrap within 0 to 9, so the grid is read as ten slots along each
						// axis. Stepping left from 0 lands on 9.
						if (indexUI_I > 0) indexUI_I -= 1; else indexUI_I = 9;
						// Empty cells are skipped in the direction of travel, along the current
						// row. For example, from I=2 with cells 1 and 0 empty and 9 filled, one
						// press lands on 9.
						while (matrixUI[indexUI_I,indexUI_J] == null) 
						{
							 if (indexUI_I > 0) indexUI_I -= 1; else indexUI_I = 9;
						}
						justChanged = true;	
						// Latches the move so a held stick steps once, not once per frame.
						if (matrixUI[indexUI_I,indexUI_J] != null) needAnalogNeutral = true;
					}
					else if ((axisH >= 0.5f) || (axisH2 >= 1.0f) || (Input.GetKeyDown(KeyCode.RightArrow)))
					{
						if (selectorUIRenderer != null) selectorUIRenderer.color = Color.white;
						// Right wraps from 9 to 0, the mirror of the left step.
						if (indexUI_I < 9) indexUI_I += 1; else indexUI_I = 0;
						while (matrixUI[indexUI_I,indexUI_J] == null) 
						{
							 if (indexUI_I < 9) indexUI_I += 1; else indexUI_I = 0;
						}
						justChanged = true;	
						if (matrixUI[indexUI_I,indexUI_J] != null) needAnalogNeutral = true;
					}
					else if ((axisV <= -0.5f) || (axisV2 <= -1.0f) || (Input.GetKeyDown(KeyCode.DownArrow)))
					{
						if (selectorUIRenderer != null) selectorUIRenderer.color = Color.white;
						// Down lowers indexUI_J and up raises it, so the grid's J axis runs upward
						// on screen.
						if (indexUI_J > 0) indexUI_J -= 1; else indexUI_J = 9;
						while (matrixUI[indexUI_I,indexUI_J] == null) 
						{
							 if (indexUI_J > 0) indexUI_J -= 1; else indexUI_J = 9;
						}
						justChanged = true;	
						if (matrixUI[indexUI_I,indexUI_J] != null) needAnalogNeutral = true;
					}
					else if ((axisV >= 0.5f) || (axisV2 >= 1.0f) || (Input.GetKeyDown(KeyCode.UpArrow)))
					{
						if (selectorUIRenderer != null) selectorUIRenderer.color = Color.white;
						if (indexUI_J < 9) indexUI_J += 1; else indexUI_J = 0;
						while (matrixUI[indexUI_I,indexUI_J] == null) 
						{
							 if (indexUI_J < 9) indexUI_J += 1; else indexUI_J = 0;
						}
						justChanged = true;
						if (matrixUI[indexUI_I,indexUI_J] != null) needAnalogNeutral = true;
					}
					
					// The new cell's sprite is tinted yellow as the selection marker. The
					// SPLASH_STATE test keeps the splash screen free of a highlight.
					if ((justChanged == true) && (loopMainState != SPLASH_STATE) && (matrixUI[indexUI_I,indexUI_J] != null))
					{
							// Caches the new cell's SpriteRenderer so the next move can set it
							// back to white.
							selectorUIRenderer = matrixUI[indexUI_I,indexUI_J].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
							selectorUIRenderer.color = Color.yellow;
					}					
				}  
				else if  ((axisH <= 0.4f) && (axisH >= -0.4f) && 
						  (axisV <= 0.4f) && (axisV >= -0.4f) && 
						  (axisH2 <= 0.4f) && (axisH2 >= -0.4f) && 
						  (axisV2 <= 0.4f) && (axisV2 >= -0.4f))
					  needAnalogNeutral = false;
	
			}
		}
		

		//Title Screen and Main Screen
 		if ((loopMainState == SPLASH_STATE) ||
 			(loopMainState == TITLE_STATE) ||
			(loopMainState == MAIN_STATE) ||
			(loopMainState == SETTINGS_STATE) ||
			(loopMainState == HOW_TO_PLAY_STATE) ||
			(loopMainState == SOCIAL_GAMING_STATE) ||
			(loopMainState == ACHIEVEMENTS_STATE) ||
			(loopMainState == LEADERBOARDS_STATE) ||
			(loopMainState == ARCADE_MODE_STATE))
 		{
 			
			//update
			if (devicePlatform != PLATFORM_N3DS)
			{
	 			// Backdrop pulse on all menu screens, skipped on PLATFORM_N3DS. angleRot2 advances
	 			// by the capped frame step and wraps at π, so sin(angleRot2) runs 0 to 1 and back
	 			// to 0 about every 3.14 s of play.
	 			angleRot2 += constMaxFPSTest;
	 			if (angleRot2 >= Mathf.PI) angleRot2 -= Mathf.PI;
	 			
				// Adding 0 leaves the sine unchanged, so the backdrop alpha is exactly
				// sin(angleRot2), from 0 to 1.
				var alphaChannel1 = Mathf.Sin(angleRot2) + 0.0f;
				// Color is a struct, so its alpha is changed on a copy and written back. Assigning
				// to renderer.color.a directly would not compile.
				Color currentColor23 = bgStaticRenderer.color;
				currentColor23.a = alphaChannel1;
				bgStaticRenderer.color = currentColor23;
	 		}
	
 			// Transform.Rotate takes degrees, so the title sphere turns about 35 degrees per
 			// second around y, at most 35 × 0.0625 in one frame.
 			eTitleSphereFxTransform.Rotate(0, 35 * constMaxFPSTest, 0);
	
			angleRot1 += constMaxFPSTest;
 			// Wrapping at 2π keeps the flicker below seamless: 50 × 2π is a whole number of sine
 			// periods, so sin(50·angle) gives the same value before and after the wrap.
 			if (angleRot1 >= Mathf.PI + Mathf.PI) angleRot1 -= Mathf.PI + Mathf.PI;
 			
			// A fast flicker with alpha from 0 to 2, repeating every 2π/50 ≈ 0.126 s.
			var alphaChannel2 = 1 + Mathf.Sin(angleRot1 * 50);
			Color currentColor24 = eTitleEx2Renderer.color;
			currentColor24.a = alphaChannel2;
			eTitleEx2Renderer.color = currentColor24;
 		}


		
 		//splash state update
		if (loopMainState == SPLASH_STATE)
		{
			// The splash screen loads the menu assets once on entry, before the logo animation
			// starts.
			if (loopSubState == ENTER_STATE)
			{
				LoadMenuAssets();
				
				logoEffectScript.Init();
					
				// Control returns to Update next frame. Each sub-step advances at most one stage
				// per call.
				loopSubState = UPDATE_STATE;
			}
			else if (loopSubState == UPDATE_STATE)
			{
				// Waits for the logo animation to report DONE, then asks for the title screen.
				if (logoEffectScript.state == LogoEffectHandler.DONE)
				{
					loopSubState = EXIT_STATE;
					loopNewState = TITLE_STATE;
				}
			}
			else if ((loopSubState == EXIT_STATE) && (isAppLicensed))
			{
				// The splash screen leaves only once isAppLicensed is true; until then it stays in
				// EXIT. Alpha is forced to 1 so that the title's ENTER fades in from full black.
				float temp = 0.0f + 1.0f;
				Color currentColor = bgFadeToBlackRenderer.color;
				currentColor.a = temp;
				bgFadeToBlackRenderer.color = currentColor;
				
				logoEffectScript.Clear();
				// The logo is cleared and CleanUp runs before the switch, while the fade cover is
				// fully opaque.
				CleanUp();
				
				// Every screen switch sets all four fields: the new screen, its ENTER step, where
				// it came from and NONE as the pending target.
				loopMainState = TITLE_STATE;
				loopSubState = ENTER_STATE;
				loopPrevState = SPLASH_STATE;
				loopNewState = NONE;
			}
		}



		
		//title screen state update
		else if (loopMainState == TITLE_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Fades the black cover out by one capped frame step per call. From 1, that takes
				// at least 16 frames.
				float temp = bgFadeToBlackRenderer.color.a - constMaxFPSTest;
				Color currentColor = bgFadeToBlackRenderer.color;
				currentColor.a = temp;
				bgFadeToBlackRenderer.color = currentColor;
				
				// Alpha can overshoot below 0 by up to one step, so it is pinned to exactly 0
				// before the title is shown.
				if (bgFadeToBlackRenderer.color.a <= 0)
				{
					float temp2 = 0.0f;
					Color currentColor2 = bgFadeToBlackRenderer.color;
					currentColor2.a = temp2;
					bgFadeToBlackRenderer.color = currentColor2;
					
					
					// Parents the title logo to the title screen at scale 1.5. This runs on every
					// platform except PLATFORM_N3DS, where it runs only when arriving from the
					// splash screen.
					if ((devicePlatform != PLATFORM_N3DS) || (loopPrevState == SPLASH_STATE)) 
					{
						eTitleTransform.parent = titleScreenTransform;
						
						eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						
						// On PLATFORM_N3DS the logo sits at local y 0; elsewhere at 8.75.
						if (devicePlatform == PLATFORM_N3DS) 
						{
							int _y = 0;
							Vector3 _eTitlePos = eTitleTransform.localPosition;
							_eTitlePos.y = _y;
							eTitleTransform.localPosition = _eTitlePos;
						}
						else
						{
							float _y = 8.75f;
							Vector3 _eTitlePos = eTitleTransform.localPosition;
							_eTitlePos.y = _y;
							eTitleTransform.localPosition = _eTitlePos;
						}
					}
					
					
					// The title's buttons are turned on only after the fade ends, so nothing can
					// be pressed while the screen is still dark.
					ActivateUI();
					
					if (gameSoundsFXOn == SET_TO_ON) AudioManager.PlaySoundFX(AudioManager.UI_TITLE);
					
					loopSubState = UPDATE_STATE;
				}
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (titleScreenScript.state == ScreenTransition.NONE)
					 )
			{
				// Accepted only in UPDATE while the title screen's own transition is idle (NONE),
				// so a press during a fade is ignored.
				if (actionStart)
				{
					// Starts the button's scale-down animation. The EXIT step below waits for it
					// to return to RELEASED before fading the screen.
					buttonStartScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					if (devicePlatform == PLATFORM_N3DS)
					{
						// On PLATFORM_N3DS the logo moves under extraUITransform, so it stays
						// visible through the title's fade-out into the main menu.
						eTitleTransform.parent = extraUITransform;
						eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
					
					if (gameSoundsFXOn == SET_TO_ON) AudioManager.PlaySoundFX(AudioManager.UI_START);
					
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (Input.GetKeyDown(KeyCode.Escape)) Application.Quit();
			}
				
				
			else if ((loopSubState == EXIT_STATE) && 
					 (loopNewState == MAIN_STATE) && 
					 (buttonStartScript.state == ButtonStandardHandler.RELEASED)
					 )
			{
				// Two-phase exit. The first call starts a fade-out of the title screen; later
				// calls wait until the transition reports DONE and then switch to the main menu.
				if (titleScreenScript.state == ScreenTransition.NONE) titleScreenScript.Init(ScreenTransition.START_FADE_OUT, 4);
				else if (titleScreenScript.state == ScreenTransition.DONE)
				{
					
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = TITLE_STATE;
					loopNewState = NONE;
				}
			}
		}
	
		
		
		
		//main screen state update
		else if (loopMainState == MAIN_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Returning from pause or game over arrives at full black with the in-game scene
				// still loaded. This block runs once on that first frame to tear down play state
				// before the fade.
				if ((bgFadeToBlackRenderer.color.a >= 1.0f) && 
					((loopPrevState == PAUSE_STATE) || (loopPrevState == GAMEOVER_STATE))
					)
				{
					// Hides the loading text, turns off the two image effects left on by play, and
					// resets the in-game handler.
					textLoading.gameObject.SetActive(false);
					
					scriptImgEffectChrAberr.enabled = false;
					scriptImgEffectNoise.enabled = false;
					
					inGameScript.ResetHandler();
				
					// Lets mobile and Windows devices sleep again. Play sets NeverSleep.
					if ((devicePlatform == PLATFORM_IOS) || 
						(devicePlatform == PLATFORM_ANDROID) || 
						(devicePlatform == PLATFORM_WINDOWS)
						) Screen.sleepTimeout = SleepTimeout.SystemSetting;
				
					// On this path the UI is turned on before the fade, because the screen is
					// already black.
					ActivateUI();
					
					if (devicePlatform == PLATFORM_N3DS)
							eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				}
				
				// Fades the black cover out. When entering from another menu, alpha is normally
				// already 0, so this finishes on the first frame.
				float temp = bgFadeToBlackRenderer.color.a - constMaxFPSTest;
				Color currentColor = bgFadeToBlackRenderer.color;
				currentColor.a = temp;
				bgFadeToBlackRenderer.color = currentColor;
	
				if (bgFadeToBlackRenderer.color.a <= 0)
				{
					float temp2 = 0.0f;
					Color currentColor2 = bgFadeToBlackRenderer.color;
					currentColor2.a = temp2;
					bgFadeToBlackRenderer.color = currentColor2;
					
					
					// From pause or game over the UI was turned on above, so it is not turned on
					// twice.
					if ((loopPrevState != PAUSE_STATE) && (loopPrevState != GAMEOVER_STATE))
						ActivateUI();
					
					loopSubState = UPDATE_STATE;
				}
			}
	
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (mainScreenScript.state == ScreenTransition.NONE)
					 )
			{
				// Back or Escape returns to the title screen.
				if ((actionBack01) || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
							
					loopSubState = EXIT_STATE;
					loopNewState = TITLE_STATE;
				}
				else if (actionArcadeMode)
				{
					// While gameHowToPlayOn is not SET_TO_OFF, choosing a mode sets forceHowToPlay
					// instead of starting. On the next frame without an earlier action, the chain
					// reaches the how-to-play branch, which clears the setting. The first mode
					// choice on a fresh install therefore opens the tutorial.
					if (gameHowToPlayOn == SET_TO_OFF)
					{	
						buttonArcadeModeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
						// Arcade starts from the latest unlocked checkpoint with a zeroed score.
						// Its life count is set again when play is pressed on the arcade map.
						InGameHandler.gameMode = InGameHandler.ARCADE_MODE;
						InGameHandler.arcadeStartLevel = InGameHandler.arcadeLatestCheckPoint;
						InGameHandler.playerLife = 2;
						ScoreHandler.totalScore = 0;
						
						// Caches the start level, score and life so later screens can restore or
						// compare against them.
						lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
						lastScore = ScoreHandler.totalScore;
						lastLife = InGameHandler.playerLife;
						
						loopSubState = EXIT_STATE;
						loopNewState = ARCADE_MODE_STATE;
					}
					else forceHowToPlay = true;
				}
				else if (actionInfinityMode)
				{
					if (gameHowToPlayOn == SET_TO_OFF)
					{	
						buttonInfinityModeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
						// Infinity starts with 3 lives and the first level block at full share.
						// The other four blocks start at 0, and the level counter restarts.
						InGameHandler.gameMode = InGameHandler.INFINITY_MODE;
						InGameHandler.playerLife = 3;
						InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 1.0f;
						InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0;
						InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0;
						InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0;
						InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0;
						InGameHandler.infinityLevelCounter = 0;
						ScoreHandler.totalScore = 0;
						
						// lastScore and lastLife let the in-game HUD redraw text only when these
						// values change.
						lastScore = ScoreHandler.totalScore;
						lastLife = InGameHandler.playerLife;
						
						// On PLATFORM_N3DS the logo is parented to the main screen, so it fades
						// out with it.
						if (devicePlatform == PLATFORM_N3DS)
						{
							eTitleTransform.parent = mainScreenTransform;	
							eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						}
						
						loopSubState = EXIT_STATE;
						loopNewState = INGAME_STATE;
					}
					else forceHowToPlay = true;
				}
				else if (actionSurvivalMode)
				{
					if (gameHowToPlayOn == SET_TO_OFF)
					{	
						buttonSurvivalModeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
						// Survival uses the PANIC_MODE game mode with 3 lives. Unlike arcade, it
						// goes straight to play without the arcade map.
						InGameHandler.gameMode = InGameHandler.PANIC_MODE;
						InGameHandler.playerLife = 3;
						ScoreHandler.totalScore = 0;
						
						lastScore = ScoreHandler.totalScore;
						lastLife = InGameHandler.playerLife;
						
						if (devicePlatform == PLATFORM_N3DS)
						{
							eTitleTransform.parent = mainScreenTransform;	
							eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						}
						
						loopSubState = EXIT_STATE;
						loopNewState = INGAME_STATE;
					}
					else forceHowToPlay = true;
				}
				else if (actionSocialGaming)
				{
					// Opens the social screen. Whether it leads to local screens or platform views
					// is decided there.
					buttonSocialGamingScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					loopSubState = EXIT_STATE;
					loopNewState = SOCIAL_GAMING_STATE;
				}
				else if ((actionHowToPlay == true) || (forceHowToPlay == true))
				{
					// Reached by the how-to-play button or by the forceHowToPlay redirect from a
					// mode button.
					buttonHowToPlayScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					forceHowToPlay = false;
					
					// The tutorial flag is written to PlayerPrefs only when it actually changes,
					// so later visits do not rewrite it.
					if (gameHowToPlayOn != SET_TO_OFF) 
					{
						gameHowToPlayOn = SET_TO_OFF;
						PlayerPrefs.SetInt("gameHowToPlayOn", gameHowToPlayOn);
					}
						
					loopSubState = EXIT_STATE;
					loopNewState = HOW_TO_PLAY_STATE;
				}
				else if (actionSettings)
				{
					buttonSettingsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					loopSubState = EXIT_STATE;
					loopNewState = SETTINGS_STATE;
				}
				else if (actionMoreGames)
				{
					// Only animates the button. On Android it also opens the store search, and the
					// screen stays on the main menu.
					buttonMoreGamesScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					if (devicePlatform == PLATFORM_ANDROID)
					{
						AndroidStoreFacade.OpenAndroidStore("market://search?q=pub:\"CyroLin Games\"");
					}
				}
			}
			
			else if (loopSubState == EXIT_STATE)
			{	
				// Every EXIT branch first waits for the pressed button's animation to return to
				// RELEASED, so the exit is checked against that same button's script.
				if ((loopNewState == TITLE_STATE) && 
					(buttonBack01Script.state == ButtonStandardHandler.RELEASED)
					)
				{
					// Same two-phase pattern as the title screen: start the fade-out once, then
					// switch when it reports DONE.
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = TITLE_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == ARCADE_MODE_STATE) && 
				 		(InGameHandler.gameMode == InGameHandler.ARCADE_MODE) && 
						(buttonArcadeModeScript.state == ButtonStandardHandler.RELEASED)
					 	)
				{
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = ARCADE_MODE_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == INGAME_STATE) && 
						 (((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) && 
						 (buttonInfinityModeScript.state == ButtonStandardHandler.RELEASED)) ||
						 ((InGameHandler.gameMode == InGameHandler.PANIC_MODE) && 
						 (buttonSurvivalModeScript.state == ButtonStandardHandler.RELEASED)))
					 	)
				{
					
	
					// Infinity and survival both go here. Each checks the state of its own mode
					// button.
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						// The loading text works as a one-shot guard: the block below runs only on
						// the first frame after the fade-out, and later frames skip to the fade to
						// black.
						if (!textLoading.gameObject.activeSelf)
						{
							textLoading.gameObject.SetActive(true);
							
							// Panic warnings are shown only on devices that report a gyroscope or
							// an accelerometer. PLATFORM_N3DS and other platforms use different
							// warning objects.
							if ((devicePlatform == PLATFORM_N3DS) && (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
								if ((SystemInfo.supportsGyroscope == true) || 
									(SystemInfo.supportsAccelerometer == true))  
								ePanicWarningN3DSTransform.gameObject.SetActive(true);
							if ((devicePlatform != PLATFORM_N3DS) && (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
								if ((SystemInfo.supportsGyroscope == true) || 
									(SystemInfo.supportsAccelerometer == true))  
								ePanicWarningOtherTransform.gameObject.SetActive(true);
							
							// Shows the extra-life notice for the chosen mode during loading. It
							// is hidden again once play has faded in.
							if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) 
								eInfinityALLExtraLifeTransform.gameObject.SetActive(true);		
							else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
								ePanicALLExtraLifeTransform.gameObject.SetActive(true);
							
							// Starts loading the in-game scene additively in the background. The
							// menu scene stays loaded until the in-game ENTER step unloads it.
							Application.LoadLevelAdditiveAsync(iSCENE_INGAME);
							mainScreenTransform.gameObject.SetActive(false);
							
							if (devicePlatform == PLATFORM_N3DS)
							{
								eTitleTransform.parent = extraUITransform;
								// On PLATFORM_N3DS the logo is parked under extraUITransform at
								// zero scale, which hides it during play.
								eTitleTransform.localScale = new Vector3(0, 0, 0);
							}
						}
						
						
						// Fades to black at one capped step per frame. Assets are swapped only
						// once the screen is fully covered.
						float temp = bgFadeToBlackRenderer.color.a + constMaxFPSTest;
						Color currentColor = bgFadeToBlackRenderer.color;
						currentColor.a = temp;
						bgFadeToBlackRenderer.color = currentColor;
						
						if (bgFadeToBlackRenderer.color.a >= 1.0f)
						{
							float temp2 = 1.0f;
							Color currentColor2 = bgFadeToBlackRenderer.color;
							currentColor2.a = temp2;
							bgFadeToBlackRenderer.color = currentColor2;
								
							// Swaps the menu asset set for the in-game one. The in-game ENTER step
							// then waits for InGameHandler to report NEED_INIT.
							UnloadMenuAssets();
							CleanUp();
							
							LoadInGameAssets();
							
							loopMainState = INGAME_STATE;
							loopSubState = ENTER_STATE;
							loopPrevState = MAIN_STATE;
							loopNewState = NONE;
						}
					}
				}
				else if ((loopNewState == SOCIAL_GAMING_STATE) && 
						(buttonSocialGamingScript.state == ButtonStandardHandler.RELEASED)
						)
				{
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = SOCIAL_GAMING_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == HOW_TO_PLAY_STATE) && 
						(buttonHowToPlayScript.state == ButtonStandardHandler.RELEASED)
						)
				{
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = HOW_TO_PLAY_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == SETTINGS_STATE) && 
						(buttonSettingsScript.state == ButtonStandardHandler.RELEASED)
						)
				{
					
					if (mainScreenScript.state == ScreenTransition.NONE) mainScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (mainScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = SETTINGS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = MAIN_STATE;
						loopNewState = NONE;
					}
				}
			}
		}

		
		
		//settings screen state update
		else if (loopMainState == SETTINGS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Entering settings only turns on its UI; there is no fade-in step here.
				ActivateUI();
				
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (settingsScreenScript.state == ScreenTransition.NONE)
					 )
			{
				// Back or Escape returns to the main menu, and the settings are saved on the way
				// out.
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (actionMusicEnableSettings)
				{
					buttonMusicEnableScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Flips the music setting and applies it at once: menu music restarts or
					// stops.
					if (gameMusicOn == SET_TO_ON) gameMusicOn = SET_TO_OFF;
					else gameMusicOn = SET_TO_ON;
					
					if (gameMusicOn == SET_TO_ON) AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
					else AudioManager.StopMusic();
					
					// The label is the TextMesh on the button's first child, and it shows ON or
					// OFF to match the new value.
					if (gameMusicOn == SET_TO_ON) ((buttonMusicEnableRenderer.GetComponent(typeof(Transform)) as Transform).GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = "ON";
					else ((buttonMusicEnableRenderer.GetComponent(typeof(Transform)) as Transform).GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = "OFF";
				}
				else if (actionSoundFxEnableSettings)
				{
					buttonSoundFxEnableScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Flips sound effects. This only changes gameSoundsFXOn; every PlaySoundFX
					// call in this method checks that value first.
					if (gameSoundsFXOn == SET_TO_ON) gameSoundsFXOn = SET_TO_OFF;
					else gameSoundsFXOn = SET_TO_ON;
					
					if (gameSoundsFXOn == SET_TO_ON) ((buttonSoundFxEnableRenderer.GetComponent(typeof(Transform)) as Transform).GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = "ON";
					else ((buttonSoundFxEnableRenderer.GetComponent(typeof(Transform)) as Transform).GetChild(0).GetComponent(typeof(TextMesh)) as TextMesh).text = "OFF";
				}
				else if (actionClearDataSettings)
				{
					buttonClearDataScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Clears stored user data at once, without a confirmation step.
					ClearUserData();	
				}
			}
			
				
			else if ((loopSubState == EXIT_STATE) && 
					 (loopNewState == MAIN_STATE) && 
					 (buttonBack02Script.state == ButtonStandardHandler.RELEASED)
					 )
			{
				// Music and sound settings take effect when toggled, but are written to
				// PlayerPrefs only after the screen has faded out. PlayerPrefs.Save writes them to
				// disk.
				if (settingsScreenScript.state == ScreenTransition.NONE) settingsScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
				else if (settingsScreenScript.state == ScreenTransition.DONE)
				{
					//AUDIO		
					PlayerPrefs.SetInt("musicEnable", gameMusicOn);
					PlayerPrefs.SetInt("soundsFXEnable", gameSoundsFXOn);
					
					PlayerPrefs.Save();
					
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = SETTINGS_STATE;
					loopNewState = NONE;
				}
			}
		}

		
		
		//social gaming
		else if (loopMainState == SOCIAL_GAMING_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				ActivateUI();
					
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (socialGamingScreenScript.state == ScreenTransition.NONE)
					 )
			{
				
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
				
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (actionLeaderboards)
				{
					buttonLeaderboardsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					// With the LOCAL platform, leaderboards open this game's own screen. Otherwise
					// the platform's leaderboard view is shown and the state stays on the social
					// screen.
					if (SocialGaming.platform == SocialGaming.LOCAL)
					{
						loopSubState = EXIT_STATE;
						loopNewState = LEADERBOARDS_STATE;
					}
					else SocialGaming.ShowLeaderboards();
				}
				else if (actionAchievements)
				{
					buttonAchievementsScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					// Same split for achievements: a local screen, or the platform view.
					if (SocialGaming.platform == SocialGaming.LOCAL)
					{
						loopSubState = EXIT_STATE;
						loopNewState = ACHIEVEMENTS_STATE;
					}
					else SocialGaming.ShowAchievements();
				}
			}
			
			else if (loopSubState == EXIT_STATE)
			{	
				if ((loopNewState == MAIN_STATE) && 
					(buttonBack03Script.state == ButtonStandardHandler.RELEASED))
				{
					// The social screen has three exits: back to the main menu, or forward to the
					// local leaderboard or achievement screen. Each waits for its own button.
					if (socialGamingScreenScript.state == ScreenTransition.NONE) socialGamingScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (socialGamingScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SOCIAL_GAMING_STATE;
						loopNewState = NONE;
					}
				}
				
				else if ((loopNewState == LEADERBOARDS_STATE) && 
						 (buttonLeaderboardsScript.state == ButtonStandardHandler.RELEASED)
						)
				{
					if (socialGamingScreenScript.state == ScreenTransition.NONE) socialGamingScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (socialGamingScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = LEADERBOARDS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SOCIAL_GAMING_STATE;
						loopNewState = NONE;
					}
				}
				
				else if ((loopNewState == ACHIEVEMENTS_STATE) && 
						 (buttonAchievementsScript.state == ButtonStandardHandler.RELEASED)
						)
				{
					if (socialGamingScreenScript.state == ScreenTransition.NONE) socialGamingScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (socialGamingScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = ACHIEVEMENTS_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = SOCIAL_GAMING_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		
		
		
		
		//leaderboards
		else if (loopMainState == LEADERBOARDS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Every visit starts on the arcade board, page 1. The title says Top 100 when
				// local online scores are enabled and Top 10 otherwise.
				currentSelectedLeaderboard = InGameHandler.ARCADE_MODE;
				
				if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
					textLeaderboardName.text = "Arcade Mode - Top 100";
				else if ((SocialGaming.platform == SocialGaming.LOCAL) && (!SocialGaming.localOnlineEnabled))
					textLeaderboardName.text = "Arcade Mode - Top 10";
				
				
				pageIdLDB = 1;
			
				// The page counter always shows a total of 10 pages. The arrows keep pageIdLDB
				// between 1 and 10.
				textLDBPageCount.text = pageIdLDB + "/10";
				
				UpdateLeaderboardUI();
				
				// With online scores enabled, one fetch starts if any of the three boards is
				// flagged for fetching. The argument picks which board is fetched.
				if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
					if ((SocialGaming.needFetchingArcadeLeaderboardData == true) || 
					    (SocialGaming.needFetchingInfinityLeaderboardData == true) ||
					    (SocialGaming.needFetchingPanicLeaderboardData == true)) 
						FetchLeaderboardData(InGameHandler.ARCADE_MODE);
		
				ActivateUI();
					
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (leaderboardsScreenScript.state == ScreenTransition.NONE)
					 )
			{
				
				// Fetch results are applied only while the network is reachable.
				// needUpdateLeaderboardData is 1 after a success and -1 after a failure, and it is
				// reset to 0 so each result is handled once.
				if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled) &&
				    (Application.internetReachability != NetworkReachability.NotReachable))
				{
					if (SocialGaming.needUpdateLeaderboardData == 1)
				 	{
				 		SocialGaming.needUpdateLeaderboardData = 0;
						// On success the status text is hidden, the column headers come back, and
						// the list is redrawn with the fetched data.
						textNetworkState.text = "Done.";
						textNetworkState.gameObject.SetActive(false);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(true);
						UpdateLeaderboardUI();
					}
					else if (SocialGaming.needUpdateLeaderboardData == -1)
					{
						SocialGaming.needUpdateLeaderboardData = 0;
						// On failure the headers are hidden and an "unavailable" message is shown
						// in their place.
						textNetworkState.text = "Online Service Unavailable.\r\n\r\nPlease try again later.";
						textNetworkState.gameObject.SetActive(true);
						leaderboardColumnHeaderTransform.parent.gameObject.SetActive(false);
						UpdateLeaderboardUI();
					}
				}
				
				
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					loopSubState = EXIT_STATE;
					loopNewState = SOCIAL_GAMING_STATE;
				}
				else if (actionLDBArcadeModeTop100 && (!SocialGaming.waitForHttpRequestToComplete))
				{
					// Switching boards is blocked while SocialGaming.waitForHttpRequestToComplete
					// is set, so a board cannot change during a pending request.
					buttonLeaderboardArcadeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					currentSelectedLeaderboard = InGameHandler.ARCADE_MODE;
					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Arcade Mode - Top 100";
					else if ((SocialGaming.platform == SocialGaming.LOCAL) && (!SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Arcade Mode - Top 10";
					
					
					// Without a gamepad the selected board is shown at full white and the others
					// at half brightness. With a gamepad the yellow selector shows the choice
					// instead.
					if (!isGamepadConnected)
					{
						buttonLeaderboardArcadeRenderer.color = Color.white;
						buttonLeaderboardInfinityRenderer.color = Color.white * 0.5f;
						buttonLeaderboardPanicRenderer.color = Color.white * 0.5f;
					}
					
					// A new board always opens at page 1.
					pageIdLDB = 1;
				
					textLDBPageCount.text = pageIdLDB + "/10";
					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						if ((SocialGaming.needFetchingArcadeLeaderboardData == true) || 
						    (SocialGaming.needFetchingInfinityLeaderboardData == true) ||
						    (SocialGaming.needFetchingPanicLeaderboardData == true)) 
							FetchLeaderboardData(InGameHandler.ARCADE_MODE);
					
					UpdateLeaderboardUI();
				}
				else if (actionLDBInfinityModeTop100 && (!SocialGaming.waitForHttpRequestToComplete))
				{
					buttonLeaderboardInfinityScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					currentSelectedLeaderboard = InGameHandler.INFINITY_MODE;

					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Infinity Mode - Top 100";
					else if ((SocialGaming.platform == SocialGaming.LOCAL) && (!SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Infinity Mode - Top 10";
					
					
					if (!isGamepadConnected)
					{
						buttonLeaderboardArcadeRenderer.color = Color.white * 0.5f;
						buttonLeaderboardInfinityRenderer.color = Color.white;
						buttonLeaderboardPanicRenderer.color = Color.white * 0.5f;
					}
					
					pageIdLDB = 1;
				
					textLDBPageCount.text = pageIdLDB + "/10";
					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						if ((SocialGaming.needFetchingArcadeLeaderboardData == true) || 
						    (SocialGaming.needFetchingInfinityLeaderboardData == true) ||
						    (SocialGaming.needFetchingPanicLeaderboardData == true)) 
							FetchLeaderboardData(InGameHandler.INFINITY_MODE);
					
					UpdateLeaderboardUI();
				}
				else if (actionLDBPanicModeTop100 && (!SocialGaming.waitForHttpRequestToComplete))
				{
					buttonLeaderboardPanicScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					currentSelectedLeaderboard = InGameHandler.PANIC_MODE;

					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Panic Mode - Top 100";
					else if ((SocialGaming.platform == SocialGaming.LOCAL) && (!SocialGaming.localOnlineEnabled))
						textLeaderboardName.text = "Panic Mode - Top 10";
					
					
					if (!isGamepadConnected)
					{
						buttonLeaderboardArcadeRenderer.color = Color.white * 0.5f;
						buttonLeaderboardInfinityRenderer.color = Color.white * 0.5f;
						buttonLeaderboardPanicRenderer.color = Color.white;
					}
					
					pageIdLDB = 1;
				
					textLDBPageCount.text = pageIdLDB + "/10";
					
					if ((SocialGaming.platform == SocialGaming.LOCAL) && (SocialGaming.localOnlineEnabled))
						if ((SocialGaming.needFetchingArcadeLeaderboardData == true) || 
						    (SocialGaming.needFetchingInfinityLeaderboardData == true) ||
						    (SocialGaming.needFetchingPanicLeaderboardData == true)) 
							FetchLeaderboardData(InGameHandler.PANIC_MODE);
					
					UpdateLeaderboardUI();
				}
				else if (actionLDBUp)
				{
					buttonLDBUpArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Page up clamps at 1. On page 1 a press still animates the button and
					// redraws, but the page stays 1.
					pageIdLDB -= 1;
					if (pageIdLDB < 1) pageIdLDB = 1;
					
					textLDBPageCount.text = pageIdLDB + "/10";
					UpdateLeaderboardUI();
				}
				else if (actionLDBDown)
				{
					buttonLDBDownArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					pageIdLDB += 1;
					// Page down clamps at 10. For example, from page 10 it stays at 10.
					if (pageIdLDB > 10) pageIdLDB = 10;
					
					textLDBPageCount.text = pageIdLDB + "/10";
					UpdateLeaderboardUI();
				}
			}
			
			else if (loopSubState == EXIT_STATE)
			{	
				if ((loopNewState == SOCIAL_GAMING_STATE) && 
					(buttonBack04Script.state == ButtonStandardHandler.RELEASED))
				{
					if (leaderboardsScreenScript.state == ScreenTransition.NONE) leaderboardsScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (leaderboardsScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = SOCIAL_GAMING_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = LEADERBOARDS_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		
		
		
		//achievements
		else if (loopMainState == ACHIEVEMENTS_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				ActivateUI();
				
				// The achievement screen opens on page 1 of 4. achPageList is indexed by pageIdACH
				// − 1, and a null entry is skipped.
				pageIdACH = 1;
			
				textACHPageCount.text = pageIdACH + "/4";
				
				if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(true);
				
				if (SocialGaming.platform == SocialGaming.LOCAL)
				{
					// With the LOCAL platform the total achievement points are shown out of 1000.
					textACHTotalPoints.text = "Total Points: " + SocialGaming.achievementsPoints + "/1000";
				}
				
				UpdateAchievementsUI();
					
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (achievementsScreenScript.state == ScreenTransition.NONE)
					 )
			{
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack05Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
					loopSubState = EXIT_STATE;
					loopNewState = SOCIAL_GAMING_STATE;
				}
				else if (actionACHUp)
				{
					buttonACHUpArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Hides the current page, steps and clamps, then shows the result. On page 1
					// an up press hides index 0 and shows it again, so the page stays visible.
					if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(false);
					
					pageIdACH -= 1;
					if (pageIdACH < 1) pageIdACH = 1;
					
					textACHPageCount.text = pageIdACH + "/4";
					
					if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(true);
				}
				else if (actionACHDown)
				{
					buttonACHDownArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(false);
					
					// Down clamps at 4. From page 4 it hides and shows index 3 again.
					pageIdACH += 1;
					if (pageIdACH > 4) pageIdACH = 4;
					
					textACHPageCount.text = pageIdACH + "/4";
					
					if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(true);
				}
			}
			
			else if (loopSubState == EXIT_STATE)
			{	
				if ((loopNewState == SOCIAL_GAMING_STATE) && 
					(buttonBack05Script.state == ButtonStandardHandler.RELEASED))
				{
					if (achievementsScreenScript.state == ScreenTransition.NONE) achievementsScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (achievementsScreenScript.state == ScreenTransition.DONE)
					{
						// The open page is hidden only after the fade-out, so it stays visible
						// while fading. The next visit reopens at page 1.
						if (achPageList[pageIdACH - 1] != null) achPageList[pageIdACH - 1].gameObject.SetActive(false);
						
						loopMainState = SOCIAL_GAMING_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = ACHIEVEMENTS_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		
		else if (loopMainState == HOW_TO_PLAY_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				ActivateUI();
				
				// How-to-play pages run from 1 to 15 through htpPageList[pageIdHTP − 1]. Entry
				// always resets to page 1.
				pageIdHTP = 1;
				
				textHTPPageCount.text = pageIdHTP + "/15";
				
				if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(true);

					
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (howToPlayScreenScript.state == ScreenTransition.NONE)
					 )
			{
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					buttonBack06Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
				
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
				else if (actionHTPLeft)
				{
					buttonHTPLeftArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					// Same hide, step, clamp and show pattern as the achievements. For example,
					// from page 15 a right press hides index 14 and shows it again.
					if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(false);
					
					pageIdHTP -= 1;
					if (pageIdHTP < 1) pageIdHTP = 1;
					
					textHTPPageCount.text = pageIdHTP + "/15";
					
					if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(true);
				}
				else if (actionHTPRight)
				{	
					buttonHTPRightArrowScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(false);
					
					pageIdHTP += 1;
					if (pageIdHTP > 15) pageIdHTP = 15;
					
					textHTPPageCount.text = pageIdHTP + "/15";
					
					if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(true);
				}
			}
			
			else if ((loopSubState == EXIT_STATE) && 
					 (loopNewState == MAIN_STATE) && 
					 (buttonBack06Script.state == ButtonStandardHandler.RELEASED)
					 )
			{
				if (howToPlayScreenScript.state == ScreenTransition.NONE) howToPlayScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
				else if (howToPlayScreenScript.state == ScreenTransition.DONE)
				{
					// Hides the last page viewed, so the next visit starts clean.
					if (htpPageList[pageIdHTP - 1] != null) htpPageList[pageIdHTP - 1].gameObject.SetActive(false);
					
					loopMainState = MAIN_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = HOW_TO_PLAY_STATE;
					loopNewState = NONE;
				}
			}
		}

		else if (loopMainState == ARCADE_MODE_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// Returning from play arrives at full black with the in-game scene gone. This
				// first-frame block rebuilds the arcade map before fading in.
				if ((bgFadeToBlackRenderer.color.a >= 1.0f) && (loopPrevState == INGAME_STATE))
				{
					textLoading.gameObject.SetActive(false);
					
					ActivateUI();
					if (devicePlatform == PLATFORM_N3DS)
							eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					
					// Resets every stage marker to full alpha and its locked, red look. Only
					// markers after index 0 have their connecting lines hidden, and these are
					// shown again as the map updates.
					for (var stagesIndex = 0; stagesIndex < eStagesRenderer.Length; stagesIndex++)
					{
						float temp1 = 1;
						Color currentColor1 = eStagesRenderer[stagesIndex].color;
						currentColor1.a = temp1;
						eStagesRenderer[stagesIndex].color = currentColor1;
						
						// The listed indices get the boss version of the red sprite, and every
						// other index gets the regular one. The same list appears in the second
						// reset below, so a change must be made in both.
						switch (stagesIndex) {
						  case 5:
						  case 9:
						  case 13:
						  case 19:
						  case 23:
						  case 27:
						  case 33:
						  case 37:
						  case 41:
						  case 47:
						  case 51:
						  case 55:
						    eStagesRenderer[stagesIndex].sprite = eStageBossRedSprite;
						    break;
						  default:
						    eStagesRenderer[stagesIndex].sprite = eStageRedSprite;
						    break;
						}
						
						if (stagesIndex != 0) eStagesLinesRenderer[stagesIndex].gameObject.SetActive(false);
					} 	
					// Redraws the arcade score panel. The second argument differs from the reset
					// used on entry from the main menu below.
					UpdateArcadeModeScore(false, true);

					inGameScript.ResetHandler();
				
					// Lets the device sleep again, since play had set NeverSleep.
					if ((devicePlatform == PLATFORM_IOS) || 
						(devicePlatform == PLATFORM_ANDROID) || 
						(devicePlatform == PLATFORM_WINDOWS)
						) Screen.sleepTimeout = SleepTimeout.SystemSetting;
				}
				
				// The arcade map fades in at twice the normal speed.
				float temp = bgFadeToBlackRenderer.color.a - constMaxFPSTest * 2;
				Color currentColor = bgFadeToBlackRenderer.color;
				currentColor.a = temp;
				bgFadeToBlackRenderer.color = currentColor;
	
				if (bgFadeToBlackRenderer.color.a <= 0)
				{
					float temp2 = 0.0f;
					Color currentColor2 = bgFadeToBlackRenderer.color;
					currentColor2.a = temp2;
					bgFadeToBlackRenderer.color = currentColor2;
					
					// Arriving from the main menu, the map UI is built only once the fade ends.
					// The activeSelf check keeps it from being rebuilt every frame of the wait.
					if ((loopPrevState == MAIN_STATE) && (arcadeModeScreenTransform.gameObject.activeSelf == false))
					{
						ActivateUI();
						
						for (var stagesIndex2 = 0; stagesIndex2 < eStagesRenderer.Length; stagesIndex2++)
						{
							float temp3 = 1;
							Color currentColor3 = eStagesRenderer[stagesIndex2].color;
							currentColor3.a = temp3;
							eStagesRenderer[stagesIndex2].color = currentColor3;
							
							switch (stagesIndex2) {
							  case 5:
							  case 9:
							  case 13:
							  case 19:
							  case 23:
							  case 27:
							  case 33:
							  case 37:
							  case 41:
							  case 47:
							  case 51:
							  case 55:
							    eStagesRenderer[stagesIndex2].sprite = eStageBossRedSprite;
							    break;
							  default:
							    eStagesRenderer[stagesIndex2].sprite = eStageRedSprite;
							    break;
							}
							
							if (stagesIndex2 != 0) eStagesLinesRenderer[stagesIndex2].gameObject.SetActive(false);
						}
						UpdateArcadeModeScore(false, false);
						
						// The player indicator and flare stay hidden at first. The map's unlock
						// animation sets them up later.
						ePlayerIndicatorRenderer.gameObject.SetActive(false);
						eFlareIndicatorTransform.gameObject.SetActive(false);
					}
							
					
					// Once the map's transition is idle, arcade mode and the last chosen start
					// level are restored and the unlock animation is armed.
					// SetPlayerIndicatorPos's first argument is true only when arriving from the
					// main menu.
					if (arcadeModeScreenScript.state == ScreenTransition.NONE)
					{
						InGameHandler.gameMode = InGameHandler.ARCADE_MODE;
						InGameHandler.arcadeStartLevel = lastArcadeStartLevel;
						
						if (loopPrevState == MAIN_STATE) SetPlayerIndicatorPos(true, false);
						else SetPlayerIndicatorPos(false, false);
						
						// arcadeStageId 0 starts the stage unlock sequence from the first marker.
						// The animation then runs until arcadeStageId reaches -1.
						arcadeStageId = 0;
						arcadeModeStageState = STAGE_EXPLODE;
						arcadeModeAnimTimer = -1;
						angleRot3 = -2;
					
						loopSubState = UPDATE_STATE;
					}
				}
			}

			else if (loopSubState == UPDATE_STATE)
			{
				// While arcadeStageId is not -1, the unlock animation runs. Once it reaches -1,
				// the indicator and checkpoint animations run instead. Back, play and checkpoint
				// input are all ignored until then.
				if (arcadeStageId != -1) UpdateStagesLockedState();
				if (arcadeStageId == -1) UpdatePlayerIndicatorPos();
				if (arcadeStageId == -1) UpdateCheckPointStageAnim();
				
				if (actionBack01 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					// Back and Escape are taken only after the unlock animation ends. A press
					// during it is dropped rather than queued.
					if (arcadeStageId == -1) 
					{
						buttonBack07Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
						
						
						loopSubState = EXIT_STATE;
						loopNewState = MAIN_STATE;
					}
				}
				else if (actionPlay && (arcadeStageId == -1))
				{
					buttonPlayScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					//update player indicator pos
					(ePlayerIndicatorRenderer.GetComponent(typeof(Transform)) as Transform).position = indicatorEndPos + new Vector3(0.4f, 0, 0);
					// The indicator and flare are moved to the end position, shifted 0.4 right on
					// x, before the screen fades out.
					eFlareIndicatorTransform.position = indicatorEndPos + new Vector3(0.4f, 0, 0);
					
					if (devicePlatform == PLATFORM_N3DS)
					{
						// On PLATFORM_N3DS the logo is parented to the arcade screen so it fades
						// out with it.
						eTitleTransform.parent = arcadeModeScreenTransform;
						eTitleTransform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
					}
					
					// A start at one of the four fourth checkpoints (14, 28, 42, 56) gives 1 life;
					// any other start gives C_LIFE_INIT. For example, start level 28 gives 1 life
					// and 29 gives C_LIFE_INIT.
					if ((InGameHandler.arcadeStartLevel != 14) && (InGameHandler.arcadeStartLevel != 28) 
						&& (InGameHandler.arcadeStartLevel != 42) && (InGameHandler.arcadeStartLevel != 56)) 
							InGameHandler.playerLife = C_LIFE_INIT;
					else InGameHandler.playerLife = 1;
					
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else if (actionWorld01CPoint01 && 
				 		 (arcadeStageId == -1) && 
				 		 (InGameHandler.arcadeLatestCheckPoint >= 1)
				 		 )
				{
					
					// A checkpoint can be chosen only after the map animation ends and once
					// arcadeLatestCheckPoint has reached its level. Level 1 needs at least 1.
					buttonArcadeWorld01CPoint01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 1;
					// lastArcadeStartLevel carries the choice across screens. The map ENTER step
					// restores it into InGameHandler.arcadeStartLevel.
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					// Moves the indicator to the new checkpoint. Its second argument marks a
					// change of checkpoint.
					SetPlayerIndicatorPos(false, true);
					// The score panel is redrawn only when the first checkpoint of a world is
					// chosen. Later checkpoints in the same world leave it as it is.
					UpdateArcadeModeScore(false, true);
					
					// selectedWorld and selectedStage are the source for the shoulder-button
					// stepping and for the "World n-m" results label.
					selectedWorld = 1;
					selectedStage = 1;
				}
				else if (actionWorld01CPoint02 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 7)
						 )
				{
					
					// Checkpoint levels in this chain step by world. World 1 uses 1, 7, 11 and 14;
					// world 2 adds 14 to each (15, 21, 25, 28); world 3 and world 4 follow the
					// same way. For example, with arcadeLatestCheckPoint at 21, world 2 checkpoint
					// 2 can be chosen but checkpoint 3 (25) cannot.
					buttonArcadeWorld01CPoint02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 7;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 1;
					selectedStage = 2;
				}
				else if (actionWorld01CPoint03 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 11)
						 )
				{
					
					buttonArcadeWorld01CPoint03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 11;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 1;
					selectedStage = 3;
				}
				else if (actionWorld01CPoint04 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 14)
						 )
				{
					
					// The fourth checkpoint of each world is the level that starts with a single
					// life when play is pressed.
					buttonArcadeWorld01CPoint04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 14;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 1;
					selectedStage = 4;
				}
				else if (actionWorld02CPoint01 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 15)
						 )
				{
					
					// First checkpoint of world 2. Like every world opener, it also redraws the
					// score panel.
					buttonArcadeWorld02CPoint01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 15;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					UpdateArcadeModeScore(false, true);
					
					selectedWorld = 2;
					selectedStage = 1;
				}
				else if (actionWorld02CPoint02 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 21)
						 )
				{
					
					buttonArcadeWorld02CPoint02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 21;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 2;
					selectedStage = 2;
				}
				else if (actionWorld02CPoint03 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 25)
						 )
				{
					
					buttonArcadeWorld02CPoint03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 25;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 2;
					selectedStage = 3;
				}
				else if (actionWorld02CPoint04 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 28)
						 )
				{
					
					buttonArcadeWorld02CPoint04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 28;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 2;
					selectedStage = 4;
				}
				else if (actionWorld03CPoint01 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 29)
						 )
				{
					
					buttonArcadeWorld03CPoint01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 29;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					UpdateArcadeModeScore(false, true);
					
					selectedWorld = 3;
					selectedStage = 1;
				}
				else if (actionWorld03CPoint02 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 35)
						 )
				{
					
					buttonArcadeWorld03CPoint02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 35;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 3;
					selectedStage = 2;
				}
				else if (actionWorld03CPoint03 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 39)
						 )
				{
					
					buttonArcadeWorld03CPoint03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 39;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 3;
					selectedStage = 3;
				}
				else if (actionWorld03CPoint04 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 42)
						 )
				{
					
					buttonArcadeWorld03CPoint04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 42;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 3;
					selectedStage = 4;
				}
				else if (actionWorld04CPoint01 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 43)
						 )
				{
					
					buttonArcadeWorld04CPoint01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 43;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					UpdateArcadeModeScore(false, true);
					
					selectedWorld = 4;
					selectedStage = 1;
				}
				else if (actionWorld04CPoint02 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 49)
						 )
				{
					
					buttonArcadeWorld04CPoint02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 49;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 4;
					selectedStage = 2;
				}
				else if (actionWorld04CPoint03 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 53)
						 )
				{
					
					buttonArcadeWorld04CPoint03Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 53;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 4;
					selectedStage = 3;
				}
				else if (actionWorld04CPoint04 && 
						 (arcadeStageId == -1) && 
						 (InGameHandler.arcadeLatestCheckPoint >= 56)
						 )
				{
					
					// Last checkpoint of the table. It needs arcadeLatestCheckPoint of 56 or more.
					buttonArcadeWorld04CPoint04Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					
					//update selected checkpoint num
					InGameHandler.arcadeStartLevel = 56;
					lastArcadeStartLevel = InGameHandler.arcadeStartLevel;
					
					
					SetPlayerIndicatorPos(false, true);
					
					selectedWorld = 4;
					selectedStage = 4;
				}
			}
			
			else if (loopSubState == EXIT_STATE)
			{	
				if ((loopNewState == MAIN_STATE) && 
					(buttonBack07Script.state == ButtonStandardHandler.RELEASED))
				{
					// Back from the map waits for buttonBack07's animation, then fades out to the
					// main menu.
					if (arcadeModeScreenScript.state == ScreenTransition.NONE) arcadeModeScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (arcadeModeScreenScript.state == ScreenTransition.DONE)
					{
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = ARCADE_MODE_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == INGAME_STATE) && 
						 (buttonPlayScript.state == ButtonStandardHandler.RELEASED)
						 )
				{
					// Starting play from the map follows the same route as infinity and survival
					// from the main menu: fade out, load the scene additively, cover to black,
					// then swap assets.
					if (arcadeModeScreenScript.state == ScreenTransition.NONE) arcadeModeScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (arcadeModeScreenScript.state == ScreenTransition.DONE)
					{
						// The loading text is a one-shot guard, so the scene load is requested
						// only once.
						if (!textLoading.gameObject.activeSelf)
						{
							textLoading.gameObject.SetActive(true);
							
							Application.LoadLevelAdditiveAsync(iSCENE_INGAME);
							arcadeModeScreenTransform.gameObject.SetActive(false);
							
							if (devicePlatform == PLATFORM_N3DS)
							{
								eTitleTransform.parent = extraUITransform;
								eTitleTransform.localScale = new Vector3(0, 0, 0);
							}
						}
						
						
						// Fades to black one capped step per frame. At full black the menu assets
						// are unloaded and the in-game assets loaded.
						float temp = bgFadeToBlackRenderer.color.a + constMaxFPSTest;
						Color currentColor = bgFadeToBlackRenderer.color;
						currentColor.a = temp;
						bgFadeToBlackRenderer.color = currentColor;
						
						if (bgFadeToBlackRenderer.color.a >= 1.0f)
						{
							float temp2 = 1.0f;
							Color currentColor2 = bgFadeToBlackRenderer.color;
							currentColor2.a = temp2;
							bgFadeToBlackRenderer.color = currentColor2;
								
							UnloadMenuAssets();
							CleanUp();
							
							LoadInGameAssets();
							
							loopMainState = INGAME_STATE;
							loopSubState = ENTER_STATE;
							loopPrevState = ARCADE_MODE_STATE;
							loopNewState = NONE;
						}
					}
				}
			}
		}
		
		
		//ingame state update
		else if (loopMainState == INGAME_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// The first entry into play waits for InGameHandler to report NEED_INIT. The
				// NEED_UPDATE branch below handles a return from pause.
				if (InGameHandler.state == InGameHandler.NEED_INIT)
				{
					// The menu scene is unloaded only when a new session starts from the main menu
					// or the arcade map. A retry from game over keeps the current scenes.
					ActivateUI();
					
					//unload menu scene if the game is starting a new session
					if ((loopPrevState == MAIN_STATE) || (loopPrevState == ARCADE_MODE_STATE)) 
						Application.UnloadLevel(iSCENE_MENU);
					
					
					(inGameScript as MonoBehaviour).enabled = true;
					
					// Turns the in-game behaviour on and initialises it. The behaviour is turned
					// off again when play is cleared or left.
					inGameScript.InitHandler();
					
					// needInGameFadeIn drives the fade from black in UPDATE. needTextBossAttack
					// lets the boss banner show once per entry.
					needInGameFadeIn = true;
					needTextBossAttack = true;

					
					textLoading.gameObject.SetActive(false);
					
					
					// The score and life text and their shadow copies are drawn at once, so the
					// HUD is correct before the first change-driven redraw.
					textScore.text = "score " + ScoreHandler.totalScore;
					textScoreShadow.text = textScore.text;
					
					textLife.text = "life " + InGameHandler.playerLife;
					textLifeShadow.text = textLife.text;
					
					
					if (devicePlatform == PLATFORM_N3DS) 
					{
						// On PLATFORM_N3DS the bottom-screen UI is fully redrawn, and the panic
						// warning used during loading is hidden.
						UpdateN3DSBottomScreenUI(true);
						
						if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
							ePanicWarningN3DSTransform.gameObject.SetActive(false);
					}
				
					
					// Keeps mobile and Windows screens awake during play. Every route out of play
					// sets the system setting back.
					if ((devicePlatform == PLATFORM_IOS) || 
						(devicePlatform == PLATFORM_ANDROID) || 
						(devicePlatform == PLATFORM_WINDOWS)
						) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					
					
					loopSubState = UPDATE_STATE;
				}
				else if (InGameHandler.state == InGameHandler.NEED_UPDATE)
				{
					// Return from pause: the UI comes back, the cover fades in again, and the
					// paused music resumes. No re-initialisation happens.
					ActivateUI();
					
					needInGameFadeIn = true;
					
					textScore.text = "score " + ScoreHandler.totalScore;
					textScoreShadow.text = textScore.text;
					
					textLife.text = "life " + InGameHandler.playerLife;
					textLifeShadow.text = textLife.text;
					
					
					if (devicePlatform == PLATFORM_N3DS) UpdateN3DSBottomScreenUI(true);
					
					AudioManager.ResumeMusic();
					
					if ((devicePlatform == PLATFORM_IOS) || 
						(devicePlatform == PLATFORM_ANDROID) || 
						(devicePlatform == PLATFORM_WINDOWS)
						) Screen.sleepTimeout = SleepTimeout.NeverSleep;
					
					
					loopSubState = UPDATE_STATE;
				}
			}
			
			else if (loopSubState == UPDATE_STATE)
			{
			
				// Social services get a per-frame update throughout play and during its EXIT step.
				SocialGaming.UpdateSocialGaming();
				
			
				//init the ingame playing state
				if (needInGameFadeIn)
				{
					// Fades the cover out at one capped step per frame.
					float temp = bgFadeToBlackRenderer.color.a - constMaxFPSTest;
					Color currentColor = bgFadeToBlackRenderer.color;
					currentColor.a = temp;
					bgFadeToBlackRenderer.color = currentColor;
	
					if (bgFadeToBlackRenderer.color.a <= 0)
					{
						// At alpha 0 the cover renderer is turned off, so it costs nothing during
						// play, and the loading-time notices are hidden.
						needInGameFadeIn = false;
						bgFadeToBlackRenderer.enabled = false;
						
						float temp2 = 0.0f;
						Color currentColor2 = bgFadeToBlackRenderer.color;
						currentColor2.a = temp2;
						bgFadeToBlackRenderer.color = currentColor2;
						
						if ((devicePlatform != PLATFORM_N3DS) && (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
							if ((SystemInfo.supportsGyroscope == true) || 
								(SystemInfo.supportsAccelerometer == true)) 
							ePanicWarningOtherTransform.gameObject.SetActive(false);
						
						if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) 
							eInfinityALLExtraLifeTransform.gameObject.SetActive(false);		
						else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
							ePanicALLExtraLifeTransform.gameObject.SetActive(false);
					}
				}
				
				
				
				// NEED_CLEAR ends play: the in-game behaviour is stopped and cleared, and EXIT
				// prepares the results. This test comes before the pause test, so clearing wins
				// when both happen in the same frame.
				if (InGameHandler.state == InGameHandler.NEED_CLEAR)
				{
					(inGameScript as MonoBehaviour).enabled = false;
					
					inGameScript.ClearHandler();
					
					// The life text is refreshed except when an arcade block has been completed
					// and the player has left the scene.
					if ((InGameHandler.gameMode != InGameHandler.ARCADE_MODE) || (InGameHandler.arcadeBlockCompleted == false) || 
						(PlayerHandler.hasExitedScene == false))
					{
						textLife.text = "life " + InGameHandler.playerLife;
						textLifeShadow.text = textLife.text;
						
						lastLife = InGameHandler.playerLife;
					}
					
					loopSubState = EXIT_STATE;
					loopNewState = GAMEOVER_STATE;
				}
				else if (needGamePauseState || actionPause || (Input.GetKeyDown(KeyCode.Escape)))
				{
					// Pausing is allowed only while InGameHandler.state is NEED_UPDATE and the
					// player is not in one of the listed spawn, alignment, exit or death states.
					// NEED_UPDATE is also the state the in-game ENTER step matches when coming
					// back from pause.
					if ( (InGameHandler.state == InGameHandler.NEED_UPDATE) && (PlayerHandler.state != PlayerHandler.BORN) && (PlayerHandler.state != PlayerHandler.ALIGN_PLAYER) &&
						(PlayerHandler.state != PlayerHandler.REACH_CENTER) && (PlayerHandler.state != PlayerHandler.START_SPIRAL) && 
						(PlayerHandler.state != PlayerHandler.EXIT_SCENE) && (PlayerHandler.state != PlayerHandler.DEAD))
					{
						// Music is paused here and resumed by the ENTER step when play returns.
						AudioManager.PauseMusic();
						
						loopSubState = EXIT_STATE;
						loopNewState = PAUSE_STATE;
					}
					else if (needGamePauseState) needGamePauseState = false;
				}
				else if ((InGameHandler.state == InGameHandler.NEED_UPDATE) || (InGameHandler.state == InGameHandler.NEED_UPDATE_LV_UP))
				{
					// The HUD is updated during NEED_UPDATE and NEED_UPDATE_LV_UP, but not while
					// the player is dead.
					if (PlayerHandler.state != PlayerHandler.DEAD)
					{
						// Text is rebuilt only when the score or life count has changed since the
						// last frame, using lastScore and lastLife.
						if (lastScore != ScoreHandler.totalScore)
						{
							textScore.text = "score " + ScoreHandler.totalScore;
							textScoreShadow.text = textScore.text;
							
							lastScore = ScoreHandler.totalScore;
						}
						
						if (lastLife != InGameHandler.playerLife)
						{
							
							textLife.text = "life " + InGameHandler.playerLife;
							textLifeShadow.text = textLife.text;
							
							lastLife = InGameHandler.playerLife;
						}
						
						
						// The boss banner starts once, on the first frame of a boss level whose
						// bossPhase has left NONE. needTextBossAttack stays false until the next
						// in-game entry.
						if (EnemyGenerator.isBossLevel && (EnemyGenerator.bossPhase != BossCommon.NONE) && needTextBossAttack)
						{
							needTextBossAttack = false;
							
							textBOSSAttackScript.Init();
							
							// The shadow texts start transparent. Later frames copy the main
							// texts' alpha into them, so shadow and text fade together.
							float temp1 = 0;
							Color currentColor1 = textBOSSAttackShadow.color;
							currentColor1.a = temp1;
							textBOSSAttackShadow.color = currentColor1;
							
							float temp2 = 0;
							Color currentColor2 = textBOSSAttackNameShadow.color;
							currentColor2.a = temp2;
							textBOSSAttackNameShadow.color = currentColor2;
							
							if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
							{
								// The boss name is chosen from arcadeStartLevel. Each
								// fourth-checkpoint level has its own name; the four world openers
								// share one name; the four second checkpoints share another. A
								// start at a third checkpoint (11, 25, 39 or 53) matches none, so
								// the name text keeps its previous value.
								textBOSSAttackNameScript.Init();
								
								//select the appropriate name string
								if (InGameHandler.arcadeStartLevel == 14)
								{
									textBOSSAttackName.text = "Queen Medusa";
									textBOSSAttackNameShadow.text = "Queen Medusa";
								} else if (InGameHandler.arcadeStartLevel == 28)
								{
									textBOSSAttackName.text = "Space Fox Demons";
									textBOSSAttackNameShadow.text = "Space Fox Demons";
								} else if (InGameHandler.arcadeStartLevel == 42)
								{
									textBOSSAttackName.text = "Cosmic Hunter";
									textBOSSAttackNameShadow.text = "Cosmic Hunter";
								} else if (InGameHandler.arcadeStartLevel == 56)
								{
									textBOSSAttackName.text = "Galaxy Devourer";
									textBOSSAttackNameShadow.text = "Galaxy Devourer";
								} else if ((InGameHandler.arcadeStartLevel == 1) || 
										   (InGameHandler.arcadeStartLevel == 15) ||
										   (InGameHandler.arcadeStartLevel == 29) ||
										   (InGameHandler.arcadeStartLevel == 43)
										   )
								{
									textBOSSAttackName.text = "Raiders";
									textBOSSAttackNameShadow.text = "Raiders";
								} 
								else if ((InGameHandler.arcadeStartLevel == 7) ||
								         (InGameHandler.arcadeStartLevel == 21) ||
								         (InGameHandler.arcadeStartLevel == 35) ||
								         (InGameHandler.arcadeStartLevel == 49)
								        )
								{
									textBOSSAttackName.text = "Leviathan";
									textBOSSAttackNameShadow.text = "Leviathan";
								}
								
								// On PLATFORM_N3DS the general hint is swapped for a boss hint
								// chosen from the same three groups of start levels.
								if (devicePlatform == PLATFORM_N3DS)
								{
									eGameHint01N3DSTransform.gameObject.SetActive(false);
									
									if ((InGameHandler.arcadeStartLevel == 14) || 
										(InGameHandler.arcadeStartLevel == 28) ||
										(InGameHandler.arcadeStartLevel == 42) ||
										(InGameHandler.arcadeStartLevel == 56)
									   ) eGameHintArcadeBoss03N3DSTransform.gameObject.SetActive(true);
									else if ((InGameHandler.arcadeStartLevel == 1) ||
											(InGameHandler.arcadeStartLevel == 15) ||
											(InGameHandler.arcadeStartLevel == 29) ||
											(InGameHandler.arcadeStartLevel == 43) 
											) eGameHintArcadeBoss01N3DSTransform.gameObject.SetActive(true);
									else if ((InGameHandler.arcadeStartLevel == 7) ||
											 (InGameHandler.arcadeStartLevel == 21) ||
											 (InGameHandler.arcadeStartLevel == 35) ||
											 (InGameHandler.arcadeStartLevel == 49)
											) eGameHintArcadeBoss02N3DSTransform.gameObject.SetActive(true);
								}
							}
							else if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) && 
									(devicePlatform == PLATFORM_N3DS))
							{
								// In infinity mode on PLATFORM_N3DS the boss hint replaces the
								// general hint. The branch below swaps them back once the boss
								// level ends.
								eGameHint01N3DSTransform.gameObject.SetActive(false);
								eGameHintInfinityBoss01N3DSTransform.gameObject.SetActive(true);
							}
						
						
						} else if (EnemyGenerator.isBossLevel)
						{
							// While the banner is active, each shadow takes its main text's
							// current alpha, so they fade as one.
							if ((textBOSSAttack.gameObject.activeSelf))
							{
								float temp1 = textBOSSAttack.color.a;
								Color currentColor1 = textBOSSAttackShadow.color;
								currentColor1.a = temp1;
								textBOSSAttackShadow.color = currentColor1;
								
								float temp2 = textBOSSAttackName.color.a;
								Color currentColor2 = textBOSSAttackNameShadow.color;
								currentColor2.a = temp2;
								textBOSSAttackNameShadow.color = currentColor2;
							}
						}
						else if (!EnemyGenerator.isBossLevel && 
							(InGameHandler.gameMode == InGameHandler.INFINITY_MODE) && 
							(devicePlatform == PLATFORM_N3DS) &&
							(eGameHintInfinityBoss01N3DSTransform.gameObject.activeSelf))
						{
							eGameHint01N3DSTransform.gameObject.SetActive(true);
							eGameHintInfinityBoss01N3DSTransform.gameObject.SetActive(false);
						}
						
						
						// NEED_UPDATE_LV_UP lasts one HUD pass and then returns to NEED_UPDATE.
						if (InGameHandler.state == InGameHandler.NEED_UPDATE_LV_UP) InGameHandler.state = InGameHandler.NEED_UPDATE;
						
						
						//update ftl energy bar color and value
						float lfTemp = 0;

						// Outside the player's mega state the bar shows FTL energy scaled by
						// 0.001. In that scale, 1000 energy fills the bar and 350 is the colour
						// threshold.
						if ((PlayerHandler.subState != PlayerHandler.MEGA) && (PlayerHandler.state != PlayerHandler.PANIC_MEGA))
						{
							lfTemp = PlayerHandler.ftl_energy * 0.001f;
							
							if (lfTemp >= 0.35f)
							{
								// At or above 0.35 the bar turns white. The colour check makes
								// this run once per change rather than every frame.
								if (eFTLBarForegroundRenderer.color != Color.white)
								{
									eFTLBarForegroundRenderer.color = Color.white;
									eFTLBarBackgroundRenderer.color = Color.white;
									
									textScore.color = Color.cyan;
									textLife.color = Color.cyan;
									textFTL.color = Color.cyan;
									
									textFTL.text = "FTL";
									textFTLShadow.text = "FTL";
									
									// In panic mode the FTL bar and its label are hidden while the
									// player is not in mega. The mega branch shows them again.
									if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
									{
										eFTLBarBackgroundRenderer.gameObject.SetActive(false);
										eFTLBarForegroundRenderer.gameObject.SetActive(false);
										
										textFTL.gameObject.SetActive(false);
									}
								}
							}
							else if (lfTemp < 0.35f)
							{
								// Below 0.35 the green and blue channels of both bar sprites are
								// set to the charge, so the bar moves toward red as energy drops.
								// For example, energy 200 gives 0.2, so the colour becomes (r,
								// 0.2, 0.2).
								float temp1 = lfTemp;
								Color currentColor1 = eFTLBarForegroundRenderer.color;
								currentColor1.g = temp1;
								eFTLBarForegroundRenderer.color = currentColor1;
								
								float temp2 = lfTemp;
								Color currentColor2 = eFTLBarForegroundRenderer.color;
								currentColor2.b = temp2;
								eFTLBarForegroundRenderer.color = currentColor2;
								
								float temp3 = lfTemp;
								Color currentColor3 = eFTLBarBackgroundRenderer.color;
								currentColor3.g = temp3;
								eFTLBarBackgroundRenderer.color = currentColor3;
								
								float temp4 = lfTemp;
								Color currentColor4 = eFTLBarBackgroundRenderer.color;
								currentColor4.b = temp4;
								eFTLBarBackgroundRenderer.color = currentColor4;
								
								textScore.color = Color.cyan;
								textLife.color = Color.cyan;
								textFTL.color = Color.cyan;
								
								textFTL.text = "FTL";
								textFTLShadow.text = "FTL";
							}
						} else  if ((PlayerHandler.subState == PlayerHandler.MEGA) || (PlayerHandler.state == PlayerHandler.PANIC_MEGA))
						{
							// In mega the bar drains with megaTimer. For example, megaTimer 3.5
							// gives 1 − 0.4998 = 0.5002, and the bar empties near 7.
							lfTemp = 1 - (PlayerHandler.megaTimer * 0.1428f);//(0.1428) * 7
							
							// The magenta switch, along with the ULTRA label, runs only once, when
							// the colour is not yet magenta.
							if (eFTLBarForegroundRenderer.color != Color.magenta)
							{
								eFTLBarForegroundRenderer.color = Color.magenta;
								eFTLBarBackgroundRenderer.color = Color.magenta;
								
								textScore.color = Color.magenta;
								textLife.color = Color.magenta;
								textFTL.color = Color.magenta;
								
								textFTL.text = "ULTRA";
								textFTLShadow.text = "ULTRA";
								
				
								if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
								{
									eFTLBarBackgroundRenderer.gameObject.SetActive(true);
									eFTLBarForegroundRenderer.gameObject.SetActive(true);
									
									textFTL.gameObject.SetActive(true);
								}
							}
							
						}

		
						// A charge of 0 or less is raised to 0.001, so the bar's y scale never
						// reaches 0.
						if (lfTemp <= 0) lfTemp = 0.001f;

		
						// The bar's scale is written only when the charge changes. Full charge
						// gives a y scale of 6.
						if (lastFTLCharge != lfTemp)
						{
							float temp = lfTemp * 6;
							Vector3 currentScale;
							currentScale = eFTLBarForegroundTransform.localScale;
							currentScale.y = temp;
							eFTLBarForegroundTransform.localScale = currentScale;
							
							lastFTLCharge = lfTemp;
						}
						
						//update boss energy bar value
						if ((EnemyGenerator.isBossLevel) && (EnemyGenerator.bossPhase != BossCommon.NONE))
						{
							// The boss bar shows bossHP × 0.01 during boss phases. It is hidden
							// during MID_BOSS_LIVE and on non-boss levels, and HP 100 gives a full
							// bar of scale 6.
							if (EnemyGenerator.bossPhase != BossCommon.MID_BOSS_LIVE)
							{
								if (!(eBOSSBarBackgroundRenderer.gameObject.activeSelf))
								{
									textBOSS.gameObject.SetActive(true);
									eBOSSBarBackgroundRenderer.gameObject.SetActive(true);
									eBOSSBarForegroundRenderer.gameObject.SetActive(true);
								}
								
								lfTemp = EnemyGenerator.bossHP * 0.01f;
								
								
								// An exact 0 is raised to 0.001 so the bar keeps a sliver when the
								// boss HP runs out.
								if (lfTemp == 0) lfTemp = 0.001f;
								
								
								if (lastBOSSCharge != lfTemp)
								{
									float temp = lfTemp * 6;
									Vector3 currentScale;
									currentScale = eBOSSBarForegroundTransform.localScale;
									currentScale.y = temp;
									eBOSSBarForegroundTransform.localScale = currentScale;
									
									lastBOSSCharge = lfTemp;
								}
							} else
							{
								if ((eBOSSBarBackgroundRenderer.gameObject.activeSelf))
								{
									textBOSS.gameObject.SetActive(false);
									eBOSSBarBackgroundRenderer.gameObject.SetActive(false);
									eBOSSBarForegroundRenderer.gameObject.SetActive(false);
								}
							}
						} else
						{
							if ((eBOSSBarBackgroundRenderer.gameObject.activeSelf))
							{
								textBOSS.gameObject.SetActive(false);
								eBOSSBarBackgroundRenderer.gameObject.SetActive(false);
								eBOSSBarForegroundRenderer.gameObject.SetActive(false);
							}
						}
						
						
						// The life-up notice runs on timer1: -1 means idle, 0 shows the text, and
						// 7 s of unscaled frame time later it is hidden. timer1 also advances in
						// the same frame it is set to 0.
						if (needTextLifeUp) 
						{
							if (timer1 < 0) 
							{
								textLifeUp.gameObject.SetActive(true);
								timer1 = 0;
							}
							else if (timer1 >= 7)
							{
								needTextLifeUp = false;
								
								textLifeUp.gameObject.SetActive(false);
								
								timer1 = -1;
							}
						
							if (timer1 >= 0) timer1 += Time.deltaTime;
						}
						
						// The PLATFORM_N3DS bottom screen gets a partial redraw each frame, not
						// the full one used on entry.
						if (devicePlatform == PLATFORM_N3DS) UpdateN3DSBottomScreenUI(false);

						
						//do a mega state effect (chr aberration) update
						if ((PlayerHandler.subState == PlayerHandler.MEGA) || (PlayerHandler.state == PlayerHandler.PANIC_MEGA))
						{
							// Chromatic aberration rises 6 units per second up to 9.5 (about 1.6
							// s) while the player is in mega. Afterwards it falls 8 per second,
							// and the effect is turned off once it reaches 0.
							scriptImgEffectChrAberr.enabled = true;
					
							if (scriptImgEffectChrAberr.chromaticAberration < 9.5f) 
								scriptImgEffectChrAberr.chromaticAberration = scriptImgEffectChrAberr.chromaticAberration + (Time.deltaTime * 6.0f);
							else if (scriptImgEffectChrAberr.chromaticAberration >= 9.5f) 
								scriptImgEffectChrAberr.chromaticAberration = 9.5f;
						} 
						else
						{
							if (scriptImgEffectChrAberr.chromaticAberration > 0) 
								scriptImgEffectChrAberr.chromaticAberration = scriptImgEffectChrAberr.chromaticAberration - (Time.deltaTime * 8.0f);
							else if (scriptImgEffectChrAberr.chromaticAberration <= 0) 
							{
								scriptImgEffectChrAberr.chromaticAberration = 0;
								scriptImgEffectChrAberr.enabled = false;
							}
						}
						
						
						//do a 'OFF' state effect (noise) update
						if (gameGfxExtra)
						{
							// Only with gameGfxExtra on: any of the three player malus states
							// ramps noise up 12 per second to 4.5. The noise falls 16 per second
							// afterwards, and the effect is turned off at 0.
							if ((PlayerHandler.malusSP1State) || (PlayerHandler.malusSP2State) || (PlayerHandler.malusSP3State))
							{
								scriptImgEffectNoise.enabled = true;
						
								if (scriptImgEffectNoise.intensityMultiplier < 4.5f) 
									scriptImgEffectNoise.intensityMultiplier = scriptImgEffectNoise.intensityMultiplier + (Time.deltaTime * 12);
								else if (scriptImgEffectNoise.intensityMultiplier >= 4.5f) 
									scriptImgEffectNoise.intensityMultiplier = 4.5f;
							} else
							{
								if (scriptImgEffectNoise.intensityMultiplier > 0) 
									scriptImgEffectNoise.intensityMultiplier = scriptImgEffectNoise.intensityMultiplier - (Time.deltaTime * 16);
								else if (scriptImgEffectNoise.intensityMultiplier <= 0) 
								{
									scriptImgEffectNoise.intensityMultiplier = 0;
									scriptImgEffectNoise.enabled = false;
								}
							}
						}
					}
				}
			}
			
			
			
			
			else if (loopSubState == EXIT_STATE)
			{
				SocialGaming.UpdateSocialGaming();
				
				// Entering pause stops game time. While it is stopped, Time.deltaTime and
				// constMaxFPSTest are 0, so the pause screen sets its cover alpha directly instead
				// of fading.
				if (loopNewState == PAUSE_STATE)
				{
					gameInPause = true;
					// needGamePauseState stays set through pause, and every route out of pause
					// clears it.
					if (needGamePauseState == false) needGamePauseState = true;

					
					Time.timeScale = 0;
					
					
					//UI
					
					
					if ((devicePlatform != PLATFORM_N3DS) && (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
						if ((SystemInfo.supportsGyroscope == true) || 
							(SystemInfo.supportsAccelerometer == true)) 
						ePanicWarningOtherTransform.gameObject.SetActive(false);
					
					// The loading-time notices and the life-up text are hidden so they do not show
					// behind the pause screen.
					if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) 
						eInfinityALLExtraLifeTransform.gameObject.SetActive(false);		
					else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
						ePanicALLExtraLifeTransform.gameObject.SetActive(false);
					
					textLifeUp.gameObject.SetActive(false);
					
					//end UI
					
					
					if ((devicePlatform == PLATFORM_IOS) || 
						(devicePlatform == PLATFORM_ANDROID) || 
						(devicePlatform == PLATFORM_WINDOWS)
						) Screen.sleepTimeout = SleepTimeout.SystemSetting;
					
					
					loopMainState = PAUSE_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = INGAME_STATE;
					loopNewState = NONE;
				}
				else if (loopNewState == GAMEOVER_STATE)
				{
					// Results wait for InGameHandler's clear to finish. Until then, EXIT does
					// nothing but the social update.
					if (inGameScript.IsClearCompleted())
					{
						
						// Runs once: its test needs the results panel (the grandparent of the
						// score text) to be inactive and no loading text. It then turns that panel
						// on, so later frames skip it. Arcade shows its panel only when an arcade
						// block has been completed.
						if (((InGameHandler.gameMode == InGameHandler.ARCADE_MODE) &&
							   (InGameHandler.arcadeBlockCompleted) && 
							   (textLoading.gameObject.activeSelf == false) && 
							   (!(textArcadeWorldIDCompleted.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.activeSelf)
							   ) || (
							   ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
							   (InGameHandler.gameMode == InGameHandler.PANIC_MODE)) && 
							   (textLoading.gameObject.activeSelf == false) && 
							   (!(textInfintiyFinalGameScore.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.activeSelf)
							   ))
						{
							if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE) 
								(textArcadeWorldIDCompleted.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.SetActive(true);
							else if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
									 (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
									(textInfintiyFinalGameScore.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.SetActive(true);
							
							
							
							// The cover renderer comes back for the half-dark overlay behind the
							// results. The HUD, pause button, bars and virtual stick are all
							// hidden.
							bgFadeToBlackRenderer.enabled = true;
							
							textScore.gameObject.SetActive(false);
							textLife.gameObject.SetActive(false);
							textLifeUp.gameObject.SetActive(false);
							textFTL.gameObject.SetActive(false);
							textBOSS.gameObject.SetActive(false);
							
							buttonPauseRenderer.gameObject.SetActive(false);
							
							eFTLBarBackgroundRenderer.gameObject.SetActive(false);
							eFTLBarForegroundRenderer.gameObject.SetActive(false);
							eBOSSBarBackgroundRenderer.gameObject.SetActive(false);
							eBOSSBarForegroundRenderer.gameObject.SetActive(false);
							
							if (devicePlatform == PLATFORM_N3DS) eExtraInfoN3DSTransform.gameObject.SetActive(false);
							
							eVStickTransform.gameObject.SetActive(false);
							eVStickButtonScript1.Disable();
							eVStickButtonScript2.Disable();
							
							// Combo statistics are flushed only in infinity and panic, before
							// their score is shown.
							if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
								(InGameHandler.gameMode == InGameHandler.PANIC_MODE)) ScoreHandler.FlushCombosStat();	
							
							
							if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
							{
								// The arcade total is the sum of every entry in
								// InGameHandler.arcadeBestScores. The block score is this
								// session's score.
								int arcadeTotalScore = 0;
								
								for (var index = 0; index < InGameHandler.arcadeBestScores.Length; index++) 
									arcadeTotalScore += InGameHandler.arcadeBestScores[index];
								
								// Shows the world and checkpoint last chosen on the map, for
								// example "World 2-3".
								textArcadeWorldIDCompleted.text = "World " + selectedWorld + "-" + selectedStage;
								
								// Scores are left-padded with zeros to six digits; 42 becomes
								// "000042 pts". From 100000 up no padding is added, so seven
								// digits print as they are.
								if (arcadeTotalScore < 10) textArcadeFinalGameScore.text = "00000" + arcadeTotalScore + " pts";
								else if (arcadeTotalScore < 100) textArcadeFinalGameScore.text = "0000" + arcadeTotalScore + " pts";
								else if (arcadeTotalScore < 1000) textArcadeFinalGameScore.text = "000" + arcadeTotalScore + " pts";
								else if (arcadeTotalScore < 10000) textArcadeFinalGameScore.text = "00" + arcadeTotalScore + " pts";
								else if (arcadeTotalScore < 100000) textArcadeFinalGameScore.text = "0" + arcadeTotalScore + " pts";
								else textArcadeFinalGameScore.text = "" + arcadeTotalScore + " pts";
								
								if (ScoreHandler.totalScore < 10) textArcadeBlockGameScore.text = "00000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 100) textArcadeBlockGameScore.text = "0000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 1000) textArcadeBlockGameScore.text = "000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 10000) textArcadeBlockGameScore.text = "00" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 100000) textArcadeBlockGameScore.text = "0" + ScoreHandler.totalScore + " pts";
								else textArcadeBlockGameScore.text = "" + ScoreHandler.totalScore + " pts";
							}
							else if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
									 (InGameHandler.gameMode == InGameHandler.PANIC_MODE))
							{								
								if (ScoreHandler.totalScore < 10) textInfintiyFinalGameScore.text = "00000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 100) textInfintiyFinalGameScore.text = "0000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 1000) textInfintiyFinalGameScore.text = "000" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 10000) textInfintiyFinalGameScore.text = "00" + ScoreHandler.totalScore + " pts";
								else if (ScoreHandler.totalScore < 100000) textInfintiyFinalGameScore.text = "0" + ScoreHandler.totalScore + " pts";
								else textInfintiyFinalGameScore.text = "" + ScoreHandler.totalScore + " pts";

								// Minutes are the minutes within the hour, so a run of 3700 s
								// shows 01:01:40. Hours get a single leading zero.
								int hours = (int)(ScoreHandler.playTime/3600);
								int minutes = (int)((ScoreHandler.playTime-(hours * 3600))/60);
								int seconds = (int)(ScoreHandler.playTime-(hours * 3600)-(minutes * 60));

								// The four branches pad minutes and seconds to two digits each.
								// For example, 65 s gives hours 0, minutes 1 and seconds 5, shown
								// as "00:01:05".
								if ((minutes < 10) && (seconds < 10)) textInfinityGameTime.text = "0" + hours + ":0" + minutes + ":0" + seconds;
								else if ((minutes < 10) && (seconds >= 10)) textInfinityGameTime.text = "0" + hours + ":0" + minutes + ":" + seconds;
								else if ((minutes >= 10) && (seconds < 10)) textInfinityGameTime.text = "0" + hours + ":" + minutes + ":0" + seconds;
								else if ((minutes >= 10) && (seconds >= 10)) textInfinityGameTime.text = "0" + hours + ":" + minutes + ":" + seconds;
							}
							
							if (SocialGaming.platform == SocialGaming.LOCAL)
							{
								// Medals won this session are shown only with the LOCAL platform.
								// The gold, silver and bronze counters are then zeroed, so each
								// unlock is shown once.
								int obtainedMedals = newGoldMedalsUnlockedCount + newSilverMedalsUnlockedCount + newBronzeMedalsUnlockedCount;
								
								if (obtainedMedals > 0) 
								{
									Transform[] usedList = null;
							
									// An odd medal count uses the odd layout and an even count
									// uses the even one, for arcade and for infinity or panic
									// alike. The other layout's parent is hidden.
									if ((InGameHandler.gameMode == InGameHandler.ARCADE_MODE) && 
										(obtainedMedals % 2 != 0)
										)
									{
										usedList = obtainedMedalsArcadeOddList;
										obtainedMedalsArcadeOddList[0].parent.gameObject.SetActive(true);
										obtainedMedalsArcadeEvenList[0].parent.gameObject.SetActive(false);
									}
									else if ((InGameHandler.gameMode == InGameHandler.ARCADE_MODE) && 
											(obtainedMedals % 2 == 0)
										)
									{
										usedList = obtainedMedalsArcadeEvenList;
										obtainedMedalsArcadeEvenList[0].parent.gameObject.SetActive(true);
										obtainedMedalsArcadeOddList[0].parent.gameObject.SetActive(false);
									}
									else if (((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
											(InGameHandler.gameMode == InGameHandler.PANIC_MODE)) && 
											(obtainedMedals % 2 != 0)
										)
									{
										usedList = obtainedMedalsInfinityOddList;
										obtainedMedalsInfinityOddList[0].parent.gameObject.SetActive(true);
										obtainedMedalsInfinityEvenList[0].parent.gameObject.SetActive(false);
									}
									else if (((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
											 (InGameHandler.gameMode == InGameHandler.PANIC_MODE)) && 
											 (obtainedMedals % 2 == 0)
										)
									{
										usedList = obtainedMedalsInfinityEvenList;
										obtainedMedalsInfinityEvenList[0].parent.gameObject.SetActive(true);
										obtainedMedalsInfinityOddList[0].parent.gameObject.SetActive(false);
									}
									
									// The count is capped at the layout's slot count. For example,
									// 5 medals in a 3-slot layout show 3, and the counters are
									// still zeroed afterwards.
									if (obtainedMedals > usedList.Length) 
										obtainedMedals = usedList.Length;
									
									// Slots are filled in order: gold first, then silver, then
									// bronze, with one counter step per slot. For example, 1 gold
									// and 2 bronze give gold, bronze, bronze, and the unused slots
									// are hidden.
									for (var it = 0; it < usedList.Length; it++) 
									{
										if (it < obtainedMedals) 
										{
											usedList[it].gameObject.SetActive(true);
											
											if (newGoldMedalsUnlockedCount > 0)
											{
												(usedList[it].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = eGoldMedalSprite;
												newGoldMedalsUnlockedCount--;
											} else if (newSilverMedalsUnlockedCount > 0)
											{
												(usedList[it].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = eSilverMedalSprite;
												newSilverMedalsUnlockedCount--;
											} else if (newBronzeMedalsUnlockedCount > 0)
											{
												(usedList[it].GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = eBronzeMedalSprite;
												newBronzeMedalsUnlockedCount--;
											}
										}
										else usedList[it].gameObject.SetActive(false);
									}
									
									newGoldMedalsUnlockedCount = 0;
									newSilverMedalsUnlockedCount = 0;
									newBronzeMedalsUnlockedCount = 0;
								}
								else
								{
									obtainedMedalsArcadeOddList[0].parent.gameObject.SetActive(false);
									obtainedMedalsArcadeEvenList[0].parent.gameObject.SetActive(false);
									
									obtainedMedalsInfinityOddList[0].parent.gameObject.SetActive(false);
									obtainedMedalsInfinityEvenList[0].parent.gameObject.SetActive(false);
								}

							}
							
							
							// Both name labels start from the current player identifier. The
							// keyboard code below can replace it.
							textPlayerNameArcade.text = SocialGaming.playerIdentifier;
							textPlayerNameInfinity.text = SocialGaming.playerIdentifier;
							
							if (gameSoundsFXOn != SET_TO_OFF) AudioManager.PlaySoundFX(AudioManager.UI_GAME_COMPLETE);
						}
					
					
						// This path covers every run except a completed arcade block with the
						// player out of the scene. That case takes the else branch and returns to
						// the arcade map.
						if ((InGameHandler.gameMode != InGameHandler.ARCADE_MODE) || 
							(InGameHandler.arcadeBlockCompleted == false) || 
							(PlayerHandler.hasExitedScene == false))
						{
							
							if (SocialGaming.platform == SocialGaming.LOCAL)
							{
								if (!ReferenceEquals(keyboard, null))
								{
									// Applies a finished keyboard entry once: when the keyboard is
									// done and its text differs from the current name.
									if ((keyboard.done) && ((keyboard.text != SocialGaming.playerIdentifier)))
									{
										SocialGaming.playerIdentifier = keyboard.text;

										// The name is trimmed and cut to 10 characters. For
										// example, "  Ab  " becomes "Ab".
										SocialGaming.playerIdentifier = SocialGaming.playerIdentifier.Trim();
										if (SocialGaming.playerIdentifier.Length > 10) SocialGaming.playerIdentifier = SocialGaming.playerIdentifier.Remove(10);
										
										// A name shorter than 3 characters falls back to the
										// stored best player for the current mode, or to the
										// system user name if none is stored. "Ab" therefore falls
										// back.
										if ((SocialGaming.playerIdentifier == string.Empty) || (SocialGaming.playerIdentifier.Length < 3)) 
										{
											if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE) SocialGaming.playerIdentifier = PlayerPrefs.GetString("arcadeBestPlayer", SocialGaming.systemUserName);
											else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) SocialGaming.playerIdentifier = PlayerPrefs.GetString("infinityBestPlayer", SocialGaming.systemUserName);
											else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE) SocialGaming.playerIdentifier = PlayerPrefs.GetString("panicBestPlayer", SocialGaming.systemUserName);
										}
										
										textPlayerNameArcade.text = SocialGaming.playerIdentifier;
										textPlayerNameInfinity.text = SocialGaming.playerIdentifier;
										
										// The keyboard text is set to the final name, so the
										// done-and-differs test does not apply the same entry
										// again next frame.
										keyboard.text = SocialGaming.playerIdentifier;
									}
								}
							}

								
							// The overlay darkens at half the capped step and is pinned at 0.5.
							float temp = bgFadeToBlackRenderer.color.a + (constMaxFPSTest * 0.5f);
							Color currentColor = bgFadeToBlackRenderer.color;
							currentColor.a = temp;
							bgFadeToBlackRenderer.color = currentColor;
				
				
							if (bgFadeToBlackRenderer.color.a > 0.5f)
							{
								float temp2 = 0.5f;
								Color currentColor2 = bgFadeToBlackRenderer.color;
								currentColor2.a = temp2;
								bgFadeToBlackRenderer.color = currentColor2;
							}
				
							// Infinity and panic wait for the overlay to reach 0.5 and for a done
							// press. Arcade passes at once, so a failed arcade run goes straight
							// to the game-over screen.
							if (((bgFadeToBlackRenderer.color.a >= 0.5f) && (actionInGameDoneArcade != false)) || (InGameHandler.gameMode == InGameHandler.ARCADE_MODE))
							{
								if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) || 
									(InGameHandler.gameMode == InGameHandler.PANIC_MODE)) if (gameSoundsFXOn == SET_TO_ON) AudioManager.PlaySoundFX(AudioManager.UI_BUTTON);
								
								// gameInPause stays set on the game-over screen, which stops the
								// music logic from switching tracks there.
								gameInPause = true;
								if (needGamePauseState) needGamePauseState = false;
								
								
								float temp3 = 0.5f;
								Color currentColor3 = bgFadeToBlackRenderer.color;
								currentColor3.a = temp3;
								bgFadeToBlackRenderer.color = currentColor3;
								
								if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
									(InGameHandler.gameMode == InGameHandler.PANIC_MODE))
									(textInfintiyFinalGameScore.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.SetActive(false);
					
								inGameScreenTransform.gameObject.SetActive(false);
								
								
								// Infinity and panic save the session data here. Arcade saves when
								// it returns to the map.
								if ((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
								 	(InGameHandler.gameMode == InGameHandler.PANIC_MODE)) SaveGameSessionData();
								 	
								if ((devicePlatform == PLATFORM_IOS) || 
									(devicePlatform == PLATFORM_ANDROID) || 
									(devicePlatform == PLATFORM_WINDOWS)
									) Screen.sleepTimeout = SleepTimeout.SystemSetting;
								
								
								loopMainState = GAMEOVER_STATE;
								loopSubState = ENTER_STATE;
								loopPrevState = INGAME_STATE;
								loopNewState = NONE;
							}
							else if ((actionTextFieldArcade) && 
								((InGameHandler.gameMode == InGameHandler.INFINITY_MODE) ||
								(InGameHandler.gameMode == InGameHandler.PANIC_MODE)) && 
								(SocialGaming.platform == SocialGaming.LOCAL))
							{
								// A tap on a name field opens the on-screen keyboard, unless it is
								// already visible. This is offered only for infinity and panic
								// with the LOCAL platform.
								if (!TouchScreenKeyboard.visible) 
									keyboard = TouchScreenKeyboard.Open(SocialGaming.playerIdentifier,  TouchScreenKeyboardType.Default, false, false, false, false, "");
							}
						} 
						else
						{
							if (SocialGaming.platform == SocialGaming.LOCAL)
							{
								if (!ReferenceEquals(keyboard, null))
								{
									if ((keyboard.done) && ((keyboard.text != SocialGaming.playerIdentifier)))
									{
										SocialGaming.playerIdentifier = keyboard.text;

										SocialGaming.playerIdentifier = SocialGaming.playerIdentifier.Trim();
										if (SocialGaming.playerIdentifier.Length > 10) SocialGaming.playerIdentifier = SocialGaming.playerIdentifier.Remove(10);
										
										// For a completed arcade block, a name shorter than 3
										// characters always falls back to the stored arcade best
										// player.
										if ((SocialGaming.playerIdentifier == string.Empty) || (SocialGaming.playerIdentifier.Length < 3)) 
											SocialGaming.playerIdentifier = PlayerPrefs.GetString("arcadeBestPlayer", SocialGaming.systemUserName);
										
										textPlayerNameArcade.text = SocialGaming.playerIdentifier;
										textPlayerNameInfinity.text = SocialGaming.playerIdentifier;
										
										keyboard.text = SocialGaming.playerIdentifier;
									}
								}
							}
						
							// The overlay darkens to 0.5 only until loading starts. After that the
							// code below fades it to full black.
							if (!textLoading.gameObject.activeSelf)
							{
								float temp = bgFadeToBlackRenderer.color.a + (constMaxFPSTest * 0.5f);
								Color currentColor = bgFadeToBlackRenderer.color;
								currentColor.a = temp;
								bgFadeToBlackRenderer.color = currentColor;
							}
				
							if (!textLoading.gameObject.activeSelf) if (bgFadeToBlackRenderer.color.a > 0.5f)
							{
								float temp = 0.5f;
								Color currentColor = bgFadeToBlackRenderer.color;
								currentColor.a = temp;
								bgFadeToBlackRenderer.color = currentColor;
							}
				
							// Once the overlay reaches 0.5, a done press starts the return to the
							// map. Once the loading text is up, this block keeps running every
							// frame without further input.
							if (bgFadeToBlackRenderer.color.a >= 0.5f) if ((actionInGameDoneArcade) || (textLoading.gameObject.activeSelf)) 
							{
								// First frame of the return: sound, loading text, results panel
								// and in-game screen hidden, and session data saved, all only
								// once.
								if (!textLoading.gameObject.activeSelf)
								{
									if (gameSoundsFXOn == SET_TO_ON) AudioManager.PlaySoundFX(AudioManager.UI_BUTTON);

									textLoading.gameObject.SetActive(true);
									(textArcadeWorldIDCompleted.GetComponent(typeof(Transform)) as Transform).parent.parent.gameObject.SetActive(false);
									
									inGameScreenTransform.gameObject.SetActive(false);
								
									
									SaveGameSessionData();
								}
								
								
								float temp = bgFadeToBlackRenderer.color.a + constMaxFPSTest;
								Color currentColor = bgFadeToBlackRenderer.color;
								currentColor.a = temp;
								bgFadeToBlackRenderer.color = currentColor;
								
								if (bgFadeToBlackRenderer.color.a >= 1.0f)
								{
									gameInPause = false;
									needGamePauseState = false;
									
									float temp2 = 1.0f;
									Color currentColor2 = bgFadeToBlackRenderer.color;
									currentColor2.a = temp2;
									bgFadeToBlackRenderer.color = currentColor2;
										
									// At full black the arcade start level is recomputed, and
									// lives follow the same rule as on the map: 1 at a fourth
									// checkpoint, C_LIFE_INIT elsewhere. The score is reset before
									// the asset swap.
									inGameScript.RecomputeArcadeStartLevel();
									if ((InGameHandler.arcadeStartLevel != 14) && (InGameHandler.arcadeStartLevel != 28) 
										&& (InGameHandler.arcadeStartLevel != 42) && (InGameHandler.arcadeStartLevel != 56)) 
											InGameHandler.playerLife = C_LIFE_INIT;
									else InGameHandler.playerLife = 1;
									ScoreHandler.totalScore = 0;
									
									lastScore = ScoreHandler.totalScore;
									lastLife = InGameHandler.playerLife;
									
									UnloadInGameAssets();
									CleanUp();
									
									LoadMenuAssets();
									
									// The map's ENTER step sees INGAME_STATE as the previous state
									// and full black, so it rebuilds the map before fading in.
									loopMainState = ARCADE_MODE_STATE;
									loopSubState = ENTER_STATE;
									loopPrevState = INGAME_STATE;
									loopNewState = NONE;
								}
							}
							else if (actionTextFieldArcade)
							{
								// Tapping the name field on the arcade results opens the keyboard,
								// unless it is already visible.
								if (!TouchScreenKeyboard.visible) keyboard = TouchScreenKeyboard.Open(SocialGaming.playerIdentifier, TouchScreenKeyboardType.Default, false, false, false, false, "");
							}
						}
					}
				}
			}
		}
		
		
		//pause screen state update
		else if (loopMainState == PAUSE_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// The pause screen sets the cover to 0.5 directly, because game time is stopped
				// and a fade driven by constMaxFPSTest would not move.
				ActivateUI();
				
				bgFadeToBlackRenderer.enabled = true;
				float temp3 = 0.5f;
				Color currentColor3 = bgFadeToBlackRenderer.color;
				currentColor3.a = temp3;
				bgFadeToBlackRenderer.color = currentColor3;
				
				if (gameSoundsFXOn == SET_TO_ON) AudioManager.PlaySoundFX(AudioManager.UI_PAUSE);
					
				loopSubState = UPDATE_STATE;
			}

			
			else if (loopSubState == UPDATE_STATE)
			{				
				// Resume or Escape restores Time.timeScale before the button animation runs and
				// before EXIT is checked.
				if (actionResume || (Input.GetKeyDown(KeyCode.Escape)))
				{
					Time.timeScale = 1;
					
					buttonResumeScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else if (actionToMenu01)
				{
					// Time is restarted here as well, so constMaxFPSTest is nonzero again and the
					// fade to black on the way to the menu can advance.
					Time.timeScale = 1;
					
					buttonMenu01Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
			
					(inGameScript as MonoBehaviour).enabled = false;
					
					// Play is cleared before leaving. EXIT waits for the background handler to
					// report NONE before it fades.
					inGameScript.ClearHandler();
						
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			
			
			else if (loopSubState == EXIT_STATE)
			{
				// Resume switches back as soon as the button animation ends, with no screen
				// transition. The in-game ENTER step then takes the NEED_UPDATE branch and resumes
				// the music.
				if ((loopNewState == INGAME_STATE) && 
					(buttonResumeScript.state == ButtonStandardHandler.RELEASED)
					)
				{
					gameInPause = false;
					needGamePauseState = false;
				
					// The cover is turned off and set to 0, so play resumes without an overlay.
					bgFadeToBlackRenderer.enabled = false;
						
					float temp3 = 0.0f;
					Color currentColor3 = bgFadeToBlackRenderer.color;
					currentColor3.a = temp3;
					bgFadeToBlackRenderer.color = currentColor3;
					
					CleanUp();
						
					loopMainState = INGAME_STATE;
					loopSubState = ENTER_STATE;
					loopPrevState = PAUSE_STATE;
					loopNewState = NONE;
				}
				else if ((loopNewState == MAIN_STATE) && 
				 		(buttonMenu01Script.state == ButtonStandardHandler.RELEASED) && 
				 		(inGameScript.scriptBG.state == BackgroundHandler.NONE)
				 		)
				{
					// One-shot start of the trip to the menu: show loading and hide the pause
					// screen.
					if (!textLoading.gameObject.activeSelf)
					{
						textLoading.gameObject.SetActive(true);
						pauseScreenTransform.gameObject.SetActive(false);
					}
					
					
					// Fades to black from the pause overlay's 0.5. At full black the in-game
					// assets are swapped for the menu set.
					float temp = bgFadeToBlackRenderer.color.a + (constMaxFPSTest);
					Color currentColor = bgFadeToBlackRenderer.color;
					currentColor.a = temp;
					bgFadeToBlackRenderer.color = currentColor;
		
					if (bgFadeToBlackRenderer.color.a >= 1.0f)
					{
						gameInPause = false;
						needGamePauseState = false;
						
						float temp2 = 1.0f;
						Color currentColor2 = bgFadeToBlackRenderer.color;
						currentColor2.a = temp2;
						bgFadeToBlackRenderer.color = currentColor2;

						UnloadInGameAssets();
						CleanUp();
					
						LoadMenuAssets();
						
						// The main menu's ENTER step sees PAUSE_STATE as the previous state with
						// full black and tears down play state before fading in.
						loopMainState = MAIN_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = PAUSE_STATE;
						loopNewState = NONE;
					}
				}
			}
		}
		
		//game over state update
		else if (loopMainState == GAMEOVER_STATE)
		{
			if (loopSubState == ENTER_STATE)
			{
				// The game-over screen turns its UI on and keeps the cover renderer on. Both image
				// effects are switched off, so no mega or noise effect lingers.
				ActivateUI();
				
				bgFadeToBlackRenderer.enabled = true;
				
				scriptImgEffectChrAberr.enabled = false;
				scriptImgEffectNoise.enabled = false;
				
					
				loopSubState = UPDATE_STATE;
			}
			
			else if ((loopSubState == UPDATE_STATE) && 
					 (gameoverScreenScript.state == ScreenTransition.NONE)
					 )
			{

		
				// Darkens the overlay at twice the capped step, but only while it is below 0.5.
				if (bgFadeToBlackRenderer.color.a < 0.5f)
				{
					float temp = bgFadeToBlackRenderer.color.a + (constMaxFPSTest * 2);
					Color currentColor = bgFadeToBlackRenderer.color;
					currentColor.a = temp;
					bgFadeToBlackRenderer.color = currentColor;
				}

				// Retry replays the same mode after the screen fades out. The per-mode reset
				// happens in EXIT.
				if (actionRetry)
				{
					buttonRetryScript.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
	      		
					loopSubState = EXIT_STATE;
					loopNewState = INGAME_STATE;
				}
				else if (actionToMenu02 || (Input.GetKeyDown(KeyCode.Escape)))
				{
					// Going to the menu also turns the background behaviour back on. EXIT then
					// waits for its state to be NONE before fading.
					buttonMenu02Script.Init(ButtonStandardHandler.SCALE_DOWN, AudioManager.UI_BUTTON);
					
					(inGameScript.scriptBG as MonoBehaviour).enabled = true;
		
					loopSubState = EXIT_STATE;
					loopNewState = MAIN_STATE;
				}
			}
			
			
			else if (loopSubState == EXIT_STATE)
			{
				if ((loopNewState == INGAME_STATE) && 
					(buttonRetryScript.state == ButtonStandardHandler.RELEASED)
					)
				{
					// Retry waits for the button animation and the screen fade-out, then resets
					// the mode in place without changing scenes.
					if (gameoverScreenScript.state == ScreenTransition.NONE) gameoverScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (gameoverScreenScript.state == ScreenTransition.DONE)
					{	
						gameInPause = false;
						needGamePauseState = false;
						
						// Arcade recomputes its start level and applies the life rule of the map:
						// 1 at a fourth checkpoint, otherwise C_LIFE_INIT.
						if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
						{
							inGameScript.RecomputeArcadeStartLevel();
							if ((InGameHandler.arcadeStartLevel != 14) && (InGameHandler.arcadeStartLevel != 28) 
								&& (InGameHandler.arcadeStartLevel != 42) && (InGameHandler.arcadeStartLevel != 56)) 
									InGameHandler.playerLife = C_LIFE_INIT;
							else InGameHandler.playerLife = 1;
							ScoreHandler.totalScore = 0;
						
							lastScore = ScoreHandler.totalScore;
							lastLife = InGameHandler.playerLife;
						}
						else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
						{
							// Infinity goes back to 3 lives, the first level block at full share,
							// the other blocks at 0, and the level counter at 0, the same as a new
							// start from the main menu.
							InGameHandler.playerLife = 3;
							InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 1.0f;
							InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0;
							InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0;
							InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0;
							InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0;
							InGameHandler.infinityLevelCounter = 0;
							
							ScoreHandler.totalScore = 0;
						
							lastScore = ScoreHandler.totalScore;
							lastLife = InGameHandler.playerLife;
						}
						else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
						{
							// Panic goes back to 3 lives and a zero score.
							InGameHandler.playerLife = 3;
							ScoreHandler.totalScore = 0;
						
							lastScore = ScoreHandler.totalScore;
							lastLife = InGameHandler.playerLife;
						}
						
						CleanUp();
						
						// The in-game ENTER step sees GAMEOVER_STATE as the previous state, so the
						// menu scene is not unloaded a second time.
						loopMainState = INGAME_STATE;
						loopSubState = ENTER_STATE;
						loopPrevState = GAMEOVER_STATE;
						loopNewState = NONE;
					}
				}
				else if ((loopNewState == MAIN_STATE) && 
						(buttonMenu02Script.state == ButtonStandardHandler.RELEASED) && 
						(inGameScript.scriptBG.state == BackgroundHandler.NONE)
					 	)
				{
					if (gameoverScreenScript.state == ScreenTransition.NONE) gameoverScreenScript.Init(ScreenTransition.START_FADE_OUT, 6);
					else if (gameoverScreenScript.state == ScreenTransition.DONE)
					{
						// One-shot start of the trip to the menu: show loading and hide the
						// game-over screen.
						if (!textLoading.gameObject.activeSelf)
						{
							textLoading.gameObject.SetActive(true);
							gameoverScreenTransform.gameObject.SetActive(false);
						}
					
					
						// Fades to black by one capped step per frame. At full black the in-game
						// assets are swapped for the menu set.
						float temp = bgFadeToBlackRenderer.color.a + (constMaxFPSTest);
						Color currentColor = bgFadeToBlackRenderer.color;
						currentColor.a = temp;
						bgFadeToBlackRenderer.color = currentColor;
			
						if (bgFadeToBlackRenderer.color.a >= 1.0f)
						{
							gameInPause = false;
							needGamePauseState = false;
							
					
							float temp2 = 1.0f;
							Color currentColor2 = bgFadeToBlackRenderer.color;
							currentColor2.a = temp2;
							bgFadeToBlackRenderer.color = currentColor2;
						
							UnloadInGameAssets();
							CleanUp();
							
							LoadMenuAssets();
							
							// The main menu's ENTER step sees GAMEOVER_STATE as the previous state
							// with full black, so it resets play state before fading in.
							loopMainState = MAIN_STATE;
							loopSubState = ENTER_STATE;
							loopPrevState = GAMEOVER_STATE;
							loopNewState = NONE;
						}
					}
				}
			}
		}
		
	}
	
}
