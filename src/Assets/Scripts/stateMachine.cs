/// <summary>
/// Phases of a battle; in strike, the state command lists the lightning run.
/// </summary>
public enum stateMachine
{
	none,
	battleMode,
	attack,
	strike,
	onCollisionLightning,
	defend,
	magic,
	waitting,
	finish
}
