/*
 * Keeps both players' card hands and runs the slide-in card menu for the first player. Start reads
 * both decks from the BattleMode object and deals three random cards to each hand. Later cards
 * arrive through NewCard or NewCardWithID. Hands shrink through removeUsedCard calls or through
 * direct list edits by other scripts, which must then call SetTexturesOfCards. Only the first
 * player's hand is drawn, one texture per slot in cardsGO. Update moves the menu through hidden,
 * fadeIn, shown and fadeOut and ignores clicks while it slides.
 */
using UnityEngine;
using System.Collections.Generic;


public class CardsController : MonoBehaviour
{
	// Private updated consts
	private CardsMenuState state = CardsMenuState.hidden;
	// GUI card layer
	private GUILayer guilayer;
	// Cards Game Objects
	public GameObject[] cardsGO;
	/// <summary>
	/// Indexed by a card's id field; LoadCardNames fills 20 entries, four per element, so ids run
	/// from 0 to 19.
	/// </summary>
	public string[] cardNames;
	
	public Texture2D[] cardsTextures;
	public Texture2D noCardTexture;
	
	// GUI Movement variables
	public Vector3 shownPosition = new Vector3(0.0f, 0.0f, 0.0f);
	/// <summary>
	/// With these defaults the menu travels 0.53 units at 0.2 units per second, about 2.65 seconds
	/// each way.
	/// </summary>
	public Vector3 hiddenPosition = new Vector3(-0.53f, 0.0f, 0.0f);
	public float fadeSpeed = 0.2f;
	
	// Card list, we can do this because only player1 and device has a card menu controller
	public List <Card> cards = new List<Card>();
	public List <Card> cards_player2 = new List<Card>();
	
	// Number of cards to be generate at game start, user and device
	private int numberOfCardsAtStart_Player1 = 3;
	private int numberOfCardsAtStart_Player2 = 3;

	// Turns between new cards for player1
	private int turnsForNewCards_Player1 = 2;
	
	// Battle Mode
	private BattleMode bm;
	
	// Players decks
	public Deck player1_deck;
	public Deck player2_deck;
	
	// Buttons & back up
	public GameObject buttonsActionParent;
	public GameObject backButton;


	//INIT
	void Awake(){
		LoadCardNames();
	}
	
	// Use this for initialization
	void Start(){
		guilayer = Camera.main.GetComponent<GUILayer>();
		bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleMode>();
		player1_deck = bm.player1.deck;
		player2_deck = bm.player2.deck;
		// Start runs after every Awake, so cardNames is already filled when InitCards loads the
		// first textures.
		InitCards();
	}
	
	// INPUT & updated CONSTS
	void  Update(){
		// Clicks are ignored while the menu slides, so a toggle cannot reverse a fade that is half
		// done.
		if(Input.GetMouseButtonDown (0) && state != CardsMenuState.fadeIn && state != CardsMenuState.fadeOut){
			if(guilayer.HitTest(Input.mousePosition) != null){
				
				string objectName = (guilayer.HitTest(Input.mousePosition)).name;
				
				if(objectName == "ButtonCards"){
					
					ShowOrHideCardsMenu();
					
				}
				// Back acts only when the menu is fully shown; it starts the slide-out and brings
				// back the action buttons that EnableBackButton hid.
				if(objectName == "Back"){
					if(state == CardsMenuState.shown){
						ShowOrHideCardsMenu();
						DisableBackButton();
						
					}
				}
			}
		}
		
		
		switch (state){
		case CardsMenuState.hidden:
			break;
		case CardsMenuState.fadeIn:
			// The step is scaled by frame time, and any overshoot past the target x is snapped
			// back so the menu rests exactly at shownPosition.
			transform.position += Vector3.right * fadeSpeed * Time.deltaTime;
			if(transform.position.x > shownPosition.x){
				transform.position = shownPosition;
				state = CardsMenuState.shown;
				EnableBackButton();
			}
			break;
		case CardsMenuState.fadeOut:
			transform.position += Vector3.left * fadeSpeed * Time.deltaTime;
			if(transform.position.x < hiddenPosition.x){
				transform.position = hiddenPosition;
				state = CardsMenuState.hidden;
			}
			break;
		case CardsMenuState.shown:
			break;
		}
	}
	
	// LOAD cards names
	
	private void LoadCardNames(){
		cardNames = new string[20];
		cardNames[0] = "Water_Engulfing Flood L";
		cardNames[1] = "Water_Wrath of the Seas L";
		cardNames[2] = "Water_Glaciers Winds L";
		cardNames[3] = "Water_Oceanic Grace L";
		
		cardNames[4] = "Fire_Falling Skies L";
		cardNames[5] = "Fire_Blast of the Apocalypse L";
		cardNames[6] = "Fire_Soul’s ember replenished L";
		cardNames[7] = "Fire_Hell Fire L";
		
		cardNames[8] = "Metal_Cold Steel L";
		cardNames[9] = "Metal_Excalibur L";
		cardNames[10] = "Metal_Sacrificial Blade L";
		cardNames[11] = "Metal_Weapons of the Gods L";
		
		cardNames[12] = "Wood_Tropic Constriction L";
		cardNames[13] = "Wood_Choking Spores L";
		cardNames[14] = "Wood_Lost Paradise L";
		cardNames[15] = "Wood_Sacred Tree Yggdrasil L";
		
		cardNames[16] = "Earth_Ancient Energy L";
		cardNames[17] = "Earth_ Fury of the Natural Elements L";
		cardNames[18] = "Earth_Invocation Mother Earth L";
		cardNames[19] = "Earth_Journey to the Center of the Earth L";
	}
	
	// INIT CARDS
	private void InitCards()
	{
		int randomIndex;
		
		// Player1
		for (int i = 0; i < numberOfCardsAtStart_Player1; i++)
		{
			do{
				// Random.Range with int arguments excludes its upper bound, so the index stays
				// inside the list; enableCards must not be empty or the indexing throws. Cards are
				// picked with replacement, so the same card can be dealt more than once.
				randomIndex = Random.Range(0, player1_deck.enableCards.Count);
			}
			while (randomIndex == player1_deck.enableCards.Count);
			
			cards.Add(player1_deck.enableCards[randomIndex]);
			
		}
		
		for (int i = 0; i < numberOfCardsAtStart_Player2; i++)
		{
			do{
				randomIndex = Random.Range(0, player2_deck.enableCards.Count);
			}
			while (randomIndex == player2_deck.enableCards.Count);
			
			cards_player2.Add(player2_deck.enableCards[randomIndex]);
		}
		
		
		SetTexturesOfCards();
	}
	
	/// <summary>
	/// A slot holding a card loads "Cards/" plus its name plus (l + 1) from Resources; for example,
	/// id 4 with l 0 gives "Cards/Fire_Falling Skies L1". Slots past the end of the first player's
	/// hand show noCardTexture.
	/// </summary>
	public void SetTexturesOfCards()
	{
		for(int i = 0; i < cardsGO.Length; i++)
		{
			if(i < cards.Count){
				cardsGO[i].guiTexture.texture = Resources.Load<Texture2D>("Cards/" + cardNames[cards[i].id] + (cards[i].l + 1));
				
			}else{
				cardsGO[i].guiTexture.texture = noCardTexture;
			}
		}
	}
	
	// CARDS CHANGES
	// Add new Card
	private void AddNewCards(bool isPlayer1)
	{
		int randomIndex;
		// Player1
		if(isPlayer1){
			
			// The hand is capped at the number of display slots, so a full hand gets no new card.
			if(cards.Count < cardsGO.Length){
				do{
					randomIndex = Random.Range(0, player1_deck.enableCards.Count);
				}
				while (randomIndex == player1_deck.enableCards.Count);
				
				cards.Add(player1_deck.enableCards[randomIndex]);
			}
			SetTexturesOfCards();
		}
		else{ // Device
		
			// The device hand is never drawn, so no texture refresh follows.
			if(cards_player2.Count < cardsGO.Length){
			do{
				randomIndex = Random.Range(0, player2_deck.enableCards.Count);
			}
			while (randomIndex == player2_deck.enableCards.Count);
			
			cards_player2.Add(player2_deck.enableCards[randomIndex]);
			}
		}
	}
	
	
	private void AddNewCardByID(int id, bool isPlayer1)
	{
		// Player1
		if(isPlayer1){
			
			if(cards.Count < cardsGO.Length){
				
				// Here id is used as a position in the deck's enableCards list, not matched
				// against a card's id field.
				cards.Add(player1_deck.enableCards[id]);
			}
			SetTexturesOfCards();
		}
		else{ // Device
		
			if(cards_player2.Count < cardsGO.Length){
				
				cards_player2.Add(player2_deck.enableCards[id]);
			}
		}
	}
	
	// Remove used card 
	public void removeUsedCard(int i){
		// Removing a card shifts the later cards down one slot, so the textures are reloaded to
		// match.
		cards.RemoveAt(i);
		SetTexturesOfCards();

	}
	public void removeUsedCard_Player2(int i){
		cards_player2.RemoveAt(i);
		SetTexturesOfCards();
		
	}
	
	// Called from BattleMode.cs when next turn is called
	public void NextTurn(){
		// We need to check if a new card is going to be added
		if (currentTurn_Counter_Player1 < (turnsForNewCards_Player1 - 1)){
			print("NEXT TURN (cardsController)");
			
			currentTurn_Counter_Player1++;
		}
		else{
			print("NEXT TURN (cardsController) + NEW CARD");
			currentTurn_Counter_Player1 = 0;

			if(cards.Count >= cardsGO.Length){
				cards.RemoveAt(0);
				
			}
		}
	}

	private int currentTurn_Counter_Player1 = 0;

	public void NewCard(bool isPlayer1){
		
		// The shared turn counter is reset for either player, which restarts the first player's
		// two-turn cycle.
		currentTurn_Counter_Player1 = 0;
		
		// A full hand loses its oldest card at index 0, so the new card always fits.
		if(cards.Count >= cardsGO.Length && isPlayer1){
			cards.RemoveAt(0);
			
		}
		
		if(cards_player2.Count >= cardsGO.Length && !isPlayer1){
			cards_player2.RemoveAt(0);
			
		}
		
		
		AddNewCards(isPlayer1);
	}
	
	public void NewCardWithID(int id ,bool isPlayer1){
		
		currentTurn_Counter_Player1 = 0;
		
		if(cards.Count >= cardsGO.Length && isPlayer1){
			cards.RemoveAt(0);
			
		}
		
		if(cards_player2.Count >= cardsGO.Length && !isPlayer1){
			cards_player2.RemoveAt(0);
			
		}
		
		
		AddNewCardByID(id, isPlayer1);
	}
	
	
	// FUNCTIONS 
	public void ShowOrHideCardsMenu()
	{	
		// Any state other than hidden starts a fade-out.
		if (state == CardsMenuState.hidden){
			MyAudioController.instance.PlaySound(Sounds.BTI_Options_In);
			
			state = CardsMenuState.fadeIn;
		}else{
			MyAudioController.instance.PlaySound(Sounds.BTI_Options_Out);
			
			state = CardsMenuState.fadeOut;
		}
	}
	
	
	// OTHER SCRIPTS
	private void EnableBackButton()
	{
		// While the menu is open, the action buttons are hidden and only Back is offered.
		backButton.SetActive(true);
		buttonsActionParent.SetActive(false);
	}
	private void DisableBackButton()
	{
		backButton.SetActive(false);
		buttonsActionParent.SetActive(true);
	}
	
	// CONSTS
	private enum CardsMenuState
	{
		hidden,
		fadeIn,
		shown,
		fadeOut
	}
}
