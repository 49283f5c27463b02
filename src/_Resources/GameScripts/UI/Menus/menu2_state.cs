/// <summary>
/// Menu states, with int values 0 to 3 in declared order.
/// </summary>
public enum menu2_state
{
	listening,
	animating,
	tutorialLanguage,
	exit
}
