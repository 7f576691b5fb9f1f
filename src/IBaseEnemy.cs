/// <summary>
/// Death: stomped. Death1: knocked off (star, fireball, shell, block). Death2: fell out of the level.
/// </summary>
public interface IBaseEnemy
{
	void Move ();

	void Death ();

	void Death1 ();

	void Death2 ();
}
