/*
 * Scores three chained hits of 10 in Arcade mode, expecting 10+20+30 = 60 and three kills, then an
 * unchained hit adding a plain 10.
 */
using Xunit;

public class ScoreTests
{
    [Fact]
    public void ChainedHitsScoreTheirPlaceInTheChain()
    {
        new StandIn.Player();
        InGameHandler.gameMode = InGameHandler.ARCADE_MODE;
        for (int i = 0; i < 3; i++) ScoreHandler.ComputeScore(10, true, true);
        Assert.Equal(60, ScoreHandler.totalScore);
        Assert.Equal(3, ScoreHandler.numKills);
        ScoreHandler.ComputeScore(10, false, false);
        Assert.Equal(70, ScoreHandler.totalScore);
    }
}
