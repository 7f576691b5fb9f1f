/*
 * Main menu controller. Start can optionally wipe saved data, then restores normal time speed and
 * connects each tk2d button to its handler. On the first run it seeds the starting progress. It
 * also syncs the music and sound toggle sprites, shows the banner and plays menu music. Play goes
 * to the map scene after the click sound, except when the stored country is "vn", where it shows
 * the serverError object instead. Escape quits the app, and ShowBlock and HideBlock toggle the
 * block object.
 */
using System;
using Rooster;
using SolteVio;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : SingletonGame<MenuManager>
{
    public tk2dButton btnPlay;
    public tk2dButton btnMusic;
    public tk2dButton btnSound;
    public tk2dButton btnFacebook;
    public tk2dButton btnRank;
    public bool clearData;
    public GameObject block;
    public GameObject serverError;

    private void Start()
    {
        // The wipe runs before the IsFirst check, so the first-run defaults below are applied
        // again right after it.
        if (clearData)
            PlayerPrefs.DeleteAll();

        // Forces normal speed in case timeScale was left at 0 when this scene was entered.
        Time.timeScale = 1f;
        btnPlay.ButtonDownEvent += OnClickPlay;
        btnMusic.ButtonDownEvent += OnClickMusic;
        btnSound.ButtonDownEvent += OnClickSound;
        btnFacebook.ButtonDownEvent += OnClickFacebook;
        btnRank.ButtonDownEvent += OnClickRank;

        if (GameSharePref.IsFirst())
        {
            // On the first run, SetMaxLevel raises max_level from 0 to 1, which unlocks level 1.
            // SetFirst is called last so this block runs only once.
            GameSharePref.SetMaxLevel();
            GameSharePref.SetLife(3);
            GameSharePref.SetMarioStatus("Small");
            SoundManager.Instance.MusicOn();
            SoundManager.Instance.SoundOn();
            GameSharePref.SetFirst();
        }
        SoundManager.Instance.StartMusic_ToolKit2D(btnMusic.GetComponent<tk2dSprite>(), "music_enable", "music_disable");
        SoundManager.Instance.StartSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "sound_enable", "sound_disable");
        AmberAdsManager.Instance.ShowBanner();
        SoundManager.Instance.PlayMusic("sp_music_menu");
    }

    void OnClickRank(tk2dButton source)
    {
        // The leaderboard opens in the click sound's callback, so it comes after the sound rather
        // than at the same moment.
        SoundManager.Instance.PlaySound("smb_click", 0.5f, () =>
        {
            GPSManager.Instance.AuthenticateAndShowLeaderBoard();
        });
    }

    public void OnClickPlay(tk2dButton btn)
    {
        Debug.Log(GameSharePref.GetCountry() + " ======= ");
        // GetCountry returns a trimmed, lowercase value, so this matches regardless of how the
        // code was stored.
        if (GameSharePref.GetCountry().Equals("vn"))
            serverError.SetActive(true);
        else
        {
            // The scene load waits for the click sound's callback.
            SoundManager.Instance.PlaySound("smb_click", 0.5f, () =>
            {
                SceneManager.LoadScene("MapScene");
            });
        }

    }

    public void OnClickMusic(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("smb_click");
        SoundManager.Instance.ButtonMusic_Toolkit2D(btnMusic.GetComponent<tk2dSprite>(), "music_enable", "music_disable");
        SoundManager.Instance.PlayMusic("sp_music_menu");
    }

    public void OnClickSound(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("smb_click");
        SoundManager.Instance.ButtonSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "sound_enable", "sound_disable");
    }

    public void OnClickFacebook(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("smb_click");
        RoosterFacebookManager.Instance.InviteFB();
    }

    void Update()
    {
        // Android Back button 
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void ShowBlock()
    {
        block.SetActive(true);
    }

    public void HideBlock()
    {
        block.SetActive(false);
    }
}
