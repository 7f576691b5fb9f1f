/// <summary>
/// The area a pipe or vine leads to, and the area the player is in.
/// </summary>
public enum PipeType
{
	Up,
	Down,
	Castle
}
