/// <summary>
/// A level's first area: Up and Down pick their area music, Castle the castle music.
/// </summary>
public enum MusicType
{
	Up,
	Down,
	Castle
}
