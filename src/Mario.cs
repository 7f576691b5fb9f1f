using Rooster;

/// <summary>
/// The level's handles on the player, set by LevelManager.Awake.
/// </summary>
public class Mario : SingletonGame<Mario>
{
	public PlatformerPro.Character character;
	public MarioLeg marioLeg;
	public MarioPlayer marioPlayer;

	/// <summary>
	/// The player's input no longer drives the character.
	/// </summary>
	public void DisableController ()
	{
		character.inputEnabled = false;
	}

	/// <summary>
	/// The character stops moving its transform, so tweens and an added Rigidbody2D can move it.
	/// </summary>
	public void DisableCharacter ()
	{
		character.enabled = false;
	}
}
