// Stand-in for Platformer PRO, a whole character controller: a plain character that the player's
// input (given by the host) moves, with an animation override and the jump that other scripts ask for.
using UnityEngine;

namespace PlatformerPro
{
    public class Character : MonoBehaviour
    {
        /// <summary>False once the player's input no longer drives the character.</summary>
        public bool inputEnabled = true;

        /// <summary>The sprite that the controller turns the way the character moves; the scene sets it.</summary>
        public Transform sprite;

        public AirMovement DefaultAirMovement => new AirMovement { character = this };

        /// <summary>Host: the one override shown, or null.</summary>
        public string animationOverride { get; private set; }

        /// <summary>Shows this override in place of any other.</summary>
        public void AddAnimationOverride(string name)
        {
            animationOverride = name;
        }

        /// <summary>Clears the override only when it is the one shown.</summary>
        public void RemoveAnimationOverride(string name)
        {
            if (animationOverride == name)
                animationOverride = null;
        }

        /// <summary>Host: the player's input moves the character by scaled time (nothing while time is frozen), while the character and its input are on; the sprite faces the way it moves.</summary>
        public void Move(Vector3 delta)
        {
            if (!enabled || !inputEnabled || Time.timeScale <= 0)
                return;
            transform.position += delta;
            if (sprite && delta.x != 0)
                sprite.localScale = new Vector3(delta.x > 0 ? 1 : -1, sprite.localScale.y, sprite.localScale.z);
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
