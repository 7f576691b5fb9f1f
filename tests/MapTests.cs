/*
 * Checks MapGameScene. Score, coins, max level and lives saved before loading appear on its
 * labels, and its rank, menu and play handlers count a rank view, load MenuScene, or make the
 * saved max level current and load that level's scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MapTests
{
    [Fact]
    public void MapShowsSavedProgress()
    {
        Play.Menu();
        GameSharePref.SetScore(1200);
        GameSharePref.SetCoin(7);
        PlayerPrefs.SetInt("max_level", 5);
        Play.Load("MapScene");
        var map = MapGameScene.Instance;
        Assert.Equal("1200", map.txtScore.text);
        Assert.Equal("7", map.txtCoin.text);
        Assert.Equal("2-1", map.txtWorld.text);
        Assert.Equal("World 2-1", map.txtWorld1.text);
        // Play.Menu's first launch leaves 3 lives, shown with this label's own spacing.
        Assert.Equal("x  3", map.txtLife.text);
    }

    [Fact]
    public void MapPlayMenuAndRank()
    {
        Play.Menu();
        PlayerPrefs.SetInt("max_level", 3);
        Play.Load("MapScene");
        MapGameScene.Instance.OnClickRank();
        Assert.Equal(1, GPSManager.Instance.shown);

        MapGameScene.Instance.OnClickMenu();
        Engine.Step();
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);

        Play.Load("MapScene");
        MapGameScene.Instance.OnClickPlay();
        Engine.Run(0.05f);
        Assert.Equal(3, GameSharePref.GetCurrentLevel());
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }
}
