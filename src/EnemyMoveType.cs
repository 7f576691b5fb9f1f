/// <summary>
/// Normal turns back at walls; AI also turns back at ledges.
/// </summary>
public enum EnemyMoveType
{
	Normal,
	AI
}
