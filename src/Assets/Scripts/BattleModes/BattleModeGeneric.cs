/*
 * Runs a two-player turn-based duel in a Unity scene, with player 2 driven by per-level AI hooks.
 * Update dispatches each frame on the stateMachine value: battleMode hands control to Battle or
 * Battle_AI, while strike and defend run two timed minigames. Start builds both players from level
 * storage or fallback prefabs, caches the camera and character poses, then prepares the lightning
 * object pool and the defend ball list. Actions store their result in the shared damage field;
 * FinishTurn applies it to the opponent, awards ki, advances round and turn, and refreshes the
 * bars. LightningEnd, OnCollisionInLightning and DefendEnding close the minigames and all lead
 * back into FinishTurn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base class for battle modes. Subclasses supply Battle, the LevelN_AI hooks, Cards_attack,
/// RateOfDamage and StartAction; this class owns the state dispatch, turn bookkeeping, UI refresh
/// and both minigames.
/// </summary>
public class BattleModeGeneric : MonoBehaviour
{
	/// <summary>
	/// True while player 1 acts. Only FinishTurn flips it, and deadOrAlive reads it to decide whose
	/// health to check.
	/// </summary>
	protected bool turn = true;
	/// <summary>
	/// Action counter within a turn. FinishTurn hands the turn over when round is 1 and then resets
	/// it to 0. Starting at 1 gives player 1 a single opening action; after that each side gets two
	/// FinishTurn calls per turn.
	/// </summary>
	public short round = 1;
	/// <summary>
	/// Drives Update's switch. The none, magic and waitting values have no case there, so no
	/// per-frame logic runs in them.
	/// </summary>
	public stateMachine state;
	/// <summary>
	/// While true, Update does nothing at all. The pause button sets it.
	/// </summary>
	public bool isPause = false;
	/// <summary>
	/// Re-armed by FinishTurn each time the turn returns to player 1.
	/// </summary>
	public bool canUseExchange = true;
	/// <summary>
	/// Re-armed by FinishTurn each time the turn passes to player 2.
	/// </summary>
	public bool player2CanUseExchange = true;
	public bool onlyAI = true;

	protected gameSystemInformationStorage gameStorage;
	protected LevelEconomics levelEconomics;

	protected GUILayer guilayer;
	public GameObject mCam;
	/// <summary>
	/// Pending damage for the current action. FinishTurn subtracts it from the side that is not
	/// acting (only when positive) and then resets it to 0.
	/// </summary>
	protected float damage;

	/// <summary>
	/// Incremented each time the turn returns to player 1.
	/// </summary>
	public int turnCounter;
	/// <summary>
	/// Number of defend runs, capped in DefendInit at countDownTime.Length - 4. It shifts the
	/// window of spawn intervals and raises ball speed.
	/// </summary>
	public int defenceAttemps;
	/// <summary>
	/// Number of lightning runs started. LightningUpdate uses it to pick the speed band for spawned
	/// enemies.
	/// </summary>
	public int lightningAttemps;

	public GameObject player1GameObject;
	public Player player1;
	
	public GameObject player2GameObject;
	public Player player2;
	
	public GameObject ui;
	public GameObject sphereEviroment;
	public bool uiBigCardEnable;
	protected cardScript cardSelected;
	/// <summary>
	/// Index into cardsController.cards of the card shown enlarged. It is used and removed together
	/// with cardSelected.
	/// </summary>
	protected int cardSelectedNumber;

	public CardsController cardsController;
	protected ExchangeController exchangeController;

	/// <summary>
	/// Picked in Start by player2.id: below 4 uses slot 0, 4 to 8 uses slot 1, and anything higher
	/// uses slot 2.
	/// </summary>
	public Material[] skyboxes = new Material[3];

	/// <summary>
	/// Indexed by character id and loaded from Resources under "Characters/".
	/// </summary>
	public string[] characterPrefabs;
	public GameObject[] explosionFX;

	public CardsBackgroundsOnMagicScript backgroundCards;

	public GameObject magicCylinder;

	public GameObject specialMenuGO;
	public GUIText guiTextPlayer2Element;

	public GUIText guiPlayer2Cards;

	/// <summary>
	/// This object's position at Start. LightningUpdate moves the object forward, so LightningInit
	/// puts it back here before each run.
	/// </summary>
	protected Vector3 battleModeInitialPosition;
	
	/// <summary>
	/// Main camera pose at Start. LightningEnd and DefendEnding restore it.
	/// </summary>
	protected Vector3 cam_idlePosition;
	protected Quaternion cam_idleRotation;

	/// <summary>
	/// Index 0 holds player 1 and index 1 holds player 2, captured once in Start after the
	/// characters are spawned.
	/// </summary>
	protected Vector3[] characterInitialPosition = new Vector3[2];
	protected Quaternion[] characterInitialRotation = new Quaternion[2];

	public USSequencer seq_CamGeneral;
	public USSequencer seq_CamPreparationForLightning;
	public USSequencer seq_CamEndLightning;
	public USSequencer seq_CamEndLightning_Fenrir;
	public USSequencer seq_CamPreparationForDefend;
	public USSequencer seq_CamEndDefend;

	public USSequencer seq_CamPreparationMagic1;
	public USSequencer seq_CamPreparationMagic2;
	public USSequencer seq_CamPreparationMagic3;
	public USSequencer seq_CamPreparationMagic4;

	public USSequencer seq_CamPreparationMagic1_Fenrir;
	public USSequencer seq_CamPreparationMagic2_Fenrir;
	public USSequencer seq_CamPreparationMagic3_Fenrir;
	public USSequencer seq_CamPreparationMagic4_Fenrir;

	public USSequencer seq_CamAttack;
	public USSequencer seq_CamExchange;
	
	public USSequencer seq_EnemyExchange;
	public USSequencer seq_EnemyAttack1;
	public USSequencer seq_EnemyDefend;
	public USSequencer seq_EnemyLightning;
	public USSequencer seq_EnemyMagic1;
	public USSequencer seq_EnemyMagic2;
	public USSequencer seq_EnemyMagic3;

	public USSequencer seq_EndFight;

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
	public GUIText guiPlayer1HP;
	public GUIText guiPlayer1MP;
	public GUIText guiPlayer2HP;
	public GUIText guiPlayer2MP;

	public GameObject guiPlayer1Increased;
	public GameObject guiPlayer2Increased;

	public GUI_DamageController guiDamage_Left;
	public GUI_DamageController guiDamage_Right;
	public GUI_DamageController guiHeal_Left;
	public GUI_DamageController guiHeal_Right;

	public GameObject guiEndMenu;

	//Sound
	protected DynamicSoundtrackController dsc;

	/// <summary>
	/// Soundtrack level. It starts at 1, rises once per health threshold in deadOrAlive, rises on
	/// entering a minigame and falls on leaving one.
	/// </summary>
	protected int currentIntensityMusic = 1;

	//Feedback
	public bool gameFeedbackEnable = false;
	public GameFeedback gameFeedback;
	//AI
	public TargetAI target_AI;
	protected List<int> bestId = new List<int>();
	protected int bestEvaluation = 2;
	protected int tempEvaluation;

	/// <summary>
	/// Blocks touch input, big-card clicks and the idle camera restart. EndMagic, LightningEnd and
	/// DefendEnding clear it.
	/// </summary>
	protected bool isOnAction = false;

	// Battle Mode : Lightning
		public GameObject lightningNodesParent;

		/// <summary>
		/// The pool holds inactive objects parented under gameObjectPool in goPool_IN. Spawned
		/// objects move to goPool_OUT in spawn order, so index 0 is always the oldest active one.
		/// </summary>
		public GameObject gameObjectPool;
		public List<GameObject> goPool_IN;
		public List<GameObject> goPool_OUT;

		public float distanceFromTheEnergyBalls = 50;
		/// <summary>
		/// Per-second movement vectors set by LookNextNode. direction moves the player and the
		/// rotation center, directionCamera moves the lightning camera, and spawnDirection moves
		/// this object.
		/// </summary>
		private Vector3 direction = Vector3.forward;
		private Vector3 directionCamera = Vector3.forward;
		private Vector3 spawnDirection = Vector3.forward;
		
		public Transform lightningCamera;
		public GameObject centerOfRotation;
		public float speed = 10;
		
		public MeshRenderer cylinder;
		public float gameCountDownTime = 20;
		/// <summary>
		/// Remaining minigame time, shared by lightning and defend. Each init resets it from
		/// gameCountDownTime.
		/// </summary>
		private float gameCountDown = 20;
		
		public GameObject camera_lightning;
		
		/// <summary>
		/// Lane x positions for the lightning run. Index 2 is the center lane at x = 0.
		/// </summary>
		private float[] HorizontalPositionsInLightning = {-5f,-2.5f,0f,2.5f,5f};
		private int currentHorizontalPositionInLightning = 2;
		
		private Vector3 lateralSpeed = new Vector3(1,0,0);
		private Vector3 frontSpeed;
		
		public float countDownTime_lightning = 1f;
		/// <summary>
		/// Time until the next spawn, shared by both minigames. LightningInit sets it to 3, so the
		/// first enemy appears 3 seconds into a run.
		/// </summary>
		private float countDown = 3;
		/// <summary>
		/// Delay after a lightning hit before the battle resumes. OnCollisionInLightning sets it to
		/// 3.4.
		/// </summary>
		private float onCollisionLightningCounter = 3;

		/// <summary>
		/// Starts at -1 so the first LookNextNode call targets node0. LightningEnd resets it.
		/// </summary>
		private int currentNode = -1;
		private int currentNodeCamera;
		public GameObject [] enemies;

	// Battle Mode : Defend
		public float[] countDownTime;
		
		public MeshRenderer plane;
		
		public GameObject[] fx;
		public GameObject[] nodes;
		/// <summary>
		/// Per-frame texture scroll for the lightning cylinder. offset_defend scrolls the defend
		/// plane the opposite way.
		/// </summary>
		private Vector2 offset = new Vector2(0,0.001f);
		private Vector2 offset_defend = new Vector2(0,-0.001f);
		/// <summary>
		/// Every ball spawned in the current defend run, bad ones included.
		/// CalculateDefendMinigameResult uses its count, and DefendEnding destroys its entries.
		/// </summary>
		private List<Transform> ballsList;

	/// <summary>
	/// Score of the defend run, changed through IncreaseDefendCounter and DecreaseDefendCounter and
	/// reset by DefendInit.
	/// </summary>
	public int defendCounter;

	/// <summary>
	/// Number of fx[1] balls spawned this run. They are excluded from the number of balls the
	/// player must handle.
	/// </summary>
	private int badBalls;
	
	private void Awake()
	{
		Resources.UnloadUnusedAssets();
	}
	
	private void Start(){
		
		// Must run first: the skybox choice reads player2.id, and the pose capture below needs
		// both characters to exist.
		InitInformationStorage();

		//Skybox
			if (player2.id < 4) {
				// Example: player2.id 5 fails the first test and passes the second, so skyboxes[1]
				// is used.
				RenderSettings.skybox = skyboxes[0];
			} else {
				if (player2.id < 9) {
					RenderSettings.skybox = skyboxes[1];
				} else {
					RenderSettings.skybox = skyboxes[2];
				}
			}

		// Destroy System Information
		GameObject.Find("SystemInformationCamera").SetActive(false);

		//Soundtrack
		GameObject go = GameObject.FindGameObjectWithTag("DynamicSoundController");
		// Kept for SetMusicIntensity. Start assumes an object with this tag exists.
		dsc = go.GetComponent<DynamicSoundtrackController>();

		// Used for HitTest, which resolves the GUI element under the mouse by name.
		guilayer = (GUILayer)Camera.main.GetComponent("GUILayer");
		state = stateMachine.battleMode;
		mCam = (Camera.mainCamera).gameObject;
		// Camera pose while idle; the minigame endings restore it.
		cam_idlePosition = mCam.transform.position;
		cam_idleRotation = mCam.transform.rotation;

		battleModeInitialPosition = transform.position;

		// Captured after InitInformationStorage has placed both characters, so these are the spawn
		// poses.
		characterInitialPosition[0] = player1.go.transform.position;
		characterInitialPosition[1] = player2.go.transform.position;
		characterInitialRotation[0] = player1.go.transform.rotation;
		characterInitialRotation[1] = player2.go.transform.rotation;

		// Tells each animator which side its character fights on.
		player1.go.GetComponent<Animator>().SetBool("player1",true);
		player2.go.GetComponent<Animator>().SetBool("player1",false);

		// Both controllers are found by object name.
		cardsController = GameObject.Find("cards").GetComponent<CardsController>();
		exchangeController = GameObject.Find("exchange").GetComponent<ExchangeController>();

		/////////////
		UpdateUI();

		// Lightning Start
			LightningStart();
		
		// Defend Start
			DefendStart();
	}	

	/// <summary>
	/// Builds both players in one of three ways. If level storage exists with its component,
	/// players come from the stored characters with health from level economics, and the storage
	/// object is destroyed so it is used only once. If the object exists without the component, the
	/// default prefabs are used with ids 1 and 2. If there is no storage at all, the defaults are
	/// used with ids 1 and 3.
	/// </summary>
	protected void InitInformationStorage()
	{
		//GameSystemInformationStorage
		if (GameObject.Find ("gameSystemInformationStorage_Spawn") != null) {
			gameStorage = GameObject.Find ("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage> ();
		}

		//Characters
		if (GameObject.Find ("levelInformationStorage_Spawn") != null) {

			levelInformation levelInformationStorage = GameObject.Find ("levelInformationStorage_Spawn").GetComponent<levelInformation> ();
			if (levelInformationStorage != null) {

				// Requires gameStorage, found just above, to be set whenever level storage is
				// present.
				levelEconomics = gameStorage.gameEconomics.GetLevelEconomics(levelInformationStorage.character1, levelInformationStorage.character2);
				
				// Player 1 spawns at z = -6 and player 2 at z = 3, turned 180 degrees so they face
				// each other.
				player1 = new Player (
					levelInformationStorage.character1, 
					levelInformationStorage.level1, 
					(GameObject)Resources.Load(("Characters/" + characterPrefabs[levelInformationStorage.character1])), 
					new Vector3 (0, 0, -6)
				);

				// Player 2's level comes from GetLevelAI; Battle_AI switches on this level.
				player2 = new Player (
					levelInformationStorage.character2,
					levelEconomics.GetLevelAI(),
					(GameObject)Resources.Load(("Characters/" + characterPrefabs[levelInformationStorage.character2])), 

					new Vector3 (0, 0, 3),
					new Vector3 (0, 180, 0)
				);

				player1.go.tag = "Player";
				player1.health = levelEconomics.GetPlayer1Health();
				player2.health = levelEconomics.GetPlayer2Health();
				// Bar maxima are set to the starting health, so full bars mean full health.
				guiPlayer1Health.SetMaximunValue(player1.health);
				guiPlayer2Health.SetMaximunValue(player2.health);
				// Destroying the storage prevents a later scene from reusing the same level data.
				Destroy (GameObject.Find ("levelInformationStorage_Spawn"));

				gameFeedbackEnable = levelEconomics.GetFeedbackEnable();
				if(gameFeedbackEnable){
					gameFeedback = new GameFeedback ();
				}


			} else {
				// Fallback players built from inspector prefabs when level data is unavailable.
				GameObject go = (GameObject) Instantiate(player1GameObject, new Vector3(0,0,-6), Quaternion.identity);
				player1 = new Player(1, go);

				go = (GameObject) Instantiate(player2GameObject, new Vector3(0,0,3), Quaternion.Euler(new Vector3(0,180,0)));
				player2 = new Player(2, go);

				player1.go.SetActive(true);
				player2.go.SetActive(true);
				player1.go.tag = "Player";
			}


		} else {


			GameObject go = (GameObject) Instantiate(player1GameObject, new Vector3(0,0,-6), Quaternion.identity);
			player1 = new Player(1, go);

			go = (GameObject) Instantiate(player2GameObject, new Vector3(0,0,3), Quaternion.Euler(new Vector3(0,180,0)));
			player2 = new Player(3, go);

			player1.go.SetActive(true);
			player2.go.SetActive(true);
			player1.go.tag = "Player";

		}

	}


	/////////////
	// UPDATES //
	/////////////

	private void Update(){
		// All of the following logic is skipped while paused.
		if(!isPause){
			

			// Q adds one ki point up to the bar maximum; P and O set player 2's or player 1's
			// health to 0.5.
			if (Input.GetKeyDown(KeyCode.Q) && player1.ki < guiPlayer1Ki.maximunValue) {
				player1.ki++;
			}
			
			if (Input.GetKeyDown(KeyCode.P)) {
				player2.health = 0.5f;
			}
			
			if (Input.GetKeyDown(KeyCode.O)) {
				player1.health = 0.5f;
			}
			
			//Touch Control
			if(Input.GetMouseButtonDown(0)&&!isOnAction){
				// Touch only acts on player 1's turn and outside an action. The ki and left health
				// labels add one ki point, the right health label sets player 2's health to 0.5,
				// and PauseButton pauses the game.
				if(turn){
					if(guilayer.HitTest(Input.mousePosition) != null){
						string elementClick = guilayer.HitTest (Input.mousePosition).name;
						if(elementClick == "guiText_Player1Ki"||elementClick == "GUI_LeftKi"||elementClick == "GUI_LeftHealth")
						{
							if(player1.ki < guiPlayer1Ki.maximunValue){
								player1.ki++;
							}
							guiPlayer1Ki.SetBarTexture(player1.ki);
						}else if(elementClick == "guiText_Player2Health"||elementClick == "GUI_RightHealth"){
							player2.health = 0.5f;
							guiPlayer2Health.SetBarTexture(player2.health);
						}else if(elementClick == "PauseButton"){
							// PAUSE MENU
							
							MyAudioController.instance.PlaySound(Sounds.BTI_Pause);
							// Music is silenced during pause; the public SetMusicIntensity
							// overload reapplies the stored level.
							SetMusicIntensity(0);
							
							// The main camera is disabled while the pause menu is active.
							mCam.SetActive(false);
							
							pauseMenuGO.SetActive(true);
							isPause = true;
							seq_CamGeneral.Pause();
						}
					}
				}
			}
			
			// While a card is enlarged, state dispatch stops and only card input is processed.
			if(!uiBigCardEnable){
				
				switch(state)
				{
				case stateMachine.battleMode:
					// Restarts the idle camera loop whenever no action or pause is running.
					if(!isOnAction && !isPause && !seq_CamGeneral.IsPlaying){
						seq_CamGeneral.Play();
					}
					if(turn){
						Battle();
					}else{
						Battle_AI();
					}
					break;
					
				case stateMachine.strike:
					LightningUpdate();
					break;
					
				case stateMachine.onCollisionLightning:
					
					// After the hit delay, plays the voice, clears the fail animation, restores
					// both characters and closes the run through LightningEnd.
					onCollisionLightningCounter -= Time.deltaTime;
					if(onCollisionLightningCounter <= 0){
						MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Lightning_Win);
						player1.go.GetComponent<Animator>().SetBool("lightning_attack_Failed",false);
						InitPositionOfCharacters();
						LightningEnd();
					}
					break;
					
				case stateMachine.defend:
					
					DefendUpdate();
					break;
				}
			}else{
				
				TouchControllerWhenBigCardIsShown();
				
			}
		}else{
			
		}
	}
	
	/// <summary>
	/// Handles clicks while a card is enlarged. A click on anything but that card, or on no GUI
	/// element, shrinks the card. A click on the card itself uses it only if player 1 has at least
	/// 2 ki and the hand is not empty. Using a card plays its sound and voice, restarts its camera
	/// sequence, sets the matching magicN animator bool, enters the magic state and removes the
	/// card from the hand.
	/// </summary>
	protected void TouchControllerWhenBigCardIsShown(){
		
		if(Input.GetMouseButtonDown(0)&&!isOnAction){
			
			if(guilayer.HitTest(Input.mousePosition) != null){
				
				string hit = guilayer.HitTest(Input.mousePosition).name;

				if(hit != cardSelected.gameObject.name){
					cardSelected.startDwarfing();
					uiBigCardEnable = false;
				}else{
					if(player1.ki >= 2){
						if(cardsController.cards.Count>0){
							
							// Cards_attack runs before removeUsedCard so cardSelectedNumber still
							// indexes the chosen card.
							Cards_attack(cardsController.cards[cardSelectedNumber]);
							backgroundCards.setCard(cardsController.cards[cardSelectedNumber].id);
							magicCylinder.SetActive(true);
							
							MyAudioController.instance.PlaySound(Sounds.BTI_Card_Select_Battle);
							
							// attack2, cure and increase have dedicated branches; default handles
							// attack1 and any other type. Player 1 with id 2 uses the _Fenrir
							// camera sequences.
							switch(cardsController.cards[cardSelectedNumber].t){
							case Card.type.attack2:
								MyAudioController.instance.PlaySound(Sounds.BTC_Use_Card_Attack2, 2f);
								MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Magic,2.2f);

								StartAction();
								if(player1.id == 2){
									// Stop before Play makes the sequence restart from the
									// beginning.
									seq_CamPreparationMagic2_Fenrir.Stop();
									seq_CamPreparationMagic2_Fenrir.Play();
								}else{
									seq_CamPreparationMagic2.Stop();
									seq_CamPreparationMagic2.Play();
								}
								player1.go.GetComponent<Animator>().SetBool("magic2",true);
								// Update has no magic case, so nothing runs each frame until
								// EndMagic returns to battleMode.
								state = stateMachine.magic;
								
								cardSelected.startDwarfing();
								uiBigCardEnable = false;
								cardsController.removeUsedCard(cardSelectedNumber);
								
								break;
								
							case Card.type.cure:
								MyAudioController.instance.PlaySound(Sounds.BTC_Use_Card_Cure, 2f);
								MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Cure,2.2f);

								StartAction();
								if(player1.id == 2){
									seq_CamPreparationMagic3_Fenrir.Stop();
									seq_CamPreparationMagic3_Fenrir.Play();
								}else{
									seq_CamPreparationMagic3.Stop();
									seq_CamPreparationMagic3.Play();
								}
								player1.go.GetComponent<Animator>().SetBool("magic3",true);
								state = stateMachine.magic;
								
								cardSelected.startDwarfing();
								uiBigCardEnable = false;
								cardsController.removeUsedCard(cardSelectedNumber);
								
								break;
								
							case Card.type.increase:
								MyAudioController.instance.PlaySound(Sounds.BTC_Use_Card_PowerUp, 2f);
								MyAudioController.instance.PlayVoice(player1.GetName(),Voices.PowerUp,4f);
								
								StartAction();
								
								guiPlayer1Increased.SetActive(true);
								
								if(player1.id == 2){
									seq_CamPreparationMagic4_Fenrir.Stop();
									seq_CamPreparationMagic4_Fenrir.Play();
								}else{
									seq_CamPreparationMagic4.Stop();
									seq_CamPreparationMagic4.Play();
								}
								player1.go.GetComponent<Animator>().SetBool("magic4",true);
								state = stateMachine.magic;
								
								cardSelected.startDwarfing();
								uiBigCardEnable = false;
								cardsController.removeUsedCard(cardSelectedNumber);
								
								break;
								
							default:	//attack1
								MyAudioController.instance.PlaySound(Sounds.BTC_Use_Card_Attack1, 2f);
								MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Magic,2.2f);
								
								StartAction();
								if(player1.id == 2){
									seq_CamPreparationMagic1_Fenrir.Stop();
									seq_CamPreparationMagic1_Fenrir.Play();
								}else{
									seq_CamPreparationMagic1.Stop();
									seq_CamPreparationMagic1.Play();
								}
								player1.go.GetComponent<Animator>().SetBool("magic1",true);
								state = stateMachine.magic;
								
								cardSelected.startDwarfing();
								uiBigCardEnable = false;
								cardsController.removeUsedCard(cardSelectedNumber);
								
								break;
								
							}
							
						}else{
							// Empty hand: the card stays enlarged and nothing happens.
							return;
						}
						
					}else{
						// Not enough ki: the card stays enlarged, so the player can click
						// elsewhere to dismiss it.
						print("It's not possible. No enough ki " );
						return;
					}
				}
				
			}else{
				// A click outside every GUI element also dismisses the card.
				cardSelected.startDwarfing();
				uiBigCardEnable = false;
			}
			
		}
	}

	/// <summary>
	/// Runs every frame on player 1's turn in battleMode. The base version does nothing.
	/// </summary>
	public virtual void Battle(){

	}

	/// <summary>
	/// Player 2 levels 0 to 9 map to matching hooks; any other level falls back to Level0_AI.
	/// </summary>
	protected void Battle_AI(){
		switch(player2.level){
		case 0:
			Level0_AI();
			break;
		case 1:
			Level1_AI();
			break;
		case 2:
			Level2_AI();
			break;
		case 3:
			Level3_AI();
			break;
		case 4:
			Level4_AI();
			break;
		case 5:
			Level5_AI();
			break;
		case 6:
			Level6_AI();
			break;
		case 7:
			Level7_AI();
			break;
		case 8:
			Level8_AI();
			break;
		case 9:
			Level9_AI();
			break;
		default:
			Level0_AI();
			break;
		}
	}

	public virtual void Level0_AI(){

	}
	public virtual void Level1_AI(){

	}
	public virtual void Level2_AI(){

	}
	public virtual void Level3_AI(){

	}
	public virtual void Level4_AI(){

	}
	public virtual void Level5_AI(){

	}
	public virtual void Level6_AI(){

	}
	public virtual void Level7_AI(){

	}
	public virtual void Level8_AI(){

	}
	public virtual void Level9_AI(){

	}

	public virtual void Cards_attack(Card c){
		
	}

	/// <summary>
	/// Base rate is 1; subclasses override it.
	/// </summary>
	public virtual float RateOfDamage(bool isPlayer1){
		return 1;
	}

	/// <summary>
	/// Applies the pending damage to whoever is not acting, lets deadOrAlive check that side, and
	/// gives the acting side one ki point with no cap here. The turn passes only when round is 1.
	/// Example: round starts at 1, so player 1's first call flips to player 2 with round 0. Player
	/// 2's first call sets round to 1, and the second returns the turn to player 1 and increments
	/// turnCounter.
	/// </summary>
	public void FinishTurn(){
        if(turn){
			if(damage >0)
				player2.health -= damage;
			// Called before turn flips, so it checks the side that just took damage.
			deadOrAlive();
			player1.ki += 1;
			if(round == 1){
                turn = false;
                round = 0;
				player2CanUseExchange = true;
			}else{
				round+=1;
			}
		}else{
			if(damage >0)
				player1.health -= damage;
			deadOrAlive();
			player2.ki+=1;
			if(round == 1){
                turn = true;
                round = 0;
				canUseExchange = true;
				turnCounter++;
			}else{
				round+=1;
			}
		}
		// Cleared so a stale value cannot hit the next action.
		damage = 0;
		UpdateUI();
	}

	/// <summary>
	/// Pushes current health, ki and element to the bars and labels. The HP labels show health
	/// times 1000 rounded, so 0.5 displays as 500.
	/// </summary>
	protected void UpdateUI(){
		guiPlayer1Health.SetBarTexture(player1.health);
		guiPlayer1Ki.SetBarTexture(player1.ki);
		guiPlayer2Health.SetBarTexture(player2.health);
		guiPlayer2Ki.SetBarTexture(player2.ki);
		if(guiPlayer1HP != null)
			guiPlayer1HP.text = "" + Mathf.Round(player1.health*1000);
		if(guiPlayer1MP != null)
			guiPlayer1MP.text = "" + player1.ki;
		if(guiPlayer2HP != null)
			guiPlayer2HP.text = "" + Mathf.Round(player2.health*1000);
		if(guiPlayer2MP != null)
			guiPlayer2MP.text = "" + player2.ki;
		guiPlayer1Element.SetElementTexture(player1.element);
		guiPlayer2Element.SetElementTexture(player2.element);


		// The increased badge follows increasedStats for each player.
		if(player1.increasedStats != el.none){
			guiPlayer1Increased.SetActive(true);
		}else{
			guiPlayer1Increased.SetActive(false);
		}
		
		if(player2.increasedStats != el.none){
			guiPlayer2Increased.SetActive(true);
		}else{
			guiPlayer2Increased.SetActive(false);
		}
	}

	/// <summary>
	/// Checks whoever was just damaged, going by turn. A win or loss sets state to none, plays the
	/// end sequence and opens the end menu. Otherwise music rises at two thresholds. Example:
	/// intensity 1 and health 5 give intensity 2. A later health of 1.5 fails the first test (2
	/// &gt; 1) and passes the second, giving 3.
	/// </summary>
	protected void deadOrAlive(){
        if(turn){
            if(player2.health <= 0){
                print ("YOU WIN!!!!!!\n-------------------------------------------\nplayer1 Health" + player1.health + "\nplayer2 Health" + player2.health + "\n-------------------------------------------");
				// none has no case in Update, so the battle stops dispatching.
				state = stateMachine.none;
				// Winning records progress only on the player 1 victory path.
				Winning();
				player1.animator.SetBool("win",true);
				player2.animator.SetBool("die",true);
				seq_EndFight.Stop();
				seq_EndFight.Play();

				guiEndMenu.SetActive(true);
				guiEndMenu.GetComponent<EndBattleController>().LoadVictory();
				return;
			}else{
				if((player2.health) <= 6 && currentIntensityMusic <= 1){
					currentIntensityMusic++;
					SetMusicIntensity(currentIntensityMusic);
				}else if((player2.health) <= 2 && currentIntensityMusic <= 2){
					currentIntensityMusic++;
					SetMusicIntensity(currentIntensityMusic);
				}
			}
        }else{
            if(player1.health <= 0){
                print ("YOU LOSE!!!!!!\n-------------------------------------------\nplayer1 Health" + player1.health + "\nplayer2 Health" + player2.health + "\n-------------------------------------------");
				state = stateMachine.none;

				player2.animator.SetBool("win",true);
				player1.animator.SetBool("die",true);
				seq_EndFight.Stop();
				seq_EndFight.Play();
				
				guiEndMenu.SetActive(true);
				guiEndMenu.GetComponent<EndBattleController>().LoadYouLose();
				return;
			}else{
				if(player1.health <= 6 && currentIntensityMusic <= 1){
					currentIntensityMusic++;
					SetMusicIntensity(currentIntensityMusic);
				}else if(player1.health <= 2 && currentIntensityMusic <= 2){
					currentIntensityMusic++;
					SetMusicIntensity(currentIntensityMusic);
				}
			}
		}
        print("-------------------------------------------\nplayer1 Health" + player1.health + "\nplayer2 Health" + player2.health + "\n-------------------------------------------");
    }

	/// <summary>
	/// Prepares the next menu after a win. A non-negative unlock value sends the game to the
	/// character menu with that character marked to unlock; otherwise it goes to character
	/// selection. Both paths call NextLevel with the two character ids.
	/// </summary>
	private void Winning()
	{
		LoadMenuInformationStorage lmis = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
		if (levelEconomics.GetUnlockNewCharacter () >= 0) {
			lmis.SetNextMenu (Menus.CharacterMenu);
			lmis.SetCharacterToUnlock (levelEconomics.GetUnlockNewCharacter ());
			gameStorage.NextLevel (player1.id, player2.id);

		} else {
			gameStorage.NextLevel (player1.id, player2.id);
			lmis.SetNextMenu (Menus.SelectCharacterMenu);
		}
	}

	/// <summary>
	/// Private overload for explicit levels, such as 0 for pause.
	/// </summary>
	private void SetMusicIntensity(int intensity){
		dsc.SetIntensity(intensity);
	}
	/// <summary>
	/// Reapplies the stored level, for example after leaving the pause menu.
	/// </summary>
	public void SetMusicIntensity(){
		dsc.SetIntensity(currentIntensityMusic);
	}

	/// <summary>
	/// Loss check for player 1 alone, usable when player 1's health changes outside FinishTurn. On
	/// a loss it runs the same end sequence as deadOrAlive.
	/// </summary>
	public void DeadOrAliveEventOnSequence(){
		if(player1.health <= 0){
			print ("YOU LOSE!!!!!!\n-------------------------------------------\nplayer1 Health" + player1.health + "\nplayer2 Health" + player2.health + "\n-------------------------------------------");
			state = stateMachine.none;
			
			player2.animator.SetBool("win",true);
			player1.animator.SetBool("die",true);
			seq_EndFight.Stop();
			seq_EndFight.Play();
			
			guiEndMenu.SetActive(true);
			guiEndMenu.GetComponent<EndBattleController>().LoadYouLose();
			return;
		}
		print("-------------------------------------------\nplayer1 Health" + player1.health + "\nplayer2 Health" + player2.health + "\n-------------------------------------------");
	}


 // GENERIC - EVENTS //
	public void SetAnimatorBool(string s, bool p1 = true){

		// Toggles the named bool instead of setting it, so a second call undoes the first. Passing
		// p1 = false targets player 2.
		Animator a;

		if(p1){
			a = player1.go.GetComponent<Animator> ();
		}else{
			a = player2.go.GetComponent<Animator> ();
		}

		if (a.GetBool (s)) {
			a.SetBool (s, false);
		} else {
			a.SetBool (s, true);
		}
	}

	/// <summary>
	/// Unconditional reset counterpart to SetAnimatorBool.
	/// </summary>
	public void SetAnimatorBoolToFalse(string s, bool p1 = true){
		
		Animator a;

		if(p1){
			a = player1.go.GetComponent<Animator> ();
		}else{
			a = player2.go.GetComponent<Animator> ();
		}
		a.SetBool (s, false);
	}

	public void EnableDisableGUILayout(){
	}

	/// <summary>
	/// Zeroes velocity before moving so physics does not carry the characters away from their spawn
	/// poses. It also re-shows player 2, which LightningInit hides.
	/// </summary>
	public void InitPositionOfCharacters(){
		player1.go.rigidbody.velocity = Vector3.zero;
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
		
		player2.go.SetActive(true);
		player2.go.rigidbody.velocity = Vector3.zero;
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}


	/// <summary>
	/// Returns to battleMode and clears isOnAction, then FinishTurn applies whatever damage
	/// Cards_attack left in damage.
	/// </summary>
	public void EndMagic(){
		state = stateMachine.battleMode;
		Animator temp = player1.go.GetComponent<Animator>();
		temp.SetBool("magic1",false);
		temp.SetBool("magic2",false);
		
		isOnAction = false;
		FinishTurn();
	}

	/// <summary>
	/// Hides the cylinder that card use switched on.
	/// </summary>
	public void DisableMagicCylinder(){
		magicCylinder.SetActive(false);
	}
	
	/// <summary>
	/// Restores pose only; velocity is left unchanged.
	/// </summary>
	public void SetPlayer1Position(){
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
	}

	public void SetPlayer2Position(){
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}


	/// <summary>
	/// Hook called whenever a card is used; the base version does nothing.
	/// </summary>
	public virtual void StartAction(){

	}




 // LIGHTNING //
	private void LightningStart(){
		// The pool is built once at Start; runs only move objects between the two lists.
		fill_goPool();
		cylinder.enabled = false;
	}

	/// <summary>
	/// Starts a lightning run: counts the attempt, resets this object, the lane and the timers,
	/// hides player 2, aims at the first node and raises the music one level. Update then calls
	/// LightningUpdate while state is strike.
	/// </summary>
	public void LightningInit(){
		
		lightningNodesParent.SetActive(true);
		lightningAttemps++;
		// Undoes the forward drift from the previous run.
		transform.position = battleModeInitialPosition;

		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);

		state = stateMachine.strike;
		
		currentHorizontalPositionInLightning = 2;

		countDown = 3;
		
		// Player 2 is hidden during the run; InitPositionOfCharacters shows it again.
		player2.go.SetActive(false);
		
		LookNextNode();
		
		gameCountDown = gameCountDownTime;
		
		if(player1.id != 2){
			MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Lightning_Start);
		}else{
			MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Lightning_Start, 0.2f);
		}

		currentIntensityMusic++;
		SetMusicIntensity(currentIntensityMusic);
	}

	/// <summary>
	/// While time remains, moves this object, player 1, the rotation center and the camera forward,
	/// scrolls the cylinder and spawns one enemy per countDown interval. When time runs out it
	/// switches to waitting, so the end branch runs once, sets lethal damage and plays the ending.
	/// </summary>
	private void LightningUpdate(){
		if(gameCountDown > 0){
			gameCountDown-=Time.deltaTime;
			
			//------ SPEED ----------//
			transform.position = transform.position + spawnDirection * speed * Time.deltaTime;
			player1.go.transform.position = player1.go.transform.position + direction * speed * Time.deltaTime;
			centerOfRotation.transform.position = centerOfRotation.transform.position + direction * speed * Time.deltaTime;
			lightningCamera.position = lightningCamera.position + directionCamera * speed * Time.deltaTime;
			//------ BACKGROUND ----------//
			if(cylinder.material.mainTextureOffset.y <= 1){
				cylinder.material.mainTextureOffset = cylinder.material.mainTextureOffset + offset;
			}else{
				cylinder.material.mainTextureOffset = Vector2.zero;
			}
			//------ RESPAWN ----------//
			
			countDown -= Time.deltaTime;
			// Spawn point is this object's position minus the vector, so z moves ahead by
			// distanceFromTheEnergyBalls. Example: with 50, case 0 lands at x - 4.5, y - 2, z +
			// 50. enemies[1], [2] and [3] use x offsets of 4.5, 2.5 and 1.5 on either side.
			if(countDown <= 0){
				int aux = UnityEngine.Random.Range(0,6);
				switch(aux){
				case 0:
					poolOut(enemies[1].tag, (transform.position - new Vector3(4.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
				case 1:
					poolOut(enemies[1].tag, (transform.position - new Vector3(-4.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
				case 2:
					poolOut(enemies[2].tag, (transform.position - new Vector3(2.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
				case 3:
					poolOut(enemies[2].tag, (transform.position - new Vector3(-2.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
				case 4:
					poolOut(enemies[3].tag, (transform.position - new Vector3(1.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
				case 5:
					poolOut(enemies[3].tag, (transform.position - new Vector3(-1.5f,2,-1*distanceFromTheEnergyBalls)));
					break;
                default:
                    poolOut(enemies[4].tag, (transform.position - new Vector3(0f, 2, -1 * distanceFromTheEnergyBalls)));
                    break;
				}
				countDown = countDownTime_lightning;
				// poolOut appends to the end, so the last element is the newest spawn. Speed bands
				// narrow with each attempt. Example: GetLevelAI 3 on attempt 1 gives Range(0.32,
				// 0.37).
				switch(lightningAttemps){
				case 0:
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = UnityEngine.Random.Range(0.4f, 0.7f + levelEconomics.GetLevelAI()/10f);
					break;
				case 1:
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = UnityEngine.Random.Range(0.02f + levelEconomics.GetLevelAI() * 0.1f, 0.04f + levelEconomics.GetLevelAI() * 0.11f);
					break;
				case 2:
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = UnityEngine.Random.Range(0.015f + levelEconomics.GetLevelAI() * 0.1f, 0.03f  + levelEconomics.GetLevelAI() * 0.11f);
					break;
				case 3:
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = UnityEngine.Random.Range(0.01f + levelEconomics.GetLevelAI() * 0.1f, 0.02f + levelEconomics.GetLevelAI() * 0.1f);
					break;
				default:
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().speed = UnityEngine.Random.Range(0.005f + levelEconomics.GetLevelAI() * 0.08f, 0.01f + levelEconomics.GetLevelAI() * 0.1f);
					break;
				}

				// The enemy is initialized with the current node index except at node 0.
				if(currentNode != 0){
					goPool_OUT[goPool_OUT.Count-1].GetComponent<enemiesRunAgainsYou>().init(currentNode);
				}
			}
			
			// Each frame returns the oldest active enemy while more than two are out, so after a
			// spawn the count drops back to two.
			if(goPool_OUT.Count > 2){
				poolIn();
			}
		}else{
			if(!seq_CamEndLightning.IsPlaying && !seq_CamEndLightning_Fenrir.IsPlaying){
				state = stateMachine.waitting;
				
				MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Lightning_Win);
				
				// Damage equal to the opponent's whole health, so the FinishTurn in LightningEnd
				// brings player 2 to zero and deadOrAlive declares a win.
				LightningDamage();
				if(player1.id == 2){
					seq_CamEndLightning_Fenrir.Play();
				}else{
					seq_CamEndLightning.Play();
				}
				cylinder.enabled = false;
				Animator anim = player1.go.GetComponent<Animator>();
				anim.SetBool("lightning_attack_Starter",false);
				anim.SetBool("lightning_attack_End",true);
				// Disabling the collider stops hits during the end sequence.
				player1.go.GetComponent<CapsuleCollider>().enabled = false;
			}
		}
	}
	
	private void LightningDamage(){
		damage = player2.health;
	}
	
	/// <summary>
	/// Keyboard lane control. The ±6 x bounds match the outer lanes at ±5.
	/// </summary>
	private void CharacterControllerLightning(){
		
		if(Input.GetKeyUp(KeyCode.LeftArrow)){
			if(player1.go.transform.position.x > -6){
				MoveCharacterLightning_Left() ;
			}
		}
		if(Input.GetKeyUp(KeyCode.RightArrow)){
			if(player1.go.transform.position.x < 6){
				MoveCharacterLightning_Right();
			}
		}
	}
	
	/// <summary>
	/// Lane index clamps at 0, but the dodge voice plays even at the edge.
	/// </summary>
	public void MoveCharacterLightning_Left() {
		if(currentHorizontalPositionInLightning > 0){
			currentHorizontalPositionInLightning--;
			player1.go.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning],player1.go.transform.position.y,player1.go.transform.position.z);
		}
		MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Dodge);
	}
	public void MoveCharacterLightning_Right() {
		// Clamps at the last lane, index 4.
		if(currentHorizontalPositionInLightning < HorizontalPositionsInLightning.Length-1){
			currentHorizontalPositionInLightning++;
			player1.go.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning],player1.go.transform.position.y,player1.go.transform.position.z);
		}
		MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Dodge);
	}
	
	/// <summary>
	/// Advances player 1's target along the scene objects named node0 to node55, found by name. If
	/// the player is already within 10 units in z of the next node, it skips one more. direction
	/// keeps only y and z so the player stays in the lane. It is not normalized, so speed scales
	/// with the distance to the target. Example: currentNode 5 becomes 6; the player at z 100 and
	/// node6 at z 105 give 100 ≥ 95, so node7 becomes the target.
	/// </summary>
	public void LookNextNode() {
		if(currentNode < 55) {
			// The tunnel cylinder appears only once the run has passed node 2.
			if(!cylinder.enabled && currentNode > 2){
				cylinder.enabled = true;
			}
			currentNode++;
			print("nextnode: " + currentNode);
			Vector3 nextNodePos = GameObject.Find("node" + currentNode).transform.position;
			if(player1.go.transform.position.z >= nextNodePos.z - 10 && currentNode < 55)
			{
				currentNode+=1;
				nextNodePos = GameObject.Find("node" + currentNode).transform.position;
				player1.go.transform.LookAt(nextNodePos);
			}
			if(currentNode < 55){
				player1.go.transform.LookAt(nextNodePos);
			}
			direction = nextNodePos - player1.go.transform.position;
			direction.x = 0;
			directionCamera = direction;
			spawnDirection = direction - new Vector3(0,0.95f,0); //0.95 es el valor que n'hi ha a la diferencia d'alcades entre el pj i el gameSpawn
		}else{
			// Past node 55 all forward motion stops.
			print("end");
			direction = Vector3.zero;
			directionCamera = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Closes a lightning run. FinishTurn applies damage first, then the camera, movement and nodes
	/// are reset, running sequences are stopped, every pooled enemy is returned and the music drops
	/// one level.
	/// </summary>
	public void LightningEnd() {

		sphereEviroment.SetActive(true);

		state = stateMachine.battleMode;
		player1.go.transform.position = characterInitialPosition[0];
		
		isOnAction = false;
		FinishTurn();

		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		centerOfRotation.transform.position = Vector3.zero;
		lateralSpeed = new Vector3(1,0,0);
		currentNode = -1;
		direction = Vector3.forward;
		spawnDirection = Vector3.forward;
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);

		// From here on the spawn interval is 3 seconds regardless of its inspector value.
		countDownTime_lightning = 3f;

		// SEQUENCE COMMANDS
		seq_CamPreparationForLightning.Stop(); 
		seq_CamEndLightning.Stop(); 
		seq_CamEndLightning_Fenrir.Stop(); 
		poolIn_Everything();
		lightningNodesParent.SetActive (false);

		currentIntensityMusic--;
		SetMusicIntensity(currentIntensityMusic);
	}
	
	/// <summary>
	/// A hit cancels the run: pooled enemies are recalled, damage is zeroed and the hit delay
	/// starts. Update then waits in onCollisionLightning before calling LightningEnd.
	/// </summary>
	public void OnCollisionInLightning(Vector3 pos){
		
		MyAudioController.instance.PlaySound(Sounds.BTL_ElectricBall_Hit);

		state = stateMachine.onCollisionLightning;
		poolIn_Everything();
		Instantiate(explosionFX[0],pos,Quaternion.identity);
		damage = 0;
		onCollisionLightningCounter = 3.4f;
		cylinder.enabled = false;
		Animator temp = player1.go.GetComponent<Animator>();
		temp.SetBool("lightning_attack_Starter",false);
		temp.SetBool("lightning_attack_Failed",true);

		MyAudioController.instance.PlayVoice(player1.GetName(),Voices.Fail,0.3f);

		// Forcing round to 1 makes the upcoming FinishTurn end the turn.
		if(round == 0){
			round = 1;
		}
	}





	///////////// 
	// DEFEND //
	///////////
	
	private void DefendStart(){
		// The defend plane stays hidden until DefendInit.
		plane.enabled = false;
		
		ballsList = new List<Transform>();
	}
	
	/// <summary>
	/// Starts a defend run: raises the attempt count up to its cap, shows the plane, resets the
	/// score and bad-ball count, restarts the timer and raises the music one level.
	/// </summary>
	public void DefendInit(){

		if(defenceAttemps < (countDownTime.Length - 4) ){
			defenceAttemps+=1;
		}

		plane.enabled = true;
		//Destroy Balls
		ballsList.Clear();
		// Balls from the last run were destroyed in DefendEnding; the list is only emptied.
		defendCounter = 0;
		badBalls = 0;
		
		state = stateMachine.defend;
		
		gameCountDown = gameCountDownTime;
		
		player2.go.GetComponent<Animator>().SetBool("enemy_attack",false);
		player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",false);
		
		player1.go.GetComponent<Animator>().SetBool("defend_Starter",false);

		currentIntensityMusic++;
		SetMusicIntensity(currentIntensityMusic);
	}
	
	/// <summary>
	/// Scrolls the plane, then while time remains spawns balls aimed at player 1. Cases 0 to 5
	/// spawn an fx[0] ball at nodes 0 to 5; cases 6 and 7 spawn fx[1] at nodes 2 or 4 and count it
	/// as bad.
	/// </summary>
	private void DefendUpdate(){
		if (plane.material.mainTextureOffset.y <= 1) {
			plane.material.mainTextureOffset = plane.material.mainTextureOffset + offset_defend;
		} else {
			plane.material.mainTextureOffset = Vector2.zero;
		}
		if(gameCountDown > 0){
			gameCountDown-=Time.deltaTime;
			
			//Counter
			countDown -= Time.deltaTime;
			if(countDown <= 0){
				
				int aux = UnityEngine.Random.Range(0,8); //El 7 es per afegir random les boles dolentes
				
				GameObject temp_go;
				
				switch(aux){
				case 0:
					temp_go = (GameObject) Instantiate(fx[0], nodes[0].transform.position, Quaternion.identity);
					break;
				case 1:
					temp_go = (GameObject) Instantiate(fx[0], nodes[1].transform.position, Quaternion.identity);
					break;
				case 2:
					temp_go = (GameObject) Instantiate(fx[0], nodes[2].transform.position, Quaternion.identity);
					break;
				case 3:
					temp_go = (GameObject) Instantiate(fx[0], nodes[3].transform.position, Quaternion.identity);
					break;
				case 4:
					temp_go = (GameObject) Instantiate(fx[0], nodes[4].transform.position, Quaternion.identity);
					break;
				case 5:
					temp_go = (GameObject) Instantiate(fx[0], nodes[5].transform.position, Quaternion.identity);
					break;
				case 6:
					temp_go = (GameObject) Instantiate(fx[1], nodes[2].transform.position, Quaternion.identity);
					badBalls++;
					break;
				case 7:
					temp_go = (GameObject) Instantiate(fx[1], nodes[4].transform.position, Quaternion.identity);
					badBalls++;
					break;
				default:
					temp_go = (GameObject) Instantiate(fx[0], nodes[6].transform.position, Quaternion.identity);
					break;
				}

				// Integer Range(7,12) yields 7 to 11. With defenceAttemps 2 the speed is 0.9 to
				// 1.3.
				float speed = (UnityEngine.Random.Range(7,12) + defenceAttemps) / 10f;
				
				temp_go.GetComponent<balls_defendMinigame>().init(player1.go.transform.position,speed);
				
				ballsList.Add(temp_go.transform);

				// Picks an interval from a window that slides with defenceAttemps. With 10
				// entries, attempt 1 draws indices 0 to 4 and the capped attempt 6 draws 5 to 9,
				// so the index stays in bounds.
				countDown = countDownTime[UnityEngine.Random.Range(defenceAttemps - 1,countDownTime.Length - 6 + defenceAttemps)];
			}

		}else{
			// When time is up, starts the end sequence and switches the animators to the defend
			// ending.
			if(!seq_CamEndDefend.IsPlaying){
				seq_CamEndDefend.Play();
				plane.enabled = false;
				Animator temp = player1.go.GetComponent<Animator>();
				temp.SetBool("defend_Starter",false);
				temp.SetBool("defend_End",true);
				player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",false);
				player2.go.GetComponent<Animator>().SetBool("enemy_attack",false);
			}
		}
	}
	
	/// <summary>
	/// Closes a defend run. The pose is reset, the result is computed before FinishTurn so damage
	/// is set, the turn is forced to end, then the camera returns, sequences stop, the balls are
	/// destroyed and the music drops one level.
	/// </summary>
	public void DefendEnding(){
		InitPositionOfCharacters();
		
		state = stateMachine.battleMode;
		
		CalculateDefendMinigameResult();
		
		if(round == 0){
			round = 1;
		}
		isOnAction = false;
		FinishTurn();
		
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		//Destroy Balls sequence
			seq_CamEndDefend.Stop();
			seq_CamPreparationForDefend.Stop();
			foreach(Transform trs in ballsList){
				if(trs != null)
					Destroy(trs.gameObject);
			}

		currentIntensityMusic--;
		SetMusicIntensity(currentIntensityMusic);

	}
	
	private void CalculateDefendMinigameResult(){
		// Example: 30 balls with 4 bad need a defendCounter of at least 16. A failure sets damage
		// to player 1's full health, so a FinishTurn on player 2's turn drops player 1 to zero.
		if(defendCounter >= ballsList.Count - badBalls - 10){
			damage = 0;
			print("GOOD DEFEND.  ki = " + player1.ki);
		}else{
			damage = player1.health;
			print("DIFICULT DEFENDING.  ki = " + player1.ki);
		}
	}

	/// <summary>
	/// Default step is +1.
	/// </summary>
	public void IncreaseDefendCounter(int value = 1){
		defendCounter += value;
	}
	/// <summary>
	/// Default penalty is 5.
	/// </summary>
	public void DecreaseDefendCounter(int value = 5){
		defendCounter -= value;
	}


	/// <summary>
	/// Creates five inactive copies of each enemies prefab, each with an enemiesRunAgainsYou
	/// component, so five enemy prefabs give 25 pooled objects.
	/// </summary>
	private void fill_goPool()
	{
		foreach(GameObject go in enemies){
			for(int i = 0; i < 5; i++)
			{
				goPool_IN.Add((GameObject)Instantiate(go, gameObjectPool.transform.position, Quaternion.identity));
				goPool_IN[goPool_IN.Count-1].transform.parent = gameObjectPool.transform;
				goPool_IN[goPool_IN.Count-1].AddComponent<enemiesRunAgainsYou>();
				goPool_IN[goPool_IN.Count-1].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Activates the first pooled object with a matching tag, detaches it, places it and moves it
	/// to goPool_OUT. With no match nothing spawns. The break keeps RemoveAt from disturbing the
	/// loop.
	/// </summary>
	private void poolOut(string tag, Vector3 position) {
		for(int i = 0; i < goPool_IN.Count; i++)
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
	
	/// <summary>
	/// Returns the oldest active object, at index 0, to the pool.
	/// </summary>
	private void poolIn() {
		if(goPool_OUT.Count > 0)
		{
			goPool_OUT[0].SetActive(false);
			goPool_OUT[0].transform.parent = gameObjectPool.transform;
			goPool_OUT[0].transform.rotation = Quaternion.identity;
			goPool_IN.Add(goPool_OUT[0]);
			goPool_OUT.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// The list is cleared after the loop so indices do not shift while objects are being returned.
	/// </summary>
	private void poolIn_Everything(){
		for(int i = 0; i < goPool_OUT.Count;i++){
			goPool_OUT[i].SetActive(false);
			goPool_OUT[i].transform.parent = gameObjectPool.transform;
			goPool_OUT[i].transform.rotation = Quaternion.identity;
			goPool_IN.Add(goPool_OUT[i]);
		}
		
		goPool_OUT.Clear();
	}
	
}
