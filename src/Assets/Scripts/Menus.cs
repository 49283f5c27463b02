/// <summary>
/// Screens of the menu flow, from splash screen to shop.
/// </summary>
public enum Menus
{
	SplashScreen,
	MainMenu,
	SelectCharacterMenu,
	CharacterMenu,
	CardsMenu,
	Shop
}
