// The one helper that builds a level: a fresh world with the example's scenes, entered as the player
// enters them (the menu first, then the map's Play for a level).
using PlatformerPro;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>A fresh world, started from the menu as on a first launch.</summary>
    public static void Menu()
    {
        Engine.Reset();
        Rooster.SoundManager.Instance.sounds.Clear();
        AmberGame.AmberExecute.data = "";
        Scenes.Register();
        Load("MenuScene");
    }

    /// <summary>Loads the scene and runs its first frames (Awake, Start).</summary>
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(0.05f);
    }

    /// <summary>The menu, the map, then the level that the map's Play loads.</summary>
    public static void Level()
    {
        Menu();
        Load("MapScene");
        MapGameScene.Instance.OnClickPlay();
        Engine.Run(0.05f);
    }

    public static Character Character => Mario.Instance.character;

    /// <summary>Runs frames for that many seconds and gives the highest and the lowest height that the object reached.</summary>
    public static (float high, float low) Heights(Component c, float seconds)
    {
        float high = float.MinValue, low = float.MaxValue;
        for (float t = 0; t < seconds; t += 1f / 60)
        {
            Engine.Step();
            high = System.Math.Max(high, c.transform.position.y);
            low = System.Math.Min(low, c.transform.position.y);
        }
        return (high, low);
    }

    public static void MoveTo(float x, float y)
    {
        Program.MoveTo(Character, new Vector3(x, y, Character.transform.position.z));
    }
}
