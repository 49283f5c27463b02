/*
 * Runs a turn-based duel between a player-controlled character and an AI opponent. Start builds
 * both Player objects, fills the enemy pool and saves the camera and character poses. Update then
 * dispatches on the shared state field: battle reads clicks on GUI elements during the player's
 * turn, and battle_AI picks a move during the opponent's turn. Moves write into the shared damage
 * field, and finishTurn applies it to the side that is not acting, checks for a win, flips turn
 * and redraws the bars. The lightning and defend minigames start through the public lightiningInit
 * and defendInit and end through lightningEnd or defendEnding, which reset poses and call
 * finishTurn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BattleMode1 : MonoBehaviour
{
	//General Variables
	public stateMachine state;
	
	/// <summary>
	/// Phase of the defend minigame; defendInit sets it to playing.
	/// </summary>
	public enum attack_stateMachine
	{
		playing,
		animating
	}
	/// <summary>
	/// True while it is player1's turn; finishTurn flips it after applying damage, and Update
	/// chooses between battle and battle_AI by it.
	/// </summary>
	bool turn = true;
	/// <summary>
	/// When true, Lightning and Defend resolve at once with computed values and finishTurn instead
	/// of launching their minigames.
	/// </summary>
	public bool onlyAI = true;
	
	//Information storages
	gameSystemInformationStorage gameStorage;

	//Others non-state
	public bool isPause = false;
	GUILayer guilayer;
	public GameObject mCam;
	/// <summary>
	/// Added to the tunnel cylinder's texture offset every lightning frame, scrolling it 0.001 per
	/// frame.
	/// </summary>
	Vector2 offset = new Vector2(0, 0.001f);

	// Damage
	float damage;
	
	//PLAYER STATS
	public GameObject player1GameObject;
	public Player player1;
	public GameObject player2GameObject;
	public Player player2;

	public GameObject ui;

	public GameObject sphereEviroment;
	public bool uiBigCardEnable = false;
	
	
	//cards stuff 
	cardScript cardSelected;
	/// <summary>
	/// Index into cardsController.cards of the enlarged card; battle sets it, and Update uses it
	/// when the same card is clicked again.
	/// </summary>
	int cardSelectedNumber;
	CardsController cardsController;
	
	//Prefabs for instantiation
	public GameObject[] characterPrefabs;
	public GameObject[] explosionFX;
	
	//Attack
	public attack_stateMachine attack_state;
    
	//Lightning Game
	//[HEAD]Game Pool
	public GameObject gameObjectPool;
	/// <summary>
	/// goPool_IN holds inactive enemies parked under gameObjectPool; goPool_OUT holds active ones
	/// in spawn order, so index 0 is the oldest.
	/// </summary>
	public List<GameObject> goPool_IN;
	public List<GameObject> goPool_OUT;
	
	//[HEAD]
	public GameObject characterObject;
	public GameObject centerOfRotation;
	public float speed;
	public MeshRenderer cylinder;
	public GameObject camera_lightning;
	Vector3 lateralSpeed = new Vector3(1, 0, 0);

	/// <summary>
	/// Index into HorizontalPositionsInLightning; 2 selects the centre lane at x = 0.
	/// </summary>
	int currentHorizontalPositionInLightning = 2;	
	/// <summary>
	/// The x positions of the five lanes, 2.5 units apart.
	/// </summary>
	float[] HorizontalPositionsInLightning = new float[] { -5, -2.5f, 0, 2.5f, 5};
	public GameObject[] enemies;
	/// <summary>
	/// Starts at -1 so the first lookNextNode call targets node0.
	/// </summary>
	int currentNode = -1;
	Vector3 direction = Vector3.forward;
	Vector3 spawnDirection = Vector3.forward;
	Vector3 frontSpeed;
	
	//[TIMER]
	public float gameCountDownTime = 20f;
	/// <summary>
	/// Seconds left in whichever minigame is running; lightiningInit and defendInit both reload it
	/// from gameCountDownTime.
	/// </summary>
	float gameCountDown = 20;
	public float[] countDownTime;
	float countDownTime_lightning = 3f;
	/// <summary>
	/// Seconds until the next spawn, shared by the lightning enemy spawner and the defend ball
	/// spawner.
	/// </summary>
	float countDown = 3;
	int currentNodeCamera = 0;
	Vector3 directionCamera = Vector3.forward; 
	                 
	/// <summary>
	/// Seconds left in the pause after a failed lightning run; onCollisionInLightning sets it to
	/// 3.4 and Update counts it down.
	/// </summary>
	float onCollisionLightningCounter = 3f;
	
	
	//==========DEFEND GAME=========
	public MeshRenderer plane;
	/// <summary>
	/// Per-frame texture scroll for the defend plane, opposite in sign to the tunnel scroll.
	/// </summary>
	Vector2 offset_defend = new Vector2(0, -0.001f);
	public GameObject[] fx;
	public GameObject[] nodes;
	/// <summary>
	/// Every ball spawned in the current defend round, bad ones included; its Count feeds the
	/// result threshold, and defendEnding destroys whatever is left.
	/// </summary>
	List<Transform> ballsList;
	/// <summary>
	/// Changed by increaseDefendCounter and decreaseDefendCounter during a round, and compared with
	/// the spawned-ball count at the end.
	/// </summary>
	public int defendCounter = 0;
	/// <summary>
	/// Number of fx[1] balls spawned this round; calculateDefendMinigameResult subtracts them from
	/// the required count.
	/// </summary>
	int badBalls = 0;
	//==============================

	//MAGIC CARD
	public CardsBackgroundsOnMagicScript backgroundCards;

	public GameObject magicCylinder;
	
	//SPECIAL CARDS
	public GameObject specialMenuGO;
	public GUIText guiTextPlayer2Element;
	public GUIText guiPlayer2Cards;

	
	private Vector3 battleModeInitialPosition;	
	/// <summary>
	/// Poses recorded in Start once both players exist; index 0 is player1 and 1 is player2, and
	/// several reset methods copy them back.
	/// </summary>
	private Vector3[] characterInitialPosition = new Vector3[2];
	private Quaternion[] characterInitialRotation = new Quaternion[2];
	/// <summary>
	/// Camera pose saved in Start, so lightningEnd and defendEnding can put the camera back after
	/// the minigame sequences move it.
	/// </summary>
	private Vector3 cam_idlePosition;
	private Quaternion cam_idleRotation;
	
	//SEQUENCES
	public USSequencer seq_CamPreparationForLightning;
	public USSequencer seq_CamEndLightning;
	
	public USSequencer seq_CamPreparationForDefend;
	public USSequencer seq_CamEndDefend;

	public USSequencer seq_CamPreparationMagic1;
	public USSequencer seq_CamPreparationMagic2;

	public USSequencer seq_CamAttack;
	
	public USSequencer seq_EnemyAttack1;
	public USSequencer seq_EnemyDefend;
	public USSequencer seq_EnemyLightning;
	public USSequencer seq_EnemyMagic;
	
	public USSequencer seq_EndFight;
	
	
	// miniGUI
	public GUIText guiHealth_player1;
	public GUIText guiHealth_player2;
	public GUIText guiKi_player1;
	public GUIText guiKi_player2;

	public GameObject pauseMenuGO;
	
	public BarsController guiPlayer1Health;
	public BarsController guiPlayer1Ki;
	public BarsController guiPlayer2Health;
	public BarsController guiPlayer2Ki;
	
	public GUI_ElementBar guiPlayer1Element;
	public GUI_ElementBar guiPlayer2Element;
	
		
	/// <summary>
	/// Raised by one when a minigame starts or when health crosses 6 or 2, and lowered by one when
	/// a minigame ends; each change goes to dsc.
	/// </summary>
	int currentIntensityMusic = 1;	//0->1->2
	
	DynamicSoundtrackController dsc;

	//========================
	//=== AI control ========
	//========================

	//targets of the AI
	/*
	 * Loading: the Ai wants to load ki because doesn't have any better card
	 * Using: the AI wants to use the card that has the best evaluation or any card non-negative
	 * hit: the AI recalculates what lightning or basic attack is better and hit
	 * random: the AI does anything
	 */
	private enum TargetAI{none,loadKi, useCard, hit, random};
	/// <summary>
	/// Kept across AI turns, so level3_AI can carry a plan such as loading ki, then using a card,
	/// then hitting over several turns.
	/// </summary>
	TargetAI target_AI;

	//Evaluation of the cards
	/*
	 * 0: very nice card
	 * 1: not so good but could work
	 * 2: very bad card
	 */
	int tempEvaluation;
	
	/// <summary>
	/// Card ids that level3_AI may play, filled when it recalculates; bestEvaluation is their
	/// shared rating, and 2 means no card qualified.
	/// </summary>
	List<int> bestId = new List<int>();
	int bestEvaluation = 2;
	
	void Start ()
	{
		gameStorage= GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		
		if(GameObject.Find("levelInformationStorage_Spawn") != null)    //Check if the spawn for the game player1 and player2 data was destroyed yet
		{
			levelInformation spawn = GameObject.Find("levelInformationStorage_Spawn").GetComponent<levelInformation>();
			
			if(spawn != null)    //Check if the player1 and player2 data is written
			{
				// Character ids index characterPrefabs. player1 spawns at z = -6, and player2
				// spawns at z = 3 turned 180 degrees to face it.
				player1 = new Player(spawn.character1,spawn.level1, characterPrefabs[spawn.character1], new Vector3(0,0,-6f) );
				player2 = new Player(spawn.character2,spawn.level2, characterPrefabs[spawn.character2], new Vector3(0,0,3), new Vector3(0,180,0));
				
				// player1's body becomes characterObject, the object the lightning minigame moves
				// and steers.
				player1.go.tag = "Player";
				characterObject = player1.go;
				
				print("Destroy!!!");
				// The spawn object is removed once its data has been copied into the two Player
				// objects.
				Destroy(GameObject.Find("levelInformationStorage_Spawn"));
			}
			else
			{
				// Fallback: wraps the scene's preplaced character objects with id 2 and activates
				// them.
				player1 = new Player(2,player1GameObject);
				player2 = new Player(2,player2GameObject);
				
				player1GameObject.SetActive(true);
				player2GameObject.SetActive(true);
				
				print("NOT Destroy!!!");
			}
		}
		else
		{
			player1 = new Player(2,player1GameObject);
			player2 = new Player(2,player2GameObject);
			
			player1GameObject.SetActive(true);
			player2GameObject.SetActive(true);
			
			print("NOT Destroy!!!");
		}
		
		GameObject dynamicController= GameObject.FindGameObjectWithTag("DynamicSoundController");
		// dsc receives every music intensity change made by setMusicIntensity.
		dsc= dynamicController.GetComponent<DynamicSoundtrackController>();
		
		
		guilayer = Camera.main.GetComponent<GUILayer>();
		
		state = stateMachine.battleMode;
		
		mCam = Camera.mainCamera.gameObject;
		// The idle camera pose is captured here, before any sequence moves the camera.
		cam_idlePosition = mCam.transform.position;
		cam_idleRotation = mCam.transform.rotation;
		
		target_AI = TargetAI.none;
		
		// The enemy pool is filled and the minigame surfaces are hidden before the initial poses
		// are read.
		lightiningStart();
		defendStart();
		
		// Poses recorded now are restored by lightningEnd, initPositionOfCharacters,
		// setToInitialPositions and the SetPlayer methods.
		battleModeInitialPosition = transform.position;
		characterInitialPosition[0] = player1.go.transform.position;
		characterInitialPosition[1] = player2.go.transform.position;
		characterInitialRotation[0] = player1.go.transform.rotation;
		characterInitialRotation[1] = player2.go.transform.rotation;
		
		player1.printStats();
		player2.printStats();
		
		// Both Animators use the same bool name player1, set true only on player1's Animator.
		player1.go.GetComponent<Animator>().SetBool("player1", true);
		player2.go.GetComponent<Animator>().SetBool("player1", false);
		
		cardsController = GameObject.Find("cards").GetComponent<CardsController>();
		ballsList = new List<Transform>();

		// The bars start from the players' current ki and health values.
		guiPlayer1Ki.SetBarTexture(player1.ki);
		guiPlayer1Health.SetBarTexture(player1.health);
		guiPlayer2Ki.SetBarTexture(player2.ki);
		guiPlayer2Health.SetBarTexture(player2.health);

		guiPlayer1Element.SetElementTexture(player1._godController.getElement());
		guiPlayer2Element.SetElementTexture(player2._godController.getElement());
		
	}
	
	void Update ()
	{
		// While paused, no input or state is processed, and nothing in this class sets isPause
		// back to false.
		if(isPause){}
		else
		{
			//INPUtEST
			//USE FOR TESTING
			if(Input.GetKeyDown(KeyCode.Q))
			{
				// Test key: adds one ki, capped at the ki bar's maximum; the bar is not redrawn
				// here.
				if(player1.ki < guiPlayer1Ki.maximunValue)
				{
					player1.ki += 1;
				}
			}
			if(Input.GetKeyDown(KeyCode.P))
			{
				// Test key: drops player2 to 0.5 health, so the next positive hit ends the fight.
				player2.health = 0.5f;
			}
			
			
			// HitTest returns the GUIElement under the pointer, or null. These shortcuts run
			// before the state switch, whatever the turn or state.
			if(Input.GetMouseButtonDown(0) && guilayer.HitTest(Input.mousePosition)!= null)
			{
				string objectName = guilayer.HitTest(Input.mousePosition).name;
				
				print("touched: "+objectName);
				
				
				if(objectName == "guiText_Player1Ki" || objectName == "GUI_LeftKi" || objectName == "GUI_LeftHealth")
				{
					if(player1.ki < guiPlayer1Ki.maximunValue)
					{
						player1.ki += 1;
					}
					guiPlayer1Ki.SetBarTexture(player1.ki);
				}
				else if(objectName == "guiText_Player2Health" || objectName == "GUI_RightHealth")
				{
					player2.health = 0.5f;
					guiPlayer2Health.SetBarTexture(player2.health);
				}
				else if(objectName == "PauseButton")
				{
					// Pausing hides the main camera and shows the pause menu.
					mCam.SetActive(false);
					pauseMenuGO.SetActive(true);
					isPause = true;
				}
			}
			
			// While a card is enlarged, clicks go to the card branch below instead of the state
			// machine.
			if(!uiBigCardEnable)
			{
				switch(state)
				{
					case stateMachine.battleMode:
						// battle_AI ends its turn through finishTurn in the same call, so the AI
						// acts within a single frame.
						if(turn)
						{
							battle();
						}
						else
						{
							print("battle AI");
							battle_AI();
						}
						break;
					case stateMachine.attack:
						break;
					case stateMachine.strike:
						// In state strike the lightning minigame advances every frame until its
						// timer runs out.
						lightningUpdate();
						break;
					case stateMachine.defend:
						defendUpdate();
						break;
					case stateMachine.magic:
						//USING MAGIC
						break;
					case stateMachine.onCollisionLightning:
						// After a failed lightning run, wait out the counter, restore the poses
						// and close the turn through lightningEnd with zero damage.
						onCollisionLightningCounter -=Time.deltaTime;
						if(onCollisionLightningCounter <= 0)
						{
							player1.go.GetComponent<Animator>().SetBool("lightning_attack_Failed",false);
							initPositionOfCharacters();
							lightningEnd();
						}
						break;
					default: break;
				}
			}
			else
			{
				if(Input.GetMouseButtonDown(0))
				{
					if(guilayer.HitTest(Input.mousePosition)!= null)
					{					
						// Clicking any other GUI element shrinks the enlarged card and cancels the
						// selection.
						if(guilayer.HitTest(Input.mousePosition).name != cardSelected.gameObject.name)
						{
							cardSelected.startDwarfing();
							uiBigCardEnable=false;
						}
						else
						{
							if(player1.ki >= 1)    //Check if the player have ki for using a card
							{
								// The card goes through cards_attack whatever its type, so a card
								// with a negative value heals player1 there.
								if(cardsController.cards.Count > 0)
								{
									cards_attack(cardsController.cards[cardSelectedNumber]);
									backgroundCards.setCard(cardsController.cards[cardSelectedNumber].id);
									
									magicCylinder.SetActive(true);
									
									// attack2 cards play the second magic sequence and animation;
									// every other type plays the first.
									switch(cardsController.cards[cardSelectedNumber].t)
									{
										default:
											seq_CamPreparationMagic1.Stop();
											seq_CamPreparationMagic1.Play();
											
											player1.go.GetComponent<Animator>().SetBool("magic1", true);

											// State magic does nothing per frame; endMagic returns
											// to battleMode and finishes the turn.
											state = stateMachine.magic;
											cardSelected.startDwarfing();
											uiBigCardEnable=false;
											
											cardsController.removeUsedCard(cardSelectedNumber);
											break;
										case Card.type.attack2:
											
											seq_CamPreparationMagic2.Stop();
											seq_CamPreparationMagic2.Play();

											player1.go.GetComponent<Animator>().SetBool("magic2", true);
					
											state = stateMachine.magic;
											cardSelected.startDwarfing();
											uiBigCardEnable=false;
											
											cardsController.removeUsedCard(cardSelectedNumber);
											break;
									}
								}
								else
									return;
							}
							else    //Player doesn't have ki for using a card
				            {
								print ("It's not possible. No enough ki ");
								return;
							}
						}
					}
					else
					{
						// A click that hits no GUI element also shrinks the enlarged card.
						cardSelected.startDwarfing();
						uiBigCardEnable=false;
					}
				}
			}
		}

	}
	
	//Funcitons
	void battle()
	{
		//INPUT
		if(Input.GetMouseButtonDown(0) && turn == true)
		{			
			// Every click closes the special menu first, so the menu stays open only until the
			// next click, unless that click is Special.
			disableSpecial();
			
			if(guilayer.HitTest(Input.mousePosition)!= null)
			{
				string name = guilayer.HitTest(Input.mousePosition).name;
				
				switch(name)
				{
					case "Special":
						specialInit();
						break;
					
					//[BASIC ATTACK]
					case "Attack1":
						seq_CamAttack.Stop();
						seq_CamAttack.Play();
						
						player1.go.GetComponent<Animator>().SetBool("attack1", true);

						// A basic attack's damage is just the element multiplier of 0.5, 1 or 1.5;
						// finishTurn applies it to player2.
						damage=rateOfDamage(true);
						print("Basic Attack.\nDamage:"+damage);
						break;
					//[MAGIC ATTACK]
					case "Attack Lightning":
						if(onlyAI)
						{
							// Without the minigame, lightning deals 2 × level × multiplier; a
							// level 3 player with a multiplier of 1.5 deals 9.
							damage = 2*player1.level*rateOfDamage(true);
							
							print("Lightning Strike.\nDamage:"+damage);
							finishTurn();
						}
						else
						if(player1.compareElementWith(player2) == 2)
						{
							// The minigame starts only when player1.compareElementWith(player2)
							// returns 2, and otherwise the button does a basic attack. player2 is
							// moved far away so it is not seen during the run.
							player2.go.transform.position = new Vector3(10000f,10000f,10000f);
							
							seq_CamPreparationForLightning.Stop();
							seq_CamPreparationForLightning.Play();
							
							player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter", true);
							
							ui.SetActive(false);
						}
						else
						{
							seq_CamAttack.Stop();
							seq_CamAttack.Play();
							
							player1.go.GetComponent<Animator>().SetBool("attack1", true);
							
							damage=rateOfDamage(true);
							print("Basic Attack.\nDamage:"+damage);						
						}
						
						break;
						
					//[DEFEND]
					case "Defend":
						if(onlyAI)
						{
							// Without the minigame, defending deals no damage and gives one ki.
							damage = 0;
							player1.ki++;
							
							print("GOOD DEFEND.  ki = "+player1.ki);
							
							finishTurn();
						}
						else
						{
							player2.go.transform.position = new Vector3(10000f,10000f,10000f);
							
							seq_CamPreparationForDefend.Stop();
							seq_CamPreparationForDefend.Play();
							
							player1.go.GetComponent<Animator>().SetBool("defend_Starter",true);
						}
						
						// The battle UI is hidden in both branches, including the instant onlyAI
						// case.
						ui.SetActive(false);
						break;
					
					// card1 to card5 enlarge the matching hand card only when the hand holds that
					// many cards; Update handles the next click.
					case "card1":
						if(cardsController.cards.Count > 0)
						{
							cardSelectedNumber = 0;
							cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
							cardSelected.startGrowing();
							uiBigCardEnable=true;
						}
						break;
					case "card2":
						if(cardsController.cards.Count > 1)
						{					
							cardSelectedNumber = 1;
							cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
							cardSelected.startGrowing();
							uiBigCardEnable=true;
						}
						break;
					case "card3":
						if(cardsController.cards.Count > 2)
						{					
							cardSelectedNumber = 2;
							cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
							cardSelected.startGrowing();
							uiBigCardEnable=true;
						}
						break;
					case "card4":
						if(cardsController.cards.Count > 3)
						{					
							cardSelectedNumber = 3;
							cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
							cardSelected.startGrowing();
							uiBigCardEnable=true;
						}
						break;
					case "card5":
						if(cardsController.cards.Count > 4)
						{					
							cardSelectedNumber = 4;
							cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
							cardSelected.startGrowing();
							uiBigCardEnable=true;
						}
						break;
					
					//[water1]
					case "water1":
						// Element buttons index player1.deck.deck as 4 × element + (n − 1), in the
						// order water, fire, metal, wood, earth. Slots 1 and 2 attack, 3 heals and
						// 4 raises stats; for example, metal3 gives 4 × 2 + 2 = 10.
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[0]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "water2":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[1]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "water3":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_heal(player1.deck.deck[2]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "water4":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_increaseStats(player1.deck.deck[3]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
						
					//fire1
					case "fire1":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[4]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "fire2":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[5]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "fire3":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_heal(player1.deck.deck[6]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "fire4":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_increaseStats(player1.deck.deck[7]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
						
					//metal1
					case "metal1":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[8]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "metal2":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[9]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "metal3":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_heal(player1.deck.deck[10]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "metal4":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_increaseStats(player1.deck.deck[11]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "wood1":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[12]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "wood2":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[13]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "wood3":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_heal(player1.deck.deck[14]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "wood4":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_increaseStats(player1.deck.deck[15]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "earth1":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[16]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "earth2":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_attack(player1.deck.deck[17]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "earth3":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_heal(player1.deck.deck[18]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
					case "earth4":
						if(player1.ki >= 1)    //Check if the player have ki for using a card
						{
							cards_increaseStats(player1.deck.deck[19]);
						}
						else    //Player doesn't have ki for using a card
			            {
							print ("It's not possible. No enough ki ");	
						}
						break;
				}
			}
		}
	}
	
	//[MAGIC] FUNCTIONS
	void cards_attack(Card c)
	{
		// Card.damage takes player1.increasedStats by ref, so the card can read and update
		// player1's stat boost.
		damage=c.damage(player1.level,ref player1.increasedStats);
		// The card's element becomes player1's element, which rateOfDamage and the AI's
		// comparisons use from then on.
		player1.element = c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		
		// One ki is spent; every caller checks ki >= 1 first.
		player1.ki--;
		
		
		// A negative value means a heal: subtracting it raises player1's health. finishTurn then
		// skips it, because it only applies damage above zero.
		if(damage<0)
		{
			player1.health-=damage;
		}
		
		print("MAGIC CARD. "+c.name+" ki = "+player1.ki+" Damage: "+ damage);
		
		// Any card played by player1 clears the AI's plan, so level3_AI recalculates on its next
		// turn.
		target_AI = TargetAI.none;
	}
	void cards_heal(Card c)
	{
		damage=c.damage(player1.level,ref player1.increasedStats);
		player1.element = c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		
		// Healing values are negative, so subtracting one adds health; damage is then zeroed, so
		// finishTurn deals nothing.
		player1.health-=damage;
		player1.ki--;
		print("Enemy uses MAGIC CARD:"+c.name+"\nPlayer ki: "+player1.ki+"\nCured: "+(damage*(-1)));
		damage = 0;
		
		target_AI = TargetAI.none;
	}
	void cards_increaseStats(Card c)
	{
		// Only the effect on increasedStats remains, because the returned value is thrown away by
		// zeroing damage.
		damage=c.damage(player1.level,ref player1.increasedStats);
		player1.element = c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		player1.ki--;
		
		print("Player uses MAGIC CARD:"+c.name+"\nPlayer ki: "+player1.ki + "\nPlayer increases the stats!!!!");
		damage = 0;
		
		target_AI = TargetAI.none;
	}
	
	/// <summary>
	/// Closes the acting side's turn. Positive damage goes to the other side, turn flips, damage
	/// resets to 0 and all four bars redraw; zero or negative damage is never applied here.
	/// </summary>
	public void finishTurn()
	{
		if(turn)
		{
			if(damage>0)
			{
				player2.health-=damage;
			}
			// Called before the flip, so deadOrAlive still sees turn as true and checks player2.
			deadOrAlive();
			turn= !turn;
		}
		else
		{
			if(damage>0)
			{
				player1.health-=damage;
			}
			turn= !turn;
			// After the AI's turn, the cards controller advances to the next turn.
			cardsController.NextTurn();
		}
		
		
		damage=0;
		
		guiPlayer1Health.SetBarTexture(player1.health);
		guiPlayer1Ki.SetBarTexture(player1.ki);

		guiPlayer2Health.SetBarTexture(player2.health);
		guiPlayer2Ki.SetBarTexture(player2.ki);
	}
	
	//Procesa si alguno de los personajes esta muerto para enviar a YouWin/YouLose
	void deadOrAlive()
	{		
		// With turn true it checks player2 after one of player1's moves. At 0 health or below it
		// sets state to none, so Update no longer dispatches moves, then records the win and plays
		// the end sequence.
		if(turn == true)
		{
			if(player2.health <=0)
			{
				print("YOU WIN!!!!!!\n-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
				state = stateMachine.none;
				
				winning();
				player1.animator.SetBool("win",true);
				player2.animator.SetBool("die",true);
				
				seq_EndFight.Stop();
				seq_EndFight.Play();
				return;
			}
			else
			if(player2.health <= 6 && currentIntensityMusic <=1)
			{
				// Music steps up one level per call at most: first at health 6 or less while
				// intensity is at most 1, then at health 2 or less while it is at most 2. From
				// intensity 1, a hit to 5 health gives 2, and a later hit to 1 gives 3.
				currentIntensityMusic++;
				setMusicIntensity(currentIntensityMusic);
			}
			else
			if(player2.health <= 2 && currentIntensityMusic<=2)
			{
				currentIntensityMusic++;
				setMusicIntensity(currentIntensityMusic);
			}
		}
		else
		{
			// Mirrors the branch above for player1, without calling winning.
			if(player1.health <=0)
			{
				print("YOU LOSE!!!!!!\n-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");				
				state = stateMachine.none;
				player2.animator.SetBool("win",true);
				player1.animator.SetBool("die",true);
				
				seq_EndFight.Stop();
				seq_EndFight.Play();
				return;
			}
			else
			if(player1.health <= 6 && currentIntensityMusic <=1)
			{
				currentIntensityMusic++;
				setMusicIntensity(currentIntensityMusic);
			}
			else
			if(player1.health <= 2 && currentIntensityMusic <=2)
			{
				currentIntensityMusic++;
				setMusicIntensity(currentIntensityMusic);
			}
		}
		print("-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
	}
	/// <summary>
	/// Checks only player1's health, with no turn test, and ends the fight the same way as a loss.
	/// </summary>
	public void deadOrAliveEventOnSequence()
	{		
		if(player1.health <=0)
		{
			print("YOU LOSE!!!!!!\n-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
			state = stateMachine.none;
			player2.animator.SetBool("win",true);
			player1.animator.SetBool("die",true);
			
			seq_EndFight.Stop();
			seq_EndFight.Play();
			return;
		}
		print("-------------------------------------------\nplayer1 Health"+player1.health+"\nplayer2 Health"+player2.health+"\n-------------------------------------------");
	}
	
	//[BATTLE MODE 1 AI]
	void battle_AI()
	{
		print("AI MOVEMENT "+player2.level);
		// player2.level values 1 to 3 map to level0_AI through level2_AI; 4 and any other value
		// use level3_AI.
		switch(player2.level)
		{
			case 1:
				level0_AI();
				break;
			case 2:
				level1_AI();
				break;
			case 3:
				level2_AI();
				break;
			case 4:
				level3_AI();
				break;
			default:
				level3_AI();
				break;
		}
		
		// Attack and lightning damage left in the damage field is applied to player1 here; card
		// effects were already applied inside card_damage_AI.
		finishTurn();
		
	}

	//Simple Ai. Only attacks
	void level0_AI()
	{
		attack_damage_AI();
	}

	//Inteligent Ai. Attack, defend, casting magics.
	void level1_AI()
	{	
		print("AI 1 action");
		int move;
		
		// Plays and removes the first card in player2's hand whenever it has ki and cards;
		// otherwise move is 0, 1 or 2, because the int Range excludes 3.
		if(player2.ki >=1 && cardsController.cards_player2.Count > 0)
		{
			card_damage_AI(cardsController.cards_player2[0].id);
			cardsController.cards_player2.RemoveAt(0);
		}
		else
		{
			move = UnityEngine.Random.Range(0,3);	//0: basic attack, 1: lightning strike, 2: defending
			switch(move)
			{
				case 0:
					attack_damage_AI();
					break;
				case 1:
					lightningStrike_damage_AI();	
					break;
				case 2:
					defending_AI();
					break;
				case 3:
					print("Enemy could not do anything");
					break;
				default:
					break;
			}
		}
	}
	//Ai with preatty smart tactics.  Attack, defend, casting magics + made tactic decisions
	void level2_AI()
	{
		print("AI 2 action");
		// eval compares player2's element with player1's, on the same 0/1/2 scale that
		// rateOfDamage uses.
		int eval = player2.compareElementWith(player1);
		
		switch(eval)
		{
			case 0:
				if(player2.ki >=1 && cardsController.cards_player2.Count > 0)
				{
					// Looks for the hand card with the lowest comparison against player1 and plays
					// a 0 as soon as one is found; on ties the earliest card wins.
					int best = player1.compareElementWith(cardsController.cards_player2[0]);
					int temp;
					int index=0;
					
					for(int i=1; i<cardsController.cards_player2.Count; i++)
					{
						temp = player1.compareElementWith(cardsController.cards_player2[i]);
						if(temp < best)
						{
							index = i;
							best = temp;
							
							if(temp == 0)
							{
								card_damage_AI(cardsController.cards_player2[i].id);
								cardsController.cards_player2.RemoveAt(i);
								return;
							}
						}
					}
					card_damage_AI(cardsController.cards_player2[index].id);
					cardsController.cards_player2.RemoveAt(index);
				}
				else if(player2.ki < 1)
				{
					// With no ki it defends to gain one; with ki but an empty hand, the branch
					// below attacks at random.
					defending_AI();
				}
				else
				{
					// move is 0 or 1, so only a basic attack or a lightning strike can be chosen.
					int move = UnityEngine.Random.Range(0,2);	//0: basic attack, 1: lightning strike
					switch(move)
					{
					
						case 0:
							attack_damage_AI();
							break;
						case 1:
							lightningStrike_damage_AI();
							break;
						case 2:
							defending_AI();
							break;
						case 3:
							print("Enemy could not do anything");
							break;
						default:
							break;
					}
				}
				
				break;
			
			//neutral ai cards uses
			case 1:
				
				int move1 = UnityEngine.Random.Range(0,3);	//0: basic attack, 1: lightning strike, 2: defending
				switch(move1)
				{
					case 0:
						attack_damage_AI();
						break;
					case 1:
						lightningStrike_damage_AI();
						break;
					case 2:
						defending_AI();
						break;
					case 3:
						print("Enemy could not do anything");
						break;
					default:
						break;
				}
				
				break;
			
			// At 2 the lightning strike is always used.
			case 2:
				lightningStrike_damage_AI();
				
				break;
			default:
				break;
		}
	}
	
	//Ai with even smarter tactics. Attack, defend, casting magics + made much smarter tactics decisions
	void level3_AI()
	{
		// The plan in target_AI runs across turns. none recalculates and then acts in the same
		// call, loadKi defends and moves to useCard, useCard plays a chosen card and moves to hit,
		// hit attacks, and random picks any move.
		switch(target_AI)
		{
		    case TargetAI.none:
				print("Recalculating Strategy");
				bestEvaluation = 2;
				bestId.Clear();
				int eval = player2.compareElementWith(player1);
				switch(eval)
				{
					case 0:
						// bestId ends up with all cards rated 0 against player1, or if none, only
						// the first card rated 1. For ratings 1, 0, 0 the first id is added, then
						// cleared by the first 0, and both 0 ids remain.
						foreach(Card c in player2.deck.enableCards)
						{
							tempEvaluation = player1.compareElementWith(c);
							switch(tempEvaluation)
							{
								case 0:
									if(bestEvaluation>0 && bestId.Count > 0)
									{
										bestId.Clear();
									}
									bestId.Add(c.id);
									bestEvaluation = 0;
									break;
								case 1:
									if(bestEvaluation>1)
									{
										bestId.Add(c.id);
										bestEvaluation = 1;
									}
									break;
								default:
									break;
							}
						}
						
						// With a usable card it first loads ki if needed; with none it falls back
						// to random moves.
						switch(bestEvaluation)
						{
							case 0:
							case 1:
								if(player2.ki < 1)
								{
									target_AI = TargetAI.loadKi;
								}
								else
								{
									target_AI = TargetAI.useCard;
								}
								break;
							case 2:
								target_AI = TargetAI.random;
								break;
						}
						
						break;
					case 1:
						target_AI = TargetAI.random;
						break;
					case 2:
						target_AI = TargetAI.hit;
						break;
				}
				
				// For eval 0, 1 or 2, target_AI is now set, so this recursive call runs the chosen
				// branch in the same turn.
				level3_AI();

				break;
			case TargetAI.loadKi:
				defending_AI();
				// Defending gives one ki, which the useCard step spends on the next AI turn.
				target_AI = TargetAI.useCard;
				break;
			case TargetAI.useCard:
				int nBest;
				
				do
				{
					// The int Range excludes its maximum, so one draw gives an index from 0 to
					// Count − 1 and the loop ends after it.
					nBest=UnityEngine.Random.Range(0,bestId.Count);
				}while(nBest==bestId.Count);
				
				card_damage_AI(bestId[nBest]);
				// target_AI stays at hit from here on; in that state only player1's card methods
				// set it back to none.
				target_AI = TargetAI.hit;
				break;
			case TargetAI.hit:
				int move = UnityEngine.Random.Range(0,2);	//0: basic attack, 1: lightning strike
				switch(move)
				{
					case 0:
						attack_damage_AI();
						break;
					case 1:
						lightningStrike_damage_AI();
						break;
				}
				
				break;
			case TargetAI.random:
				int move1 = UnityEngine.Random.Range(0,3);	//0: basic attack, 1: lightning strike, 2: defending
				switch(move1)
				{
					case 0:
						attack_damage_AI();
						break;
					case 1:
						// Lightning is used only when the comparison returns 2; otherwise it is a
						// basic attack.
						if(player2.compareElementWith(player1) > 1)
						{
							lightningStrike_damage_AI();
						}
						else 
						{
							attack_damage_AI();
						}
						break;
					case 2:
						defending_AI();
						// After defending, it goes back to using a card if the last calculation
						// found one; otherwise it recalculates next turn.
						target_AI = bestId.Count > 0 ? TargetAI.useCard : TargetAI.none;
						break;
					case 3:
						print("Enemy could not do anything");
						break;
					default:
						break;
				}
				
				break;
		}
	
	}
	
	void card_damage_AI(int cardID)
	{
		// Unlike player1's attacks, the card's effect is applied here: a negative value heals
		// player2, a positive one hurts player1, and zero only changes stats. damage is zeroed in
		// every case, so finishTurn adds nothing.
		damage=player2.deck.deck[cardID].damage(player2.level,ref player2.increasedStats);
		player2.element = player2.deck.deck[cardID].e;
		player2._godController.setElement(player2.deck.deck[cardID].getElementNumber());
		guiPlayer2Element.SetElementTexture(player2.deck.deck[cardID].getElementNumber());
		
		player2.ki--;
		
		if(damage<0)
		{
			player2.health-=damage;
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nCured: "+(damage*(-1)));
			damage = 0;
		}
		else
		if(damage>0)
		{
			player1.health-=damage;
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nDamage: "+damage);
			damage = 0;
		}
		else
		{
			print("Enemy uses MAGIC CARD:"+player2.deck.deck[cardID].name+"\nEnemy ki: "+player2.ki+"\nEnemy increases the stats!!!!");
			damage = 0;
		}
		
		//***********
		//CAST MAGIC!
		//***********	
		
		player2.go.GetComponent<Animator>().SetBool("enemy_magic1",true);
		
		seq_EnemyMagic.Stop();
		seq_EnemyMagic.Play();
	}
	void attack_damage_AI()
	{
		player2.go.GetComponent<Animator>().SetBool("enemy_attack",true);
		// Returns 0.5, 1 or 1.5 from the enemy side of rateOfDamage; finishTurn applies it to
		// player1.
		damage = rateOfDamage(false);
		print("Enemy Attack. Damage:"+damage);
		
		seq_EnemyAttack1.Stop();
		seq_EnemyAttack1.Play();
	}
	void lightningStrike_damage_AI()
	{
		//SEQUENCE ->
		player2.go.GetComponent<Animator>().SetBool("enemy_lightning",true);
		
		int n;
		
		do
		{
			// n runs from 1 to 6, because the int Range excludes 7, so damage is an even value
			// from 2 to 12.
			n= UnityEngine.Random.Range(1,7);
		}while(n==7);
		
		damage = n*2; // En vez del 2 va el factor del lightning. 
		print("Enemy Lightning. Damage:"+damage);
		
		seq_EnemyLightning.Stop();
		seq_EnemyLightning.Play();
	}
	void defending_AI()
	{
		
		player2.go.GetComponent<Animator>().SetBool("enemy_defend",true);
		
		// Defending deals no damage and adds one ki to player2.
		damage = 0;
		player2.ki++;
		
		print("ENEMY DEFENDS. enemty ki = "+player2.ki);
		
		//Sequence --->
		seq_EnemyDefend.Stop();
		seq_EnemyDefend.Play();
	}
	
	
	
	//Get damage rate, based of element strength
	float rateOfDamage(bool isPlayer1)
	{
		//0 -> out of phase, 
		//1 -> in phase, 
		//2 -> strong vs weak
		
		int compResult = player2.compareElementWith(player1);
		
		// Both sides use player2's comparison against player1, with mirrored multipliers. A result
		// of 0 gives player1 1.5 and player2 0.5, 1 gives both 1, and anything else gives player1
		// 0.5 and player2 1.5.
		if(isPlayer1)
		{
			switch(compResult)
			{
				case 0: return 1.5f;
				case 1: return 1f;
				default: return 0.5f;
			}
		}
		else
		{
			switch(compResult)
			{
				case 0: return 0.5f;
				case 1: return 1f;
				default: return 1.5f;
			}
		}
	}
	
	//============	
	//Lightning Strike Game
	//============
	
	void lightiningStart()
	{
		/// POOL BEGIN
		fill_goPool();
		/// POOL END
		
		cylinder.enabled = false;
		
	}
	
	public void lightiningInit()
	{
		// The spawner root goes back to its start position, so each run spawns enemies from the
		// same point.
		transform.position = battleModeInitialPosition;

		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);
		
		state = stateMachine.strike;
		// Lane 2 is x = 0, and the spawn countdown restarts at 3 seconds.
		currentHorizontalPositionInLightning = 2;
		countDown = countDownTime_lightning;
		// player2 is hidden for the run; initPositionOfCharacters reactivates it.
		player2.go.SetActive(false);
		// Aims the character at node0 and sets the movement directions.
		lookNextNode();
		plane.gameObject.SetActive(false);
		
		//set the timer
		gameCountDown = gameCountDownTime;
		
		currentIntensityMusic++;
		setMusicIntensity(currentIntensityMusic);
	}
	
	void lightningUpdate()
	{
		
		if(gameCountDown >0)
		{
			//timer countDown
			gameCountDown -= Time.deltaTime;
			
			//character
			transform.position += spawnDirection * speed * Time.deltaTime;
			// The runner, the rotation centre and the camera share direction and speed, so they
			// move together. The spawner root above uses spawnDirection, which has an extra
			// downward component.
			characterObject.transform.position += direction * speed * Time.deltaTime;
			centerOfRotation.transform.position += direction * speed * Time.deltaTime;
			Camera.main.transform.position +=directionCamera * speed * Time.deltaTime;
			
			// Scrolls the tunnel texture 0.001 per frame and wraps it to zero once the offset
			// passes 1.
			if(cylinder.material.mainTextureOffset.y <= 1)
			{
				cylinder.material.mainTextureOffset = cylinder.material.mainTextureOffset + offset;
			}
			else
			{
				cylinder.material.mainTextureOffset = Vector2.zero;
			}
			
			
			//SPAWN OF ENEMIES
			countDown -= Time.deltaTime;
			if(countDown <= 0)
			{
				// randInput is 0 to 5; pairs of cases spawn enemies[1], [2] and [3] to the left or
				// right of the root, at 4.5, 2.5 and 1.5 units.
				int randInput = Random.Range(0,6);
				switch(randInput)
				{
					case 0:
						poolOut(enemies[1].tag, transform.position-new Vector3(4.5f,0,0));
						break;
					case 1:
						poolOut(enemies[1].tag, transform.position-new Vector3(-4.5f,0,0));
						break;
					case 2:
						poolOut(enemies[2].tag, transform.position-new Vector3(2.5f,0,0));
						break;
					case 3:
						poolOut(enemies[2].tag, transform.position-new Vector3(-2.5f,0,0));
						break;
					case 4:
						poolOut(enemies[3].tag, transform.position-new Vector3(1.5f,0,0));
						break;
					case 5:
						poolOut(enemies[3].tag, transform.position-new Vector3(-1.5f,0,0));
						break;
					default:
						poolOut(enemies[4].tag, transform.position);
						break;
				}
				countDown = countDownTime_lightning;
				
				// poolOut appends to goPool_OUT, so when an enemy was available, the last entry is
				// the one just spawned and gets a random speed.
				goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.1f,1.5f);
			}
			
			// While more than two enemies are active, the oldest goes back to the pool, one per
			// frame.
			if(goPool_OUT.Count > 2)
			{
				poolIn();
			}
		}
		else
		if(seq_CamEndLightning.IsPlaying == false)
		{
			// When time is up and the end sequence is not playing, the end runs once. State
			// waitting stops further lightningUpdate calls, damage is rolled and the end sequence
			// plays.
			state = stateMachine.waitting;
			lightningDamage();
			
			//play Seq
			seq_CamEndLightning.Play();
			
			cylinder.enabled = false;
			
			Animator auxanimator = player1.go.GetComponent<Animator>();
			
			auxanimator.SetBool("lightning_attack_Starter",false);
			auxanimator.SetBool("lightning_attack_End",true);
			
			// The runner's capsule collider is turned off once the run is over.
			player1.go.GetComponent<CapsuleCollider>().enabled = false;
		}
	}
	
	void lightningDamage()
	{
		// Range(1,5) gives 1 to 4, so a finished run deals 2, 4, 6 or 8.
		damage = UnityEngine.Random.Range(1,5) * 2; // En vez del 2 va el factor del lightning. 
	}
	
	//WIP CONTROLLER
	void characterControllerLightning()
	{
		// Arrow keys move one lane on key release. The ±6 checks lie outside the outer lanes at
		// ±5, so the lane index bounds in the move methods do the limiting.
		if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			if(characterObject.transform.position.x > -6)
			{
				moveCharacterLightning_Left();
			}
		}
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			if(characterObject.transform.position.x < 6)
			{
				moveCharacterLightning_Right();
			}
		}
	}
	
	public void moveCharacterLightning_Left()
	{
		// Stops at lane 0 (x = -5); only x changes, so height and distance along the track stay
		// the same.
		if(currentHorizontalPositionInLightning > 0)
		{
			currentHorizontalPositionInLightning--;
			characterObject.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning],
																	characterObject.transform.position.y,characterObject.transform.position.z);
		}
	}
	
	public void moveCharacterLightning_Right()
	{
		// Stops at the last lane, index 4 (x = 5).
		if(currentHorizontalPositionInLightning < HorizontalPositionsInLightning.Length-1)
		{
			currentHorizontalPositionInLightning++;
			characterObject.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning],
																	characterObject.transform.position.y,characterObject.transform.position.z);
		}
	}
	
	public void lookNextNode()
	{
		// Walks node0 to node55 by name; after node55 the direction becomes zero and all movement
		// stops.
		if(currentNode < 55)
		{
			currentNode++;
			print ("nextnode: "+ currentNode);
			Vector3 lookdir = GameObject.Find("node"+currentNode).transform.position;
			
			characterObject.transform.LookAt(lookdir);
			direction = lookdir - characterObject.transform.position;
			// With x zeroed, the path never moves the runner sideways; lane changes alone set its
			// x.
			direction.x = 0;
			
			//CAMERA FOLLOWS THE SAME DIRECTION
			directionCamera = direction;			
			
			// The spawn root follows the same path, tilted down by 0.4 in y.
			spawnDirection = direction - new Vector3(0,0.4f,0);
		}
		else
		{
			print("end");
			direction = Vector3.zero;
			directionCamera = direction;
		}
	}
	
	public void lightningEnd()
	{
		// State is set before finishTurn, so a win found there, which sets state to none, is not
		// overwritten.
		state = stateMachine.battleMode;
		
		player1.go.transform.position = characterInitialPosition[0];
		
		finishTurn();
		
		//Restart variables
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		// Moves the rotation centre back to the origin for the next run.
		centerOfRotation.transform.position = Vector3.zero;
		
		lateralSpeed = new Vector3(1,0,0);	
		
		// Resetting currentNode to -1 and the directions lets the next run start again at node0.
		currentNode = -1;
		direction = Vector3.forward;
		spawnDirection = Vector3.forward;
		
		
		countDownTime_lightning = 3f;
		
		// The defend plane object is reactivated, but its renderer stays off until defendInit.
		plane.gameObject.SetActive(true);
		plane.enabled = false;
		
		
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);		
		
		//Stop sequence 2 from emergency cases. Just in case
		seq_CamPreparationForLightning.Stop();
        seq_CamEndLightning.Stop();
		
		//garbage collector
		poolIn_Everything();
		
		// Undoes the intensity step taken in lightiningInit.
		currentIntensityMusic--;
		setMusicIntensity(currentIntensityMusic);
	}
	
	public void onCollisionInLightning(Vector3 pos)
	{
		// A crash clears all enemies, spawns an explosion at pos and zeroes damage. Update then
		// waits 3.4 seconds in onCollisionLightning before lightningEnd closes the turn.
		state = stateMachine.onCollisionLightning;
		poolIn_Everything();
		
		GameObject.Instantiate(explosionFX[0],pos,Quaternion.identity);
		damage = 0;
		
		onCollisionLightningCounter = 2.7f + 0.7f;
		cylinder.enabled = false;
		
		Animator auxanimator = player1.go.GetComponent<Animator>();
			
		auxanimator.SetBool("lightning_attack_Starter",false);
		auxanimator.SetBool("lightning_attack_Failed", true);
	}
	
	//-------------------------------
	//---- pool funcions-------------
	
	void fill_goPool()
	{
		foreach(GameObject g in enemies)
		{
			// Makes five inactive copies of every enemy prefab, each with an enemiesRunAgainsYou
			// component added, so spawning reuses objects instead of instantiating.
			for(int i=0; i<5; i++)
			{
				GameObject goTemp = (GameObject)GameObject.Instantiate(g, gameObjectPool.transform.position,Quaternion.identity);
				
				goPool_IN.Add(goTemp);
				goPool_IN[goPool_IN.Count-1].transform.parent = gameObjectPool.transform;
				
				goPool_IN[goPool_IN.Count-1].AddComponent<enemiesRunAgainsYou>();
				
				goPool_IN[goPool_IN.Count-1].SetActive(false);
			}
		}
	}
	
	void poolOut(string tag, Vector3 position)
	{
		// Takes the first inactive enemy whose tag matches, and spawns nothing if none matches.
		// The break right after RemoveAt stops the loop before the shifted list is read again.
		for(int i =0; i < goPool_IN.Count; i++)
		{
			if(goPool_IN[i].tag == tag)
			{
				goPool_IN[i].SetActive(true);
				goPool_IN[i].transform.parent = null;
				goPool_IN[i].transform.position = position;
				goPool_IN[i].transform.rotation = Quaternion.identity;
				
				goPool_OUT.Add(goPool_IN[i]);
				goPool_IN.RemoveAt(i);
				
				break;
			}
		}
	}
	
	void poolIn()
	{
		// Returns the oldest active enemy, index 0, to the pool.
		if(goPool_OUT.Count > 0)
		{
			goPool_OUT[0].SetActive(false);
			goPool_OUT[0].transform.parent = gameObjectPool.transform;
			goPool_OUT[0].transform.rotation = Quaternion.identity;
			
			goPool_IN.Add(goPool_OUT[0]);
				
			goPool_OUT.RemoveAt(0);
		}
	}
	
	void poolIn_Everything()	//DANGER, THIS WILL KILL EVERYTHING ON GOPOOL_OUT -> AKA, ALL ON SCREEN ENEMIES
	{
		// Moves every active enemy back, then clears goPool_OUT once, without removing items
		// inside the loop.
		for(int i = 0; i < goPool_OUT.Count ; i++)
		{
			goPool_OUT[i].SetActive(false);
			goPool_OUT[i].transform.parent = gameObjectPool.transform;
			goPool_OUT[i].transform.rotation = Quaternion.identity;
			
			goPool_IN.Add(goPool_OUT[i]);
		}
		
		goPool_OUT.Clear();
	}
	
	//---- pool funcions ENDING-------------
	//-------------------------------
	
	void defendStart()
	{
		plane.enabled=false;
	}
	
	//===========
	//DEFEND Game
	//===========
	
	public void defendInit()
	{
		// Starts a round: shows the plane, clears the last round's balls and counters, switches
		// state to defend and restarts the timer.
		plane.enabled=true;
		
		ballsList.Clear();
		defendCounter = 0;
		badBalls = 0;
		
		state = stateMachine.defend;
		attack_state = attack_stateMachine.playing;
		
		//set the timer
		gameCountDown = gameCountDownTime;
		
		//Animations
		player1.go.GetComponent<Animator>().SetBool("defend_Starter",false);
		
		// Raises the music one step; defendEnding lowers it again.
		currentIntensityMusic++;
		setMusicIntensity(currentIntensityMusic);
	}
	
	void defendUpdate()
	{
		// Scrolls the plane texture by -0.001 per frame.
		if(plane.material.mainTextureOffset.y <= 1)
		{
			plane.material.mainTextureOffset = plane.material.mainTextureOffset + offset_defend;
		}
		else
		{
			plane.material.mainTextureOffset = Vector2.zero;
		}
		
		
		//timer logic
		if(gameCountDown >0)
		{
			//GAME TIMER
			gameCountDown -= Time.deltaTime;
			
			//BALLS SPAWN TIME
			countDown -= Time.deltaTime;
			if(countDown <= 0)
			{		
				// nLanepos 0 to 5 spawns a normal fx[0] ball at nodes 0 to 5; 6 and 7 spawn a bad
				// fx[1] ball at node 2 or 4 and count it in badBalls.
				int nLanepos = UnityEngine.Random.Range(0,8);	//Lane position
				
				GameObject aux;
				
				switch (nLanepos)
				{
					case 0:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[0].transform.position,
								Quaternion.identity);
						break;
					case 1:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[1].transform.position,
								Quaternion.identity);
						break;
					case 2:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[2].transform.position,
								Quaternion.identity);
						break;
					case 3:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[3].transform.position,
								Quaternion.identity);
						break;
					case 4:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[4].transform.position,
								Quaternion.identity);
						break;
					case 5:
						aux =(GameObject)GameObject.Instantiate(fx[0],
								nodes[5].transform.position,
								Quaternion.identity);
						break;
					case 6:
						aux =(GameObject)GameObject.Instantiate(fx[1],
								nodes[2].transform.position,
								Quaternion.identity);
						badBalls++;
						break;
					case 7:
						aux=(GameObject)GameObject.Instantiate(fx[1],
								nodes[4].transform.position,
								Quaternion.identity);
						badBalls++;
						break;
					default:
						aux=(GameObject)GameObject.Instantiate(fx[0],
								nodes[6].transform.position,
								Quaternion.identity);
						break;
				}
				
				// Range(7,12) with ints gives 7 to 11, so speed is 0.7 to 1.1; each ball is aimed
				// at the character's position at spawn time.
				float speed =UnityEngine.Random.Range(7,12)/10f;
				aux.GetComponent<balls_defendMinigame>().init(characterObject.transform.position,speed);
				ballsList.Add(aux.transform);
				// The next spawn delay is a random entry of countDownTime.
				countDown = countDownTime[UnityEngine.Random.Range (0,countDownTime.Length)];
			}
		}
		else
		if(seq_CamEndDefend.IsPlaying == false)
		{
			//play Seq
			seq_CamEndDefend.Play();
			
			// When time is up and the end sequence is not playing, it starts that sequence and
			// switches the animations; state stays defend until defendEnding.
			plane.enabled = false;
			
			Animator auxanimator = player1.go.GetComponent<Animator>();
			
			auxanimator.SetBool("defend_Starter",false);
			auxanimator.SetBool("defend_End",true);
			
		}
	}
	
	public void defendEnding()
	{
		// Characters are reset and state goes back to battleMode before finishTurn, so a win found
		// there is not overwritten.
		initPositionOfCharacters();
		state = stateMachine.battleMode;
		
		calculateDefendMinigameResult();
		finishTurn();
		
		//camera
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		seq_CamEndDefend.Stop();
		seq_CamPreparationForDefend.Stop();
		
		// Balls already destroyed compare equal to null in Unity and are skipped.
		foreach(Transform bullets in ballsList)
		{
			if(bullets != null)
			{
				Destroy(bullets.gameObject);
			}
		}
		
		currentIntensityMusic--;
		setMusicIntensity(currentIntensityMusic);
	}
	
	void calculateDefendMinigameResult()
	{
		damage = 0;
		
		// A good defence needs defendCounter to reach the normal-ball count minus 10. With 25
		// balls, 5 of them bad, the bar is 10, so 12 points give 1.5 ki; a lower count gives 0.5
		// ki.
		if(defendCounter >= ballsList.Count - badBalls - 10)
		{
			player1.ki+=1.5f;
			print("GOOD DEFEND.  ki = "+player1.ki);
		}
		else
		{
			player1.ki+=0.5f;
			print("DIFICULT DEFENDING.  ki = "+player1.ki);
			
		}
	}
	
	public void increaseDefendCounter(int value = 1)
	{
		// Adds 1 unless the caller passes another value.
		defendCounter+=value;
	}
	
	public void decreaseDefendCounter(int value = 5)
	{
		// Removes 5 by default, so one default call cancels five default increments.
		defendCounter-=value;
	}
	
	void specialInit()
	{
		// Opens the special menu only if it is closed, showing player2's element and the names of
		// its hand cards, one per line.
		if(!specialMenuGO.activeSelf)
		{
			specialMenuGO.SetActive(true);
			guiTextPlayer2Element.text = string.Empty + player2.element;
			
			guiPlayer2Cards.text = string.Empty;
			
			foreach(Card c in cardsController.cards_player2)
			{
				guiPlayer2Cards.text += c.name + "\n";
			}
				
		}
	}
	
	void disableSpecial()
	{
		if(specialMenuGO.activeSelf)
		{
			specialMenuGO.SetActive(false);
		}
	}
	
	void winning()
	{
		// Reports both character ids to the storage before destroying the storage's object.
		gameStorage.NextLevel(player1.id,player2.id);
		Destroy(gameStorage.gameObject);
	}
	
	//FORCE CHARACTERS POSITIONS
	public void setToInitialPositions()
	{
		// Restores both characters' start poses without reactivating player2, unlike
		// initPositionOfCharacters.
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
		
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}
	
	//CHange the music intensity
	void setMusicIntensity(int intensity)
	{
		dsc.SetIntensity(intensity);
	}
	
	//WIP
	public void setAnimatorBool(string s, bool p1 = true)
	{
		Animator animator;
		if(p1)
			animator = player1.go.GetComponent<Animator>();
		else
			animator = player2.go.GetComponent<Animator>();
		
		// Flips the named bool on player1's Animator, or on player2's when p1 is false.
		if(animator.GetBool(s))
		{
			animator.SetBool(s,false);
		}
		else
		{
			animator.SetBool(s,true);
		}
	}
	
	public void enableDisableGUILayout()
	{
		// Toggles GUI hit testing; turning it back on also shows the battle UI that was hidden
		// when a minigame began.
		if(guilayer.enabled)
		{
			guilayer.enabled = false;
		}
		else
		{
			guilayer.enabled = true;
			ui.SetActive(true);
		}	
	}
	
	public void initPositionOfCharacters()
	{
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
		
		// player2 is reactivated here, since lightiningInit hides it.
		player2.go.SetActive(true);
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}
	
	public void endMagic()
	{
		// Returns to battleMode before finishTurn, so a win set there stands, and clears both
		// magic animation bools.
		state = stateMachine.battleMode;
		
		Animator auxanimator = player1.go.GetComponent<Animator>();
			
		auxanimator.SetBool("magic1",false);
		auxanimator.SetBool("magic2",false);
		
		finishTurn();
        
	}
	
	public void  DisableMagicCylinder()
	{
		// Hides the cylinder that Update shows when a hand card is played.
		magicCylinder.SetActive(false);
	}
	
	//Functions using sequences
	
	//repairing position 
	
	public void SetPlayer1Position()
	{
		// Restores player1's start pose alone; SetPlayer2Position below does the same for player2.
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
	}
	public void SetPlayer2Position()
	{
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}
}
