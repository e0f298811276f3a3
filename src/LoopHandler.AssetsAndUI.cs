/*
 * Manages the asset lifetime and screen UI for the game loop's states. Menu and in-game assets are
 * loaded and unloaded in pairs, and CleanUp frees whatever is no longer referenced.
 * OnApplicationPause only raises a pause request flag. A polling coroutine keeps
 * isGamepadConnected and GamepadStyle current, and that flag decides whether the selector is
 * highlighted and which touch controls appear. ActivateUI first refills the per-screen navigation
 * matrices through InitUIForGamepad. It then shows the screen for loopMainState, sets the default
 * selector cell (indexUI_I, indexUI_J) and finally hides the screen for loopPrevState, so both
 * state fields must already hold the new and previous states when it runs.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
    /**
     * @brief This function is called when the application pauses or resumes.
     * See http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationPause.html
     */
    public virtual void OnApplicationPause(Boolean pause)
    {
        // Only a running game is affected: the main state must be in-game and the sub state must
        // be the update step, so pausing the application on a menu, splash or already paused
        // screen changes nothing.
        if (loopMainState == INGAME_STATE && loopSubState == UPDATE_STATE)
        {
            // Only the needGamePauseState request flag is set here, and the state change itself is
            // not made in this method. The guards stop a pause request when a game over is already
            // pending, when a pause was already requested, or when the game is already paused. A
            // resume (pause == false) is ignored, so the game stays paused until the player
            // resumes it.
            if (pause == true && needGameOverState == false && needGamePauseState == false && gameInPause == false)
                needGamePauseState = true;
        }
    }

    /**
     * @brief This function is called when the Behaviour will be quitting.
     * See http://docs.unity3d.com/ScriptReference/MonoBehaviour.OnApplicationQuit.html
     */
    public virtual void OnApplicationQuit()
    {
    }

    /**
     * @brief Unload the unused game assets from memory for the Main Menu.
     * This method is called when the game come back into Title Screen after
     * a previous session (game) in Arcade Mode/Infinity Mode/Panic Mode. 
     */
    private void UnloadUnusedGameAssets()
    {
        // The in-game handler and the social gaming module each drop their own asset references
        // first. CleanUp must come after both, because Resources.UnloadUnusedAssets can only free
        // assets that nothing references any more.
        inGameScript.UnloadUnusedGameAssets();
        // Static call on SocialGaming, so it does not depend on any instance field of this class.
        SocialGaming.UnloadUnusedGameAssets();
        
        /* Finally free memory */
        CleanUp();
    }

    /**
     * @brief Load the assets needed for Menu mode.
     */
    private void LoadMenuAssets()
    {
        /* title */
        ((SpriteRenderer)eTitleTransform.GetComponent(typeof(SpriteRenderer))).sprite = 
            ((Sprite)Resources.Load("Textures/UI_Menu/Title_Main_1024", typeof(Sprite)));
        // The Ex title sprite is loaded once into eTitleEx2Renderer and the same Sprite object is
        // reused for the first child of eTitleTransform on the next line. One Resources.Load
        // therefore serves two renderers.
        eTitleEx2Renderer.sprite = ((Sprite)Resources.Load("Textures/UI_Menu/Title_Ex_1024", typeof(Sprite)));
        ((SpriteRenderer)eTitleTransform.GetChild(0).GetComponent(typeof(SpriteRenderer))).sprite = eTitleEx2Renderer.sprite;
    }
    
    /**
     * @brief Unload the assets assigned to Menu mode.
     */
    private void UnloadMenuAssets()
    {
        /* title */
	    ((SpriteRenderer)eTitleTransform.GetComponent(typeof(SpriteRenderer))).sprite = null;
        // Setting every title renderer's sprite to null removes the scene references to the loaded
        // textures. Without this, a later CleanUp would leave these sprites in memory.
        eTitleEx2Renderer.sprite = null;
        ((SpriteRenderer)eTitleTransform.GetChild(0).GetComponent(typeof(SpriteRenderer))).sprite = null;
    }
    
    /**
     * @brief Load the assets needed for inGame.
     */
    private void LoadInGameAssets()
    {
        // Audio assets are loaded before the in-game handler's own assets. UnloadInGameAssets
        // releases them in the same order.
        AudioManager.LoadInGameAssets();
        inGameScript.LoadInGameAssets();
    }
    
    /**
     * @brief Unload the assets assigned to inGame.
     */
    private void UnloadInGameAssets()
    {
        // Mirrors LoadInGameAssets, so every asset group loaded there has a matching release here.
        AudioManager.UnloadInGameAssets();
        inGameScript.UnloadInGameAssets();
    }
    
    /**
     * @brief Release the memory not used taking advantage of the TITLE_STATE
     * in the Main Menu.
     */
    public static void CleanUp()
    {
        // Resources.UnloadUnusedAssets returns an AsyncOperation that is not awaited here, so the
        // unload may still be in progress when this method returns.
        Resources.UnloadUnusedAssets();
        // Forces a full managed garbage collection right away. It is costly, so the method is
        // meant for quiet moments such as the title screen rather than during play.
        GC.Collect();
    }
    
    /**
     * @brief Initialize all the struct objects used to work with the gamepad.
     */
    public virtual void InitUIForGamepad()
    {
        // Each screen has a two-dimensional matrix of button scripts, indexed as [indexUI_I,
        // indexUI_J], and gamepad navigation moves through it. Cells that are not assigned here
        // keep their earlier value, which is null for a fresh array. The default selector cells
        // chosen in ActivateUI must be among the cells filled here.
        titleScreenMatrixUI[0, 4] = buttonStartScript;
        
        // Column 0, rows 4 to 7, all hold the same back button. Moving up or down anywhere in that
        // column therefore always lands on Back.
        mainScreenMatrixUI[0, 4] = buttonBack01Script;
        mainScreenMatrixUI[0, 5] = buttonBack01Script;
        mainScreenMatrixUI[0, 6] = buttonBack01Script;
        mainScreenMatrixUI[0, 7] = buttonBack01Script;
        mainScreenMatrixUI[2, 4] = buttonArcadeModeScript;
        mainScreenMatrixUI[2, 5] = buttonInfinityModeScript;
        mainScreenMatrixUI[2, 6] = buttonSurvivalModeScript;
        mainScreenMatrixUI[2, 7] = buttonSocialGamingScript;
        // Row 7 holds several buttons side by side: How To Play at column 1, Social Gaming at 2,
        // Settings at 3 and More Games at 4.
        mainScreenMatrixUI[3, 7] = buttonSettingsScript;
        mainScreenMatrixUI[4, 7] = buttonMoreGamesScript;
        mainScreenMatrixUI[1, 7] = buttonHowToPlayScript;
        
        // In the settings screen, Back sits at row 3, above Music at row 4. Row 4 is the default
        // cell that ActivateUI selects for this screen.
        settingsScreenMatrixUI[0, 3] = buttonBack02Script;
        settingsScreenMatrixUI[0, 4] = buttonMusicEnableScript;
        settingsScreenMatrixUI[0, 5] = buttonSoundFxEnableScript;
        settingsScreenMatrixUI[0, 6] = buttonClearDataScript;
        
        socialGamingScreenMatrixUI[0, 4] = buttonBack03Script;
        socialGamingScreenMatrixUI[0, 5] = buttonLeaderboardsScript;
        socialGamingScreenMatrixUI[0, 6] = buttonAchievementsScript;

        leaderboardsScreenMatrixUI[0, 4] = buttonBack04Script;
        leaderboardsScreenMatrixUI[0, 5] = buttonLeaderboardArcadeScript;
        leaderboardsScreenMatrixUI[0, 6] = buttonLeaderboardInfinityScript;
        leaderboardsScreenMatrixUI[0, 7] = buttonLeaderboardPanicScript;
        // The leaderboard page arrows are placed only for the local platform with online mode
        // enabled. This is the same condition ActivateUI uses to show those arrows, so the gamepad
        // cannot navigate to a hidden button.
        if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled == true)
        {
            leaderboardsScreenMatrixUI[0, 8] = buttonLDBUpArrowScript;
            leaderboardsScreenMatrixUI[0, 9] = buttonLDBDownArrowScript;
        }

        achievementsScreenMatrixUI[0, 4] = buttonBack05Script;
        achievementsScreenMatrixUI[0, 5] = buttonACHUpArrowScript;
        achievementsScreenMatrixUI[0, 6] = buttonACHDownArrowScript;

        howToPlayScreenMatrixUI[0, 4] = buttonBack06Script;
        howToPlayScreenMatrixUI[1, 4] = buttonHTPLeftArrowScript;
        howToPlayScreenMatrixUI[2, 4] = buttonHTPRightArrowScript;

        arcadeModeScreenMatrixUI[0, 4] = buttonBack07Script;
        arcadeModeScreenMatrixUI[3, 4] = buttonPlayScript;
        
        // The Done button depends on the game mode at the moment of the call. ActivateUI calls
        // this method on every transition, so the cell follows the current mode. If the mode
        // matches none of the three checks, cell [0,4] keeps its previous content.
        if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
            inGameScreenMatrixUI[0, 4] = buttonArcadeGameDoneScript;
        else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE || InGameHandler.gameMode == InGameHandler.PANIC_MODE)
            inGameScreenMatrixUI[0, 4] = buttonInfinityGameDoneScript;

        // Resume sits at [0,4] and Menu directly below it at [0,5]. [0,4] is the pause screen's
        // default cell.
        pauseScreenMatrixUI[0, 4] = buttonResumeScript;
        pauseScreenMatrixUI[0, 5] = buttonMenu01Script;
        
        gameoverScreenMatrixUI[0, 4] = buttonRetryScript;
        gameoverScreenMatrixUI[0, 5] = buttonMenu02Script;
    }

    /**
     * @brief Run this function continuously each 1.0 seconds via the CoRoutine
     * method. Call it in this way: StartCoroutine(CheckForGamepadConnected(1.0)).
     */
    public virtual IEnumerator CheckForGamepadConnected(float waitTime)
    {
        // The loop never ends by itself. It polls every waitTime seconds until the coroutine is
        // stopped or its MonoBehaviour is disabled or destroyed.
        while (true)
        {
            // Only the first joystick name is examined. Other connected controllers never affect
            // the result.
            String[] joystickNames = Input.GetJoystickNames();
            // A null array, an empty array or a null first entry all become an empty string.
            // Because an empty name counts as no controller, an empty-string entry in the first
            // slot also reports the gamepad as disconnected.
            String deviceName = (joystickNames != null && joystickNames.Length > 0 && joystickNames[0] != null) ? joystickNames[0] : "";

            /* Controller connected -> test for Xbox 360 controller */
            if (deviceName.Length > 0)
            {
                // The style checks read fixed positions in the device name. A name of at least 20
                // characters with "IG" at positions 18 and 19 gives XBOX360_FOR_WIN. Otherwise, a
                // name of at least 8 characters with "Wire" at positions 4 to 7 gives
                // XBOX360_FOR_MAC. Any other non-empty name also falls back to XBOX360_FOR_WIN.
                // The length guards run first, so Substring never reads past the end of the name.
                isGamepadConnected = true;

                /* Test for XInput -> Xbox 360 Controller */
                if (deviceName.Length >= 20 && deviceName.Substring(18, 2).CompareTo("IG") == 0)
                    GamepadStyle = XBOX360_FOR_WIN;
                /* Test for OS X (Yosemite) -> Xbox 360 Wireless Controller */
                else if (deviceName.Length >= 8 && deviceName.Substring(4, 4).CompareTo("Wire") == 0)
                    GamepadStyle = XBOX360_FOR_MAC;
                /* Test for Linux -> Xbox 360 Wireless Controller */
                else
                    GamepadStyle = XBOX360_FOR_WIN;
            }
            else
            {
                isGamepadConnected = false;
                // -1 is used as the "no style" value whenever no controller is detected.
                GamepadStyle = -1;
            }

            // Between polls the flags can be stale by up to waitTime seconds. With 1.0 as
            // waitTime, a controller that is unplugged is noticed within about one second.
            yield return new WaitForSeconds(waitTime);
        }
    }

    /**
     * @brief Initialize or activate the UI for selected State.
     */
    private void ActivateUI()
    {
        /* Update the UI#Matrix accordly with Gamepad/Touch Screen/Keyboard keys */
        InitUIForGamepad();

        // Exactly one branch runs, chosen by loopMainState, and an unknown state activates
        // nothing. Most branches follow the same pattern: activate the screen root, start its
        // fade-in, set the default selector cell, turn the old selector back to white, look up the
        // new one and tint it yellow only when a gamepad is connected. After the branch, the root
        // of the screen named by loopPrevState is hidden.
        if (loopMainState == SPLASH_STATE)
        {
            /* Splash Screen UI */
            splashScreenTransform.gameObject.SetActive(true);

            // The splash screen turns on both the fade-to-black layer and the static background.
            bgFadeToBlackRenderer.gameObject.SetActive(true);
            bgStaticRenderer.gameObject.SetActive(true);
        }
        else if (loopMainState == TITLE_STATE)
        {
            titleScreenTransform.gameObject.SetActive(true);

            // The title screen fades in with a duration of 2.0, while every other screen that
            // calls Init uses 6.0.
            titleScreenScript.Init(ScreenTransition.START_FADE_IN, 2.0f);

            eTitleTransform.gameObject.SetActive(true);
            eTitleSphereFxTransform.gameObject.SetActive(true);
            
            // The default cell [0,4] is the Start button, set as titleScreenMatrixUI[0,4] in
            // InitUIForGamepad.
            indexUI_I = 0;
            indexUI_J = 4;
            /* Initial (default) position is the Start! button for the TITLE_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            // If the previously selected renderer was not reset to white, two buttons would look
            // selected at once. The new cell must be filled, because GetComponent is called on it
            // directly.
            selectorUIRenderer = (SpriteRenderer)titleScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == MAIN_STATE)
        {
            mainScreenTransform.gameObject.SetActive(true);

            mainScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);

            bgStaticRenderer.gameObject.SetActive(true);
            // On N3DS the title graphic stays visible on the main menu. On every other platform it
            // is hidden there, while the sphere effect is shown on all platforms.
            if (devicePlatform != PLATFORM_N3DS)
                eTitleTransform.gameObject.SetActive(false);
            else
                eTitleTransform.gameObject.SetActive(true);
            eTitleSphereFxTransform.gameObject.SetActive(true);
            
            // The default cell [2,4] is the Arcade Mode button in the main matrix.
            indexUI_I = 2;
            indexUI_J = 4;
            /* Initial (default) position is the Arcade Mode button for the MAIN_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)mainScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == SETTINGS_STATE)
        {
            settingsScreenTransform.gameObject.SetActive(true);

            settingsScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);
        
            // Each toggle button's first child holds a TextMesh, and its label is rewritten from
            // the saved setting every time the screen opens. Any value other than SET_TO_ON
            // displays "OFF".
            if (gameMusicOn == SET_TO_ON)
                ((TextMesh)((Transform)buttonMusicEnableRenderer.GetComponent(typeof(Transform))).GetChild(0).GetComponent(typeof(TextMesh))).text = "ON";
            else
                ((TextMesh)((Transform)buttonMusicEnableRenderer.GetComponent(typeof(Transform))).GetChild(0).GetComponent(typeof(TextMesh))).text = "OFF";
        
            if (gameSoundsFXOn == SET_TO_ON)
                ((TextMesh)((Transform)buttonSoundFxEnableRenderer.GetComponent(typeof(Transform))).GetChild(0).GetComponent(typeof(TextMesh))).text = "ON";
            else
                ((TextMesh)((Transform)buttonSoundFxEnableRenderer.GetComponent(typeof(Transform))).GetChild(0).GetComponent(typeof(TextMesh))).text = "OFF";
        
            // The default cell [0,4] is the Music toggle, one row below Back at [0,3].
            indexUI_I = 0;
            indexUI_J = 4;
            /* Initial (default) position is the Music Enable button for the SETTINGS_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)settingsScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == SOCIAL_GAMING_STATE)
        {
            socialGamingScreenTransform.gameObject.SetActive(true);
            
            socialGamingScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);
            
            // The default cell [0,5] is the Leaderboards button, not Back at [0,4].
            indexUI_I = 0;
            indexUI_J = 5;
            /* Initial (default) position is the Leaderboards button for the SOCIAL_GAMING_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)socialGamingScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == LEADERBOARDS_STATE)
        {
            leaderboardsScreenTransform.gameObject.SetActive(true);

            leaderboardsScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);

            /* Check the keyboards then screens configurations */
            if (isGamepadConnected == false)
            {
                // Without a gamepad, only the Arcade tab is fully lit. Color.white * 0.5f
                // multiplies all four channels, giving RGBA (0.5, 0.5, 0.5, 0.5), so the other two
                // tabs are dimmed and half transparent. With a gamepad, all three tabs are shown
                // at full white.
                buttonLeaderboardArcadeRenderer.color = Color.white;
                buttonLeaderboardInfinityRenderer.color = Color.white * 0.5f;
                buttonLeaderboardPanicRenderer.color = Color.white * 0.5f;
            }
            else
            {
                buttonLeaderboardArcadeRenderer.color = Color.white;
                buttonLeaderboardInfinityRenderer.color = Color.white;
                buttonLeaderboardPanicRenderer.color = Color.white;
            }
            
            
            // The best-player texts, page count and page arrows appear only under the same
            // condition that placed the arrows in the matrix.
            if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled == true)
            {
                textBestPlayerName.gameObject.SetActive(true);
                textBestPlayerScore.gameObject.SetActive(true);
                textLDBPageCount.gameObject.SetActive(true);
                buttonLDBUpArrowRenderer.gameObject.SetActive(true);
                buttonLDBDownArrowRenderer.gameObject.SetActive(true);
            }
            else
            {
                textBestPlayerName.gameObject.SetActive(false);
                textBestPlayerScore.gameObject.SetActive(false);
                textLDBPageCount.gameObject.SetActive(false);
                buttonLDBUpArrowRenderer.gameObject.SetActive(false);
                buttonLDBDownArrowRenderer.gameObject.SetActive(false);
            }
            
            
            // The default cell [0,5] holds the Arcade leaderboard button, which matches the tab
            // lit at full brightness above.
            indexUI_I = 0;
            indexUI_J = 5;
            /* Initial (default) position is the Arcade button for the LEADERBOARD_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)leaderboardsScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == ACHIEVEMENTS_STATE)
        {
            achievementsScreenTransform.gameObject.SetActive(true);

            achievementsScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);
        
            // The default cell [0,6] is the down arrow, so scrolling the achievements list is the
            // first gamepad action offered.
            indexUI_I = 0;
            indexUI_J = 6;
            /* Initial (default) position is the Arrow Down button for the ACHIEVEMENTS_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)achievementsScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == HOW_TO_PLAY_STATE)
        {
            howToPlayScreenTransform.gameObject.SetActive(true);

            howToPlayScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);
        
            // The default cell [2,4] is the right arrow, one column to the right of the left arrow
            // at [1,4].
            indexUI_I = 2;
            indexUI_J = 4;
            /* Initial (default) position is the Right button for the HOW_TO_PLAY_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)howToPlayScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == ARCADE_MODE_STATE)
        {
            arcadeModeScreenTransform.gameObject.SetActive(true);

            arcadeModeScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);

            // On N3DS the title graphic is shown again here, since the in-game branch hides it on
            // that platform.
            if (devicePlatform == PLATFORM_N3DS)
                eTitleTransform.gameObject.SetActive(true);
            eTitleSphereFxTransform.gameObject.SetActive(true);
            
            // The default cell [3,4] is the Play button, with Back at [0,4] in the same row.
            indexUI_I = 3;
            indexUI_J = 4;
            /* Initial (default) position is the Play! button for the ARCADE_MODE_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)arcadeModeScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;

            bgStaticRenderer.gameObject.SetActive(true);
        }
        else if (loopMainState == INGAME_STATE)
        {
            inGameScreenTransform.gameObject.SetActive(true);

            // On non-N3DS platforms the static background is hidden during play. On N3DS the title
            // is hidden instead and the background stays as it was. The sphere effect is hidden on
            // every platform.
            if (devicePlatform != PLATFORM_N3DS)
                bgStaticRenderer.gameObject.SetActive(false);
            if (devicePlatform == PLATFORM_N3DS)
                eTitleTransform.gameObject.SetActive(false);
            eTitleSphereFxTransform.gameObject.SetActive(false);
            
            // In Panic mode, the background and foreground of the FTL bar are hidden unless the
            // player is in the PANIC_MEGA state. In every other mode they are always shown.
            if (InGameHandler.gameMode == InGameHandler.PANIC_MODE &&
                PlayerHandler.state != PlayerHandler.PANIC_MEGA)
                eFTLBarBackgroundRenderer.gameObject.SetActive(false);
            else
                eFTLBarBackgroundRenderer.gameObject.SetActive(true);
                
            if (InGameHandler.gameMode == InGameHandler.PANIC_MODE &&
                PlayerHandler.state != PlayerHandler.PANIC_MEGA)
                eFTLBarForegroundRenderer.gameObject.SetActive(false);
            else
                eFTLBarForegroundRenderer.gameObject.SetActive(true);

            // Both boss bars and, further down, all boss texts start hidden each time the in-game
            // screen is activated.
            eBOSSBarBackgroundRenderer.gameObject.SetActive(false);
            eBOSSBarForegroundRenderer.gameObject.SetActive(false);
            
            // The first matching branch wins. On non-N3DS, outside Panic mode and with a gamepad,
            // the pause button is hidden. Otherwise, any device that supports touch shows it,
            // because the second and third branches both set it active. With no touch support and
            // no first-branch match, the button keeps its previous active state.
            if (devicePlatform != PLATFORM_N3DS && InGameHandler.gameMode != InGameHandler.PANIC_MODE && isGamepadConnected == true)
                buttonPauseRenderer.gameObject.SetActive(false);
            else if (devicePlatform != PLATFORM_N3DS && InGameHandler.gameMode == InGameHandler.PANIC_MODE && Input.touchSupported == true)
                buttonPauseRenderer.gameObject.SetActive(true);
            else if (Input.touchSupported == true)
                buttonPauseRenderer.gameObject.SetActive(true);
            
            // On N3DS the extra info panel is always shown. Hint 01 is shown outside Panic mode
            // and hint 02 in Panic mode, and on other platforms both hints are hidden.
            if (devicePlatform == PLATFORM_N3DS)
                eExtraInfoN3DSTransform.gameObject.SetActive(true);
            if (devicePlatform == PLATFORM_N3DS && InGameHandler.gameMode != InGameHandler.PANIC_MODE)
                eGameHint01N3DSTransform.gameObject.SetActive(true);
            else
                eGameHint01N3DSTransform.gameObject.SetActive(false);
            if (devicePlatform == PLATFORM_N3DS && InGameHandler.gameMode == InGameHandler.PANIC_MODE) 
                eGameHint02N3DSTransform.gameObject.SetActive(true);
            else
                eGameHint02N3DSTransform.gameObject.SetActive(false);
            
            if (devicePlatform == PLATFORM_N3DS)
            {
                // On a boss level, hint 01 and all boss hints are hidden first, and then at most
                // one boss hint is shown. In Arcade mode the choice depends on arcadeStartLevel,
                // and each list of levels steps by 14. For example, level 29 shows Boss 01, 35
                // shows Boss 02 and 42 shows Boss 03, while a level in none of the lists shows no
                // boss hint. Infinity mode always shows its own boss hint, and Panic mode shows
                // none.
                if (EnemyGenerator.isBossLevel == true)
                {
                    eGameHint01N3DSTransform.gameObject.SetActive(false);
                    eGameHintArcadeBoss01N3DSTransform.gameObject.SetActive(false);
                    eGameHintArcadeBoss02N3DSTransform.gameObject.SetActive(false);
                    eGameHintArcadeBoss03N3DSTransform.gameObject.SetActive(false);
                    eGameHintInfinityBoss01N3DSTransform.gameObject.SetActive(false);
                    
                    if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
                    {
                        if (InGameHandler.arcadeStartLevel == 14 || InGameHandler.arcadeStartLevel == 28 ||
                            InGameHandler.arcadeStartLevel == 42 || InGameHandler.arcadeStartLevel == 56)
                            eGameHintArcadeBoss03N3DSTransform.gameObject.SetActive(true);
                        else if (InGameHandler.arcadeStartLevel == 1 || InGameHandler.arcadeStartLevel == 15 ||
                            InGameHandler.arcadeStartLevel == 29 || InGameHandler.arcadeStartLevel == 43)
                            eGameHintArcadeBoss01N3DSTransform.gameObject.SetActive(true);
                        else if (InGameHandler.arcadeStartLevel == 7 || InGameHandler.arcadeStartLevel == 21 ||
                            InGameHandler.arcadeStartLevel == 35 || InGameHandler.arcadeStartLevel == 49)
                            eGameHintArcadeBoss02N3DSTransform.gameObject.SetActive(true);
                    }
                    else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
                        eGameHintInfinityBoss01N3DSTransform.gameObject.SetActive(true);
                }
                else
                {
                    // On a non-boss level, every boss hint is hidden and the normal hints set
                    // above are left unchanged.
                    eGameHintArcadeBoss01N3DSTransform.gameObject.SetActive(false);
                    eGameHintArcadeBoss02N3DSTransform.gameObject.SetActive(false);
                    eGameHintArcadeBoss03N3DSTransform.gameObject.SetActive(false);
                    eGameHintInfinityBoss01N3DSTransform.gameObject.SetActive(false);
                }
            }
            
            // Score and life texts are always shown. The FTL text is hidden only in Panic mode, in
            // line with the FTL bar rule above.
            textScore.gameObject.SetActive(true);
            textLife.gameObject.SetActive(true);
            if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
                textFTL.gameObject.SetActive(false);
            else
                textFTL.gameObject.SetActive(true);
            textBOSS.gameObject.SetActive(false);
            textBOSSAttack.gameObject.SetActive(false);
            textBOSSAttackName.gameObject.SetActive(false);

            /* Well Done ! message */
            ((Transform)textArcadeWorldIDCompleted.GetComponent(typeof(Transform))).parent.parent.gameObject.SetActive(false);
            ((Transform)textInfintiyFinalGameScore.GetComponent(typeof(Transform))).parent.parent.gameObject.SetActive(false);

            // The virtual stick and its two buttons are used only without a gamepad and on a
            // touch-capable device, except in Panic mode on hardware with a gyroscope or
            // accelerometer. For example, Panic mode on a touch phone with an accelerometer hides
            // the stick, while Arcade mode on the same phone shows it.
            if (isGamepadConnected == false)
            {
                if ((!(InGameHandler.gameMode == InGameHandler.PANIC_MODE && (SystemInfo.supportsGyroscope == true || SystemInfo.supportsAccelerometer == true))) &&
                    Input.touchSupported == true)
                {
                    eVStickTransform.gameObject.SetActive(true);
                    eVStickButtonScript1.Enable();
                    eVStickButtonScript2.Enable();
                }
                else
                {
                    // Disable is called on both stick buttons along with hiding the stick's root,
                    // so they stop taking input as well as disappearing.
                    eVStickTransform.gameObject.SetActive(false);
                    eVStickButtonScript1.Disable();
                    eVStickButtonScript2.Disable();
                }
            
            }
            else
            {
                eVStickTransform.gameObject.SetActive(false);
                eVStickButtonScript1.Disable();
                eVStickButtonScript2.Disable();
            }

            // The default cell [0,4] is the Done button that InitUIForGamepad chose for the
            // current game mode just before this method's branch ran.
            indexUI_I = 0;
            indexUI_J = 4;
            /* Initial (default) position is the Done! button for the INGAME_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)inGameScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == PAUSE_STATE)
        {
            // The pause screen is activated without a fade-in Init call, unlike the other screens,
            // so it appears immediately.
            pauseScreenTransform.gameObject.SetActive(true);

            indexUI_I = 0;
            indexUI_J = 4;
            /* Initial (default) position is the Resume! button for the PAUSE_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)pauseScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        else if (loopMainState == GAMEOVER_STATE)
        {
            gameoverScreenTransform.gameObject.SetActive(true);

            // The game-over screen fades in with the same 6.0 duration as the menus.
            gameoverScreenScript.Init(ScreenTransition.START_FADE_IN, 6.0f);
        
            // The default cell [0,4] is Retry, and Menu sits below it at [0,5].
            indexUI_I = 0;
            indexUI_J = 4;
            /* Initial (default) position is the Retry! button for the GAMEOVER_STATE */
            if (selectorUIRenderer != null)
                selectorUIRenderer.color = Color.white;
            selectorUIRenderer = (SpriteRenderer)gameoverScreenMatrixUI[indexUI_I, indexUI_J].GetComponent(typeof(SpriteRenderer));
            // The yellow tint appears only with a connected gamepad. On touch or keyboard input,
            // the selector stays white even though selectorUIRenderer points at Retry.
            if (isGamepadConnected)
                selectorUIRenderer.color = Color.yellow;
        }
        
        /* Deactivate UI for the previous state */
        if (loopPrevState == SPLASH_STATE)
            splashScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == TITLE_STATE)
            titleScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == MAIN_STATE)
            mainScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == SETTINGS_STATE)
            settingsScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == SOCIAL_GAMING_STATE)
            socialGamingScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == LEADERBOARDS_STATE)
            leaderboardsScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == ACHIEVEMENTS_STATE)
            achievementsScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == HOW_TO_PLAY_STATE)
            howToPlayScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == ARCADE_MODE_STATE)
            arcadeModeScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == INGAME_STATE)
            inGameScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == PAUSE_STATE)
            pauseScreenTransform.gameObject.SetActive(false);
        else if (loopPrevState == GAMEOVER_STATE)
            gameoverScreenTransform.gameObject.SetActive(false);
    }
} // LoopHandler
