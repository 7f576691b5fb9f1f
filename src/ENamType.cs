/// <summary>
/// Normal walks once started; Bird flies its path.
/// </summary>
public enum ENamType
{
	Normal,
	Bird
}
