using UnityEngine;
using Xunit;

/// Play Games on an Android player: the stand-in service never signs in, and answers later than
/// the call.
public class PlayGamesTests
{
    [Fact]
    public void AFailedSilentSignInLeavesTheSessionDisconnected()
    {
        Start.Title(null, p => p.Platform = RuntimePlatform.Android);
        Assert.Equal(SocialGaming.PLAY_GAMES, SocialGaming.platform);
        Assert.Equal(SocialGaming.DISCONNECTED, SocialGaming.state);
    }
}
