/// <summary>
/// Voice lines; PlayVoice loads each one as the clip named god_line.
/// </summary>
public enum Voices
{
	Attack,
	Cure,
	Defend_Game,
	Dodge,
	Fail,
	Lightning_Start,
	Lightning_Win,
	Magic,
	PowerUp,
	Success
}
