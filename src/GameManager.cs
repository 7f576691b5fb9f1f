/*
 * GameManager is an empty scene singleton. MapGameScene runs the map screen: on Start it fills its
 * labels from saved progress in GameSharePref and stops all music. Its Menu button loads the menu,
 * and its Rank button shows the leaderboard. Its Play button selects the furthest unlocked level,
 * and the Load coroutine then opens that level's scene.
 */
using Rooster;
using SolteVio;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonGame<GameManager>
{
}
public class MapGameScene : SingletonGame<MapGameScene>
{
    public UILabel txtScore;
    public UILabel txtTime;
    public UILabel txtCoin;
    public UILabel txtWorld;
    public UILabel txtWorld1;
    public UILabel txtLife;
    private void Start()
    {
        AmberAdsManager.Instance.ShowBanner();
        txtScore.text = GameSharePref.GetScore().ToString();
        // The time label is a fixed string and is not read from saved data.
        txtTime.text = "1:30";
        txtCoin.text = GameSharePref.GetCoin().ToString();
        txtWorld.text = GameSharePref.GetWorld();
        // Reuses the text set on the line above, so the "World" prefix and the stored world stay
        // the same.
        txtWorld1.text = "World " + txtWorld.text;
        txtLife.text = "x  " + GameSharePref.GetLife();
        SoundManager.Instance.StopAllMusic();
    }

    public void OnClickMenu()
    {
        AmberAdsManager.Instance.Action("menu");
        SceneManager.LoadScene("MenuScene");
    }

    public void OnClickPlay()
    {
        AmberAdsManager.Instance.Action("play");
        SoundManager.Instance.PlaySound("smb_click");
        // Play always resumes at the furthest level reached. SetCurrentLevel ignores values above
        // MAX_LEVEL.
        GameSharePref.SetCurrentLevel(GameSharePref.GetMaxLevel());
        // Starting the coroutine by its string name requires the method to stay named Load.
        StartCoroutine("Load");
    }

    public void OnClickRank()
    {
        AmberAdsManager.Instance.Action("rank");
        SoundManager.Instance.PlaySound("smb_click");
        GPSManager.Instance.AuthenticateAndShowLeaderBoard();
    }

    IEnumerator Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
        // Yields once so the activity indicator is started before the blocking scene load runs.
        yield return new WaitForSeconds(0f);
        // For example, a current level of 5 loads the scene named "Level5".
        SceneManager.LoadScene("Level" + GameSharePref.GetCurrentLevel());
    }
}
