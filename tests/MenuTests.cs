using Rooster;
using SolteVio;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchSetsUpProgressAndMenu()
    {
        Play.Menu();
        Assert.Equal(1, GameSharePref.GetMaxLevel());
        Assert.Equal(3, GameSharePref.GetLife());
        Assert.Equal("Small", GameSharePref.GetMarioStatus());
        Assert.Equal("sp_music_menu", SoundManager.Instance.music);
        Assert.True(AmberAdsManager.Instance.banner);
    }
}
