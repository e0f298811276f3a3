using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// The arcade bosses and mid-bosses, each from its checkpoint on the stage select, their parts
/// and pose as the blank rule gives them: the contacts of the fight are given as input.
public class BossTests
{
    /// A game from the stage select at the saved checkpoint.
    static Player AtCheckpoint(int checkpoint)
    {
        Player player = Start.MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", checkpoint), Start.Ghost);
        Start.Press(player, "MFI-Button-A", 3 + checkpoint / 4f);
        Start.Press(player, "MFI-Button-A", 3);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.Equal(checkpoint, InGameHandler.arcadeStartLevel);
        return player;
    }

    /// A live laser barrier that the boss touches: what a barrier group would have made.
    static Collider2D LiveBarrier()
    {
        var group = new GameObject("entityBarrierGroup");
        var go = new GameObject("laserBarrier");
        Player.Tag(go, InGameHandler.LASER_BARRIER_TAG);
        var barrier = (LaserBarrier)go.AddComponent(typeof(LaserBarrier));
        barrier.enabled = false;
        barrier.state = LaserBarrier.LIVE;
        barrier.scriptEBG = (EntityBarrierGroup)group.AddComponent(typeof(EntityBarrierGroup));
        group.GetComponent<EntityBarrierGroup>().enabled = false;
        return (Collider2D)go.AddComponent(typeof(BoxCollider2D));
    }

    /// The ship's hull, as the scene holds it.
    static Collider2D Ship() { return (Collider2D)Start.One<RotationHandler>().GetComponent(typeof(Collider2D)); }

    /// The ship, dashing, touches a part of the boss.
    static void Ram(Collider2D ship, Action<Collider2D> contact)
    {
        PlayerHandler.state = PlayerHandler.HYPER_LIGHT;
        contact(ship);
    }

    /// Rams a part again and again, as a player would, until it gives way.
    static void RamUntil(Player player, Collider2D ship, Action<Collider2D> contact, Func<bool> done)
    {
        for (int i = 0; i < 40 && !done(); i++)
        {
            Ram(ship, contact);
            player.Wait(0.3f);
        }
        Assert.True(done());
    }

    /// In phase 1 the body kills the ship, but not while it dashes: a mortal ship rams it and keeps
    /// its life and its shield.
    static void DashIntoTheBody(Collider2D ship, Action<Collider2D> bodyPart)
    {
        PlayerHandler.isGhost = false;
        Ram(ship, bodyPart);
        Assert.Equal(PlayerHandler.HYPER_LIGHT, PlayerHandler.state);
        Assert.NotEqual(ShieldFXHandler.TO_EXPLODE, ShieldFXHandler.subState);
        PlayerHandler.isGhost = true;
    }

    static void AssertBlockGoesOn(Player player, int scoreBefore, int bossScore, params string[] scripts)
    {
        Assert.DoesNotContain(player.Errors, e => scripts.Any(s => e.Contains("at " + s + ".")));
        Assert.False(EnemyGenerator.isBossLevel);
        // The boss's score, and the few points of the minions that the ship met on the way.
        Assert.InRange(ScoreHandler.totalScore - scoreBefore, bossScore, bossScore + 99);
        Start.Until(player, () => InGameHandler.arcadeBlockCompleted, 2);
        Assert.DoesNotContain("LoopHandler.textBOSS: ", player.Show());
        Assert.Equal(AudioManager.INGAME_MUSIC, AudioManager.currentMusic);
    }

    /// A boss's three phases, each driven by its contacts: live laser barriers on the body in
    /// phase 1, the dashing ship on the shielded core in phase 2, rams on the open core in phase 3
    /// until its HP is gone; then its death and what the block does after it.
    static void Fight(Player player, Func<int> subState, Func<int> hp, int phase1Res, Action<Collider2D> body, Action<Collider2D> bodyPart,
        int phase2Res, Action<Collider2D> coreStay, Action<Collider2D> coreEnter, Func<bool> gone, int bossScore, params string[] scripts)
    {
        Start.Until(player, () => EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_1, 10);
        Assert.True(EnemyGenerator.isBossLevel);
        Collider2D ship = Ship();
        // The boss bar and the boss music come with the boss.
        Transform bar = Start.One<LoopHandler>().eBOSSBarForegroundRenderer.transform;
        Assert.Contains("LoopHandler.textBOSS: ", player.Show());
        Assert.Equal(6, bar.localScale.y, 3);
        Assert.Equal(AudioManager.BOSS_MUSIC, AudioManager.currentMusic);
        DashIntoTheBody(ship, bodyPart);
        for (int i = 0; i < phase1Res; i++)
        {
            body(LiveBarrier());
            Assert.Equal(BossCommon.DAMAGED_PHASE_1, subState());
            Start.Until(player, () => subState() == BossCommon.NONE, 5);
        }
        Assert.Equal(BossCommon.LIVE_PHASE_2, EnemyGenerator.bossPhase);
        for (int i = 0; i < phase2Res; i++)
        {
            Ram(ship, coreStay);
            Start.Until(player, () => subState() == BossCommon.NONE, 5);
        }
        Assert.Equal(BossCommon.LIVE_PHASE_3, EnemyGenerator.bossPhase);
        int score = ScoreHandler.totalScore;
        Ram(ship, coreEnter);
        player.Wait(0.3f);
        Assert.True(hp() < 100);
        Assert.Equal(hp() * 0.06f, bar.localScale.y, 3);
        RamUntil(player, ship, coreEnter, () => hp() <= 0);
        Assert.Equal(BossCommon.DEAD, EnemyGenerator.bossPhase);
        Start.Until(player, gone, 20);
        AssertBlockGoesOn(player, score, bossScore, scripts);
    }

    [Fact]
    public void QueenMedusaFightsThroughHerPhasesToHerDeath()
    {
        Player player = AtCheckpoint(14);
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(QueenMedusaHandler)).Length == 1, 10);
        var boss = Start.One<QueenMedusaHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, QueenMedusaHandler.PHASE_1_RES, boss.OnTriggerStay2D, boss.bossCollidersList[0].OnTriggerStay2D,
            QueenMedusaHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            QueenMedusaHandler.BOSS_SCORE, "QueenMedusaHandler", "QMCollider", "QMCoreHandler", "QMShootHandler");
    }

    [Fact]
    public void CosmicHunterFightsThroughHisPhasesToHisDeath()
    {
        Player player = AtCheckpoint(42);
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(CosmicHunterHandler)).Length == 1, 10);
        var boss = Start.One<CosmicHunterHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, CosmicHunterHandler.PHASE_1_RES, boss.OnTriggerStay2D, boss.bossCollidersList[0].OnTriggerStay2D,
            CosmicHunterHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            CosmicHunterHandler.BOSS_SCORE, "CosmicHunterHandler", "CHCollider", "CHCoreHandler", "CHShootHandler", "TrailCollidersGenerator", "TrailColliderHandler");
    }

    [Fact]
    public void GalaxyDevourerFightsThroughHisPhasesToHisDeath()
    {
        Player player = AtCheckpoint(56);
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(GalaxyDevourerHandler)).Length == 1, 10);
        var boss = Start.One<GalaxyDevourerHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, GalaxyDevourerHandler.PHASE_1_RES, boss.OnTriggerStay2D, boss.bossCollidersList[0].OnTriggerStay2D,
            GalaxyDevourerHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            GalaxyDevourerHandler.BOSS_SCORE, "GalaxyDevourerHandler", "GDCollider", "GDCoreHandler", "GDShootHandler", "GDTailHandler", "GDWingHandler");
    }

    [Fact]
    public void DemonFoxFightsEachHeadThroughItsPhasesToTheirDeath()
    {
        Player player = AtCheckpoint(28);
        Start.Until(player, () => EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_1, 10);
        var manager = Start.One<DemonFoxManager>();
        var heads = new[] { manager.demonFox1Script, manager.demonFox2Script, manager.demonFox3Script };
        Assert.Equal(3, heads.Distinct().Count());
        Assert.Equal((int)(3 * DemonFoxHandler.BOSS_HP * DemonFoxManager.HP_FACTOR + 1), EnemyGenerator.bossHP);
        int score = ScoreHandler.totalScore;
        Collider2D ship = Ship();
        foreach (DemonFoxHandler head in heads)
        {
            Assert.Equal(BossCommon.LIVE_PHASE_1, EnemyGenerator.bossPhase);
            DashIntoTheBody(ship, head.bossCollidersList[0].OnTriggerStay2D);
            head.OnTriggerStay2D(LiveBarrier());
            Start.Until(player, () => head.state == BossCommon.LIVE_PHASE_2, 5);
            Start.Until(player, () => head.subState == BossCommon.NONE, 5);
            Ram(ship, head.scriptBossCore.OnTriggerStay2D);
            Start.Until(player, () => head.state == BossCommon.LIVE_PHASE_3, 5);
            RamUntil(player, ship, head.scriptBossCore.OnTriggerEnter2D, () => head.bossHP <= 0);
            Start.Until(player, () => head == null, 20);
        }
        Start.Until(player, () => manager == null, 1);
        AssertBlockGoesOn(player, score, 3 * DemonFoxHandler.BOSS_SCORE, "DemonFoxManager", "DemonFoxHandler", "DFCoreHandler", "DFCollider", "DFShootHandler", "TailHandler");
    }

    /// From a checkpoint to the mid-boss level, the dashing ship clearing what is left of the
    /// level before, until the mid-boss is live.
    static Player ToMidBoss(int checkpoint, int level, Collider2D[] ship)
    {
        Player player = AtCheckpoint(checkpoint);
        ship[0] = Ship();
        Start.Until(player, () => EnemyGenerator.level == level, 30 * (level - checkpoint + 1));
        Assert.True(EnemyGenerator.isBossLevel);
        var generator = Start.One<EnemyGenerator>().transform;
        Start.Until(player, () =>
        {
            foreach (Type type in new[] { typeof(EnemyStandard), typeof(EnemySpecial), typeof(EnemyDimensional), typeof(EnemyTemporal) })
                foreach (Component enemy in generator.GetComponentsInChildren(type))
                    Ram(ship[0], other => type.GetMethod("OnTriggerStay2D").Invoke(enemy, new object[] { other }));
            return EnemyGenerator.bossPhase == BossCommon.MID_BOSS_LIVE;
        }, 20);
        // A mid-boss plays the boss music but shows no boss bar.
        player.Frame();
        Assert.Equal(AudioManager.BOSS_MUSIC, AudioManager.currentMusic);
        Assert.DoesNotContain("LoopHandler.textBOSS: ", player.Show());
        return player;
    }

    [Fact]
    public void MidBoss1FightsUntilItsSharedHpIsGone()
    {
        var ship = new Collider2D[1];
        Player player = ToMidBoss(1, 6, ship);
        var manager = Start.One<Mid1Manager>();
        var mids = UnityEngine.Object.FindObjectsOfType(typeof(Mid1Handler)).Cast<Mid1Handler>().ToArray();
        Assert.Equal(3, mids.Length);
        Assert.Equal(3, mids.Select(m => m.scriptCH).Distinct().Count());
        Assert.Equal(3 * Mid1Handler.BOSS_HP, Mid1Manager.totalHP);
        Start.Until(player, () => mids.All(m => m.state == BossCommon.MID_BOSS_LIVE), 10);
        // Standing as the game's prefabs do, they steer at the ship and stay in the arena.
        player.Wait(20);
        Assert.All(mids, m => Assert.InRange(m.transform.position.x, -PlayerHandler.PLAYER_X_LIMIT - 5, PlayerHandler.PLAYER_X_LIMIT + 5));
        int score = ScoreHandler.totalScore;
        foreach (Mid1Handler mid in mids)
            RamUntil(player, ship[0], mid.OnTriggerStay2D, () => mid.state == BossCommon.DEAD);
        Assert.Equal(0, Mid1Manager.totalHP);
        Start.Until(player, () => manager == null, 10);
        AssertBlockGoesOn(player, score, 3 * Mid1Handler.BOSS_SCORE, "Mid1Manager", "Mid1Handler", "CannonHandler");
    }

    [Fact]
    public void MidBoss2FightsUntilHeadAndSegmentsAreGone()
    {
        var ship = new Collider2D[1];
        Player player = ToMidBoss(7, 10, ship);
        var head = Start.One<Mid2Manager>();
        FollowPrevious[] segments = head.fpScripts.Distinct().ToArray();
        Start.Until(player, () => segments.All(s => s.state == FollowPrevious.LIVE), 10);
        int score = ScoreHandler.totalScore;
        RamUntil(player, ship[0], head.OnTriggerStay2D, () => head.state == Mid2Manager.ZOMBIE);
        foreach (FollowPrevious segment in segments)
            RamUntil(player, ship[0], segment.OnTriggerStay2D, () => segment.state != FollowPrevious.LIVE);
        Start.Until(player, () => head == null, 10);
        AssertBlockGoesOn(player, score, (1 + segments.Length) * Mid2Manager.BOSS_SCORE, "Mid2Manager", "FollowPrevious");
    }
}
