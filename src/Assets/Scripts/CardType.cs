/// <summary>
/// The three kinds of card; analytics event names spell them out.
/// </summary>
public enum CardType
{
	attack,
	cure,
	increase
}
