/// <summary>
/// A single Action method, for an item to run when it is set off.
/// </summary>
public interface IBaseItem
{
	void Action ();
}
