/*
 * Drives whole games through a scripted Player and checks what happens in play: steering by pad,
 * virtual stick, mouse and tilt, the arena bounds, the FTL dash and its energy, the penalties from
 * special enemies, enemy spawning and kill scores, the boss-level snake, ram combos, extra lives
 * and the HUD bars. Each test starts a game through Game, moves time forward with Frame or Wait,
 * and then asserts on static fields of LoopHandler, PlayerHandler, ScoreHandler, EnemyGenerator
 * and the enemy scripts. The helpers Contact and OnTheShip set up collisions. Live looks up
 * enemies by state. SnakeGame edits the level tables in the menu hook so that play reaches an
 * Infinity boss level quickly. Most results are static fields, so each check reads whatever the
 * game has set since its own start.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// The pad is unplugged in play, which pauses the game; resuming (Escape) shows the touch controls.
    static void UnplugPad(Player player)
    {
        // With no name, Joystick disconnects the pad. The three seconds give the game time to
        // notice the loss and enter the pause state, which the next line asserts.
        player.Joystick();
        player.Wait(3);
        Assert.Equal(LoopHandler.PAUSE_STATE, LoopHandler.loopMainState);
        // Escape is held for two seconds to resume. The checks after it show play running again
        // while the pad flag stays off, so play carries on with the touch controls.
        Start.Press(player, KeyCode.Escape, 2);
        Assert.False(LoopHandler.isGamepadConnected);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.False(LoopHandler.gameInPause);
    }

    /// <summary>
    /// Single throws unless there is exactly one PlayerHandler, so every call also checks that the
    /// game holds one ship.
    /// </summary>
    static PlayerHandler Ship() { return (PlayerHandler)UnityEngine.Object.FindObjectsOfType(typeof(PlayerHandler)).Single(); }

    /// <summary>
    /// The inMenu hook runs before play begins. The tilt test uses it to set the accelerometer and
    /// tablet flags, and SnakeGame uses it to edit the level tables, so these settings are in place
    /// for the whole game.
    /// </summary>
    static Player Game(int mode, System.Action<Player> inMenu = null) { return Start.Game(mode, inMenu, Start.Ghost); }

    [Fact]
    public void PadAxesSteerTheShip()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        Vector3 start = Ship().transform.position;
        // Both axes are at half deflection for half a second. The ship must end more than 4 to the
        // right and more than 4 down, so a positive vertical axis moves it down.
        player.Axis("MFI-Horizontal", 0.5f);
        player.Axis("MFI-Vertical", 0.5f);
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x > 4 && moved.y < -4, moved.ToString());
    }

    [Fact]
    public void VirtualStickSteersTheShipOnTouch()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        player.TouchScreen = true;
        UnplugPad(player);
        JoystickBase.colliderRadius = 1.5f; // the ring around the knob, as the scene sized it
        Vector3 start = Ship().transform.position;
        // Thirty frames of touch at a tenth of the screen width and half its height. This is left
        // of centre, and the ship must end more than 2 to the left of its start.
        for (int i = 0; i < 30; i++) { player.Touch(Screen.width * 0.1f, Screen.height * 0.5f); player.Frame(); }
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x < -2, moved.ToString());
        // Button A where the scene put it, at the right of the screen (not on the pause button).
        var buttonA = new Vector3(Screen.width * 0.9f, Screen.height * 0.3f, 0);
        // The UI camera turns the button's screen point into a ray. Where the ray meets
        // LoopHandler.plane is the world point, and button A's collider is moved there, so a touch
        // at the same screen point lands on it.
        Ray ray = ((Camera)GameObject.Find("Camera-UI-Top").GetComponent(typeof(Camera))).ScreenPointToRay(buttonA);
        float distance;
        LoopHandler.plane.Raycast(ray, out distance);
        PlayerHandler.buttonACollider.transform.position = ray.GetPoint(distance);
        // Three frames of touch on button A must start the dash.
        for (int i = 0; i < 3; i++) { player.Touch(buttonA.x, buttonA.y); player.Frame(); }
        Assert.Equal(PlayerHandler.HYPER_LIGHT, PlayerHandler.state);
    }

    [Fact]
    public void MouseSteersTheShipInTheEditor()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        UnplugPad(player);
        // The editor platform is set only after the pad is gone, so that the mouse is the input
        // being steered by.
        LoopHandler.devicePlatform = LoopHandler.PLATFORM_EDITOR;
        Vector3 start = Ship().transform.position;
        // The mouse is held down at nine tenths of the width, right of centre, and the ship must
        // move more than 2 to the right in half a second.
        player.Mouse(Screen.width * 0.9f, Screen.height * 0.5f, true);
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        Assert.True(moved.x > 2, moved.ToString());
    }

    [Fact]
    public void TiltSteersTheShipInPanicModeOnATablet()
    {
        Player player = Game(InGameHandler.PANIC_MODE, p => { p.Accelerometer = true; LoopHandler.isTablet = true; });
        // The up vector of Ship().rh is stored so the test can see whether the small tilt below
        // changes it.
        Vector3 heading = Ship().rh.transform.up;
        player.Acceleration(new Vector3(0.045f, 0, 0)); // inside a phone's dead zone, not a tablet's
        player.Wait(0.2f);
        // The vector has changed, so a tilt of 0.045 is above the tablet's dead zone.
        Assert.NotEqual(heading, Ship().rh.transform.up);
        Vector3 start = Ship().transform.position;
        player.Acceleration(new Vector3(0.2f, 0, 0));
        player.Wait(0.5f);
        Vector3 moved = Ship().transform.position - start;
        // A tilt of 0.2 held for half a second must move the ship 6.25 in x, within 0.1. After the
        // pad is unplugged the same figure is expected, so the touch path steers with the same
        // tilt speed.
        Assert.True(Mathf.Abs(moved.x - 6.25f) < 0.1f, "pad " + moved);
        // The tilt goes back to zero before unplugging, so the start position taken after the
        // resume is not shifted by a tilt still being held.
        player.Acceleration(Vector3.zero);
        UnplugPad(player);
        start = Ship().transform.position;
        player.Acceleration(new Vector3(0.2f, 0, 0));
        player.Wait(0.5f);
        moved = Ship().transform.position - start;
        Assert.True(Mathf.Abs(moved.x - 6.25f) < 0.1f, "touch " + moved);
    }

    [Fact]
    public void ShipStaysInsideTheArena()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        // Full deflection right and down for three seconds drives the ship into that corner. The
        // exact equality shows the position is clamped to the limits and does not just stop near
        // them. The cast to Vector2 leaves z out of the comparison.
        player.Axis("MFI-Horizontal", 1);
        player.Axis("MFI-Vertical", 1);
        player.Wait(3);
        Assert.Equal(new Vector2(PlayerHandler.PLAYER_X_LIMIT, -PlayerHandler.PLAYER_Y_LIMIT), (Vector2)Ship().transform.position);
        // Five seconds of the opposite deflection must reach the opposite corner, with both limits
        // negated.
        player.Axis("MFI-Horizontal", -1);
        player.Axis("MFI-Vertical", -1);
        player.Wait(5);
        Assert.Equal(new Vector2(-PlayerHandler.PLAYER_X_LIMIT, PlayerHandler.PLAYER_Y_LIMIT), (Vector2)Ship().transform.position);
    }

    /// A weapon's shot at the point: a collider on a body of its own, tagged as the weapon's.
    static Collider2D Contact(Vector3 at, string tag)
    {
        var go = new GameObject("contact");
        go.transform.position = at;
        go.AddComponent(typeof(Rigidbody2D));
        Player.Tag(go, tag);
        return (Collider2D)go.AddComponent(typeof(CircleCollider2D));
    }

    /// The ship's hull reaches the thing: it lies on the ship for a frame.
    static void OnTheShip(Player player, Component thing)
    {
        Vector3 ship = Ship().transform.position;
        // Only x and y are taken from the ship, and the thing keeps its own z.
        thing.transform.position = new Vector3(ship.x, ship.y, thing.transform.position.z);
        // One frame lets the collision be handled before the caller checks the result.
        player.Frame();
    }

    static T Live<T>(System.Func<T, bool> live) where T : Component
    {
        // Returns null when no object of type T satisfies the predicate. The enemy search loop
        // depends on this and keeps stepping frames until every kind is found.
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(live);
    }

    [Fact]
    public void RamDashSpendsFtlKillsWhatItHitsThenGivesAShortInvincibility()
    {
        Player player = Game(InGameHandler.INFINITY_MODE);
        // Five seconds into the game gives a live standard enemy for the ram below.
        player.Wait(5);
        player.HoldButton("MFI-Button-A", true);
        player.Wait(0.5f);
        Assert.Equal(PlayerHandler.HYPER_LIGHT, PlayerHandler.state);
        // If the bar starts at 1000 and drains 175 per second, half a second of dash leaves
        // between 912.5 and 921.25. That range covers 0.45 to 0.5 seconds of drain.
        Assert.InRange(PlayerHandler.ftl_energy, 1000 - 175 * 0.5f, 1000 - 175 * 0.45f);

        EnemyStandard enemy = Live<EnemyStandard>(e => e.state == EnemyStandard.LIVE);
        int score = ScoreHandler.totalScore;
        OnTheShip(player, enemy);
        Assert.Equal(EnemyStandard.DEAD, enemy.state);
        // The kill adds exactly the enemy's own score, once.
        Assert.Equal(score + enemy.score, ScoreHandler.totalScore);

        // With the energy set to 1, the next frame empties the bar and ends the dash. The ship
        // should then be back to LIVE within 0.1 seconds.
        PlayerHandler.ftl_energy = 1;
        player.Wait(0.1f);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
        Assert.Equal(5 * PlayerHandler.FTL_LOW_RECHARGE / Player.FramesPerSecond, PlayerHandler.ftl_energy, 3); // emptied on the first frame, recharged on the other five
        Assert.True(PlayerHandler.postHyperInvincible);
        // The invincibility after the dash ends within 0.3 seconds.
        player.Wait(0.3f);
        Assert.False(PlayerHandler.postHyperInvincible);
    }

    [Fact]
    public void NoDashBelowTheFtlMinimum()
    {
        Player player = Game(InGameHandler.ARCADE_MODE);
        // One below the minimum: holding A for a frame does not start the dash. The bar gains one
        // frame of low recharge, and the second alert flag is set.
        PlayerHandler.ftl_energy = PlayerHandler.FTL_MIN_ACTIVATION - 1;
        player.HoldButton("MFI-Button-A", true);
        player.Frame();
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
        Assert.Equal(PlayerHandler.FTL_MIN_ACTIVATION - 1 + PlayerHandler.FTL_LOW_RECHARGE / Player.FramesPerSecond, PlayerHandler.ftl_energy, 3);
        Assert.True(Ship().needSecondFTLAlert);
    }

    [Fact]
    public void SpecialEnemiesPenaliseTheShipThatRamsThem()
    {
        Player player = Game(InGameHandler.INFINITY_MODE);
        player.Wait(5);
        EnemySpecial spawned = Live<EnemySpecial>(e => true);
        // The array is indexed by type 1 to 3 and slot 0 stays empty. Each copy of the spawned
        // special is placed at (15, 10) and set up as its own type, aimed at the ship's transform.
        var sp = new EnemySpecial[4];
        for (int type = 1; type <= 3; type++)
        {
            sp[type] = (EnemySpecial)((GameObject)UnityEngine.Object.Instantiate(spawned.gameObject, new Vector3(15, 10, 0), Quaternion.identity)).GetComponent(typeof(EnemySpecial));
            sp[type].InitEnemy(Ship().transform, type);
        }
        player.Wait(1.1f);
        // The collider on Ship().rh is what Rammed hands to each special.
        var ship = (Collider2D)Ship().rh.GetComponent(typeof(Collider2D));
        player.HoldButton("MFI-Button-A", true);
        player.Wait(0.2f);
        // This is the energy after 0.2 seconds of dash, the starting point for the FTL malus
        // check.
        float energy = PlayerHandler.ftl_energy;

        // C# evaluates arguments left to right, so currentHit is read before Rammed runs. Each ram
        // must therefore score SCORE_SP_1 times the chain's new hit count, and all three types use
        // the same unit.
        Assert.Equal(ScoreHandler.currentHit + 1, Rammed(sp[EnemySpecial.SP_3], ship) / EnemySpecial.SCORE_SP_1);
        Assert.True(PlayerHandler.malusSP3State);
        Assert.Equal(energy - EnemySpecial.FTL_MALUS, PlayerHandler.ftl_energy);

        // The ship is placed at (0, 0, 40) so the SP_1 push can be measured from a known point.
        Ship().transform.position = new Vector3(0, 0, 40);
        Assert.Equal(ScoreHandler.currentHit + 1, Rammed(sp[EnemySpecial.SP_1], ship) / EnemySpecial.SCORE_SP_1);
        // The expected drift is the malus direction with x negated, times the base speed, over
        // 0.25 seconds. The horizontal axis is held at 1 through that time, yet the ship must end
        // at this pushed point.
        Vector3 push = new Vector3(-PlayerHandler.malusSP1Dir.x, PlayerHandler.malusSP1Dir.y, 0) * PlayerHandler.BASE_SPEED_FACTOR * 0.25f;
        player.Axis("MFI-Horizontal", 1);
        player.Wait(0.25f);
        Assert.True(PlayerHandler.malusSP1State);
        Assert.True(Vector3.Distance(new Vector3(0, 0, 40) + push, Ship().transform.position) < 0.1f, push + " " + Ship().transform.position);
        player.Axis("MFI-Horizontal", 0);

        // The SP_2 malus is set, but the ship stays LIVE while its post-dash invincibility lasts,
        // and it is still LIVE two seconds later.
        Assert.Equal(ScoreHandler.currentHit + 1, Rammed(sp[EnemySpecial.SP_2], ship) / EnemySpecial.SCORE_SP_1);
        Assert.True(PlayerHandler.malusSP2State);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
        Assert.True(PlayerHandler.postHyperInvincible);
        player.Wait(2);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
    }

    /// The ship rams a special (the contact's message, sent by the test) and the combo's score it gave.
    static int Rammed(EnemySpecial sp, Collider2D ship)
    {
        int before = ScoreHandler.totalScore;
        // The trigger handler is called directly, outside the physics step, so the difference in
        // totalScore is the score from this one contact.
        sp.OnTriggerStay2D(ship);
        return ScoreHandler.totalScore - before;
    }

    [Fact]
    public void EnemiesSpawnFromTheLevelTablesMoveAndDieOnAShotForTheirScore()
    {
        Player player = Game(InGameHandler.INFINITY_MODE);
        // These are the group types not yet seen. A type is removed as soon as any object of it
        // exists.
        var groups = new System.Collections.Generic.List<System.Type> { typeof(EnemyGroupRandom), typeof(EnemyGroupSpiral), typeof(EnemyGroupCustoms) };
        EnemyStandard st = null; EnemySpecial sp = null; EnemyDimensional dim = null; EnemyTemporal tmp = null;
        // Frames run for up to 90 seconds and stop once every group type has appeared and one live
        // enemy of each kind is held. The standard enemy must be of type ST_1, and the temporal
        // one must be first in its sequence.
        for (int i = 0; i < 90 * Player.FramesPerSecond && (groups.Count > 0 || st == null || sp == null || dim == null || tmp == null); i++)
        {
            player.Frame();
            groups.RemoveAll(g => UnityEngine.Object.FindObjectsOfType(g).Any());
            st = Live<EnemyStandard>(e => e.state == EnemyStandard.LIVE && e.enemyType == EnemyStandard.ST_1);
            sp = Live<EnemySpecial>(e => e.state == EnemySpecial.LIVE);
            dim = Live<EnemyDimensional>(e => e.state == EnemyDimensional.LIVE);
            tmp = Live<EnemyTemporal>(e => e.state == EnemyTemporal.LIVE && e.sequenceNumber == 1);
        }
        Assert.Empty(groups);
        Component[] enemies = { st, sp, dim, tmp };
        Vector3[] before = enemies.Select(e => e.transform.position).ToArray();
        player.Wait(0.2f);
        for (int i = 0; i < 3; i++) Assert.NotEqual(before[i], enemies[i].transform.position); // the numbered targets stand

        int[] scores = { st.score, sp.score, dim.score, tmp.score * 10 }; // target 1 hit first: in order
        for (int i = 0; i < enemies.Length; i++)
        {
            int total = ScoreHandler.totalScore;
            // Each enemy gets its own spot on the left edge, 6 apart in y: (-18,-12), (-18,-6),
            // (-18,0) and (-18,6). Each contact therefore touches only the enemy placed for it.
            enemies[i].transform.position = new Vector3(-18, -12 + 6 * i, 0);
            for (int shot = 0; shot < 2; shot++) // two shots in one physics step: the kill scores once
                UnityEngine.Object.Destroy(Contact(enemies[i].transform.position, InGameHandler.WEAPON_TAG).gameObject);
            player.Frame();
            // The total rises by the expected score exactly, even though two shots hit in the same
            // step.
            Assert.Equal(total + scores[i], ScoreHandler.totalScore);
        }
        Assert.Equal(EnemyStandard.DEAD, st.state);
        Assert.Equal(EnemySpecial.DEAD, sp.state);
        Assert.Equal(EnemyDimensional.DEAD, dim.state);
        Assert.Equal(EnemyTemporal.DEAD, tmp.state);
    }

    /// The eSNK2 prefab, its parts as the blank rule gives them; what only its own data could
    /// tell, the test gives: the speeds, the segment following the head at a gap of 2 as the tail,
    /// and its body effect's scaling.
    static void SnakePrefab()
    {
        // The changes are made on the loaded prefab that later eSNK2 instances are created from,
        // so every snake spawned in this run has these values.
        var snake = ((GameObject)Resources.Load("Prefabs/Enemies/eSNK2")).GetComponent<EnemySnakeManager>();
        snake.eSNKScript.speed = 8;
        snake.eSNKScript.rotSpeed = 90;
        FollowPrevious segment = snake.fpScripts[0];
        // The first segment follows the head's own transform.
        segment.previousTransform = snake.eSNKScript.transform;
        segment.isTail = true;
        segment.distanceFromPrevious = 2;
        segment.rotSpeed = 360;
        BodyEffects effect = snake.beScripts[0];
        effect.bodyType = BodyEffects.FIRST_BODY;
        effect.effectWaitTime = 0.2f;
        effect.scaleSpeed = 1;
        effect.maxScale = 1.5f;
        effect.minScale = 1;
    }

    /// An Infinity game of short levels up to the block's boss level, whose snake slot sends an
    /// eSNK2 each second; it returns the first snake.
    static EnemySnakeManager SnakeGame(out Player player)
    {
        player = Game(InGameHandler.INFINITY_MODE, p =>
        {
            SnakePrefab();
            // Every level table outside the two boss tables has its LEVEL_TTL cut to 0.2, so the
            // run reaches a boss level within a few seconds.
            foreach (float[] level in new[] { GameConfigurations.levelDataInfinity1, GameConfigurations.levelDataInfinity2, GameConfigurations.levelDataInfinity3,
                GameConfigurations.levelDataInfinity4, GameConfigurations.levelDataInfinity5, GameConfigurations.levelDataInfinity7, GameConfigurations.levelDataInfinity8,
                GameConfigurations.levelDataInfinity9, GameConfigurations.levelDataInfinity10, GameConfigurations.levelDataInfinity11 })
                level[GameConfigurations.LEVEL_TTL] = 0.2f;
            foreach (float[] boss in new[] { GameConfigurations.levelDataInfinity6, GameConfigurations.levelDataInfinity12 })
            {
                boss[GameConfigurations.SNK_TTL] = 1;
                boss[GameConfigurations.PGEN_SNK_1] = 0;
                boss[GameConfigurations.PGEN_SNK_2] = 1;
                boss[GameConfigurations.PGEN_SNK_3] = 0;
            }
        });
        EnemySnakeManager snake = null;
        // The loop runs for up to 600 frames and stops at the first snake manager found. The
        // assert then checks that the snake appeared on a boss level.
        for (int i = 0; i < 600 && snake == null; i++) { player.Frame(); snake = UnityEngine.Object.FindObjectsOfType(typeof(EnemySnakeManager)).Cast<EnemySnakeManager>().FirstOrDefault(); }
        Assert.True(EnemyGenerator.isBossLevel);
        return snake;
    }

    [Fact]
    public void ASnakeSpawnsOnTheInfinityBossLevelMovesAndDiesOnShotsForItsScore()
    {
        Player player;
        EnemySnakeManager snake = SnakeGame(out player);
        EnemySnake head = snake.eSNKScript;
        // The head's transform is a child of the manager's.
        Assert.Equal(snake.transform, head.transform.parent);
        player.Wait(1.1f);
        Assert.Equal(EnemySnake.LIVE, head.state);
        Assert.True(snake.fpScripts.All(s => s.state == FollowPrevious.LIVE));
        Vector3 before = head.transform.position;
        player.Wait(0.5f);
        // At speed 8 the head can cover up to 4 in half a second. More than 3 allows for turning
        // at rotSpeed 90.
        Assert.True(Vector3.Distance(before, head.transform.position) > 3);
        // The tail segment keeps its gap of 2 to the head, within 0.1.
        Assert.InRange(Vector3.Distance(head.transform.position, snake.fpScripts[0].transform.position), 1.9f, 2.1f);
        // Every body effect has grown past its minimum scale of 1.
        Assert.True(snake.beScripts.All(b => b.transform.localScale.x > 1));

        int score = ScoreHandler.totalScore;
        // Distinct makes sure a segment listed more than once is shot only once. Each shot is
        // given a frame of its own.
        foreach (Component part in new Component[] { head }.Concat(snake.fpScripts.Distinct()))
        {
            Assert.Equal(score, ScoreHandler.totalScore); // the snake scores once all its parts are hit
            UnityEngine.Object.Destroy(Contact(part.transform.position, InGameHandler.WEAPON_TAG).gameObject);
            player.Frame();
        }
        Assert.NotEqual(EnemySnake.LIVE, head.state);
        player.Wait(0.05f);
        // After a further 0.05 seconds the total rises by exactly the eSNK2 score, once for the
        // whole snake.
        Assert.Equal(score + EnemySnake.SCORE_SNK_2, ScoreHandler.totalScore);
        // The boss loses 8 HP for the killed snake, counted from 100.
        Assert.Equal(100 - 8, EnemyGenerator.bossHP);
        player.Wait(3);
        // Unity's == treats a destroyed object as null, so three seconds after the kill the
        // manager is gone.
        Assert.True(snake == null);
        // The errors are searched for stack frames from the snake's three scripts. None may
        // appear.
        Assert.DoesNotContain(player.Errors, e => new[] { "at EnemySnake", "at FollowPrevious.", "at BodyEffects." }.Any(e.Contains));
    }

    [Fact]
    public void QuittingWithASnakeAliveLeavesNoGameBehind()
    {
        Player player;
        EnemySnakeManager snake = SnakeGame(out player);
        player.Wait(1.1f);
        Assert.Equal(EnemySnake.LIVE, snake.eSNKScript.state);
        // Escape, Up, then A held for four seconds take the pause menu back to the main menu with
        // the snake still alive.
        Start.Press(player, KeyCode.Escape);
        Start.Press(player, KeyCode.UpArrow);
        Start.Press(player, "MFI-Button-A", 4);
        Assert.Equal(LoopHandler.MAIN_STATE, LoopHandler.loopMainState);
        InGameHandler game = Start.One<InGameHandler>();
        // Both containers must be empty, so no enemy or entity outlives the game.
        Assert.Equal(0, game.enemiesTransform.childCount + game.entitiesTransform.childCount);
        Assert.Empty(player.Errors);
    }

    [Fact]
    public void ChainedRamsScoreACloseComboAndTheHudShowsScoreAndLives()
    {
        Player player = Game(InGameHandler.INFINITY_MODE);
        // Ten seconds of play put several standard enemies on the field, and four are taken,
        // leaving out type ST_6.
        player.Wait(10);
        player.HoldButton("MFI-Button-A", true);
        player.Wait(0.2f);
        EnemyStandard[] enemies = UnityEngine.Object.FindObjectsOfType(typeof(EnemyStandard)).Cast<EnemyStandard>()
            .Where(e => e.state == EnemyStandard.LIVE && e.enemyType != EnemyStandard.ST_6).Take(4).ToArray();
        // The dash, and the shield before it, may have scored already: the chain goes on from there.
        int total = ScoreHandler.totalScore, hits = ScoreHandler.currentHit, combo = ScoreHandler.comboScore, chain = 0;
        for (int i = 0; i < 3; i++)
        {
            // Each ram scores the enemy's score times its place in the chain. With hits at 0 and
            // each enemy worth 100, the three rams add 100, 200 and 300, a chain of 600.
            chain += (hits + i + 1) * enemies[i].score;
            OnTheShip(player, enemies[i]);
        }
        Assert.Equal(total + chain, ScoreHandler.totalScore);
        // When A is released the dash ends. After 0.4 seconds the chain has closed: currentHit is
        // back to 0 and maxHits holds the chain's length.
        player.HoldButton("MFI-Button-A", false);
        player.Wait(0.4f);
        Assert.Equal(0, ScoreHandler.currentHit);
        Assert.Equal(hits + 3, ScoreHandler.maxHits);
        string shown = player.Show();
        // The combo popup shows the hit count and then, after two newlines, the combo total plus
        // this chain.
        Assert.Contains("\"" + (hits + 3) + " hit\n\n+" + (combo + chain) + " pts\"", shown);
        Assert.Contains("LoopHandler.textScore: \"score " + ScoreHandler.totalScore + "\"", shown);

        int lives = InGameHandler.playerLife;
        // The extra-life threshold is set one kill away, so the next ram's score brings the
        // counter to 10000.
        ScoreHandler.extraLifeScore = 10000 - enemies[3].score;
        total = ScoreHandler.totalScore;
        OnTheShip(player, enemies[3]);
        player.Wait(0.2f);
        Assert.Equal(total + enemies[3].score, ScoreHandler.totalScore);
        Assert.Equal(lives + 1, InGameHandler.playerLife);
        Assert.Contains("LoopHandler.textLife: \"life " + (lives + 1) + "\"", player.Show());
    }

    [Theory]
    [InlineData(1, 9999, 0)]
    [InlineData(1, 10000, 1)]
    [InlineData(2, 2499, 0)]
    [InlineData(2, 2500, 1)]
    [InlineData(0, 100000, 0)]
    public void AnExtraLifeComesEvery10000PointsInInfinityAnd2500InPanic(int mode, int points, int extraLives)
    {
        // A Player is created with no game loaded, and ComputeScore is then called directly. The
        // rows check one point below and exactly at each threshold, and a mode that earns no life
        // even at 100000.
        new Player();
        InGameHandler.gameMode = mode;
        InGameHandler.playerLife = 3;
        ScoreHandler.ComputeScore(points, false, true);
        Assert.Equal(3 + extraLives, InGameHandler.playerLife);
    }

    [Fact]
    public void HudBarsKeepTheirOwnCharge()
    {
        Player player = Game(InGameHandler.INFINITY_MODE);
        // After one frame the HUD holds each charge as a fraction: 800 energy reads 0.8 and 50
        // boss HP reads 0.5, each in its own field.
        PlayerHandler.ftl_energy = 800;
        EnemyGenerator.isBossLevel = true;
        EnemyGenerator.bossPhase = BossCommon.INFINITY_BOSS_LIVE;
        EnemyGenerator.bossHP = 50;
        player.Frame();
        Assert.Equal(0.8f, LoopHandler.lastFTLCharge, 3);
        Assert.Equal(0.5f, LoopHandler.lastBOSSCharge, 3);
    }
}
