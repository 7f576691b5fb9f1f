// Stand-in for the Rooster library's SoundManager. There is no audio device: it keeps what plays.
// The music and sound settings live in PlayerPrefs ("music", "sound": 1 on, 0 off).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rooster
{
    public class SoundManager : SingletonGame<SoundManager>
    {
        /// <summary>Host: the looping track now playing, or null.</summary>
        public string music;

        /// <summary>Host: every sound played, in order.</summary>
        public readonly List<string> sounds = new List<string>();

        public override void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
        }

        public void MusicOn()
        {
            PlayerPrefs.SetInt("music", 1);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        public void PlayMusic(string name)
        {
            if (PlayerPrefs.GetInt("music") == 1)
                music = name;
        }

        public void StopAllMusic()
        {
            music = null;
        }

        public void PlaySound(string name)
        {
            if (PlayerPrefs.GetInt("sound") == 1)
                sounds.Add(name);
        }

        /// <summary>Plays the sound; the action runs that many seconds later.</summary>
        public void PlaySound(string name, float seconds, Action action)
        {
            PlaySound(name);
            Run.After(seconds, action);
        }

        public void StartMusic_ToolKit2D(tk2dSprite sprite, string on, string off)
        {
            sprite.SetSprite(PlayerPrefs.GetInt("music") == 1 ? on : off);
        }

        public void StartSound_Toolkit2D(tk2dSprite sprite, string on, string off)
        {
            sprite.SetSprite(PlayerPrefs.GetInt("sound") == 1 ? on : off);
        }

        public void ButtonMusic_Toolkit2D(tk2dSprite sprite, string on, string off)
        {
            PlayerPrefs.SetInt("music", 1 - PlayerPrefs.GetInt("music"));
            if (PlayerPrefs.GetInt("music") == 0)
                StopAllMusic();
            StartMusic_ToolKit2D(sprite, on, off);
        }

        public void ButtonSound_Toolkit2D(tk2dSprite sprite, string on, string off)
        {
            PlayerPrefs.SetInt("sound", 1 - PlayerPrefs.GetInt("sound"));
            StartSound_Toolkit2D(sprite, on, off);
        }
    }
}
