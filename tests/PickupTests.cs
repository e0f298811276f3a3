using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class PickupTests
{
    /// <summary>
    /// Each row pairs a pickup's TTL slot with its PGEN slot in the level table, in a fixed order
    /// that the weapon theory depends on: PickupSlots[5 + type] gives type 1 row 6 (bomb), type 4
    /// row 9 (crystal), type 6 row 11 (missle) and type 7 row 12 (virus). Type 5 would be row 10,
    /// the machine gun, which has its own test.
    /// </summary>
    static readonly int[][] PickupSlots = {
        new[] { GameConfigurations.ENTITY_FTL_TTL, GameConfigurations.PGEN_ENTITY_FTL },
        new[] { GameConfigurations.ENTITY_MEGA_TTL, GameConfigurations.PGEN_ENTITY_MEGA },
        new[] { GameConfigurations.ENTITY_SHIELD_TTL, GameConfigurations.PGEN_ENTITY_SHIELD },
        new[] { GameConfigurations.ENTITY_BARRIER_TTL, GameConfigurations.PGEN_ENTITY_BARRIER },
        new[] { GameConfigurations.ENTITY_DRONE_TTL, GameConfigurations.PGEN_ENTITY_DRONE },
        new[] { GameConfigurations.ENTITY_TURRET_TTL, GameConfigurations.PGEN_ENTITY_TURRET },
        new[] { GameConfigurations.ENTITY_WPN_BOMB_TTL, GameConfigurations.PGEN_ENTITY_WPN_BOMB },
        new[] { GameConfigurations.ENTITY_WPN_LASER_TTL, GameConfigurations.PGEN_ENTITY_WPN_LASER },
        new[] { GameConfigurations.ENTITY_WPN_GLOBE_TTL, GameConfigurations.PGEN_ENTITY_WPN_GLOBE },
        new[] { GameConfigurations.ENTITY_WPN_CRYSTAL_TTL, GameConfigurations.PGEN_ENTITY_WPN_CRYSTAL },
        new[] { GameConfigurations.ENTITY_WPN_MGUN_TTL, GameConfigurations.PGEN_ENTITY_WPN_MGUN },
        new[] { GameConfigurations.ENTITY_WPN_MISSLE_TTL, GameConfigurations.PGEN_ENTITY_WPN_MISSLE },
        new[] { GameConfigurations.ENTITY_WPN_VIRUS_TTL, GameConfigurations.PGEN_ENTITY_WPN_VIRUS },
    };

    /// <summary>
    /// An arcade game with the ship as a ghost, so no enemy can end it while pickups are being
    /// tested.
    /// </summary>
    static Player Arcade(params int[] ttlSlots) { return Game(InGameHandler.ARCADE_MODE, true, ttlSlots); }

    /// <summary>
    /// The bool overload is chosen because the literal true is a bool, so ttlSlots still binds as
    /// the params array.
    /// </summary>
    static Player Game(int mode, params int[] ttlSlots) { return Game(mode, true, ttlSlots); }

    /// An arcade or panic game, started by Start.Game's path, whose first level table tries only
    /// the pickups named by their TTL slots, each second and always with success, and sends as
    /// single enemies only the first kind (ST_8 and ST_9 carry no score); it returns once the ship
    /// is live, a ghost for the whole test unless the test says otherwise.
    static Player Game(int mode, bool ghost, params int[] ttlSlots)
    {
        // The callback writes into the static level array itself, not a copy, so later reads of
        // the table see these edits.
        Player player = Start.Game(mode, p =>
        {
            float[] table = mode == InGameHandler.PANIC_MODE ? GameConfigurations.levelDataPanic1 : GameConfigurations.levelDataArcade1;
            foreach (int[] s in PickupSlots)
            {
                // A chosen pickup gets 1 in both of its slots; every other pickup gets -1 in its
                // TTL slot and 0 in its PGEN slot, so the generator never offers it.
                bool on = ttlSlots.Contains(s[0]);
                table[s[0]] = on ? 1 : -1;
                table[s[1]] = on ? 1 : 0;
            }
            // Only these four kinds and ST_1 are overwritten; kinds not listed keep the table's
            // own values.
            foreach (int kind in new[] { GameConfigurations.PGEN_ST_2, GameConfigurations.PGEN_ST_7, GameConfigurations.PGEN_ST_8, GameConfigurations.PGEN_ST_9 })
                table[kind] = 0;
            // The dash test depends on this, since it prices any kill as EnemyStandard.SCORE_ST_1.
            table[GameConfigurations.PGEN_ST_1] = 1;
        }, ghost ? Start.Ghost : null);
        // Returns after 600 frames even if the ship never went LIVE, so a test that needs a live
        // ship asserts it, as the first one does.
        for (int i = 0; i < 600 && PlayerHandler.state != PlayerHandler.LIVE; i++) player.Frame();
        return player;
    }

    /// <summary>
    /// Both lookups search the whole scene and throw unless there is exactly one generator or ship.
    /// </summary>
    static EntityGenerator Generator() { return (EntityGenerator)UnityEngine.Object.FindObjectsOfType(typeof(EntityGenerator)).Single(); }
    static PlayerHandler Ship() { return (PlayerHandler)UnityEngine.Object.FindObjectsOfType(typeof(PlayerHandler)).Single(); }
    /// <summary>
    /// Unity's GetComponentsInChildren also counts the component's own object and skips inactive
    /// children.
    /// </summary>
    static IEnumerable<T> Inside<T>(Component c) where T : Component { return c.GetComponentsInChildren(typeof(T)).Cast<T>(); }

    /// A contact with the ship's hull: the thing touched, with the contact collider that the blank
    /// rule gives it, lies on the ship.
    static void Touch(Player player, Component thing)
    {
        thing.transform.position = Ship().transform.position;
        // This single frame resolves the contact, so asserts placed right after Touch see its
        // result.
        player.Frame();
    }

    /// The first pickup of the kind under the entities container, once the generator has spawned it.
    static T Spawned<T>(Player player) where T : Component
    {
        // Returns null if nothing of the kind appears within 600 frames.
        T found = null;
        for (int i = 0; i < 600 && found == null; i++)
        {
            player.Frame();
            found = Inside<T>(Generator()).FirstOrDefault();
        }
        return found;
    }

    static EntityBonus Bonus(Player player, int type)
    {
        EntityBonus b = null;
        for (int i = 0; i < 600 && b == null; i++)
        {
            player.Frame();
            // Requiring LIVE skips a pickup of the same type that is already taken or leaving.
            b = Inside<EntityBonus>(Generator()).FirstOrDefault(x => x.bonusType == type && x.state == EntityBonus.LIVE);
        }
        return b;
    }

    static EnemyStandard Enemy(Player player)
    {
        EnemyStandard e = null;
        for (int i = 0; i < 600 && e == null; i++)
        {
            player.Frame();
            // Searches the whole scene rather than the generator's children, and takes only a live
            // enemy, so one already hit is never returned.
            e = UnityEngine.Object.FindObjectsOfType(typeof(EnemyStandard)).Cast<EnemyStandard>().FirstOrDefault(x => x.state == EnemyStandard.LIVE);
        }
        return e;
    }

    [Fact]
    public void EachBonusTouchedByTheShipDoesItsJobAndLeaves()
    {
        Player player = Arcade(GameConfigurations.ENTITY_FTL_TTL, GameConfigurations.ENTITY_MEGA_TTL);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);

        EntityBonus ftl = Bonus(player, EntityBonus.ENTITY_FTL);
        // Sets a known energy so the gain can be checked. The expected 700 is 500 plus the bonus's
        // 200, plus one frame's FTL_LOW_RECHARGE (per second, divided by the frame rate) for the
        // frame Touch runs, checked to three decimals.
        PlayerHandler.ftl_energy = 500;
        int score = ScoreHandler.totalScore;
        Touch(player, ftl);
        Assert.Equal(700 + PlayerHandler.FTL_LOW_RECHARGE / Player.FramesPerSecond, PlayerHandler.ftl_energy, 3);
        Assert.Equal(score + EntityBonus.SCORE, ScoreHandler.totalScore);

        EntityBonus mega = Bonus(player, EntityBonus.ENTITY_MEGA);
        Touch(player, mega);
        Assert.Equal(PlayerHandler.MEGA, PlayerHandler.subState);

        // With 500 set here, the score bonus is expected to pay its own EntityBonus.SCORE plus
        // these 500.
        EntityGenerator.needAnEntityBonusScoreOf = 500;
        EntityBonus bonus = Bonus(player, EntityBonus.ENTITY_SCORE);
        score = ScoreHandler.totalScore;
        Touch(player, bonus);
        Assert.Equal(score + EntityBonus.SCORE + 500, ScoreHandler.totalScore);

        player.Wait(1);
        // A destroyed Unity object compares equal to null through its overloaded ==, so all three
        // pickups are expected to be gone within a second of their touch.
        Assert.True(ftl == null && mega == null && bonus == null);
        // About seven seconds after the mega bonus, the ship's subState is back to LIVE.
        player.Wait(6);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.subState);
    }

    [Fact]
    public void TheShieldTakesOneHitAndTheShieldBonusBringsItBack()
    {
        // Not a ghost, so an enemy can hit the ship; the loop below then waits out any ghost time
        // before the first contact.
        Player player = Game(InGameHandler.ARCADE_MODE, false, GameConfigurations.ENTITY_SHIELD_TTL);
        Assert.Equal(ShieldFXHandler.LIVE, ShieldFXHandler.state);
        while (PlayerHandler.isGhost) player.Frame();
        EnemyStandard enemy = Enemy(player);
        int score = ScoreHandler.totalScore;
        Touch(player, enemy);
        player.Frame();
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
        Assert.NotEqual(EnemyStandard.LIVE, enemy.state);
        Assert.True(ScoreHandler.totalScore > score);
        // The hit spent the shield instead of the ship, which leaves exactly one ShieldExplosionFX
        // in the entities container.
        ShieldExplosionFX explosion = Inside<ShieldExplosionFX>(GameObject.Find("Entities").transform).Single();
        Start.Until(player, () => ShieldFXHandler.state == ShieldFXHandler.DEAD, 1);

        // Unshielded, the ship takes the bonus before an enemy reaches it.
        EntityBonus shield = Bonus(player, EntityBonus.ENTITY_SHIELD);
        Touch(player, shield);
        player.Wait(1);
        Assert.Equal(ShieldFXHandler.LIVE, ShieldFXHandler.state);
        // The shield is back, so two more enemy contacts follow: the first spends the restored
        // shield and the second kills the ship, which shows the bonus restored exactly one hit.
        Start.Until(player, () => explosion == null, 3);

        Touch(player, Enemy(player));
        player.Wait(0.5f);
        Touch(player, Enemy(player));
        Assert.Equal(PlayerHandler.DEAD, PlayerHandler.state);
    }

    [Fact]
    public void AnUntouchedPickupLeavesWhenItsTimeToLiveRunsOut()
    {
        Player player = Arcade(GameConfigurations.ENTITY_FTL_TTL, GameConfigurations.ENTITY_WPN_BOMB_TTL);
        EntityBonus bonus = Bonus(player, EntityBonus.ENTITY_FTL);
        EntityWeapon weapon = Inside<EntityWeapon>(Generator()).First(w => w.state == EntityWeapon.LIVE);
        // Times count from when the test found each pickup. Waits put the weapon half a second
        // before WPN_TTL (still live) and then one second past it (gone). The bonus is then
        // checked at BONUS_TTL minus 0.5 and BONUS_TTL plus 1, which assumes BONUS_TTL is more
        // than WPN_TTL plus 1.5.
        player.Wait(EntityWeapon.WPN_TTL - 0.5f);
        Assert.Equal(EntityWeapon.LIVE, weapon.state);
        player.Wait(1.5f);
        Assert.True(weapon == null);
        player.Wait(EntityBonus.BONUS_TTL - EntityWeapon.WPN_TTL - 1.5f);
        Assert.Equal(EntityBonus.LIVE, bonus.state);
        player.Wait(1.5f);
        Assert.True(bonus == null);
    }

    static EntityWeapon Weapon(Player player)
    {
        EntityWeapon w = null;
        for (int i = 0; i < 600 && w == null; i++)
        {
            player.Frame();
            w = Inside<EntityWeapon>(Generator()).FirstOrDefault(x => x.state == EntityWeapon.LIVE);
        }
        return w;
    }

    /// A weapon's blow lands on a live enemy: the blow carries the tag, body and collider of its
    /// prefab (and answers for nothing else), and the enemy lies on it.
    static EnemyStandard Hit(Player player, Component blow, string tag)
    {
        Player.Built(blow.gameObject);
        Player.Tag(blow.gameObject, tag);
        blow.gameObject.AddComponent(typeof(Rigidbody2D));
        blow.gameObject.AddComponent(typeof(CircleCollider2D));
        EnemyStandard enemy = Enemy(player);
        // Moving the enemy onto the blow lets the next frame report their contact.
        enemy.transform.position = blow.transform.position;
        player.Frame();
        return enemy;
    }

    [Theory]
    [InlineData(1, typeof(BombFXHandler), "Weapon")]
    [InlineData(2, typeof(LaserFXHandler), "Weapon")]
    [InlineData(3, typeof(GlobeFXHandler), "Weapon")]
    [InlineData(4, typeof(CrystalFXHandler), "Weapon")]
    [InlineData(6, typeof(SeekerMissleFXHandler), "Weapon-Missle")]
    [InlineData(7, typeof(VirusFXHandler), "Weapon-Virus")]
    public void EachWeaponTouchedByTheShipKillsAnEnemyScoresAndLeaves(int type, System.Type effect, string tag)
    {
        Player player = Arcade(PickupSlots[5 + type][0]);
        EntityWeapon pickup = Weapon(player);
        Assert.Equal(type, pickup.weaponType);
        Touch(player, pickup);
        // GetType equality matches only the exact effect class, not a class derived from it.
        Component blow = Inside<Component>(Generator()).First(c => c.GetType() == effect);
        Transform copy = blow.transform;
        while (copy.parent != Generator().transform) copy = copy.parent;

        int score = ScoreHandler.totalScore, kills = ScoreHandler.numKills;
        EnemyStandard enemy = Hit(player, blow, tag);
        Assert.NotEqual(EnemyStandard.LIVE, enemy.state);
        Assert.True(ScoreHandler.numKills > kills);
        Assert.True(ScoreHandler.totalScore > score);

        // Eight seconds later the pickup, the effect and its top object are all expected to be
        // destroyed.
        player.Wait(8);
        Assert.True(pickup == null);
        Assert.True(blow == null && copy == null);
    }

    [Fact]
    public void AGameInWhichALaserWasTakenReachesItsResults()
    {
        // A panic game without ghost time, so it runs on to its results screen.
        Player player = Game(InGameHandler.PANIC_MODE, false, GameConfigurations.ENTITY_WPN_LASER_TTL);
        Touch(player, Weapon(player));
        Start.Until(player, () => Start.Loop().textInfintiyFinalGameScore.text != "", 180);
        // "000000" pads the score to six digits, so 4321 shows as "004321 pts".
        Assert.Equal(ScoreHandler.totalScore.ToString("000000") + " pts", Start.Loop().textInfintiyFinalGameScore.text);
        // At the results the generator has no children left, including the laser's effects.
        Assert.Equal(0, Generator().transform.childCount);
    }

    [Fact]
    public void TheMachineGunFiresItsTwentyBulletsOneEachFifteenHundredthsAndABulletKills()
    {
        Player player = Arcade(GameConfigurations.ENTITY_WPN_MGUN_TTL);
        EntityWeapon pickup = Weapon(player);
        Touch(player, pickup);
        // Taking the gun loads all twenty bullets at once.
        Assert.Equal(20, MachineGunFXManager.numBullets);
        Transform entities = GameObject.Find("Entities").transform;
        player.Wait(0.62f);
        // After 0.62 s, at one bullet each 0.15 s, four have left (0.62 / 0.15 is about 4.1), so
        // sixteen remain and four bullets are in the entities container.
        Assert.Equal(16, MachineGunFXManager.numBullets);
        Assert.Equal(4, Inside<MachineGunFXHandler>(entities).Count());

        int score = ScoreHandler.totalScore;
        // The newest bullet is given the "Weapon-MGun" tag and body so that it can take the
        // contact.
        EnemyStandard enemy = Hit(player, Inside<MachineGunFXHandler>(entities).Last(), "Weapon-MGun");
        Assert.NotEqual(EnemyStandard.LIVE, enemy.state);
        Assert.True(ScoreHandler.totalScore > score);

        // After three more seconds all twenty have been fired and have left, and the pickup is
        // gone.
        player.Wait(3);
        Assert.Equal(0, MachineGunFXManager.numBullets);
        Assert.Empty(Inside<MachineGunFXHandler>(entities));
        Assert.True(pickup == null);
    }

    [Fact]
    public void DroneAndTurretTouchedInPanicFireAtAnEnemyForFifteenSecondsAndLeave()
    {
        // Integer arguments bind to the params overload, so this panic game keeps the ship a
        // ghost.
        Player player = Game(InGameHandler.PANIC_MODE, GameConfigurations.ENTITY_DRONE_TTL, GameConfigurations.ENTITY_TURRET_TTL);
        EntityDrone drone = Spawned<EntityDrone>(player);
        EntityTurret turret = Spawned<EntityTurret>(player);
        player.Wait(1);
        int score = ScoreHandler.totalScore;
        Touch(player, drone);
        Touch(player, turret);
        // Drone and turret each pay EntityBonus.SCORE when touched.
        Assert.Equal(score + 2 * EntityBonus.SCORE, ScoreHandler.totalScore);

        EnemyStandard enemy = Enemy(player);
        // The cannons, parts of their prefabs, sense the enemy: the contact's message, sent by the test.
        foreach (EntityCannonHandler cannon in new[] { drone.entityCannonHandler, turret.entityCannonHandler })
            cannon.OnTriggerStay2D((Collider2D)enemy.GetComponent(typeof(Collider2D)));
        // Counts the bullets before the cannons fire, so that only new shots raise the count.
        int shots = Inside<MachineGunFXHandler>(Generator()).Count();
        player.Wait(0.5f);
        Assert.True(Inside<MachineGunFXHandler>(Generator()).Count() > shots);

        // Sixteen seconds covers the fifteen the helpers fire, plus a second of margin for them to
        // leave.
        player.Wait(16);
        Assert.True(drone == null && turret == null);
    }

    [Fact]
    public void TheBarrierPairTouchedInPanicRaisesItsLaserWhichKillsForDoubleScore()
    {
        Player player = Game(InGameHandler.PANIC_MODE, GameConfigurations.ENTITY_BARRIER_TTL);
        EntityBarrierGroup group = Spawned<EntityBarrierGroup>(player);
        player.Wait(1);
        EntityBarrier[] nodes = Inside<EntityBarrier>(group).ToArray();
        LaserBarrier laser = Inside<LaserBarrier>(group).Single();
        Touch(player, nodes[0]);
        player.Wait(0.5f);
        // One node alone does not raise the laser.
        Assert.Equal(LaserBarrier.DEACTIVE, laser.state);
        Touch(player, nodes[1]);
        // The second node's touch also sets the first node to ACTIVE.
        Assert.Equal(EntityBarrier.ACTIVE, nodes[0].state);
        player.Wait(0.5f);
        Assert.Equal(LaserBarrier.LIVE, laser.state);

        // The laser's body and collider are its prefab's own data: its script takes no contact.
        laser.gameObject.AddComponent(typeof(Rigidbody2D));
        laser.gameObject.AddComponent(typeof(CircleCollider2D));
        EnemyStandard enemy = Enemy(player);
        // The enemy's worth is read before the kill, since the laser's kill is expected to pay
        // double it.
        int score = ScoreHandler.totalScore, worth = enemy.score;
        enemy.transform.position = laser.transform.position;
        player.Frame();
        Assert.NotEqual(EnemyStandard.LIVE, enemy.state);
        Assert.Equal(score + 2 * worth, ScoreHandler.totalScore);

        // Three seconds past the laser's TTL, the whole barrier group is expected to be destroyed.
        player.Wait(EntityBarrierGroup.LASER_BARRIER_TTL + 3);
        Assert.True(group == null);
    }

    [Fact]
    public void InArcadeOnlyTheDashingShipWakesTheHelpers()
    {
        Player player = Arcade(GameConfigurations.ENTITY_BARRIER_TTL, GameConfigurations.ENTITY_DRONE_TTL, GameConfigurations.ENTITY_TURRET_TTL);
        EntityBarrierGroup group = Spawned<EntityBarrierGroup>(player);
        EntityDrone drone = Spawned<EntityDrone>(player);
        EntityTurret turret = Spawned<EntityTurret>(player);
        player.Wait(1);
        EntityBarrier[] nodes = Inside<EntityBarrier>(group).ToArray();
        LaserBarrier laser = Inside<LaserBarrier>(group).Single();
        Component[] helpers = { drone, turret, nodes[0], nodes[1] };
        int score = ScoreHandler.totalScore;
        foreach (Component helper in helpers) Touch(player, helper);
        // Without a dash no helper pays, no node wakes and no flare appears.
        Assert.Equal(score, ScoreHandler.totalScore);
        Assert.Equal(EntityBarrier.LIVE, nodes[0].state);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(FlareFXHandler)));

        // Full energy and the held button put the ship in HYPER_LIGHT within 0.1 s.
        PlayerHandler.ftl_energy = PlayerHandler.FTL_MAX_ENERGY;
        player.HoldButton("MFI-Button-A", true);
        player.Wait(0.1f);
        Assert.Equal(PlayerHandler.HYPER_LIGHT, PlayerHandler.state);
        int kills = ScoreHandler.numKills;
        foreach (Component helper in helpers) Touch(player, helper);
        // each wakes once, for its score; the woken turret may already have shot a first-kind enemy
        int shot = (ScoreHandler.numKills - kills) * EnemyStandard.SCORE_ST_1;
        // The drone and turret each pay EntityBonus.SCORE, the two nodes each pay
        // EntityBarrier.SCORE, and each kill counted since the dash pays SCORE_ST_1, so one turret
        // kill adds one SCORE_ST_1.
        Assert.Equal(score + 2 * EntityBonus.SCORE + 2 * EntityBarrier.SCORE + shot, ScoreHandler.totalScore);
        // One flare each shows every helper woke only once.
        Assert.Single(Inside<FlareFXHandler>(drone));
        Assert.Single(Inside<FlareFXHandler>(turret));
        Assert.Equal(EntityBarrier.ACTIVE, nodes[0].state);
        player.HoldButton("MFI-Button-A", false);
        player.Wait(0.5f);
        // With the dash released, the two woken nodes raise their laser within half a second.
        Assert.Equal(LaserBarrier.LIVE, laser.state);
    }

    [Fact]
    public void TheMegaBonusInPanicGivesARammingShipForItsTime()
    {
        Player player = Game(InGameHandler.PANIC_MODE, GameConfigurations.ENTITY_MEGA_TTL);
        Touch(player, Bonus(player, EntityBonus.ENTITY_MEGA));
        Assert.Equal(PlayerHandler.PANIC_MEGA, PlayerHandler.state);
        EnemyStandard enemy = Enemy(player);
        int score = ScoreHandler.totalScore;
        Touch(player, enemy);
        Assert.NotEqual(EnemyStandard.LIVE, enemy.state);
        Assert.True(ScoreHandler.totalScore > score);
        // megaTimer is read at this point, so the wait stops 0.1 s short of MEGA_MAX_TIME and the
        // next 0.2 s passes it. For example, MEGA_MAX_TIME 10 and megaTimer 0.3 wait 9.6 s, then
        // end at 10.1.
        player.Wait(PlayerHandler.MEGA_MAX_TIME - PlayerHandler.megaTimer - 0.1f);
        Assert.Equal(PlayerHandler.PANIC_MEGA, PlayerHandler.state);
        player.Wait(0.2f);
        Assert.Equal(PlayerHandler.LIVE, PlayerHandler.state);
        // After the mega ends, the ship is left in a state where postHyperInvincible is set.
        Assert.True(PlayerHandler.postHyperInvincible);
    }

    /// <summary>
    /// A bare object named after T with the given components added before T, so they already exist
    /// when T is added.
    /// </summary>
    static T Part<T>(params System.Type[] parts) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        foreach (System.Type t in parts) go.AddComponent(t);
        return (T)go.AddComponent(typeof(T));
    }

    [Fact]
    public void EffectsRunUntilTheirEndWhereTheGameStartsThemAndWhereAPrefabAttachesThem()
    {
        Player player = Arcade(GameConfigurations.ENTITY_FTL_TTL);
        PlayerHandler ship = Ship();
        var background = (BackgroundHandler)UnityEngine.Object.FindObjectsOfType(typeof(BackgroundHandler)).Single();
        Assert.Equal(BackgroundHandler.ON_SCREEN, background.state);
        Assert.False(BackgroundHandler.needUniverseRefresh);
        // Reaching the game must not have logged errors from the background or its curve modifier.
        Assert.DoesNotContain(player.Errors, e => e.Contains("BackgroundHandler") || e.Contains("SinusCurveModifier"));
        Assert.False(ship.sb.enabled || ship.sr.enabled);
        Touch(player, Bonus(player, EntityBonus.ENTITY_FTL));
        // Taking the FTL bonus leaves exactly one flare under the generator.
        FlareFXHandler flare = Inside<FlareFXHandler>(Generator()).Single();

        var activation = Part<ActivationFXHandler>(typeof(SpriteRenderer));
        var spiral = Part<SpiralFX>(typeof(SpriteRenderer));
        spiral.InitSpiralFX(true);
        var flash = Part<TextFlashHandler>(typeof(TextMesh));
        ((TextMesh)flash.GetComponent(typeof(TextMesh))).color = new Color(1, 1, 1, 0);
        var text = Part<TextEffectHandler>(typeof(TextMesh));
        text.Init();
        var bounce = Part<BounceEffect>();
        bounce.useStart = true;
        var tilt = Part<TiltModeAnimHandler>();
        player.Wait(0.4f);
        // After 0.4 s the tilt is expected between 5.5 and 6.01 degrees, and the bounce has grown
        // past its rest size.
        Assert.InRange(tilt.transform.localEulerAngles.z, 5.5f, 6.01f);
        Assert.True(bounce.transform.localScale.x > 1);
        Assert.Equal(TextEffectHandler.FADE_IN, text.state);
        player.Wait(0.2f);
        Assert.Equal(TextFlashHandler.FLASH_OUT, flash.state);
        player.Wait(4);
        // By about 4.6 s the flare, activation and spiral have destroyed themselves, while the
        // text effect ends DONE with its object made inactive.
        Assert.True(flare == null && activation == null && spiral == null);
        Assert.Equal(TextEffectHandler.DONE, text.state);
        Assert.False(text.gameObject.activeSelf);
        // The bounce returns to a scale of exactly 1 and then disables itself.
        Assert.Equal(1f, bounce.transform.localScale.x);
        Assert.False(bounce.enabled);
    }
}
