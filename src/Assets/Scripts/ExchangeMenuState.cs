/// <summary>
/// Phases of the exchange menu: hidden, fading in, shown, fading out.
/// </summary>
public enum ExchangeMenuState
{
	hidden,
	fadeIn,
	shown,
	fadeOut
}
