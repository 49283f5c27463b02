/// <summary>
/// Special skills, with none as the only value.
/// </summary>
public enum specialSkills
{
	none
}
