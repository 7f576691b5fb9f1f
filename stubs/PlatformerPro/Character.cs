// Stand-in for Platformer PRO, a whole character controller: a plain character that the player's
// input (given by the host) moves, with animation overrides and the jump that other scripts ask for.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlatformerPro
{
    public class Character : MonoBehaviour
    {
        /// <summary>False once the player's input no longer drives the character.</summary>
        public bool inputEnabled = true;

        readonly List<string> overrides = new List<string>();

        public AirMovement DefaultAirMovement => new AirMovement { character = this };

        /// <summary>Host: the override that shows, the last added, or null.</summary>
        public string animationOverride => overrides.LastOrDefault();

        public void AddAnimationOverride(string name)
        {
            overrides.Remove(name);
            overrides.Add(name);
        }

        public void RemoveAnimationOverride(string name)
        {
            overrides.Remove(name);
        }

        /// <summary>Host: the player's input moves the character, while the character and its input are on.</summary>
        public void Move(Vector3 delta)
        {
            if (enabled && inputEnabled)
                transform.position += delta;
        }
    }

    public class AirMovement
    {
        internal Character character;

        /// <summary>The character jumps: plainly raised by that height.</summary>
        public void DoOverridenJump(float height)
        {
            character.transform.position += new Vector3(0, height);
        }
    }

    public class CharacterLoader : MonoBehaviour
    {
        public Character character;

        /// <summary>The scene's loader.</summary>
        public static CharacterLoader GetCharacterLoader()
        {
            return FindObjectOfType<CharacterLoader>();
        }
    }
}
