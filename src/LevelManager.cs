/*
 * Per-level singleton owning the HUD, countdown timer, music and the coin, score and life totals.
 * Awake links the Mario singleton to the loaded character, loads saved totals, starts the timer
 * and picks music from musicType. Each later change to coins, score or lives is saved to
 * GameSharePref at once. Music follows one rule: in classic mode the track matches PipeType,
 * otherwise sp_play, and PipeType is recorded so PlayMusic can restore it.
 */
using AmberGame;
using Rooster;
using SolteVio;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : SingletonGame<LevelManager>
{
    
    public int totalCoin { get; set; }
    public int totalScore { get; set; }
    public int totalLife { get; set; }

    public TextMeshPro txtScore, txtCoin, txtWorld, txtTime;
    public GameObject bg;
    public MusicType musicType;
    /// <summary>
    /// time counts down from 200 once a second; Win stores timeBegin - time, so winning with 150
    /// left records 50 s.
    /// </summary>
    private int time = 200, timeBegin = 200;
    public GameObject[] StoneBoss {  get; set; }
    public GameObject vine;

    /// <summary>
    /// Current area, set with each music change and read by PlayMusic to choose the track again.
    /// </summary>
    public PipeType PipeType { get; set; }

    public GameObject txtBoss;


    public override void Awake()
    {
        base.Awake();
        // Fills Mario.Instance's character, leg and player references from the loaded character
        // and its Leg and HurtBox children.
        Mario.Instance.character = PlatformerPro.CharacterLoader.GetCharacterLoader().character;
        Mario.Instance.marioLeg = Mario.Instance.character.transform.FindChild("Leg").GetComponent<MarioLeg>();
        Mario.Instance.marioPlayer = Mario.Instance.character.transform.FindChild("HurtBox").GetComponent<MarioPlayer>();

        txtScore.text = GameSharePref.GetScore().ToString();
        txtCoin.text = "x" + GameSharePref.GetCoin();
        txtWorld.text = GameSharePref.GetWorld().ToString();
        txtTime.text = StringUtils.ConvertSecondToTimer(time);

        // Started by name; StopAllCoroutines in UpdateLife and Win ends it.
        StartCoroutine("UpdateTime");

        totalCoin = GameSharePref.GetCoin();
        totalScore = GameSharePref.GetScore();
        totalLife = GameSharePref.GetLife();

        SoundManager.Instance.MusicOn();
        SoundManager.Instance.SoundOn();

        if (musicType == MusicType.Up)
        {
            if (AmberExecute.data == "classic")
            {
                SoundManager.Instance.PlayMusic("sp_music_up");
            }
            else
            {
                SoundManager.Instance.PlayMusic("sp_play");
            }
            
            PipeType = PipeType.Up;
        }
        else if(musicType==MusicType.Down)
        {
            if (AmberExecute.data == "classic")
            {
                SoundManager.Instance.PlayMusic("sp_music_down");
            }
            else
            {
                SoundManager.Instance.PlayMusic("sp_play");
            }
            PipeType = PipeType.Down;
        }
        else
        {
            if (AmberExecute.data == "classic")
            {
                SoundManager.Instance.PlayMusic("sp_music_castle");
            }
            else
            {
                SoundManager.Instance.PlayMusic("sp_play");
            }
            PipeType = PipeType.Castle;
        }

        // Empty when no object carries the tag, leaving DropStoneBoss with nothing to drop.
        StoneBoss = GameObject.FindGameObjectsWithTag("StoneBoss");

        txtBoss = GameObject.Find("TxtTankyou");
        if(txtBoss!=null)
        {
            txtBoss.SetActive(false);
        }
        AmberAdsManager.Instance.HideBanner();
    }

    public void ShowTextBoss()
    {
        if (txtBoss != null)
        {
            txtBoss.SetActive(true);
        }
    }

    public void DropStoneBoss()
    {
        if (StoneBoss != null)
        {
            for (int i = 0; i < StoneBoss.Length; i++)
            {
                // Stone i falls 0.1·i s after the call (0, 0.1, 0.2 s ...) and is destroyed 1 s
                // after its release. i is passed to the callback as id because a lambda capturing
                // the for variable would read the value left after the loop.
                Run.After(0.1f * i, i, (id) =>
                {
                    Rigidbody2D rigid = StoneBoss[id].GetComponent<Rigidbody2D>();   
                    rigid.isKinematic = false;
                    Destroy(rigid.gameObject, 1);
                });
            }
        }
    }

    public void PlayMusic()
    {
        if (AmberExecute.data != "classic")
        {
            SoundManager.Instance.PlayMusic("sp_play");
        }
        else if(PipeType==PipeType.Up)
        {
            SoundManager.Instance.PlayMusic("sp_music_up");
        }
        else if (PipeType == PipeType.Castle)
        {
            SoundManager.Instance.PlayMusic("sp_music_castle");
        }
        else
        {
            // Any PipeType other than Up or Castle gets the down track.
            SoundManager.Instance.PlayMusic("sp_music_down");
        }
        
    }

    public void UpdateCoin()
    {
        totalCoin++;
        txtCoin.text = "x" + totalCoin;
        GameSharePref.SetCoin(totalCoin);
    }

    /// <summary>
    /// Score also feeds a separate saved counter; when that counter reaches 10000 one life is
    /// granted and the counter reset, e.g. 9800 plus 200 gives a 1-up.
    /// </summary>
    public void UpdateScore(int score)
    {
        totalScore += score;
        txtScore.text = totalScore.ToString();
        GameSharePref.SetScore(totalScore);
        GameSharePref.SetScoreLife(GameSharePref.GetScoreLife()+score);
        if(GameSharePref.GetScoreLife()>=10000)
        {
            SoundManager.Instance.PlaySound("smb_1-up");
            UpdateLife(1);
            GameSharePref.ResetScoreLife();
        }
    }

    /// <summary>
    /// If a negative life leaves lives remaining (3 + -1 = 2), MapScene reloads after 3 s. If the
    /// total ends at or below zero (1 + -1 = 0), the world is reset, the game-over sound plays at 3
    /// s and MapScene loads 3.5 s later. A positive life with lives remaining is only saved.
    /// </summary>
    public void UpdateLife(int life)
    {
        totalLife += life;
        GameSharePref.SetLife(totalLife);
        if (life < 0 && totalLife > 0)
        {
            Run.After(1f, () => { AmberAdsManager.Instance.Action("lose"); });
            SoundManager.Instance.PlaySound("smb_mariodie");
            SoundManager.Instance.StopAllMusic();
            StopAllCoroutines();
            Run.After(3, () =>
            {
                SceneManager.LoadScene("MapScene");
            });
        }
        else if (totalLife <= 0)
        {
            SoundManager.Instance.PlaySound("smb_mariodie");
            SoundManager.Instance.StopAllMusic();
            StopAllCoroutines();
            GameSharePref.ResetWorld();
            Run.After(1f, () => { AmberAdsManager.Instance.Action("lose"); });
            Run.After(3, () =>
            {
                SoundManager.Instance.PlaySound("smb_gameover");
                Run.After(3.5f, () =>
                {
                    SceneManager.LoadScene("MapScene");
                });
            });
        }
    }

    /// <summary>
    /// Starting from 200, the display reaches 0 after 200 s and GameOver fires on the next tick,
    /// one second later.
    /// </summary>
    private IEnumerator UpdateTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (time <= 0)
            {
                GameOver();
                yield break;
            }
            time--;
            txtTime.text = StringUtils.ConvertSecondToTimer(time);
        }
    }

    /// <summary>
    /// Running out of time is handled as a player death through marioPlayer.
    /// </summary>
    public void GameOver()
    {
        Mario.Instance.marioPlayer.Death();
    }

    public void Win()
    {
        GameSharePref.SetTimer(GameSharePref.GetCurrentLevel(), timeBegin - time);
        GameSharePref.Passlevel(GameSharePref.GetCurrentLevel());
        GPSManager.Instance.PutTime();
        GPSManager.Instance.PutLevel();
        GPSManager.Instance.PutTotalHighScore();
        // LoadScene takes effect on the next frame, so StopAllCoroutines after it still runs.
        SceneManager.LoadScene("MapScene");
        StopAllCoroutines();
    }

    public void ShowBG()
    {
        bg.SetActive(true);
        if (AmberExecute.data == "classic")
        {
            SoundManager.Instance.PlayMusic("sp_music_up");
        }
        else
        {
            SoundManager.Instance.PlayMusic("sp_play");
        }
        PipeType = PipeType.Up;
    }

    public void Castle()
    {
        if (AmberExecute.data == "classic")
        {
            SoundManager.Instance.PlayMusic("sp_music_castle");
        }
        else
        {
            SoundManager.Instance.PlayMusic("sp_play");
        }
        PipeType = PipeType.Castle;
    }

    public void HideBG()
    {
        bg.SetActive(false);
        if (AmberExecute.data == "classic")
        {
            SoundManager.Instance.PlayMusic("sp_music_down");
        }
        else
        {
            SoundManager.Instance.PlayMusic("sp_play");
        }
        PipeType = PipeType.Down;
    }
}
