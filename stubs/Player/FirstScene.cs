// Stand-in for the first scene's data that the blank-scene rule cannot know (DESIGN.md): the
// screens it holds hidden, the in-game scripts it holds disabled until a game enables them, the
// ship in ClearPlayer's pose with its hull, the transforms that follow the ship, the containers of
// what the generators spawn, the stage map's checkpoint buttons, the results' name fields and
// Done buttons apart from each other and from the pause button, and the achievement pages'
// entries. The player's LoadScene gives it to the scene before any script wakes.
using UnityEngine;

namespace StandIn
{
    static class FirstScene
    {
        internal static void Hold()
        {
            var loop = (LoopHandler)Runtime.FindScript(typeof(LoopHandler));
            // ActivateUI shows each screen when its state is entered.
            foreach (Transform screen in new[] { loop.titleScreenTransform, loop.mainScreenTransform, loop.settingsScreenTransform,
                loop.socialGamingScreenTransform, loop.leaderboardsScreenTransform, loop.achievementsScreenTransform, loop.howToPlayScreenTransform,
                loop.arcadeModeScreenTransform, loop.inGameScreenTransform, loop.pauseScreenTransform, loop.gameoverScreenTransform })
                screen.gameObject.SetActive(false);
            loop.textLoading.gameObject.SetActive(false);

            // Enabled when a game starts: by InGameHandler.InitHandler, PlayerHandler.InitPlayer
            // and RotationHandler.InitRotation.
            InGameHandler game = loop.inGameScript;
            PlayerHandler ship = game.scriptPlayer;
            var shield = Runtime.NewBlank("ShieldFX", null).GetComponent<ShieldFXHandler>();
            foreach (Behaviour script in new Behaviour[] { game, ship, game.scriptSpiralFX, game.scriptBG, game.scriptEnemyGen, game.scriptEntityGen,
                game.scriptScoreHandler, game.scriptCameraHandler, ship.rh, shield, ship.mgm, ship.sb, ship.sr, ship.rh.cFX })
                script.enabled = false;

            // The ship's hull (the RotationHandler's object) is the ship's body and collider, and
            // holds no more than that.
            GameObject hull = ship.rh.gameObject;
            hull.GetComponent<SpriteRenderer>();
            hull.GetComponent<CircleCollider2D>();
            hull.GetComponent<Rigidbody2D>();
            hull.tag = InGameHandler.PLAYER_TAG;
            hull.isBlank = false;
            hull.transform.parent = ship.transform;
            ship.transform.position = new Vector3(0, 0, 40);
            ship.transform.localEulerAngles = new Vector3(0, 180, 0);
            game.scriptEnemyGen.playerTransform = game.scriptScoreHandler.playerTransform = ship.transform;
            game.scriptCameraHandler.playerTransform = game.scriptBG.playerTransform = ship.transform;
            game.scriptEnemyGen.playerRotTransform = game.scriptEntityGen.playerRotTransform = hull.transform;

            // The generators' objects are the containers of what they spawn: the enemies, and the
            // entities that other scripts find by name.
            game.enemiesTransform = game.scriptEnemyGen.transform;
            game.entitiesTransform = game.scriptEntityGen.transform;
            game.scriptEntityGen.name = "Entities";

            // The stage map: the four checkpoints of a world left to right on its row, the worlds
            // one row below the other.
            for (int w = 1; w <= 4; w++)
                for (int c = 1; c <= 4; c++)
                {
                    var button = (SpriteRenderer)typeof(LoopHandler).GetField("buttonArcadeWorld0" + w + "CPoint0" + c + "Renderer").GetValue(loop);
                    button.transform.position = new Vector3(-12 + c * 5, 6 - w * 3, 0);
                }

            // The results: the arcade name field on the left, the infinity one on the right, each
            // mode's Done button below its field, and the pause button in the top left corner.
            loop.textFieldArcadeCollider.transform.position = new Vector3(-6, 1, 0);
            loop.textFieldInfinityCollider.transform.position = new Vector3(6, 1, 0);
            loop.buttonArcadeGameDoneRenderer.transform.position = new Vector3(-6, -3, 0);
            loop.buttonInfinityGameDoneRenderer.transform.position = new Vector3(6, -3, 0);
            loop.buttonPauseRenderer.transform.position = new Vector3(-15, 9, 0);

            // Each of the four achievement pages: its names, medals and descriptions, one entry
            // for each of its ten achievements.
            for (int page = 0; page < 4; page++)
                for (int group = 0; group < 3; group++)
                    for (int i = 1; i <= 10; i++)
                    {
                        GameObject entry = Runtime.NewBlank((group == 1 ? "Medal_" : "Text_") + i.ToString("00"), loop.achPageEntriesList[page].GetChild(group));
                        if (group == 1) entry.GetComponent<SpriteRenderer>();
                        else entry.GetComponent<TextMesh>();
                    }
        }
    }
}
