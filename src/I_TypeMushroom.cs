/// <summary>
/// What a block gives and what the mushroom does: Life gives one more life, Poison grows the
/// player (a big player gets a flower from the block instead).
/// </summary>
public enum I_TypeMushroom
{
	Mushroom,
	Life,
	Poison
}
