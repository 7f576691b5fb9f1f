/// <summary>
/// The boss's fire: harms the player through its Trap tag.
/// </summary>
public class BulletBoss : BaseBullet
{
}
