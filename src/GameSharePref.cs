/*
 * Static wrapper over PlayerPrefs for all persistent progress: score, lives, coins, body status,
 * current and maximum level, country, the first-run flag and per-level best times. Keys that were
 * never written read as 0 or an empty string, and the methods depend on that. Maximum level drives
 * both unlocking (Passlevel) and the world label (GetWorld).
 */
using UnityEngine;

public class GameSharePref
{
    public const int MAX_LEVEL = 32;

    public static void SetScore(int score)
    {
        PlayerPrefs.SetInt("score", score);
    }

    public static int GetScore()
    {
        return PlayerPrefs.GetInt("score");
    }

    public static void SetLife(int life)
    {
        PlayerPrefs.SetInt("life", life);
    }

    public static int GetLife()
    {
        return PlayerPrefs.GetInt("life");
    }

    public static void SetCoin(int coin)
    {
        PlayerPrefs.SetInt("coin", coin);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("coin");
    }

    public static void SetMarioStatus(string status)
    {
        PlayerPrefs.SetString("body", status);
    }

    public static string GetMarioStatus()
    {
        return PlayerPrefs.GetString("body");
    }

    public static void SetCurrentLevel(int level)
    {
        // Levels above 32 are dropped silently, and the previously stored level is kept.
        if (level > MAX_LEVEL)
            return;
        PlayerPrefs.SetInt("current_level", level);
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt("current_level");
    }

    public static void SetMaxLevel()
    {
        // Adds one to the stored value. A missing key reads as 0, so the first call stores 1.
        var level = PlayerPrefs.GetInt("max_level") + 1;
        PlayerPrefs.SetInt("max_level", level);
    }

    public static void SetCountry(string country)
    {
        PlayerPrefs.SetString("country", country);
    }

    public static string GetCountry()
    {
        // Defaults to "UNKNOW". The trim and lowercase let callers compare against lowercase codes
        // such as "vn".
        return PlayerPrefs.GetString("country", "UNKNOW").Trim().ToLower();
    }

    public static void Passlevel(int currentLevel)
    {
        // Unlocks only when the furthest level is passed and the cap is not reached. For example,
        // with max 5, passing 5 gives 6, while passing 3 leaves it at 5.
        if (currentLevel == GetMaxLevel() && GetMaxLevel() < MAX_LEVEL)
        {
            SetMaxLevel();
        }
    }

    public static int GetMaxLevel()
    {
        return PlayerPrefs.GetInt("max_level");
    }

    public static bool IsFirst()
    {
        return PlayerPrefs.GetInt("first") == 0;
    }

    public static void SetFirst()
    {
        PlayerPrefs.SetInt("first", 1);
    }


    public static string GetWorld()
    {

        // Four levels make one world. Max 6 gives ceil(6/4)=2 and 6%4=2, so "2-2". Max 8 gives 2
        // and a remainder of 0, which is shown as 4, so "2-4".
        return Mathf.CeilToInt(GetMaxLevel()/4f) + "-" + (GetMaxLevel()%4 == 0 ? 4 : GetMaxLevel()%4);
    }

    public static void ResetWorld()
    {
        // Starts a new run at level 1 with 3 lives, a small body, and zero score, coins and life
        // score. Saved best times are left untouched.
        PlayerPrefs.SetInt("max_level", 1);
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("coin", 0);
        ResetScoreLife();
        SetMarioStatus("Small");
        SetCurrentLevel(1);
        SetLife(3);
    }
    
    public static int GetScoreLife()
    {
        return PlayerPrefs.GetInt("score_life");
    }

    public static void SetScoreLife(int score)
    {
        PlayerPrefs.SetInt("score_life", score);
    }

    public static void ResetScoreLife()
    {
        PlayerPrefs.SetInt("score_life", 0);
    }

    public static void SetTimer(int level, int time)
    {
        var t = PlayerPrefs.GetInt("time" + level);
        // Keeps the lowest non-zero time, because 0 means no record. Stored 80 with new 95 keeps
        // 80. Stored 0 with new 95 saves 95.
        if (t > time||t == 0)
        {
            t = time;
        }
        PlayerPrefs.SetInt("time" + level, t);
    }

    public static int GetTime()
    {
        var t = 0;
        // Sums the keys time1 through time32. Levels with no record add 0.
        for (int i = 1; i <= MAX_LEVEL; i++)
        {
            t += PlayerPrefs.GetInt("time"+i);
        }
        return t;
    }
}
