/*
 * Adjusts the LoopHandler UI for the N3DS dual-screen layout, sets the static license flag from
 * Unity's genuine check, and runs a coroutine that switches the UI between gamepad and touch
 * modes. The layout method first places elements at fixed positions, then scales x positions of
 * many elements, clamps four of them, and stretches achievement entries vertically. The coroutine
 * is a Boo generator: CheckGamepadGenerator only stores waitTime and the owning LoopHandler, and
 * CheckGamepadEnumerator does the polling. Its state is shared through LoopHandler statics such as
 * isGamepadConnected and needGamePauseState, and it changes instance renderers, texts and
 * virtual-stick scripts directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class LoopHandler : MonoBehaviour {
    /// <summary>
    /// The order of steps matters: absolute positions are set first, the x multiplications then act
    /// on those values, and the -12.85 clamps run last so they win. For example, the pause button
    /// is first placed at x 13.95 and then ends at 13.95 * 0.895 = 12.48525. Each call multiplies
    /// the current x positions again, so a second call would move those elements a second time.
    /// </summary>
    void AdjustUIToN3DSDualScreen() {
        // scaleShrinkX (1.115) is used on the fade background scale and on the score and life text
        // x positions. scaleShrinkY (0.895) is used on the x positions of buttons and other text.
        float scaleShrinkX = 1.115f;
        float scaleShrinkY = 0.895f;
        eTitleTransform.localPosition = Vector3.zero;
        buttonPauseRenderer.GetComponent<Transform>().localPosition = new Vector3(13.95f, -7.7f, 0f);
        buttonPauseRenderer.GetComponent<Transform>().localScale = new Vector3(4.5f, 4.5f, 4.5f);
        buttonResumeRenderer.GetComponent<Transform>().localPosition = new Vector3(0f, 2f, 0f);
        buttonRetryRenderer.GetComponent<Transform>().localPosition = new Vector3(0f, 2f, 0f);
        buttonMenu01Renderer.GetComponent<Transform>().localPosition = new Vector3(0f, -2.5f, 0f);
        buttonMenu02Renderer.GetComponent<Transform>().localPosition = new Vector3(0f, -2.5f, 0f);
        buttonArcadeGameDoneRenderer.GetComponent<Transform>().localPosition = new Vector3(0f, -1.4f, 0f);
        buttonArcadeGameDoneRenderer.GetComponent<Transform>().localScale = new Vector3(1.25f, 1.25f, 1.25f);
        buttonInfinityGameDoneRenderer.GetComponent<Transform>().localPosition = new Vector3(0f, -1.4f, 0f);
        buttonInfinityGameDoneRenderer.GetComponent<Transform>().localScale = new Vector3(1.25f, 1.25f, 1.25f);
        textPause.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
        textGameOver.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
        textFieldArcadeCollider.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
        textFieldArcadeCollider.GetComponent<Transform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
        textFieldInfinityCollider.GetComponent<Transform>().localPosition = new Vector3(0f, 0f, 0f);
        textFieldInfinityCollider.GetComponent<Transform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
        // This is the same pairing the coroutine uses when a gamepad connects: the A-button icon
        // is made active and the start text gets the gap-filled "Press ... to Start!" string.
        eButtonATransform.gameObject.SetActive(true);
        textStartGame.text = "Press    to Start!";
        textStartGameShadow.text = "Press    to Start!";
        // The arcade and infinity text-field colliders are shown only when SocialGaming.platform
        // is LOCAL and hidden on every other platform.
        if (SocialGaming.platform == SocialGaming.LOCAL) {
            textFieldArcadeCollider.gameObject.SetActive(true);
            textFieldInfinityCollider.gameObject.SetActive(true);
        }
        else {
            textFieldArcadeCollider.gameObject.SetActive(false);
            textFieldInfinityCollider.gameObject.SetActive(false);
        }
        // The *= scales all three axes, so a scale of (10, 10, 1) becomes (11.15, 11.15, 1.115).
        bgFadeToBlackRenderer.GetComponent<Transform>().localScale *= scaleShrinkX;
        // localPosition returns a Vector3 struct, so each element is read into position, changed,
        // and written back; changing the returned value in place would not move the transform.
        Vector3 position;
        position = buttonBack01Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack01Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack02Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack02Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack03Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack03Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack04Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack04Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack05Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack05Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack06Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack06Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonBack07Renderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonBack07Renderer.GetComponent<Transform>().localPosition = position;
        position = buttonMoreGamesRenderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonMoreGamesRenderer.GetComponent<Transform>().localPosition = position;
        position = buttonPlayRenderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonPlayRenderer.GetComponent<Transform>().localPosition = position;
        position = buttonPauseRenderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonPauseRenderer.GetComponent<Transform>().localPosition = position;
        position = buttonACHUpArrowRenderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonACHUpArrowRenderer.GetComponent<Transform>().localPosition = position;
        position = buttonACHDownArrowRenderer.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        buttonACHDownArrowRenderer.GetComponent<Transform>().localPosition = position;
        position = textGameVersion.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        textGameVersion.GetComponent<Transform>().localPosition = position;
        position = textACHPageCount.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkY;
        textACHPageCount.GetComponent<Transform>().localPosition = position;
        // Score and life text use the larger factor, so they move away from the center: an x of 10
        // becomes 11.15 and -10 becomes -11.15.
        position = textScore.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkX;
        textScore.GetComponent<Transform>().localPosition = position;
        position = textLife.GetComponent<Transform>().localPosition;
        position.x = position.x * scaleShrinkX;
        textLife.GetComponent<Transform>().localPosition = position;
        // Any of these four elements whose x is right of -12.85 is set to exactly -12.85, while
        // positions already at or left of it are kept. For example, -14 * 0.895 = -12.53 is
        // greater than -12.85, so it becomes -12.85.
        if (!(buttonBack05Renderer.GetComponent<Transform>().localPosition.x <= -12.85f)) {
            position = buttonBack05Renderer.GetComponent<Transform>().localPosition;
            position.x = -12.85f;
            buttonBack05Renderer.GetComponent<Transform>().localPosition = position;
        }
        if (!(buttonACHUpArrowRenderer.GetComponent<Transform>().localPosition.x <= -12.85f)) {
            position = buttonACHUpArrowRenderer.GetComponent<Transform>().localPosition;
            position.x = -12.85f;
            buttonACHUpArrowRenderer.GetComponent<Transform>().localPosition = position;
        }
        if (!(buttonACHDownArrowRenderer.GetComponent<Transform>().localPosition.x <= -12.85f)) {
            position = buttonACHDownArrowRenderer.GetComponent<Transform>().localPosition;
            position.x = -12.85f;
            buttonACHDownArrowRenderer.GetComponent<Transform>().localPosition = position;
        }
        if (!(textACHPageCount.GetComponent<Transform>().localPosition.x <= -12.85f)) {
            position = textACHPageCount.GetComponent<Transform>().localPosition;
            position.x = -12.85f;
            textACHPageCount.GetComponent<Transform>().localPosition = position;
        }
        // The four blocks below repeat for achievement pages 0 to 3, so achPageEntriesList needs
        // at least four entries. Each block takes the first child of a page and visits that
        // child's direct children.
        Transform child = null;
        Transform entriesRoot = null;
        Transform childTransform = null;
        object current;
        Vector3 scale;
        entriesRoot = achPageEntriesList[0].GetChild(0);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(entriesRoot);
        while (enumerator.MoveNext()) {
            current = enumerator.Current;
            // An enumerated item that is not already a Transform is coerced with the Boo runtime
            // before the cast.
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            child = (Transform)current;
            childTransform = child.GetComponent<Transform>();
            UnityRuntimeServices.Update(enumerator, child);
            scale = childTransform.localScale;
            // Only the y scale is replaced, with the fixed value 1.1 rather than a multiple, so x
            // and z stay as they were and repeated calls give the same y.
            scale.y = 1.1f;
            childTransform.localScale = scale;
        }
        entriesRoot = achPageEntriesList[1].GetChild(0);
        enumerator = UnityRuntimeServices.GetEnumerator(entriesRoot);
        while (enumerator.MoveNext()) {
            current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            child = (Transform)current;
            childTransform = child.GetComponent<Transform>();
            UnityRuntimeServices.Update(enumerator, child);
            scale = childTransform.localScale;
            scale.y = 1.1f;
            childTransform.localScale = scale;
        }
        entriesRoot = achPageEntriesList[2].GetChild(0);
        enumerator = UnityRuntimeServices.GetEnumerator(entriesRoot);
        while (enumerator.MoveNext()) {
            current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            child = (Transform)current;
            childTransform = child.GetComponent<Transform>();
            UnityRuntimeServices.Update(enumerator, child);
            scale = childTransform.localScale;
            scale.y = 1.1f;
            childTransform.localScale = scale;
        }
        entriesRoot = achPageEntriesList[3].GetChild(0);
        enumerator = UnityRuntimeServices.GetEnumerator(entriesRoot);
        while (enumerator.MoveNext()) {
            current = enumerator.Current;
            if (!(current is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            child = (Transform)current;
            childTransform = child.GetComponent<Transform>();
            UnityRuntimeServices.Update(enumerator, child);
            scale = childTransform.localScale;
            scale.y = 1.1f;
            childTransform.localScale = scale;
        }
    }

    /// <summary>
    /// isAppLicensed becomes false only when the platform is iOS, Android or Windows, Unity reports
    /// that a genuine check is available, and Application.genuine is false. Every other path sets
    /// it to true.
    /// </summary>
    void AntiPiracyCheck() {
        if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS) {
            if (Application.genuineCheckAvailable) {
                if (!Application.genuine) LoopHandler.isAppLicensed = false;
                else
                    LoopHandler.isAppLicensed = true;
            }
            else
                LoopHandler.isAppLicensed = true;
        }
        else
            LoopHandler.isAppLicensed = true;
    }

    public virtual void Main() { }

    /// <summary>
    /// Each GetEnumerator call builds a new CheckGamepadEnumerator with the same waitTime and
    /// owner, so every coroutine started from one generator polls on its own.
    /// </summary>
    [Serializable]
    internal sealed class CheckGamepadGenerator : Boo.Lang.GenericGenerator<WaitForSeconds> {
        internal float waitTime;
        internal LoopHandler self;

        public CheckGamepadGenerator(float waitTime, LoopHandler self) {
            this.waitTime = waitTime;
            this.self = self;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator() {
            return new LoopHandler.CheckGamepadGenerator.CheckGamepadEnumerator(waitTime, self);
        }

        [Serializable]
        internal sealed class CheckGamepadEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator {
            /// <summary>
            /// Refilled from Input.GetJoystickNames on every MoveNext, so it holds only the latest
            /// poll.
            /// </summary>
            internal string[] joystickNames;
            internal float waitTime;
            internal LoopHandler self;

            public CheckGamepadEnumerator(float waitTime, LoopHandler self) {
                this.waitTime = waitTime;
                this.self = self;
            }

            /// <summary>
            /// A _state of 1 ends the sequence. Any other call runs the whole poll below again and
            /// then yields, so the coroutine keeps polling every waitTime seconds until it returns
            /// false.
            /// </summary>
            public override bool MoveNext() {
                if (_state == 1)
                    return false;
                joystickNames = Input.GetJoystickNames();
                // A gamepad counts as present only if the name list is non-empty and its first
                // name is not empty, so a list whose first entry is empty counts as disconnected.
                if (UnityScript.Lang.Extensions.get_length((System.Array)joystickNames) > 0 && joystickNames[0] != string.Empty) {
                    // This branch acts only on the change from disconnected to connected. Later
                    // polls while a gamepad stays connected change nothing.
                    if (!LoopHandler.isGamepadConnected) {
                        LoopHandler.isGamepadConnected = true;
                        // The selection returns to arcade mode. The leaderboard label changes only
                        // on the LOCAL platform: Top 100 when local online play is on and Top 10
                        // when it is off.
                        self.currentSelectedLeaderboard = InGameHandler.ARCADE_MODE;
                        if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled)
                            self.textLeaderboardName.text = "Arcade Mode - Top 100";
                        else if (SocialGaming.platform == SocialGaming.LOCAL && !SocialGaming.localOnlineEnabled)
                            self.textLeaderboardName.text = "Arcade Mode - Top 10";
                        // In gamepad mode all three leaderboard buttons are full white, while the
                        // disconnect branch dims infinity and panic.
                        self.buttonLeaderboardArcadeRenderer.color = Color.white;
                        self.buttonLeaderboardInfinityRenderer.color = Color.white;
                        self.buttonLeaderboardPanicRenderer.color = Color.white;
                        self.UpdateLeaderboardUI();
                        if (self.selectorUIRenderer != null)
                            self.selectorUIRenderer.color = Color.yellow;
                        self.eGamepadNaviTransform.gameObject.SetActive(true);
                        self.eButtonATransform.gameObject.SetActive(true);
                        self.textStartGame.text = "Press    to Start!";
                        self.textStartGameShadow.text = "Press    to Start!";
                        // The pause button is hidden unless the platform is N3DS or the game mode
                        // is PANIC_MODE.
                        if (LoopHandler.devicePlatform != LoopHandler.PLATFORM_N3DS && InGameHandler.gameMode != InGameHandler.PANIC_MODE)
                            self.buttonPauseRenderer.gameObject.SetActive(false);
                        self.eVStickTransform.gameObject.SetActive(false);
                        self.eVStickButtonScript1.Disable();
                        self.eVStickButtonScript2.Disable();
                    }
                }
                else if (LoopHandler.isGamepadConnected) {
                    LoopHandler.isGamepadConnected = false;
                    // A pause is requested only during active in-game updating and only when no
                    // pause or game over is already pending, so losing the controller mid-play
                    // pauses the game once.
                    if (LoopHandler.loopMainState == LoopHandler.INGAME_STATE && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE && !LoopHandler.needGamePauseState && !LoopHandler.needGameOverState)
                        LoopHandler.needGamePauseState = true;
                    if (self.selectorUIRenderer != null)
                        self.selectorUIRenderer.color = Color.white;
                    self.eGamepadNaviTransform.gameObject.SetActive(false);
                    self.eButtonATransform.gameObject.SetActive(false);
                    self.textStartGame.text = "Touch to Start!";
                    self.textStartGameShadow.text = "Touch to Start!";
                    // The pause button comes back only on touch-capable devices other than N3DS.
                    if (LoopHandler.devicePlatform != LoopHandler.PLATFORM_N3DS && Input.touchSupported)
                        self.buttonPauseRenderer.gameObject.SetActive(true);
                    self.currentSelectedLeaderboard = InGameHandler.ARCADE_MODE;
                    if (SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled)
                        self.textLeaderboardName.text = "Arcade Mode - Top 100";
                    else if (SocialGaming.platform == SocialGaming.LOCAL && !SocialGaming.localOnlineEnabled)
                        self.textLeaderboardName.text = "Arcade Mode - Top 10";
                    self.buttonLeaderboardArcadeRenderer.color = Color.white;
                    // Color.white * 0.5f gives (0.5, 0.5, 0.5, 0.5), so alpha is halved as well as
                    // brightness.
                    self.buttonLeaderboardInfinityRenderer.color = Color.white * 0.5f;
                    self.buttonLeaderboardPanicRenderer.color = Color.white * 0.5f;
                    self.UpdateLeaderboardUI();
                    // The virtual stick is enabled only in game on touch devices, and in
                    // PANIC_MODE only when the device has neither a gyroscope nor an
                    // accelerometer. For example, panic mode on a phone with an accelerometer
                    // leaves the stick off.
                    if (LoopHandler.loopMainState == LoopHandler.INGAME_STATE && (InGameHandler.gameMode != InGameHandler.PANIC_MODE || (!SystemInfo.supportsGyroscope && !SystemInfo.supportsAccelerometer)) && Input.touchSupported) {
                        self.eVStickTransform.gameObject.SetActive(true);
                        self.eVStickButtonScript1.Enable();
                        self.eVStickButtonScript2.Enable();
                    }
                    else {
                        self.eVStickTransform.gameObject.SetActive(false);
                        self.eVStickButtonScript1.Disable();
                        self.eVStickButtonScript2.Disable();
                    }
                }

                // On N3DS the enumerator stops after this single poll. Elsewhere it yields
                // WaitForSeconds(waitTime), and Unity calls MoveNext again after that delay.
                if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
                    return false;
                return Yield(2, new WaitForSeconds(waitTime));
            }
        }
    }
}
