using Rooster;

public class GameManager : SingletonGame<GameManager>
{
}
/// <summary>
/// Map screen between the menu and a level. It shows saved progress and starts the highest unlocked
/// level.
/// </summary>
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
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.ShowBanner();
        txtScore.text = GameSharePref.GetScore().ToString();
        // Fixed display text, not read from saved data.
        txtTime.text = "1:30";
        txtCoin.text = GameSharePref.GetCoin().ToString();
        txtWorld.text = GameSharePref.GetWorld();
        txtWorld1.text = "World " + txtWorld.text;
        txtLife.text = "x  " + GameSharePref.GetLife();
        SoundManager.Instance.StopAllMusic();
    }

    public void OnClickMenu()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("menu");
        UnityEngine.SceneManagement.SceneManager.LoadScene("MenuScene");
    }

    public void OnClickPlay()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("play");
        SoundManager.Instance.PlaySound("smb_click");
        // Play always resumes at the maximum unlocked level, not the last one played.
        GameSharePref.SetCurrentLevel(GameSharePref.GetMaxLevel());
        StartCoroutine("Load");
    }

    public void OnClickRank()
    {
        SolteVio.AmberSingleton<SolteVio.AmberAdsManager>.Instance.Action("rank");
        SoundManager.Instance.PlaySound("smb_click");
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }

    System.Collections.IEnumerator Load()
    {
        UnityEngine.Handheld.SetActivityIndicatorStyle(UnityEngine.AndroidActivityIndicatorStyle.Large);
        UnityEngine.Handheld.StartActivityIndicator();
        // Zero wait yields one frame so the activity indicator can appear before the blocking
        // scene load.
        yield return new UnityEngine.WaitForSeconds(0f);
        // Scene names follow "Level" plus a number, for example "Level5".
        UnityEngine.SceneManagement.SceneManager.LoadScene("Level" + GameSharePref.GetCurrentLevel());
    }
}
