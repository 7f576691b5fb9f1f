/*
 * Xunit tests that check saved game progress read back through GameSharePref: the level cap, world
 * labels, best times and a world reset. Each test first calls Play.Menu, then writes values
 * through setters or straight into PlayerPrefs, and asserts what the getters return.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests
{
    [Fact]
    public void LevelsStopAt32()
    {
        Play.Menu();
        GameSharePref.SetCurrentLevel(32);
        GameSharePref.SetCurrentLevel(33);
        Assert.Equal(32, GameSharePref.GetCurrentLevel());
        PlayerPrefs.SetInt("max_level", 32);
        GameSharePref.Passlevel(32);
        Assert.Equal(32, GameSharePref.GetMaxLevel());
        // Passing level 2 while the stored max is 3 must not lower the max.
        PlayerPrefs.SetInt("max_level", 3);
        GameSharePref.Passlevel(2);
        Assert.Equal(3, GameSharePref.GetMaxLevel());
    }

    [Fact]
    public void WorldLabelHasFourLevelsAWorld()
    {
        Play.Menu();
        PlayerPrefs.SetInt("max_level", 4);
        Assert.Equal("1-4", GameSharePref.GetWorld());
        // At four levels a world, a max level of 4 is the last level of world 1, and 9 is the
        // first level of world 3.
        PlayerPrefs.SetInt("max_level", 9);
        Assert.Equal("3-1", GameSharePref.GetWorld());
    }

    [Fact]
    public void BestTimeKeptPerLevelAndSummed()
    {
        Play.Menu();
        GameSharePref.SetTimer(1, 50);
        GameSharePref.SetTimer(1, 70);
        Assert.Equal(50, GameSharePref.GetTime());
        GameSharePref.SetTimer(1, 40);
        // The expected total of 50 is level 1's new best of 40 plus level 32's 10.
        GameSharePref.SetTimer(32, 10);
        Assert.Equal(50, GameSharePref.GetTime());
    }

    [Fact]
    public void ResetWorldStartsOverButNotFirstRun()
    {
        Play.Menu();
        GameSharePref.SetCoin(9);
        GameSharePref.SetScoreLife(800);
        GameSharePref.SetMarioStatus("Fire");
        GameSharePref.SetCurrentLevel(7);
        GameSharePref.ResetWorld();
        Assert.Equal(0, GameSharePref.GetCoin());
        Assert.Equal(0, GameSharePref.GetScoreLife());
        Assert.Equal("Small", GameSharePref.GetMarioStatus());
        Assert.Equal(1, GameSharePref.GetCurrentLevel());
        // The reset clears progress but leaves the first-run flag false.
        Assert.False(GameSharePref.IsFirst());
    }
}
