/*
 * Pause menu driven by timeScale. Pause freezes the game, but only while Mario is neither finished
 * nor dead, and moves the grid into view. Play resumes and moves the grid far away to (100, 100).
 * Menu and Reload reset timeScale to 1 before loading, because timeScale is not reset by a scene
 * load.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;

public class PausePopup : SingletonGame<PausePopup>
{
    public tk2dButton btnPause;
    public tk2dButton btnPLay;
    public tk2dButton btnMenu;
    public tk2dButton btnReload;
    public Transform grid;

    void Start()
    {
        btnPause.ButtonDownEvent += btn =>
        {
            if (Mario.Instance.marioPlayer.isFinish == false && Mario.Instance.marioPlayer.isDeath == false)
            {
                Time.timeScale = 0f;
                grid.localPosition = new Vector3(-0.88f, -2.49f, 10);
            }
        };

        btnPLay.ButtonDownEvent += btn =>
        {
            Time.timeScale = 1f;
            grid.localPosition = new Vector3(100, 100, 10);
        };

        btnMenu.ButtonDownEvent += btn =>
        {
            Time.timeScale = 1f;
            SceneManager.LoadScene("MenuScene");
        };

        btnReload.ButtonDownEvent += btn =>
        {
            Time.timeScale = 1f;
            // Reload reopens the current level, for example "Level3".
            SceneManager.LoadScene("Level" + GameSharePref.GetCurrentLevel());
        };
    }
}
