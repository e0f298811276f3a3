using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class BossTests
{
    readonly ITestOutputHelper log;
    public BossTests(ITestOutputHelper log) { this.log = log; }

    /// A game from the stage select at the saved checkpoint.
    static Player AtCheckpoint(int checkpoint)
    {
        Player player = Start.MainMenu(Start.Prefs("gameHowToPlayOn", 0, "arcadeLatestCheckPoint", checkpoint));
        Start.Press(player, "MFI-Button-A", 3);
        Start.Press(player, KeyCode.RightArrow);
        Start.Press(player, "MFI-Button-A", 3);
        return player;
    }

    static T One<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).Single(); }

    static void Until(Player player, Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * Player.FramesPerSecond && !done(); i++) player.Frame();
        Assert.True(done());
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

    /// The ship, dashing, touches a part of the boss.
    static void Ram(Action<Collider2D> contact)
    {
        PlayerHandler.state = PlayerHandler.HYPER_LIGHT;
        contact(One<PlayerHandler>().GetComponent<Collider2D>());
    }

    static void AssertBlockGoesOn(Player player, int scoreBefore, int bossScore, params string[] scripts)
    {
        Assert.DoesNotContain(player.Errors, e => scripts.Any(s => e.Contains("at " + s + ".")));
        Assert.False(EnemyGenerator.isBossLevel);
        Assert.Equal(scoreBefore + bossScore, ScoreHandler.totalScore);
        Until(player, () => InGameHandler.arcadeBlockCompleted, 2);
    }

    [Fact]
    public void QueenMedusaFightsThroughHerPhasesToHerDeath()
    {
        Player player = AtCheckpoint(14);
        Until(player, () => EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_1, 10);
        var boss = One<QueenMedusaHandler>();
        Assert.Equal(QueenMedusaHandler.BOSS_HP, EnemyGenerator.bossHP);
        for (int i = 0; i < QueenMedusaHandler.PHASE_1_RES; i++)
        {
            boss.OnTriggerStay2D(LiveBarrier());
            Assert.Equal(BossCommon.DAMAGED_PHASE_1, boss.subState);
            Until(player, () => boss.subState == BossCommon.NONE, 5);
        }
        Assert.Equal(BossCommon.LIVE_PHASE_2, EnemyGenerator.bossPhase);
        for (int i = 0; i < QueenMedusaHandler.PHASE_2_RES; i++)
        {
            Ram(boss.scriptBossCore.OnTriggerStay2D);
            Until(player, () => boss.subState == BossCommon.NONE, 5);
        }
        Assert.Equal(BossCommon.LIVE_PHASE_3, EnemyGenerator.bossPhase);
        int score = ScoreHandler.totalScore;
        while (boss.bossHP > 0)
        {
            Ram(boss.scriptBossCore.OnTriggerEnter2D);
            player.Wait(0.3f);
        }
        Assert.Equal(BossCommon.DEAD, EnemyGenerator.bossPhase);
        Until(player, () => boss == null, 20);
        AssertBlockGoesOn(player, score, QueenMedusaHandler.BOSS_SCORE, "QueenMedusaHandler", "QMCollider", "QMCoreHandler", "QMShootHandler");
    }
}
