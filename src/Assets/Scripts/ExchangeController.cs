/*
 * Drives the slide-in exchange menu, where the first player trades health, cards or ki. Clicks
 * open and close it the same way as the cards menu. While the menu is fully shown, a click on one
 * of the three exchange buttons runs the matching trade on BattleMode's player and card
 * controller. Each trade checks its costs and bm.canUseExchange and edits the hand list directly.
 * It then starts the exchange animation, closes the menu, redraws the hand and sends an analytics
 * event.
 */
using UnityEngine;

public class ExchangeController : MonoBehaviour {
	private GUILayer guilayer;
		private BattleMode bm;
		
		// Buttons for show/hide
		public Transform exchangeButton3;
		public GameObject buttonsActionParent;
		public GameObject backButton;
		
		// Updated variables
		private ExchangeMenuState state = ExchangeMenuState.hidden;
		// GUI Movement variables
		public Vector3 shownPosition = new Vector3(0.0f, 0.0f, 0.0f);
		public Vector3 hiddenPosition = new Vector3(-0.53f, 0.0f, 0.0f);
		public float fadeSpeed = 0.2f;
		
		
		// Use this for initialization
	void Start () {
		guilayer = Camera.main.GetComponent<GUILayer>();
			bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleMode>();
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Input on menu
		if(Input.GetMouseButtonDown (0) && state != ExchangeMenuState.fadeIn && state != ExchangeMenuState.fadeOut){
			if(guilayer.HitTest(Input.mousePosition) != null){
				
				string objectName = (guilayer.HitTest(Input.mousePosition)).name;
				
				if(objectName == "ButtonExchange"){
					
					ShowOrHideExchangeMenu();
					
				}
				if(objectName == "Back"){
					if(state == ExchangeMenuState.shown){
						ShowOrHideExchangeMenu();
						DisableBackButton();
						
					}
				}
			}
		}
		
		
		
		switch (state){
		case ExchangeMenuState.hidden:
			break;
		case ExchangeMenuState.fadeIn:
			transform.position += Vector3.right * fadeSpeed * Time.deltaTime;
			if(transform.position.x > shownPosition.x){
				transform.position = shownPosition;
				
				// The button's z is set to 420 when the menu finishes opening and back to 24 when
				// it starts closing, which changes its depth among the GUI elements.
				exchangeButton3.position= new Vector3(exchangeButton3.position.x, exchangeButton3.position.y ,420f);
				
				state = ExchangeMenuState.shown;
				EnableBackButton();
			}
			break;
		case ExchangeMenuState.fadeOut:
			transform.position += Vector3.left * fadeSpeed * Time.deltaTime;
			if(transform.position.x < hiddenPosition.x){
				transform.position = hiddenPosition;
				state = ExchangeMenuState.hidden;
				// Here the back button is swapped back only once the slide-out has ended.
				DisableBackButton();
			}
			break;
		case ExchangeMenuState.shown:
				// A click in this frame reaches both the menu check above and this branch; if it
				// was Back, the state is already fadeOut and this case does not run.
				if(Input.GetMouseButtonDown (0) && state == ExchangeMenuState.shown){ 
						if(guilayer.HitTest(Input.mousePosition) != null){
							
							string objectName = (guilayer.HitTest(Input.mousePosition)).name;
							print("A = " + objectName);
							
							switch (objectName) {
								case "Exchange1":
									// 1 health + 1 card -> 1 ki
									MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
									Exchange_HealthAndCard_Ki();
									break;
								case "Exchange2":
									// 3 cards --> 1 new card
									MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
									Exchange_3Cards_Card();
									break;
								case "Exchange3":
									// 3 ki -> new card
									MyAudioController.instance.PlaySound(Sounds.BTI_Exchange);
									Exchange_3Ki_Card();
									break;
								}
								
							}
				}
			break;
		}
	}
	
	// FUNCTIONS
	//Show or Hide Exchange Menu
	public void ShowOrHideExchangeMenu()
	{
		if (state == ExchangeMenuState.hidden){
			MyAudioController.instance.PlaySound(Sounds.BTI_Options_In);
			state = ExchangeMenuState.fadeIn;
		}
		else{
			MyAudioController.instance.PlaySound(Sounds.BTI_Options_Out);
			
			exchangeButton3.position= new Vector3(exchangeButton3.position.x, exchangeButton3.position.y ,24f);
			state = ExchangeMenuState.fadeOut;
		}
	}
	
	// EXCHANGE FUNCTIONS
	private void Exchange_HealthAndCard_Ki () {
		
		print("EXCHANGE H+C=K    " + bm.cardsController.cards.Count + "     -     Can? :" + bm.canUseExchange);
		
		// Health must be at least 1.5, so it stays at 0.5 or more after losing one; the oldest
		// card is the one spent.
		if (bm.cardsController.cards.Count >= 1 && bm.player1.health >= 1.5f && bm.canUseExchange) {
			
			bm.player1.health--;
			bm.cardsController.cards.RemoveAt(0);
			bm.player1.ki++;
			
			bm.StartExchangeSequence(0); // Activate Exchange animation & particles
			ShowOrHideExchangeMenu();
			// The hand list was changed directly, so the card textures are reloaded here.
			bm.cardsController.SetTexturesOfCards();
			
			//Custom Game Analytics
			GACustomController.instance.Exchange_CustomEvent(bm.player1.id,bm.player2.id,bm.player2.level,bm.gameFeedbackEnable,bm.turnCounter,bm.round,3);
		}
		
	}
	
	private void Exchange_3Cards_Card () {
		
		print("EXCHANGE 3C=C     " + bm.cardsController.cards.Count + "     -     Can? :" + bm.canUseExchange);
		
		if (bm.cardsController.cards.Count >= 3 && bm.canUseExchange) {
			// Removing from the highest index down keeps indices 1 and 0 on the original cards;
			// removing index 0 three times would take the same cards, but removing 0, 1, 2 in that
			// order would take cards 0, 2 and 4.
			bm.cardsController.cards.RemoveAt(2);
			bm.cardsController.cards.RemoveAt(1);
			bm.cardsController.cards.RemoveAt(0);
			
			// With game feedback on, bm.gameFeedback chooses the replacement card; otherwise
			// NewCard draws a random one, which also resets the turn counter.
			if(bm.gameFeedbackEnable){
				bm.gameFeedback.GetNewPlayer1Card(bm.player1, bm.player2, bm.cardsController);
			}
			else{
				bm.cardsController.NewCard(true);
			}
			
			bm.StartExchangeSequence(1); // Activate Exchange animation & particles
			ShowOrHideExchangeMenu();
			bm.cardsController.SetTexturesOfCards();
			
			//Custom Game Analytics
			GACustomController.instance.Exchange_CustomEvent(bm.player1.id,bm.player2.id,bm.player2.level,bm.gameFeedbackEnable,bm.turnCounter,bm.round,2);
		}
		
	}
	
	private void Exchange_3Ki_Card () {
		
		print("EXCHANGE 3K=C     " + bm.player1.ki + "     -     Can? :" + bm.canUseExchange);
		
		// Three ki buy one new card, chosen the same way as in the three-card trade.
		if (bm.player1.ki >= 3.0f && bm.canUseExchange){
			bm.player1.ki -= 3.0f;
			
			if(bm.gameFeedbackEnable){
				bm.gameFeedback.GetNewPlayer1Card(bm.player1, bm.player2, bm.cardsController);
			}
			else{
				bm.cardsController.NewCard(true);
			}
			
			bm.StartExchangeSequence(2); // Activate Exchange animation & particles
			ShowOrHideExchangeMenu();
			bm.cardsController.SetTexturesOfCards();
			
			//Custom Game Analytics
			GACustomController.instance.Exchange_CustomEvent(bm.player1.id,bm.player2.id,bm.player2.level,bm.gameFeedbackEnable,bm.turnCounter,bm.round,1);
		}
		
	}
	
	// OtherScripts
	private void EnableBackButton()
	{
		backButton.SetActive(true);
		buttonsActionParent.SetActive(false);
	}
	private void DisableBackButton()
	{
		backButton.SetActive(false);
		buttonsActionParent.SetActive(true);
	}
	// Constants
	private enum ExchangeMenuState
	{
		hidden,
		fadeIn,
		shown,
		fadeOut
	}
}
