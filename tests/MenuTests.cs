/*
 * Checks the menu scene from the first launch that Play.Menu performs. It covers default progress,
 * music and sound buttons kept across reloads, the Play button's delayed load and country check,
 * the invite and rank buttons, and the Escape key. Loads are followed by Engine.Run or
 * Engine.Step, because the menu's setup runs in the frames after loading.
 */
using System;
using Rooster;
using SolteVio;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        Assert.Equal("sound_enable", MenuManager.Instance.btnSound.GetComponent<tk2dSprite>().spriteName);
        Assert.True(AmberAdsManager.Instance.banner);

        // Loading again keeps saved progress: a single life stays one instead of going back to 3.
        GameSharePref.SetLife(1);
        Play.Load("MenuScene");
        Assert.Equal(1, GameSharePref.GetMaxLevel());
        Assert.Equal(1, GameSharePref.GetLife());

        SceneManager.LoadScene("MenuScene");
        Engine.Step();
        // clearData is set after one frame, and one more frame resets the lives to 3.
        MenuManager.Instance.clearData = true;
        Engine.Step();
        Assert.Equal(3, GameSharePref.GetLife());
    }

    [Fact]
    public void PlayLoadsMapAfterClickSound()
    {
        Play.Menu();
        MenuManager.Instance.btnPlay.Click();
        // Play waits between 0.4 and 0.6 s after its click sound before loading the map.
        Engine.Run(0.4f);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
        Assert.Contains("smb_click", SoundManager.Instance.sounds);
        Engine.Run(0.2f);
        Assert.Equal("MapScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayFromVietnamShowsServerError()
    {
        Play.Menu();
        // The padded, mixed-case code still counts: Play shows serverError and the menu stays
        // loaded.
        GameSharePref.SetCountry(" Vn ");
        MenuManager.Instance.btnPlay.Click();
        Engine.Run(1);
        Assert.True(MenuManager.Instance.serverError.activeSelf);
        Assert.Equal("MenuScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicAndSoundButtonsToggleAndSave()
    {
        Play.Menu();
        var menu = MenuManager.Instance;
        menu.btnMusic.Click();
        menu.btnSound.Click();
        Assert.Null(SoundManager.Instance.music);
        Play.Load("MenuScene");
        Assert.Equal("music_disable", MenuManager.Instance.btnMusic.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("sound_disable", MenuManager.Instance.btnSound.GetComponent<tk2dSprite>().spriteName);

        MenuManager.Instance.btnMusic.Click();
        Assert.Equal("music_enable", MenuManager.Instance.btnMusic.GetComponent<tk2dSprite>().spriteName);
        Assert.Equal("sp_music_menu", SoundManager.Instance.music);
    }

    [Fact]
    public void FacebookRankAndBackKey()
    {
        Play.Menu();
        var menu = MenuManager.Instance;
        menu.btnFacebook.Click();
        Assert.Equal(1, RoosterFacebookManager.Instance.invites);

        menu.btnRank.Click();
        // Rank also waits 0.4 to 0.6 s before the rank view is counted as shown.
        Engine.Run(0.4f);
        Assert.Equal(0, GPSManager.Instance.shown);
        Engine.Run(0.2f);
        Assert.Equal(1, GPSManager.Instance.shown);

        var quit = false;
        Action onQuit = () => quit = true;
        // Escape is seen through Application.quitting. The handler is removed after the step so it
        // does not outlive the test.
        Application.quitting += onQuit;
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
