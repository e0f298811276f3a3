using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// The arcade bosses and mid-bosses, each from its checkpoint on the stage select: the prefab
/// joins that the blank scene cannot make and the contacts of the fight are given as input.
public class BossTests
{
    /// A game from the stage select at the saved checkpoint.
    static Player AtCheckpoint(int checkpoint, Action prefab = null)
    {
        Player player = Start.MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", checkpoint), Start.Ghost);
        if (prefab != null) prefab();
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
    static void Fight(Player player, Func<int> subState, Func<int> hp, int phase1Res, Action<Collider2D> body,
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

    /// A boss prefab whose core, which the fight's rams reach and whose shake paces them, is a part
    /// of its own joined to the boss.
    static Action CorePrefab(string boss, Type handler, Type core)
    {
        return () =>
        {
            var prefab = (GameObject)Resources.Load("Prefabs/Boss/" + boss);
            Player.Part(prefab, null, handler, c => handler.GetField("scriptBossCore").SetValue(c,
                Player.Part(prefab, "core", core, p => core.GetField("scriptBossHandler").SetValue(p, c))));
        };
    }

    [Fact]
    public void QueenMedusaFightsThroughHerPhasesToHerDeath()
    {
        Player player = AtCheckpoint(14, CorePrefab("QueenMedusa", typeof(QueenMedusaHandler), typeof(QMCoreHandler)));
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(QueenMedusaHandler)).Length == 1, 10);
        var boss = Start.One<QueenMedusaHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, QueenMedusaHandler.PHASE_1_RES, boss.OnTriggerStay2D,
            QueenMedusaHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            QueenMedusaHandler.BOSS_SCORE, "QueenMedusaHandler", "QMCollider", "QMCoreHandler", "QMShootHandler");
    }

    [Fact]
    public void CosmicHunterFightsThroughHisPhasesToHisDeath()
    {
        Player player = AtCheckpoint(42, CorePrefab("CosmicHunter", typeof(CosmicHunterHandler), typeof(CHCoreHandler)));
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(CosmicHunterHandler)).Length == 1, 10);
        var boss = Start.One<CosmicHunterHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, CosmicHunterHandler.PHASE_1_RES, boss.OnTriggerStay2D,
            CosmicHunterHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            CosmicHunterHandler.BOSS_SCORE, "CosmicHunterHandler", "CHCollider", "CHCoreHandler", "CHShootHandler", "TrailCollidersGenerator", "TrailColliderHandler");
    }

    [Fact]
    public void GalaxyDevourerFightsThroughHisPhasesToHisDeath()
    {
        Player player = AtCheckpoint(56, CorePrefab("GalaxyDevourer", typeof(GalaxyDevourerHandler), typeof(GDCoreHandler)));
        Start.Until(player, () => UnityEngine.Object.FindObjectsOfType(typeof(GalaxyDevourerHandler)).Length == 1, 10);
        var boss = Start.One<GalaxyDevourerHandler>();
        Fight(player, () => boss.subState, () => boss.bossHP, GalaxyDevourerHandler.PHASE_1_RES, boss.OnTriggerStay2D,
            GalaxyDevourerHandler.PHASE_2_RES, boss.scriptBossCore.OnTriggerStay2D, boss.scriptBossCore.OnTriggerEnter2D, () => boss == null,
            GalaxyDevourerHandler.BOSS_SCORE, "GalaxyDevourerHandler", "GDCollider", "GDCoreHandler", "GDShootHandler", "GDTailHandler", "GDWingHandler");
    }

    /// The Demon Fox prefab: the manager joined to three heads, each joined to its own core,
    /// tails, body collider and gun.
    static void DemonFoxPrefab()
    {
        var prefab = (GameObject)Resources.Load("Prefabs/Boss/DemonFoxManager");
        var heads = new DemonFoxHandler[3];
        for (int i = 0; i < 3; i++)
            heads[i] = (DemonFoxHandler)Player.Part(prefab, "DemonFox" + (i + 1), typeof(DemonFoxHandler), c =>
            {
                var head = (DemonFoxHandler)c;
                head.scriptBossCore = (DFCoreHandler)Player.Part(c.gameObject, "core", typeof(DFCoreHandler), p => ((DFCoreHandler)p).scriptBossHandler = head);
                head.scriptTailRight = (TailHandler)Player.Part(c.gameObject, "tailRight", typeof(TailHandler), p => ((TailHandler)p).demonFoxHandlerScript = head);
                head.scriptTailLeft = (TailHandler)Player.Part(c.gameObject, "tailLeft", typeof(TailHandler), p => ((TailHandler)p).demonFoxHandlerScript = head);
                head.bossCollidersList = new[] { (DFCollider)Player.Part(c.gameObject, "body", typeof(DFCollider), p => ((DFCollider)p).scriptBossHandler = head) };
                head.scriptDFSH1 = (DFShootHandler)Player.Part(c.gameObject, "gun", typeof(DFShootHandler), null);
            });
        Player.Part(prefab, null, typeof(DemonFoxManager), c =>
        {
            var manager = (DemonFoxManager)c;
            manager.demonFox1Script = heads[0];
            manager.demonFox2Script = heads[1];
            manager.demonFox3Script = heads[2];
        });
    }

    [Fact]
    public void DemonFoxFightsEachHeadThroughItsPhasesToTheirDeath()
    {
        Player player = AtCheckpoint(28, DemonFoxPrefab);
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
    static Player ToMidBoss(int checkpoint, int level, Collider2D[] ship, Action prefab = null)
    {
        Player player = AtCheckpoint(checkpoint, prefab);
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

    /// The mid-boss 1 prefab: the manager's boss prefab, its body (stroke first) joined to its own cannon.
    static void Mid1Prefab()
    {
        GameObject mid1 = Player.Prefab("Mid1");
        mid1.transform.Find("stroke");
        Player.Part(mid1, null, typeof(Mid1Handler), c => ((Mid1Handler)c).scriptCH = (CannonHandler)Player.Part(mid1, "cannon", typeof(CannonHandler), null));
        Player.Part((GameObject)Resources.Load("Prefabs/Boss/Mid/Mid1Manager"), null, typeof(Mid1Manager), c => ((Mid1Manager)c).mid1Prefab = mid1.transform);
    }

    [Fact]
    public void MidBoss1FightsUntilItsSharedHpIsGone()
    {
        var ship = new Collider2D[1];
        Player player = ToMidBoss(1, 6, ship, Mid1Prefab);
        var manager = Start.One<Mid1Manager>();
        var mids = UnityEngine.Object.FindObjectsOfType(typeof(Mid1Handler)).Cast<Mid1Handler>().ToArray();
        Assert.Equal(3, mids.Length);
        Assert.Equal(3, mids.Select(m => m.scriptCH).Distinct().Count());
        Assert.Equal(3 * Mid1Handler.BOSS_HP, Mid1Manager.totalHP);
        Start.Until(player, () => mids.All(m => m.state == BossCommon.MID_BOSS_LIVE), 10);
        int score = ScoreHandler.totalScore;
        foreach (Mid1Handler mid in mids)
            RamUntil(player, ship[0], mid.OnTriggerStay2D, () => mid.state == BossCommon.DEAD);
        Assert.Equal(0, Mid1Manager.totalHP);
        Start.Until(player, () => manager == null, 10);
        AssertBlockGoesOn(player, score, 3 * Mid1Handler.BOSS_SCORE, "Mid1Manager", "Mid1Handler", "CannonHandler");
    }

    /// A mid-boss 2 prefab: a container holding the head, joined to its three segments, each
    /// following the one before it, the last its tail.
    static void Mid2Prefab()
    {
        var prefab = (GameObject)Resources.Load("Prefabs/Boss/Mid/Mid2Green");
        var segments = new FollowPrevious[3];
        Transform previous = prefab.transform.Find("head");
        for (int i = 0; i < segments.Length; i++)
        {
            bool tail = i == segments.Length - 1;
            segments[i] = (FollowPrevious)Player.Part(prefab, "segment" + i, typeof(FollowPrevious), c =>
            {
                ((FollowPrevious)c).previousTransform = previous;
                ((FollowPrevious)c).isTail = tail;
            });
            previous = segments[i].transform;
        }
        Player.Part(prefab, "head", typeof(Mid2Manager), c => ((Mid2Manager)c).fpScripts = segments);
    }

    [Fact]
    public void MidBoss2FightsUntilHeadAndSegmentsAreGone()
    {
        var ship = new Collider2D[1];
        Player player = ToMidBoss(7, 10, ship, Mid2Prefab);
        var head = Start.One<Mid2Manager>();
        Assert.Equal(3, head.fpScripts.Distinct().Count());
        Start.Until(player, () => head.fpScripts.All(s => s.state == FollowPrevious.LIVE), 10);
        int score = ScoreHandler.totalScore;
        RamUntil(player, ship[0], head.OnTriggerStay2D, () => head.state == Mid2Manager.ZOMBIE);
        foreach (FollowPrevious segment in head.fpScripts)
            RamUntil(player, ship[0], segment.OnTriggerStay2D, () => segment.state != FollowPrevious.LIVE);
        Start.Until(player, () => head == null, 10);
        AssertBlockGoesOn(player, score, 4 * Mid2Manager.BOSS_SCORE, "Mid2Manager", "FollowPrevious");
    }
}
