// Stand-in for 2D Toolkit: tk2dButton, tk2dSprite and tk2dSpriteAnimator. No rendering.
using System;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public event Action<tk2dButton> ButtonDownEvent;

    /// <summary>Host: a click on the button, as a player's touch would give.</summary>
    public void Click()
    {
        if (gameObject.activeInHierarchy)
            ButtonDownEvent?.Invoke(this);
    }
}

public class tk2dSprite : MonoBehaviour
{
    /// <summary>Host: the sprite names of the sprite's collection.</summary>
    public string[] collection = new string[0];

    /// <summary>Host: the sprite now shown.</summary>
    public string spriteName { get; private set; }

    public void SetSprite(string name)
    {
        spriteName = name;
    }

    public int GetSpriteIdByName(string name)
    {
        return Array.IndexOf(collection, name);
    }
}

public class tk2dSpriteAnimationClip
{
    public string name = "";
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimationClip CurrentClip = new tk2dSpriteAnimationClip();

    public void Play(string name)
    {
        CurrentClip = new tk2dSpriteAnimationClip { name = name };
    }

    /// <summary>Plays the current clip again.</summary>
    public void Play()
    {
        Play(CurrentClip.name);
    }
}
