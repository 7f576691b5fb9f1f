using Rooster;

/// <summary>
/// The cannon's shot: harms the player through its E_Enemy tag.
/// </summary>
public class BulletCannon : BaseBullet
{
	/// <summary>
	/// Stomped or touched by a star player: back to its pool.
	/// </summary>
	public void Death ()
	{
		PoolUtils.Despawn (trans);
	}
}
