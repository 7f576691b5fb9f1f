/// <summary>
/// The thrown axe: harms the player through its Trap tag.
/// </summary>
public class BulletRuaNemRiu : BaseBullet
{
}
