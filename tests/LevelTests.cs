/*
 * Checks the level's HUD, timer, music, score, lives, pause popup and win path. Each test starts
 * from Play.Level and reads saved values through GameSharePref or PlayerPrefs. Player and Scene
 * are re-read on every access, because scene loads replace the objects they point to. Preference
 * values only appear once Play.Load reloads a scene, so these tests write first and load after.
 */
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    static MarioPlayer Player => Mario.Instance.marioPlayer;

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void StartShowsHudAndTimerRunsOut()
    {
        Play.Level();
        GameSharePref.SetScore(500);
        GameSharePref.SetCoin(4);
        // The HUD shows 2-1 for a saved max_level of 5.
        PlayerPrefs.SetInt("max_level", 5);
        Play.Load("Level1");
        var level = LevelManager.Instance;
        Assert.Equal("500", level.txtScore.text);
        Assert.Equal("x4", level.txtCoin.text);
        Assert.Equal("2-1", level.txtWorld.text);
        Assert.Equal("3:20", level.txtTime.text);
        Engine.Run(1);
        Assert.Equal("3:19", level.txtTime.text);
        // 199 more seconds take the clock from 3:19 to 0:00. The player dies only in the second
        // after it reaches zero.
        Engine.Run(199, 0.25f);
        Assert.Equal("0:00", level.txtTime.text);
        Assert.False(Player.isDeath);
        Engine.Run(1);
        Assert.True(Player.isDeath);
    }

    [Fact]
    public void MusicFollowsAreaUnlessClassic()
    {
        Play.Level();
        Assert.Equal("sp_play", SoundManager.Instance.music);
        // With the classic setting, calling Awake again after changing musicType switches the
        // music to that type's track.
        AmberGame.AmberExecute.data = "classic";
        var level = LevelManager.Instance;
        foreach (var (type, music) in new[] { (MusicType.Up, "sp_music_up"), (MusicType.Down, "sp_music_down"), (MusicType.Castle, "sp_music_castle") })
        {
            level.musicType = type;
            level.Awake();
            Assert.Equal(music, SoundManager.Instance.music);
        }
    }

    [Fact]
    public void CoinsAndScoreAddUpAndSave()
    {
        Play.Level();
        // Walking to x 2.5 collects the level's coin. It gives one coin and 200 points, which show
        // in the HUD and are saved at once.
        Play.MoveTo(2.5f, 0.5f);
        Assert.Equal("x1", LevelManager.Instance.txtCoin.text);
        Assert.Equal("200", LevelManager.Instance.txtScore.text);
        Assert.Equal(1, GameSharePref.GetCoin());
        Assert.Equal(200, GameSharePref.GetScore());
    }

    [Fact]
    public void ExtraLifeEvery10000Points()
    {
        Play.Level();
        var level = LevelManager.Instance;
        // From 3 lives, 9999 and then 1 reach exactly 10000 and add one life with the 1-up sound.
        // The next two calls take the score to 25000 and then 30000, yet add only one more life
        // between them.
        level.UpdateScore(9999);
        Assert.Equal(3, GameSharePref.GetLife());
        level.UpdateScore(1);
        Assert.Equal(4, GameSharePref.GetLife());
        Assert.Contains("smb_1-up", SoundManager.Instance.sounds);
        level.UpdateScore(15000);
        level.UpdateScore(5000);
        Assert.Equal(5, GameSharePref.GetLife());
        Assert.Equal(30000, GameSharePref.GetScore());
    }

    [Fact]
    public void LifeLostReturnsToMapAfter3Seconds()
    {
        Play.Level();
        // Death takes a life at once, and the map loads between 2.9 and 3.1 s later.
        Player.Death();
        Assert.Equal(2, GameSharePref.GetLife());
        Engine.Run(2.9f);
        Assert.Equal("Level1", Scene);
        Engine.Run(0.2f);
        Assert.Equal("MapScene", Scene);
    }

    [Fact]
    public void LastLifeLostIsGameOver()
    {
        Play.Level();
        // Losing the last life resets progress to max level 1, score 0 and 3 lives. The game-over
        // sound plays, and the map loads about 6.5 s later.
        GameSharePref.SetLife(1);
        GameSharePref.SetScore(700);
        PlayerPrefs.SetInt("max_level", 3);
        Play.Load("Level1");
        Player.Death();
        Assert.Equal(1, GameSharePref.GetMaxLevel());
        Assert.Equal(0, GameSharePref.GetScore());
        Assert.Equal(3, GameSharePref.GetLife());
        Engine.Run(6.4f);
        Assert.Contains("smb_gameover", SoundManager.Instance.sounds);
        Assert.Equal("Level1", Scene);
        Engine.Run(0.2f);
        Assert.Equal("MapScene", Scene);
    }

    [Fact]
    public void PausePopupFreezesResumesAndLeaves()
    {
        Play.Level();
        var pause = PausePopup.Instance;
        Engine.Run(0.1f);
        // The 0.1 s run lets the level start before the pause.
        pause.btnPause.Click();
        // The player's input moves nothing, and a coin put on the player is not picked up.
        Play.MoveTo(1, 0.5f);
        Assert.Equal(0, Play.Character.transform.position.x);
        Object.FindObjectOfType<Coin>().transform.position = Play.Character.transform.position;
        Engine.Run(2);
        Assert.Equal("x0", LevelManager.Instance.txtCoin.text);
        Assert.Equal("3:20", LevelManager.Instance.txtTime.text);
        // While paused, the popup's grid sits at this position. It moves to (100, 100) once play
        // resumes.
        Assert.Equal(new Vector3(-0.88f, -2.49f, 10), pause.grid.localPosition);
        pause.btnPLay.Click();
        Engine.Run(1);
        Assert.Equal("3:19", LevelManager.Instance.txtTime.text);
        Assert.Equal(new Vector3(100, 100, 10), pause.grid.localPosition);

        var level = LevelManager.Instance;
        pause.btnPause.Click();
        // A reload from the pause builds a new LevelManager. Its clock reads 3:19 after 1.5 s, so
        // it started again from 3:20.
        pause.btnReload.Click();
        Engine.Run(1.5f);
        Assert.NotSame(level, LevelManager.Instance);
        Assert.Equal("3:19", LevelManager.Instance.txtTime.text);

        PausePopup.Instance.btnPause.Click();
        PausePopup.Instance.btnMenu.Click();
        Engine.Step();
        Assert.Equal("MenuScene", Scene);
        // Leaving for the menu from a pause restores Time.timeScale to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseIgnoredOnceFinishedOrDead()
    {
        Play.Level();
        // Once the player has finished or died, the pause button leaves the time scale at 1.
        Player.isFinish = true;
        PausePopup.Instance.btnPause.Click();
        Assert.Equal(1, Time.timeScale);
        Player.isFinish = false;
        Player.Death();
        PausePopup.Instance.btnPause.Click();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WinSavesTimeUnlocksNextAndPosts()
    {
        Play.Level();
        // After 5.5 s the saved time is 5. Win also unlocks level 2 and passes time, level and
        // score to GPSManager.
        Engine.Run(5.5f);
        LevelManager.Instance.UpdateScore(300);
        LevelManager.Instance.Win();
        Engine.Step();
        Assert.Equal(5, GameSharePref.GetTime());
        Assert.Equal(2, GameSharePref.GetMaxLevel());
        Assert.Equal(5, GPSManager.Instance.time);
        Assert.Equal(2, GPSManager.Instance.level);
        Assert.Equal(300, GPSManager.Instance.score);
        Assert.Equal("MapScene", Scene);
    }
}
