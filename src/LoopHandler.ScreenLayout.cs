/*
 * Fits the menu and in-game interface of LoopHandler to the device's screen aspect ratio, and
 * shows or hides prompts and controls based on touch support, gamepad presence and social
 * platform. AdjustUIToCurrentScreen picks one scale factor from the static deviceScreenAR, scales
 * the two backgrounds by it, and multiplies the x position of many buttons and labels by it. On
 * 4:3 it shifts the bars and their labels right, and at the end it caps several left-side elements
 * at a fixed x. Every change starts from each element's current local position or scale, so
 * calling the method again applies the factor, the downward shift and the 4:3 offset a second
 * time.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public partial class LoopHandler : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Reads the static flags deviceScreenAR, isGamepadConnected and SocialGaming.platform, and
    /// changes only active state, text, local scale and local position of the referenced objects.
    /// It returns nothing.
    /// </summary>
    private void AdjustUIToCurrentScreen()
    {
        // Stays 1 when deviceScreenAR matches none of the seven compared constants, so an unlisted
        // ratio leaves every scaled size and position unchanged.
        float scaleFactor = 1f;
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2)
        {
            // Set to 1 explicitly, so 3:2 behaves exactly like an unlisted ratio.
            scaleFactor = 1f;
        }
        else
        {
            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
            {
                // This is the only factor below 1, so on 4:3 scaled x positions move toward the
                // parent's origin. For example, x = -10 becomes -8.95. Backgrounds are not scaled
                // on 4:3; see the checks further down.
                scaleFactor = 0.895f;
            }
            else
            {
                if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10)
                {
                    // From here on the factors grow branch by branch (1.07, 1.115, 1.129, 1.188,
                    // 1.202), so the scaled elements spread farther from the origin.
                    scaleFactor = 1.07f;
                }
                else
                {
                    if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3)
                    {
                        scaleFactor = 1.115f;
                    }
                    else
                    {
                        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B)
                        {
                            scaleFactor = 1.129f;
                        }
                        else
                        {
                            if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9)
                            {
                                scaleFactor = 1.188f;
                            }
                            else
                            {
                                // This is the last comparison and has no else, which is why
                                // unmatched ratios keep the default of 1.
                                if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5)
                                {
                                    scaleFactor = 1.202f;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Hidden on every device, whatever the ratio, touch or gamepad state.
        this.eHomeN3DSTransform.gameObject.SetActive(false);
        // Without touch input the pause button is hidden. Its position is still scaled further
        // down, because SetActive does not stop changes to the transform.
        if (!UnityEngine.Input.touchSupported)
        {
            ((UnityEngine.Component)this.buttonPauseRenderer).gameObject.SetActive(false);
        }
        // The gamepad flag picks both the start prompt and whether the A-button object is shown,
        // so the prompt text and the icon change together.
        if (!LoopHandler.isGamepadConnected)
        {
            ((UnityEngine.Component)this.eButtonATransform).gameObject.SetActive(false);
            // Text and shadow get the same string, so the shadow keeps matching the text on top of
            // it.
            this.textStartGame.text = "Touch to Start!";
            this.textStartGameShadow.text = "Touch to Start!";
        }
        else
        {
            ((UnityEngine.Component)this.eButtonATransform).gameObject.SetActive(true);
            // The run of spaces inside the string is kept as written. This branch also activates
            // the A-button object.
            this.textStartGame.text = "Press    to Start!";
            this.textStartGameShadow.text = "Press    to Start!";
        }
        // The arcade and infinity colliders are active only on the LOCAL platform. On any other
        // platform both are turned off.
        if (SocialGaming.platform == SocialGaming.LOCAL)
        {
            ((UnityEngine.Component)this.textFieldArcadeCollider).gameObject.SetActive(true);
            ((UnityEngine.Component)this.textFieldInfinityCollider).gameObject.SetActive(true);
        }
        else
        {
            ((UnityEngine.Component)this.textFieldArcadeCollider).gameObject.SetActive(false);
            ((UnityEngine.Component)this.textFieldInfinityCollider).gameObject.SetActive(false);
        }
        // Skipped for 4:3, so there the background keeps its scene scale. For 3:2 or an unlisted
        // ratio the factor 1 leaves it unchanged. On 16:9, a scale of (1,1,1) becomes
        // (1.188,1.188,1.188), because all three axes, z included, are multiplied.
        if (LoopHandler.deviceScreenAR != LoopHandler.SCREEN_AR_4_3)
        {
            ((UnityEngine.Component)((UnityEngine.Component)this.bgFadeToBlackRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localScale = ((UnityEngine.Transform)((UnityEngine.Component)this.bgFadeToBlackRenderer).GetComponent(typeof(UnityEngine.Transform))).localScale * scaleFactor;
        }
        // Same rule as the fade background: scaled on every ratio except 4:3.
        if (LoopHandler.deviceScreenAR != LoopHandler.SCREEN_AR_4_3)
        {
            ((UnityEngine.Component)((UnityEngine.Component)this.bgStaticRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localScale = ((UnityEngine.Transform)((UnityEngine.Component)this.bgStaticRenderer).GetComponent(typeof(UnityEngine.Transform))).localScale * scaleFactor;
        }
        // The start button moves down by a fixed 2 units on every screen, and it is not scaled.
        // Each call lowers it by another 2.
        float startY = ((UnityEngine.Component)((UnityEngine.Component)this.buttonStartRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.y - 2f;
        // localPosition returns a Vector3 struct, so the code changes a copy and writes it back.
        // Assigning localPosition.y directly does not compile.
        Vector3 startPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonStartRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        startPosition.y = startY;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonStartRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = startPosition;
        // Only x is scaled, and y and z are kept. On 16:9, x = -10 becomes -11.88. On 4:3 it
        // becomes -8.95.
        float back01X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack01Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back01Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack01Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back01Position.x = back01X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack01Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back01Position;
        // The back buttons 01 to 07 all get the same x scaling, so they keep their spacing
        // relative to each other.
        float back02X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack02Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back02Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack02Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back02Position.x = back02X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack02Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back02Position;
        float back03X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack03Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back03Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack03Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back03Position.x = back03X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack03Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back03Position;
        float back04X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack04Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back04Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack04Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back04Position.x = back04X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack04Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back04Position;
        // Back button 05 is also capped after scaling; see the checks at the end.
        float back05X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back05Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back05Position.x = back05X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back05Position;
        float back06X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack06Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back06Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack06Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back06Position.x = back06X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack06Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back06Position;
        float back07X = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack07Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 back07Position = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack07Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        back07Position.x = back07X;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack07Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back07Position;
        // Scaled the same way as the back buttons.
        float moreGamesX = ((UnityEngine.Component)((UnityEngine.Component)this.buttonMoreGamesRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 moreGamesPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonMoreGamesRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        moreGamesPosition.x = moreGamesX;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonMoreGamesRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = moreGamesPosition;
        // Scaled the same way as the back buttons.
        float playX = ((UnityEngine.Component)((UnityEngine.Component)this.buttonPlayRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 playPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonPlayRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        playPosition.x = playX;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonPlayRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = playPosition;
        // Runs even when the pause button was hidden above, so it is already placed if it is shown
        // later.
        float pauseX = ((UnityEngine.Component)((UnityEngine.Component)this.buttonPauseRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 pausePosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonPauseRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        pausePosition.x = pauseX;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonPauseRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = pausePosition;
        // Both arrows are scaled here and then capped at the end, so the final x comes from the
        // scaling followed by the cap.
        float achUpX = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 achUpPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        achUpPosition.x = achUpX;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = achUpPosition;
        float achDownX = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 achDownPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        achDownPosition.x = achDownX;
        ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = achDownPosition;
        // The version label follows the same x scaling as the buttons.
        float versionX = ((UnityEngine.Component)((UnityEngine.Component)this.textGameVersion).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 versionPosition = ((UnityEngine.Component)((UnityEngine.Component)this.textGameVersion).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        versionPosition.x = versionX;
        ((UnityEngine.Component)((UnityEngine.Component)this.textGameVersion).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = versionPosition;
        // The page count label is scaled here and capped at the end, together with the arrows.
        float pageCountX = ((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 pageCountPosition = ((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        pageCountPosition.x = pageCountX;
        ((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = pageCountPosition;
        // Score and life labels are scaled like the rest, so their distance from the origin tracks
        // the screen width.
        float scoreX = ((UnityEngine.Component)((UnityEngine.Component)this.textScore).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 scorePosition = ((UnityEngine.Component)((UnityEngine.Component)this.textScore).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        scorePosition.x = scoreX;
        ((UnityEngine.Component)((UnityEngine.Component)this.textScore).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = scorePosition;
        // Last element scaled by the factor before the 4:3 special case.
        float lifeX = ((UnityEngine.Component)((UnityEngine.Component)this.textLife).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x * scaleFactor;
        Vector3 lifePosition = ((UnityEngine.Component)((UnityEngine.Component)this.textLife).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
        lifePosition.x = lifeX;
        ((UnityEngine.Component)((UnityEngine.Component)this.textLife).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = lifePosition;
        // On 4:3 these six elements are shifted instead of scaled. The fixed +1.5 does not depend
        // on the factor, so x = -9 becomes -7.5. On every other ratio they stay where the scene
        // put them.
        if (LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3)
        {
            // Both bars, foreground and background, and their two labels all move by the same
            // offset, so each bar stays aligned with its label.
            float ftlForegroundX = ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 ftlForegroundPosition = ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            ftlForegroundPosition.x = ftlForegroundX;
            ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = ftlForegroundPosition;
            float ftlBackgroundX = ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 ftlBackgroundPosition = ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            ftlBackgroundPosition.x = ftlBackgroundX;
            ((UnityEngine.Component)((UnityEngine.Component)this.eFTLBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = ftlBackgroundPosition;
            // Same +1.5 shift, so this bar's two layers stay on top of each other.
            float bossForegroundX = ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 bossForegroundPosition = ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            bossForegroundPosition.x = bossForegroundX;
            ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarForegroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = bossForegroundPosition;
            float bossBackgroundX = ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 bossBackgroundPosition = ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            bossBackgroundPosition.x = bossBackgroundX;
            ((UnityEngine.Component)((UnityEngine.Component)this.eBOSSBarBackgroundRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = bossBackgroundPosition;
            // The labels get the same offset as their bars.
            float ftlTextX = ((UnityEngine.Component)((UnityEngine.Component)this.textFTL).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 ftlTextPosition = ((UnityEngine.Component)((UnityEngine.Component)this.textFTL).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            ftlTextPosition.x = ftlTextX;
            ((UnityEngine.Component)((UnityEngine.Component)this.textFTL).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = ftlTextPosition;
            float bossTextX = ((UnityEngine.Component)((UnityEngine.Component)this.textBOSS).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x + 1.5f;
            Vector3 bossTextPosition = ((UnityEngine.Component)((UnityEngine.Component)this.textBOSS).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            bossTextPosition.x = bossTextX;
            ((UnityEngine.Component)((UnityEngine.Component)this.textBOSS).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = bossTextPosition;
        }
        // Only the first child of eVStickTransform is moved, not the stick root itself.
        // GetChild(0) requires at least one child to exist.
        float stickX = ((UnityEngine.Component)this.eVStickTransform).transform.GetChild(0).localPosition.x * scaleFactor;
        Vector3 stickPosition = ((UnityEngine.Component)this.eVStickTransform).transform.GetChild(0).localPosition;
        stickPosition.x = stickX;
        ((UnityEngine.Component)this.eVStickTransform).transform.GetChild(0).localPosition = stickPosition;
        // The stick's A button is scaled on its own transform, like the other buttons.
        float stickButtonX = ((UnityEngine.Component)this.eVStickButtonATransform).transform.localPosition.x * scaleFactor;
        Vector3 stickButtonPosition = ((UnityEngine.Component)this.eVStickButtonATransform).transform.localPosition;
        stickButtonPosition.x = stickButtonX;
        ((UnityEngine.Component)this.eVStickButtonATransform).transform.localPosition = stickButtonPosition;
        // This cap must come after the scaling above, or a factor below 1 could push the element
        // back to the right of the limit. Any x greater than -12.85, positive values included, is
        // set to -12.85. For example, -11 on 4:3 becomes -9.845 and is then capped to -12.85. On
        // 16:9, -11 becomes -13.068 and stays there.
        if (((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x > -12.85f)
        {
            Vector3 back05LimitPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            back05LimitPosition.x = -12.85f;
            ((UnityEngine.Component)((UnityEngine.Component)this.buttonBack05Renderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = back05LimitPosition;
        }
        // Same cap for the up arrow. If it is applied, the arrow lines up at exactly -12.85.
        if (((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x > -12.85f)
        {
            Vector3 achUpLimitPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            achUpLimitPosition.x = -12.85f;
            ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHUpArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = achUpLimitPosition;
        }
        // Same cap for the down arrow, so both arrows end at -12.85 or farther left.
        if (((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x > -12.85f)
        {
            Vector3 achDownLimitPosition = ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            achDownLimitPosition.x = -12.85f;
            ((UnityEngine.Component)((UnityEngine.Component)this.buttonACHDownArrowRenderer).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = achDownLimitPosition;
        }
        // The page count label gets the same limit, so whenever the cap applies, it shares the
        // arrows' x of -12.85.
        if (((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition.x > -12.85f)
        {
            Vector3 pageCountLimitPosition = ((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition;
            pageCountLimitPosition.x = -12.85f;
            ((UnityEngine.Component)((UnityEngine.Component)this.textACHPageCount).GetComponent(typeof(UnityEngine.Transform))).transform.localPosition = pageCountLimitPosition;
        }
    }
}
