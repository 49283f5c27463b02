/*
 * Keeps both players' card hands for a tutorial battle and shows player 1's hand on a row of GUI
 * texture slots that slide in and out. Start takes both decks from the BattleModeTutorial on
 * BattleMode_Spawn. The New and Remove methods edit the hands, and SetTexturesOfCards pushes
 * player 1's hand to the slots. Update steps a small state machine that moves the panel and, at
 * each end, swaps the back button with the action buttons. Both hands are capped at the number of
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardsControllerTutorial : MonoBehaviour {
	private enum CardsMenuState {hidden, fadeIn, shown, fadeOut}
	private CardsMenuState state = CardsMenuState.hidden;
	
	private GUILayer guilayer;
	public GameObject[] cardsGO;
	public Texture2D[] cardsTextures;
	public Texture2D noCardTexture;
	private BattleModeTutorial bm;
	public Vector3 shownPosition = new Vector3(0, 0, 0);
	public Vector3 hiddenPosition = new Vector3( -0.53f, 0, 0);
	public float fadeSpeed = 0.2f;
	public Deck player1_deck;
	public Deck player2_deck;
	
	public List<Card> cards = new List<Card>();
	public List<Card> cards_player2 = new List<Card>();
	
	private int numberOfCardsAtStart_Player1 = 3;
	private int numberOfCardsAtStart_Player2 = 3;
	private int currentTurn_Counter_Player1 = 0;
	private int turnsForNewCards_Player1 = 2;
	
	public GameObject buttonsActionParent;
	public GameObject backButton;
	
	// Use this for initialization
	void Awake (){
		// Frees assets that nothing references any more as this object loads.
		Resources.UnloadUnusedAssets ();
	}
	
	void Start () {
		guilayer = Camera.main.GetComponent<GUILayer>();
		bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleModeTutorial>();
		player1_deck = bm.player1.deck;
		player2_deck = bm.player2.deck;
		InitCards();
	}
	
	// Update is called once per frame
	void Update () {
	// The panel moves by fadeSpeed units per second. With the defaults it covers the 0.53 between
	// hiddenPosition.x and shownPosition.x in about 2.65 seconds, then snaps to the exact end
	// point, which also sets y and z.
	switch (state){
			case CardsMenuState.hidden:
				
			break;
			case CardsMenuState.fadeIn:
				// fade in.
				transform.position += Vector3.right*fadeSpeed*Time.deltaTime;
				if (transform.position.x > shownPosition.x){
					transform.position = shownPosition;
					state = CardsMenuState.shown;
					
					// The back button replaces the action buttons only once the panel is fully
					// shown; fading out reverses this once it is hidden.
					EnableBackButton();
				}
			break;
			case CardsMenuState.fadeOut:
				//	fade out.
				transform.position += Vector3.left*fadeSpeed*Time.deltaTime;
				if (transform.position.x < hiddenPosition.x ){
					transform.position = hiddenPosition;
					state = CardsMenuState.hidden;
					DisableBackButton();
				}
				break;
				
			case CardsMenuState.shown:
				break;
				default:
				
				break;
		}
	}
	
	/// <summary>
	/// Inits the cards.
	/// </summary>
	private void InitCards(){
		SetTexturesOfCards();
	}
	
	/// <summary>
	/// Sets the textures of cards.
	/// </summary>
	public void SetTexturesOfCards(){
		for (int i = 0; i < cardsGO.Length; i++){
			// Slots past the end of the hand show noCardTexture. cardsTextures is indexed by
			// Card.id, so it needs an entry for every id that can be in the hand.
			if (i >= cards.Count){
				cardsGO[i].guiTexture.texture = noCardTexture;
			}
			else{
				cardsGO[i].guiTexture.texture = cardsTextures[cards[i].id];
			}
		}
	}
	
	private void AddNewCards(bool isPlayer1){
		if (isPlayer1 == true){
			if (cards.Count < cardsGO.Length){
				int rand;
  				do{
  					// Random.Range with int arguments excludes the upper bound, so rand is an
  					// index into enableCards.
  					rand = Random.Range(0,player1_deck.enableCards.Count);
  				}while(rand == player1_deck.enableCards.Count);
  				cards.Add(player1_deck.enableCards[rand]);
			}
			// Player 2's hand is never drawn, so only player 1 refreshes the slots.
			SetTexturesOfCards();
		}
		else{
			if (cards_player2.Count < cardsGO.Length){
				int rand;
  				do{
  					rand = Random.Range(0,player2_deck.enableCards.Count);
  				}while(rand == player2_deck.enableCards.Count);
  				cards_player2.Add(player2_deck.enableCards[rand]);
			}
		}
	}
	
	public void AddNewCardByID(int id, bool isPlayer1){
		if (isPlayer1 == true){
			if (cards.Count < cardsGO.Length){
				// id is an index into the deck's enableCards list, not a Card.id. When the hand is
				// full, no card is added.
				cards.Add(player1_deck.enableCards[id]);
			}
			SetTexturesOfCards();
		}
		else{
			if (cards_player2.Count < cardsGO.Length){
				cards_player2.Add(player2_deck.enableCards[id]);
			}
		}
	}
	
	public void removeUsedCard(int i){
		cards.RemoveAt(i);
		SetTexturesOfCards();
	}
	
	public void removeUsedCard_Player2(int i){
		cards_player2.RemoveAt(i);
		SetTexturesOfCards();
	}
	
	public void NextTurn(){
		// With turnsForNewCards_Player1 at 2, calls alternate. The first only counts; the second
		// resets the counter and drops the oldest card if the hand is full. This method adds no
		// card itself.
		if(currentTurn_Counter_Player1 < turnsForNewCards_Player1 - 1){
			print("NEXT TURN (cardsController)");
			currentTurn_Counter_Player1++;
		}
		else{
			print("NEXT TURN (cardsController) + NEW CARD");
			currentTurn_Counter_Player1 = 0;
			if (cards.Count >= cardsGO.Length){
				cards.RemoveAt(0);
			}
		}
	}
	
	public void NewCard(bool isPlayer1){
		// Removing the oldest card first lets AddNewCards pass its capacity check, so a full hand
		// rotates instead of keeping its old cards. The player 1 turn counter resets even when the
		// card is for player 2.
		currentTurn_Counter_Player1 = 0;
			if (cards.Count >= cardsGO.Length && isPlayer1 == true){
				cards.RemoveAt(0);
			}
			if (cards_player2.Count >= cardsGO.Length && isPlayer1 == false){
				cards_player2.RemoveAt(0);
			}
			AddNewCards(isPlayer1);
	}
	
	public void NewCardWithID(int id, bool isPlayer1){
		currentTurn_Counter_Player1 = 0;
			if (cards.Count >= cardsGO.Length && isPlayer1 == true){
				cards.RemoveAt(0);
			}
			if (cards_player2.Count >= cardsGO.Length && isPlayer1 == false){
				cards_player2.RemoveAt(0);
			}
			AddNewCardByID(id, isPlayer1);
	}
	
	// Call it for menu of type "if pressed/Tap again then fade out"
	public void ShowOrHideCardsMenu(){
		// Any state other than hidden, including a fade-in in progress, turns into a fade-out.
		if (state == CardsMenuState.hidden){
			state = CardsMenuState.fadeIn;
		}
		else{
			state = CardsMenuState.fadeOut;
		}
	}
	
	public void ShowCardsMenu(){
		if (state == CardsMenuState.hidden){
			state = CardsMenuState.fadeIn;
		}
	}
	
	private void EnableBackButton(){
		backButton.SetActive(true);
		buttonsActionParent.SetActive(false);
	}
	
	private void DisableBackButton(){
		backButton.SetActive(false);
		buttonsActionParent.SetActive(true);
	}
}
