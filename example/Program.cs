// The start: plays the engine's part. It loads MenuScene, clicks Play, plays the first level as a
// player would (the coin, the block, the walker, the flag) and prints what the player sees.
using System;
using PlatformerPro;
using Rooster;
using SolteVio;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
        Engine.Run(0.1f);
        var menu = MenuManager.Instance;
        Console.WriteLine("Menu: music " + SoundManager.Instance.music + ", music button " + menu.btnMusic.GetComponent<tk2dSprite>().spriteName
            + ", sound button " + menu.btnSound.GetComponent<tk2dSprite>().spriteName + ", banner " + (AmberAdsManager.Instance.banner ? "shown" : "hidden"));

        menu.btnPlay.Click();
        Engine.Run(1);
        PrintMap();

        MapGameScene.Instance.OnClickPlay();
        Engine.Run(0.5f);
        var character = Mario.Instance.character;
        PrintHud("Level start");

        MoveTo(character, new Vector3(2.5f, 0.5f));
        PrintHud("Coin picked up");

        MoveTo(character, new Vector3(5, 0.5f));
        MoveTo(character, new Vector3(5, 2.3f));
        PrintHud("Block hit from below");

        // Hovers over the walker as it comes, then drops onto it.
        var walker = UnityEngine.Object.FindObjectOfType<E_Nam>();
        MoveTo(character, new Vector3(5, 1.6f));
        for (int i = 0; i < 600 && walker.GetComponent<BoxCollider2D>().enabled; i++)
        {
            var dx = walker.transform.position.x - character.transform.position.x;
            character.Move(Math.Abs(dx) > 0.1f ? new Vector3(Math.Sign(dx) * 0.1f, 0) : new Vector3(0, -0.05f));
            Engine.Step();
        }
        PrintHud("Walker stomped");

        MoveTo(character, new Vector3(character.transform.position.x, 0.5f));
        MoveTo(character, new Vector3(18, 0.5f));
        MoveTo(character, new Vector3(18, 2.5f));
        MoveTo(character, new Vector3(21, 2.5f));
        PrintHud("Flag reached");

        for (int i = 0; i < 60 * 30 && SceneManager.GetActiveScene().name != "MapScene"; i++)
            Engine.Step();
        Engine.Run(0.1f);
        PrintMap();
    }

    // Moves the character as the player's input would, 6 units a second, until it is there, no longer moves or takes no input.
    public static void MoveTo(Character character, Vector3 target)
    {
        for (int i = 0; i < 600 && character.enabled && character.inputEnabled && character.transform.position != target; i++)
        {
            var d = target - character.transform.position;
            var length = (float)Math.Sqrt(d.x * d.x + d.y * d.y);
            var before = character.transform.position;
            character.Move(length <= 0.1f ? d : d * (0.1f / length));
            Engine.Step();
            if (character.transform.position == before)
                return;
        }
    }

    static void PrintMap()
    {
        var map = MapGameScene.Instance;
        Console.WriteLine("Map: score " + map.txtScore.text + ", coins " + map.txtCoin.text + ", world " + map.txtWorld.text
            + " (" + map.txtWorld1.text + "), lives " + map.txtLife.text + ", time " + map.txtTime.text);
    }

    static void PrintHud(string what)
    {
        var level = LevelManager.Instance;
        Console.WriteLine(what + ": score " + level.txtScore.text + ", coins " + level.txtCoin.text + ", world " + level.txtWorld.text + ", time " + level.txtTime.text);
    }
}
