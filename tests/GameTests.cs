/*
 * Starts each of the three game modes with a ghost ship and holds the stick off centre for two
 * minutes of play. It then checks that the game is still running, the level has risen, the ship
 * has moved, some enemy exists, the score and life texts are shown, the in-game music plays and
 * nothing was logged as an error.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void EachModeStartsAndRuns(int mode)
    {
        Player player = Start.Game(mode, null, Start.Ghost);
        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        // The weapons' effects that the game preallocates at its start are gone again.
        string[] preallocated = { "bombFX", "crystalFX", "globeFX", "laserFX", "machinegunFX", "seekerMissleFX", "virusFX", "shieldExplosionFX" };
        // Clones carry a "(Clone)" suffix, which is stripped so that their names match the
        // preallocated effects.
        Assert.DoesNotContain(Start.One<InGameHandler>().enemiesTransform.Cast<Transform>(), t => preallocated.Contains(t.name.Replace("(Clone)", "")));
        Assert.Equal(mode, InGameHandler.gameMode);
        int startLevel = EnemyGenerator.level;
        var ship = (PlayerHandler)UnityEngine.Object.FindObjectsOfType(typeof(PlayerHandler)).Single();
        Vector3 start = ship.transform.position;
        // The stick is set before the long wait so that the ship has moved from where it started.
        player.Axis("MFI-Horizontal", 0.8f);
        player.Axis("MFI-Vertical", 0.5f);
        player.Wait(120);

        Assert.Equal(LoopHandler.INGAME_STATE, LoopHandler.loopMainState);
        Assert.True(EnemyGenerator.level > startLevel);
        Assert.NotEqual(start, ship.transform.position);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(EnemyStandard)).Concat(UnityEngine.Object.FindObjectsOfType(typeof(EnemyTemporal)))
            .Concat(UnityEngine.Object.FindObjectsOfType(typeof(EnemySpecial))).Concat(UnityEngine.Object.FindObjectsOfType(typeof(EnemyDimensional))));
        string shown = player.Show();
        Assert.Contains("LoopHandler.textScore: \"score ", shown);
        Assert.Contains("LoopHandler.textLife: \"life ", shown);
        Assert.Equal(AudioManager.INGAME_MUSIC, AudioManager.currentMusic);
        Assert.Empty(player.Errors);
    }
}
