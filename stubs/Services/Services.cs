// Stand-ins for the ad, remote-setting and leaderboard services: no network, no sign-in, no ads.
using Rooster;
using UnityEngine;

namespace SolteVio
{
    /// <summary>Instance is made once and kept across scenes.</summary>
    public class AmberSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    /// <summary>Stands in for the ad service: keeps the banner state and logs each placement; shows no ad.</summary>
    public class AmberAdsManager : AmberSingleton<AmberAdsManager>
    {
        /// <summary>Host: whether the banner is shown.</summary>
        public bool banner;

        /// <summary>Host: the placements asked for, in order.</summary>
        public readonly System.Collections.Generic.List<string> placements = new System.Collections.Generic.List<string>();

        public void ShowBanner()
        {
            banner = true;
        }

        public void HideBanner()
        {
            banner = false;
        }

        public void Action(string placement)
        {
            placements.Add(placement);
            Debug.Log("Ad placement: " + placement);
        }
    }
}

namespace AmberGame
{
    public class AmberExecute
    {
        /// <summary>The remote setting, empty here; "classic" picks the music of each area.</summary>
        public static string data = "";
    }
}

/// <summary>Stands in for the leaderboards: keeps the value posted to each board.</summary>
public class GPSManager : SingletonGame<GPSManager>
{
    /// <summary>Host: the values last posted to the time, level and high-score boards.</summary>
    public int time, level, score;

    /// <summary>Host: how often the boards were shown.</summary>
    public int shown;

    public override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void PutTime()
    {
        time = GameSharePref.GetTime();
    }

    public void PutLevel()
    {
        level = GameSharePref.GetMaxLevel();
    }

    public void PutTotalHighScore()
    {
        score = GameSharePref.GetScore();
    }

    public void AuthenticateAndShowLeaderBoard()
    {
        shown++;
        Debug.Log("Leaderboards: time " + time + ", level " + level + ", high score " + score);
    }
}
