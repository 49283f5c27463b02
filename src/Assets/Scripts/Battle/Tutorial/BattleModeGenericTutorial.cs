/*
 * Runs a tutorial battle between two spawned characters, with Update acting on the phase stored in
 * state. In battleMode the side whose turn it is acts, through Battle for player 1 or Battle_AI by
 * player2.level for player 2. In strike a lightning dodge minigame runs, in onCollisionLightning a
 * failure timer counts down, and in defend a ball-spawning defend minigame runs. Each action sets
 * isOnAction and hands off to camera sequences and animator flags, and animation-event methods
 * such as EndMagic, LightningEnd and DefendEnding return state to battleMode and call FinishTurn.
 * FinishTurn applies the stored damage, grants ki, decides whose turn is next from the round
 * counter and redraws the bars. Battle, the LevelN_AI methods, Cards_attack, StartAction and
 * deadOrAlive have empty bodies in this class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

public class BattleModeGenericTutorial : MonoBehaviour {
	//internal vars
	public stateMachine state;
	/// <summary>
	/// Set by the pause button; while true, Update skips input, the state machine and the big card
	/// handling.
	/// </summary>
	public bool isPause;

	protected gameSystemInformationStorage gameStorage;
	protected LevelEconomics levelEconomics;
	
	protected GUILayer guilayer;
	public GameObject mCam;
	/// <summary>
	/// Pending damage for the current action; FinishTurn subtracts it from the opponent's health
	/// only when it is above zero, then resets it to zero.
	/// </summary>
	protected float damage;
	/// <summary>
	/// Counts defend minigames, capped in DefendInit at countDownTime.Length - 4; it slides the
	/// window of spawn intervals and raises ball speed.
	/// </summary>
	public int defenceAttemps;
	/// <summary>
	/// Incremented by every LightningInit; LightningUpdate uses it to narrow the random speed of
	/// spawned enemies, from 0.4-1.4 for values 0 and 1 down to 0.2-0.7 from 4 on.
	/// </summary>
	public int lightningAttemps;
	
	// player 1 and player 2 logic
	public GameObject player1GameObject;
	/// <summary>
	/// Replaced in InitInformationStorage by a Player wrapping an instantiated copy of
	/// player1GameObject.
	/// </summary>
	public Player player1;
	public GameObject player2GameObject;
	public Player player2;
	
	// UI Logic
	public GameObject ui;
	
	// Other elements
	public GameObject sphereEviroment;
	
	//card
	public bool uiBigCardEnable = false;
	/// <summary>
	/// Card currently shown enlarged and its index in cardsController.cards;
	/// TouchControllerWhenBigCardIsShown reads both.
	/// </summary>
	protected cardScriptTutorial cardSelected;
	protected int cardSelectedNumber;
	public CardsControllerTutorial cardsController;
	protected ExchangeController exchangeController;

	//Characters
	public string[] characterPrefabs;
	
	//FXs
	public GameObject[] explosionFX;
	
	
	//i am only a card
	public CardsBackgroundsOnMagicScript backgroundCards;
	/// <summary>
	/// Turned on when a card is played and off again through DisableMagicCylinder.
	/// </summary>
	public GameObject magicCylinder;

	//special menus
	public GameObject specialMenuGO;
	public GUIText guiTextPlayer2Element;
	public GUIText guiPlayer2Cards;

	//logic for SpecialMenu
	protected Vector3 battleModeInitialPosition;
	/// <summary>
	/// Camera pose captured in Start and restored by LightningEnd and DefendEnding.
	/// </summary>
	protected Vector3 cam_idlePosition;
	protected Quaternion cam_idleRotation;
	public USSequencer seq_CamGeneral;
	public USSequencer seq_CamPreparationForLightning;
	public USSequencer seq_CamEndLightning;
	public USSequencer seq_CamPreparationForDefend;
	public USSequencer seq_CamEndDefend;
	public USSequencer seq_CamPreparationMagic1;
	public USSequencer seq_CamPreparationMagic2;
	public USSequencer seq_CamPreparationMagic3;
	public USSequencer seq_CamPreparationMagic4;
	public USSequencer seq_CamAttack;
	public USSequencer seq_CamExchange;
	//enemy actions
	public USSequencer seq_EnemyExchange;
	public USSequencer seq_EnemyAttack1;
	public USSequencer seq_EnemyDefend;
	public USSequencer seq_EnemyLightning;
	public USSequencer seq_EnemyMagic;
	public USSequencer seq_EndFight;

	//gui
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

	
	//control damage float for animations
	public GUI_DamageController guiDamage_Left;
	public GUI_DamageController guiDamage_Right;
	public GUI_DamageController guiHeal_Left;
	public GUI_DamageController guiHeal_Right;
	
	//Music
	protected DynamicSoundtrackController dsc;
		
	//GAMEPLAY_FEEDBACK
	public bool gameFeedbackEnable;
	public GameFeedback gameFeedback;
	public TargetAI target_AI;
	protected int tempEvaluation;
	
	//logic
	protected bool isOnAction;
	/// <summary>
	/// True while it is player 1's turn; Update only accepts GUI taps then, and otherwise runs
	/// Battle_AI.
	/// </summary>
	protected bool turn = true;
	/// <summary>
	/// Turn counter used by FinishTurn: the turn passes only when round is 1. Starting at 1, the
	/// first FinishTurn hands over and sets 0, and from then on each side finishes twice (0 to 1,
	/// then pass) before the turn changes.
	/// </summary>
	protected short round = 1;
	
	/// <summary>
	/// Reset to true whenever the turn returns to player 1; player2CanUseExchange is reset the same
	/// way for player 2.
	/// </summary>
	public bool canUseExchange = true;
	public bool player2CanUseExchange = true;
	
	public bool onlyAI = true; //only for testing, AI vs AI
	
	//Minigame Lightning vars
	public GameObject lightningNodesParent;

	public GameObject gameObjectPool;
	/// <summary>
	/// Pool lists: IN holds inactive pooled enemies, OUT holds active ones in spawn order, so index
	/// 0 is the oldest on screen.
	/// </summary>
	public List<GameObject> goPool_IN;
	public List<GameObject> goPool_OUT;
	public Transform lightningCamera;
	
	public GameObject centerOfRotation;
	public float speed = 5;
	public MeshRenderer cylinder;
	public GameObject camera_lightning;
	protected Vector3 frontSpeed = new Vector3(0, 0, 1);
	
	protected int currentNodeCamera = 0;	
	public GameObject[] enemies;
	/// <summary>
	/// Table of spawn intervals for the defend minigame; DefendUpdate picks from a five-entry
	/// window that moves up with defenceAttemps.
	/// </summary>
	public float[] countDownTime;
	//defend
	public MeshRenderer plane;

	public GameObject[] fx;
	public GameObject[] nodes;
	/// <summary>
	/// Transforms of defend balls spawned this round, destroyed in DefendEnding.
	/// </summary>
	private List<Transform> ballsList;
	
	public int defendCounter = 0;
	/// <summary>
	/// Counts spawns of the second defend effect (fx[1]) since DefendInit.
	/// </summary>
	private int badBalls;
	/// <summary>
	/// Index 0 is player 1 and index 1 is player 2, recorded in Start and used by every position
	/// reset.
	/// </summary>
	protected Vector3[] characterInitialPosition = new Vector3[2];
	protected Quaternion[] characterInitialRotation = new Quaternion[2];
	
	/// <summary>
	/// Music intensity level: each minigame init raises it by one and each matching end lowers it
	/// again.
	/// </summary>
	protected int currentIntensityMusic = 1;
	
	//Super shot
	protected List<int> bestId = new List<int>();
	protected int bestEvaluation = 2;

	//minigame lightning vars
	public float distanceFromTheEnergyBalls = 50;
	protected Vector2 offset = new Vector2(0, 0.001f);
	protected Vector3 lateralSpeed = new Vector3(1, 0, 0);
	/// <summary>
	/// Index into HorizontalPositionsInLightning; 2 is the middle lane at x = 0.
	/// </summary>
	protected int currentHorizontalPositionInLightning = 2;
	protected float[] HorizontalPositionsInLightning = new float[] { -5f, -2.5f, 0f, 2.5f, 5f };
	/// <summary>
	/// Starts at -1 so the first LookNextNode targets node0.
	/// </summary>
	protected int currentNode = -1;
	protected Vector3 direction = Vector3.forward;
	protected Vector3 directionCamera = Vector3.forward;
	protected Vector3 spawnDirection = Vector3.forward;

	public float gameCountDownTime = 20;
	/// <summary>
	/// Remaining seconds of the running minigame; lightning and defend both reload it from
	/// gameCountDownTime.
	/// </summary>
	protected float gameCountDown = 20;
	public float countDownTime_lightning = 1;
	/// <summary>
	/// Spawn timer shared by both minigames; LightningInit sets it to 3 so the first lightning
	/// enemy comes after three seconds.
	/// </summary>
	protected float countDown = 3;
	/// <summary>
	/// Seconds left in the failure pause after a lightning collision; OnCollisionInLightning sets
	/// it to 3.4.
	/// </summary>
	protected float onCollisionLightningCounter = 3;
	
	//defend
	private Vector2 offset_defend = new Vector2(0, -0.001f);

	/// <summary>
	/// Frees assets left unreferenced before this battle scene starts.
	/// </summary>
	private void Awake() {
		Resources.UnloadUnusedAssets();        
	}
    
	// Use this for initialization
	private void Start () {
		InitInformationStorage();
		
		//Load DynamicSoundController
		GameObject sc = GameObject.FindGameObjectWithTag("DynamicSoundController");
		dsc = sc.GetComponent<DynamicSoundtrackController>();

		guilayer = Camera.main.GetComponent<GUILayer>();

		state = stateMachine.battleMode;

		//graphics logic
		mCam = Camera.mainCamera.gameObject;
		// The idle camera pose and this object's start position are captured before any sequence
		// moves them.
		cam_idlePosition = mCam.transform.position;
		cam_idleRotation = mCam.transform.rotation;
		battleModeInitialPosition = transform.position;


		// Taken right after spawning, so later resets return the characters to (0,0,-6) and
		// (0,0,3) with player 2 turned 180 degrees.
		characterInitialPosition[0] = player1.go.transform.position;
		characterInitialPosition[1] = player2.go.transform.position;
		characterInitialRotation[0] = player1.go.transform.rotation;
		characterInitialRotation[1] = player2.go.transform.rotation;	

		// The animator bool "player1" tells each character's animator which side it plays.
		player1.go.GetComponent<Animator>().SetBool("player1", true);
		player2.go.GetComponent<Animator>().SetBool("player1", false);
		
		// Looked up by object name, so the scene needs objects named "cards" and "exchange".
		cardsController = GameObject.Find("cards").GetComponent<CardsControllerTutorial>(); 
		exchangeController = GameObject.Find("exchange").GetComponent<ExchangeController>(); 
		
		UpdateUI ();
		
		LightningStart();
		DefendStart();
	}
	
	//Set Information to character selected in the Menu
	protected void InitInformationStorage(){
		if(GameObject.Find("gameSystemInformationStorage_Spawn") != null)
		{
			gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		}

		GameObject tempPrefab = (GameObject) Instantiate(player1GameObject, new Vector3(0, 0, -6), Quaternion.identity);
		// Both characters are instantiated from inspector prefabs; the numbers passed to Player
		// are kept as they are.
		player1 = new Player(1, tempPrefab);
		
		tempPrefab = (GameObject) Instantiate(player2GameObject, new Vector3(0, 0, 3), Quaternion.Euler(new Vector3(0, 180, 0)));
		player2 = new Player(3, tempPrefab);

		player1.go.SetActive(true);
		player2.go.SetActive(true);
		
		player1.go.tag = "Player";
		
		//For tutorial mode
		player2.health = player2.health - 1f;
	}
	
	
	// Update is called once per frame
	void Update () {
		// Debug keys: Q adds one ki up to the ki bar's maximum, while P and O set player 2 or
		// player 1 health to 0.5.
		if( !isPause){
            if (Input.GetKeyDown(KeyCode.Q)){
                if (player1.ki < guiPlayer1Ki.maximunValue)player1.ki += 1;
            }
            if (Input.GetKeyDown(KeyCode.P)){
                player2.health = 0.5f;
            }
            if (Input.GetKeyDown(KeyCode.O)){
                player1.health = 0.5f;
            }
            
			
			//GUI elements touch controller
			if(Input.GetMouseButtonDown(0) && !isOnAction){				
				// Taps on GUI elements are handled only during player 1's turn and while no action
				// is running.
				if(turn){
					//Over Counter
					if(guilayer.HitTest(Input.mousePosition)!=null){
						// Tapping the left ki or health bar adds one ki up to the maximum, and
						// tapping the right health bar sets player 2 health to 0.5, with each bar
						// redrawn at once.
						string s = guilayer.HitTest(Input.mousePosition).name;
						
						if(s.Equals("guiText_Player1Ki") || s.Equals("GUI_LeftKi") || s.Equals("GUI_LeftHealth")){
							if(player1.ki < guiPlayer1Ki.maximunValue) player1.ki += 1;
                            guiPlayer1Ki.SetBarTexture(player1.ki);
						}else if(s.Equals("guiText_Player2Health") || s.Equals("GUI_RightHealth")){
							player2.health = 0.5f;
                            guiPlayer2Health.SetBarTexture(player2.health);
						}else if(s.Equals("PauseButton")){
							// Pausing hides the main camera, shows the pause menu and pauses the
							// looping general camera sequence.
							mCam.SetActive(false);
							pauseMenuGO.SetActive(true);
							isPause = true;
							seq_CamGeneral.Pause();
						}
					}
                   
				}
			}
			// While a big card is on screen the state machine is frozen and every tap goes to the
			// card handler instead.
			if (!uiBigCardEnable){
				//States machines logic
				switch(state){
					//battleMode-states logic				
					case stateMachine.battleMode:
						// Restarts the general camera sequence whenever it has stopped and no
						// action is running, so it keeps looping during idle play.
						if(!isOnAction && !isPause && !seq_CamGeneral.IsPlaying)seq_CamGeneral.Play();
						if(turn) Battle(); 
						else Battle_AI();
						break;
						
						//Lightning-states logic --Start--
					case stateMachine.strike:
						LightningUpdate();
						break;
					case stateMachine.onCollisionLightning:
						// After a collision the failure animation plays for the counter's
						// duration, then the characters are reset and the lightning phase is
						// closed through LightningEnd.
						onCollisionLightningCounter -= Time.deltaTime;
						if(onCollisionLightningCounter <= 0){
							player1.go.GetComponent<Animator>().SetBool("lightning_attack_Failed", false);
							InitPositionOfCharacters();
							LightningEnd();
						}
						break;
						
						//Defend-states logic
					case stateMachine.defend:
						DefendUpdate(); 
						break;
				}
			}else{
				TouchControllerWhenBigCardIsShown();
			}
		}else{//pause
			
		}
	}
	
	/// <summary>
	/// Tapping any GUI element other than the shown card, or tapping nothing, shrinks the card.
	/// Tapping the card itself plays it only when player 1 has at least 2 ki and the hand is not
	/// empty; otherwise the card stays enlarged.
	/// </summary>
	protected virtual void TouchControllerWhenBigCardIsShown(){
		if(Input.GetMouseButtonDown(0) && !isOnAction){
			if(guilayer.HitTest(Input.mousePosition)!=null){
				string s = guilayer.HitTest(Input.mousePosition).name;
				
				//Dwarf big card
				if(s != cardSelected.name){
					cardSelected.startDwarfing();
					uiBigCardEnable = false;
				}else{	
				    if (player1.ki >= 2){
						if (cardsController.cards.Count > 0){
							//changing texture into magic cylinder
							Cards_attack(cardsController.cards[cardSelectedNumber]);
							// Every case reads cards[cardSelectedNumber] before it calls
							// removeUsedCard, so the played card's id and type are taken while the
							// index still points at it.
							backgroundCards.setCard(cardsController.cards[cardSelectedNumber].id);
							
							magicCylinder.SetActive(true);
							
							//Conditions for activate Magic FXs or others things
							switch(cardsController.cards[cardSelectedNumber].t){
						        case Card.type.attack1:
						            StartAction();
						            seq_CamPreparationMagic1.Stop();
						            seq_CamPreparationMagic1.Play();
						            player1.go.GetComponent<Animator>().SetBool("magic1", true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
						            break;						        
						        case Card.type.attack2:
						            StartAction();
						            seq_CamPreparationMagic2.Stop();
						            seq_CamPreparationMagic2.Play();
						            player1.go.GetComponent<Animator>().SetBool("magic2", true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
						            break;				        
								case Card.type.cure:
						            StartAction();
						            seq_CamPreparationMagic3.Stop();
						            seq_CamPreparationMagic3.Play();
						            player1.go.GetComponent<Animator>().SetBool("magic3", true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
						            break;	
								case Card.type.increase:							
						            StartAction();
									guiPlayer1Increased.SetActive(true);
						            seq_CamPreparationMagic4.Stop();
						            seq_CamPreparationMagic4.Play();
						            player1.go.GetComponent<Animator>().SetBool("magic4", true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
						            break;
						        default:
						            StartAction();
						            seq_CamPreparationMagic1.Stop();
						            seq_CamPreparationMagic1.Play();
						            player1.go.GetComponent<Animator>().SetBool("magic1", true);
									state = stateMachine.magic;
									cardSelected.startDwarfing();
									uiBigCardEnable = false;
									cardsController.removeUsedCard(cardSelectedNumber);
						            break;
						    }
						}else{
							// With an empty hand the tap is ignored and the card stays enlarged.
							return;
						}
					}else{
						print("It's not possible. No enough ki ");
						return;
					}
				}
			}else{
				// A tap that hits no GUI element shrinks the card back.
				cardSelected.startDwarfing();
				uiBigCardEnable = false;
			}
		}
	}
	
	public virtual void Battle(){
		
	}
	
	/// <summary>
	/// Picks the AI routine by player2.level; levels outside 0 to 9 use level 0.
	/// </summary>
	protected void Battle_AI (){		
		switch (player2.level){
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
			default :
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
	
	
	//RateOfDamage is caused for the character element
	public virtual float RateOfDamage(bool isPlayer1){
		return 1;
	}
    /// <summary>
    /// Example from the start (turn true, round 1, damage 6): player 2 loses 6 health, player 1
    /// gains 1 ki, and since round is 1 the turn passes to player 2 with round 0. Player 2's next
    /// finish only raises round to 1, and the one after that passes the turn back.
    /// </summary>
    public virtual void FinishTurn(){
        if (turn){
            if (damage > 0) player2.health -= damage;
            player1.ki += 1;
            if (round == 1){
                turn = false;
                round = 0;
                player2CanUseExchange = true;
            }
			else round++;
        }
        else{
            if (damage > 0) player1.health -= damage;
            player2.ki += 1;
            if (round == 1){
                turn = true;
                round = 0;
                canUseExchange = true;
            }
            else round++;
        }
        damage = 0;
        UpdateUI();
    }
	
	/// <summary>
	/// Health is shown as health × 1000 rounded, so 0.5 reads "500"; ki is shown as its raw value.
	/// Each boosted-stats icon is visible only while that player's increasedStats differs from
	/// el.none.
	/// </summary>
	protected void UpdateUI(){
		guiPlayer1Health.SetBarTexture(player1.health);
		guiPlayer1Ki.SetBarTexture(player1.ki);
		guiPlayer2Health.SetBarTexture(player2.health);
		guiPlayer2Ki.SetBarTexture(player2.ki);
		if(guiPlayer1HP != null) guiPlayer1HP.text = string.Empty +  Mathf.Round(player1.health*1000);
		if(guiPlayer1MP != null) guiPlayer1MP.text = string.Empty + player1.ki;
		if(guiPlayer2HP != null) guiPlayer2HP.text = string.Empty +  Mathf.Round(player2.health*1000);
		if(guiPlayer2MP != null) guiPlayer2MP.text = string.Empty + player2.ki;
		//Element GUI
		guiPlayer1Element.SetElementTexture(player1.element);
		guiPlayer2Element.SetElementTexture(player2.element);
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
	
	public virtual void deadOrAlive(){
		
	}
	
	/// <summary>
	/// A non-negative result from GetUnlockNewCharacter sends the next menu to the character menu
	/// with that character marked for unlock; otherwise it goes to character select. Both paths
	/// advance the stored level with both player ids, then destroy the storage object.
	/// </summary>
	protected void Winning(){ 
		//Load to next level
		LoadMenuInformationStorage loadMenuLogic = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
		
		if(levelEconomics.GetUnlockNewCharacter() >= 0){
			loadMenuLogic.SetNextMenu(Menus.CharacterMenu);
			loadMenuLogic.SetCharacterToUnlock(levelEconomics.GetUnlockNewCharacter());
			gameStorage.NextLevel(player1.id, player2.id);
		}else{
			gameStorage.NextLevel(player1.id, player2.id);
			loadMenuLogic.SetNextMenu(Menus.SelectCharacterMenu);
		}
		
		Destroy(gameStorage.gameObject);
	}
	
	protected void SetMusicIntensity(int intensity){
		dsc.SetIntensity(intensity);
	}

	public void DeadOrAliveEventOnSequence(){
		// Only player 1's defeat is handled here: state none stops the Update switch, the win and
		// die animations are set, and the end-fight sequence is restarted.
		if (player1.health <= 0){
			print("YOU LOSE!!!!!!\n-------------------------------------------" +
					"\nplayer1 Health"+player1.health +
					"\nplayer2 Health"+player2.health +
					"\n-------------------------------------------");
			state = stateMachine.none;
            player2.animator.SetBool("win", true);
            player1.animator.SetBool("die", true);
			seq_EndFight.Stop();
			seq_EndFight.Play();
		}else{
			print("-------------------------------------------" +
					"\nplayer1 Health"+player1.health +
					"\nplayer2 Health"+player2.health +
					"\n-------------------------------------------");
		}
	}
	
	//Funciones utiles para eventos de las animaciones
	public void SetAnimatorBool(string s, bool p1 = true){
		Animator ani;
		if(p1) ani = player1.go.GetComponent<Animator>();
		else ani = player2.go.GetComponent<Animator>();
		
		if(ani.GetBool(s)) ani.SetBool(s,false);
		else ani.SetBool(s,true);
	}
	
	public void SetAnimatorBoolToFalse(string s, bool p1 = true){
		Animator ani;
		if(p1) ani = player1.go.GetComponent<Animator>();
		else ani = player2.go.GetComponent<Animator>();
		
		ani.SetBool(s,false);
	}
	
	public void EnableDisableGUILayout(){
		
	}
	
	public void InitPositionOfCharacters(){
		// Velocities are zeroed so physics does not keep moving the characters after the reset;
		// player 2 is reactivated because LightningInit hides it.
		player1.go.rigidbody.velocity = Vector3.zero;
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
		
		player2.go.SetActive(true);
		player2.go.rigidbody.velocity = Vector3.zero;
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}
	
	/// <summary>
	/// Clears isOnAction so taps are accepted again, then ends the turn; only the magic1 and magic2
	/// bools are cleared here.
	/// </summary>
	public void EndMagic(){
		state = stateMachine.battleMode;
		Animator ani = player1.go.GetComponent<Animator>();
		
		ani.SetBool("magic1",false);
		ani.SetBool("magic2",false);		
		isOnAction = false;
		FinishTurn();
	} 	

	public void DisableMagicCylinder(){
		magicCylinder.SetActive(false);		
	}
	
	public void SetPlayer1Position(){
		player1.go.transform.position = characterInitialPosition[0];
		player1.go.transform.rotation = characterInitialRotation[0];
	}
	
	public void SetPlayer2Position(){
		player2.go.transform.position = characterInitialPosition[1];
		player2.go.transform.rotation = characterInitialRotation[1];
	}
	
	public virtual void StartAction(){
		
	}
	
	#region Lightning
	
	/// <summary>
	/// Builds the enemy pool once at scene start and hides the lightning cylinder.
	/// </summary>
	protected void LightningStart(){

		fill_goPool();

		//graphic
		cylinder.enabled = false;
	}

	/// <summary>
	/// Hides player 2, puts player 1 back in the middle lane, aims at the next node and raises
	/// music intensity; state strike makes Update call LightningUpdate each frame.
	/// </summary>
	public void LightningInit(){
		lightningNodesParent.SetActive(true);
		
        lightningAttemps++;
		transform.position = battleModeInitialPosition;
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter",true);
		//Set MineGame
		state = stateMachine.strike;
		currentHorizontalPositionInLightning = 2; //recover the middle
		countDown = 3;
		player2.go.SetActive(false);
		LookNextNode();
		//Camera and counterGameTime
		gameCountDown = gameCountDownTime;
		currentIntensityMusic ++;
		SetMusicIntensity(currentIntensityMusic);
	}
	
	//Lightning update
	protected void LightningUpdate (){
		if(gameCountDown > 0){
			gameCountDown -= Time.deltaTime;		
			//Camera
			transform.position += spawnDirection * speed * Time.deltaTime;        
			player1.go.transform.position += direction * speed * Time.deltaTime;
			centerOfRotation.transform.position += direction * speed * Time.deltaTime;
			lightningCamera.position += directionCamera * speed * Time.deltaTime;

			if(cylinder.material.mainTextureOffset.y <= 1){
				cylinder.material.mainTextureOffset += offset;
			}else{
				cylinder.material.mainTextureOffset = Vector2.zero;
			}		
		
			//counters for spawn lightning
            countDown -= Time.deltaTime;
            if (countDown <= 0){
                // Spawn point = this position minus (x, 0, -distance), so the enemy appears
                // distanceFromTheEnergyBalls ahead in z and at lateral offset -x; case 0, for
                // example, subtracts 4.5 and spawns at x - 4.5.
                int i = Random.Range(0, 6);
                switch (i)
                {
                    // from lef to right  \/ ~the distance from te ball too camera~   1.5 , 2.5 , 4.5, 
                    case 0: poolOut(enemies[1].tag, transform.position - new Vector3(4.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    case 1: poolOut(enemies[1].tag, transform.position - new Vector3(-4.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    case 2: poolOut(enemies[2].tag, transform.position - new Vector3(2.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    case 3: poolOut(enemies[2].tag, transform.position - new Vector3(-2.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    case 4: poolOut(enemies[3].tag, transform.position - new Vector3(1.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    case 5: poolOut(enemies[3].tag, transform.position - new Vector3(-1.5f, 0, -1 * distanceFromTheEnergyBalls)); break;
                    default: poolOut(enemies[4].tag, transform.position - new Vector3(0, 0, -1 * distanceFromTheEnergyBalls)); break;
                }
                // The newest pooled enemy, the last in goPool_OUT, gets a random speed whose range
                // shrinks as lightningAttemps grows.
                countDown = countDownTime_lightning;
                switch (lightningAttemps)
                {
                    case 0: goPool_OUT[goPool_OUT.Count - 1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.4f, 1.4f); break;
                    case 1: goPool_OUT[goPool_OUT.Count - 1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.4f, 1.4f); break;
                    case 2: goPool_OUT[goPool_OUT.Count - 1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.4f, 1.1f); break;
                    case 3: goPool_OUT[goPool_OUT.Count - 1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.4f, 0.8f); break;
                    default: goPool_OUT[goPool_OUT.Count - 1].GetComponent<enemiesRunAgainsYou>().speed = Random.Range(0.2f, 0.7f); break;                    
                }
            }

			// Once a third enemy is active the oldest is recycled, so no more than two stay active
			// at the end of a frame.
			if(goPool_OUT.Count > 2){ poolIn(); }
		
		}else{
			// Setting waitting stops Update from calling this method again, so the end branch runs
			// once: damage is rolled, the end sequence plays and player 1's collider is disabled
			// so no late hit registers.
			if(!seq_CamEndLightning.IsPlaying){
				state = stateMachine.waitting;
				LightningDamage();
				seq_CamEndLightning.Play();
				//Graphic
				cylinder.enabled = false;
				Animator ani = player1.go.GetComponent<Animator>();
				ani.SetBool("lightning_attack_Starter",false);
				ani.SetBool("lightning_attack_End",true);
				player1.go.GetComponent<CapsuleCollider>().enabled = false;
			}
		}
	}
	
	protected void LightningDamage(){
		// Integer Random.Range excludes its upper bound, so this gives 2, 4, 6 or 8.
		damage = Random.Range(1,5)*2;
	}
	
	//Lightning character movement with the arrow keys
	protected void CharacterControllerLightning(){		
		// Moves happen on key release; the x limits of ±6 lie just outside the outer lanes at ±5,
		// and the lane index is checked again inside the move methods.
		if(Input.GetKeyUp(KeyCode.LeftArrow)) 
			if(player1.go.transform.position.x > -6)
				MoveCharacterLightning_Left();
		
		if (Input.GetKeyUp(KeyCode.RightArrow)) 
			if(player1.go.transform.position.x < 6 )
				MoveCharacterLightning_Right();
	}
	
    public void MoveCharacterLightning_Left(){
        // Lanes are -5, -2.5, 0, 2.5 and 5; from the middle index 2, two left moves reach -5 and
        // any further left press is ignored.
        if (currentHorizontalPositionInLightning > 0){
            currentHorizontalPositionInLightning--;
            player1.go.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning], player1.go.transform.position.y, player1.go.transform.position.z);
        }
    }

    public void MoveCharacterLightning_Right(){
        if (currentHorizontalPositionInLightning < HorizontalPositionsInLightning.Length - 1){
            currentHorizontalPositionInLightning++;
            player1.go.transform.position = new Vector3(HorizontalPositionsInLightning[currentHorizontalPositionInLightning], player1.go.transform.position.y, player1.go.transform.position.z);
        }
    }
	
	/// <summary>
	/// Advances through scene objects named "node0" to "node55". direction has x zeroed so the
	/// chosen lane is kept, and it is not normalized, so speed per second scales with the distance
	/// to the node. After node 55, direction becomes zero and the run stops moving.
	/// </summary>
	public void LookNextNode(){
		if(currentNode < 55){
			currentNode++;
			print ("nextnode: "+currentNode);
			Vector3 nextNode = GameObject.Find("node"+currentNode).transform.position;
			player1.go.transform.LookAt(nextNode);
			//Set the direction for this node
			direction = nextNode - player1.go.transform.position;
			direction.x = 0;
			directionCamera = direction;
			spawnDirection = direction - new Vector3(0,0.4f,0);
		}else{
			print ("end");
			direction = Vector3.zero;
			directionCamera = direction;
		}
	}
	
	/// <summary>
	/// FinishTurn applies the rolled damage, which is zero after a collision. Node progress,
	/// directions and the pool are then reset for the next run. The spawn interval is set to 3, so
	/// from the second run on spawns come every 3 seconds whatever the inspector value.
	/// </summary>
	public virtual void LightningEnd(){
		sphereEviroment.SetActive(true);
		state = stateMachine.battleMode;
		
		player1.go.transform.position = characterInitialPosition[0];
		isOnAction = false;
		FinishTurn();
		
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		centerOfRotation.transform.position = Vector3.zero;
		lateralSpeed = new Vector3(1, 0, 0);	
		
		//nodes
		currentNode = -1;
		direction = Vector3.forward;
		spawnDirection = Vector3.forward;
		
		countDownTime_lightning = 3;
		//graphics
		player1.go.GetComponent<Animator>().SetBool("lightning_attack_End",false);
		seq_CamPreparationForLightning.Stop();
		seq_CamEndLightning.Stop();
		poolIn_Everything();
		
		lightningNodesParent.SetActive(false);
		currentIntensityMusic --;
		SetMusicIntensity(currentIntensityMusic);
	}

    /// <summary>
    /// A hit cancels the attack: all enemies return to the pool, damage is zeroed and the failure
    /// animation starts. Forcing round from 0 to 1 makes the FinishTurn in LightningEnd pass the
    /// turn at once.
    /// </summary>
    public virtual void OnCollisionInLightning(Vector3 pos){
		state = stateMachine.onCollisionLightning;
		poolIn_Everything();
		
		GameObject.Instantiate(explosionFX[0], pos, Quaternion.identity);
		damage = 0;
		onCollisionLightningCounter = 3.4f;
		//Graphic
		cylinder.enabled = false;
		
		Animator ani = player1.go.GetComponent<Animator>();
		ani.SetBool("lightning_attack_Starter",false);
		ani.SetBool("lightning_attack_Failed",true);
		
		if(round == 0)round = 1;
	}
	
	#endregion
	
	#region Defend
	
	/// <summary>
	/// Creates ballsList once; DefendInit clears it on every later run.
	/// </summary>
	protected void DefendStart(){
		plane.enabled = false;
		ballsList = new List<Transform>();
	}
	
	public void DefendInit(){
		// Caps attempts at Length - 4 so DefendUpdate's random index stays inside countDownTime;
		// with 10 entries the cap is 6.
		if(defenceAttemps < countDownTime.Length -4) defenceAttemps++;
		plane.enabled = true;
		ballsList.Clear();
		defendCounter = 0;
		badBalls = 0;
		
		state = stateMachine.defend;
		gameCountDown = gameCountDownTime;  
		player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",false);
		player1.go.GetComponent<Animator>().SetBool("defend_Starter",false);
		currentIntensityMusic ++;
		SetMusicIntensity(currentIntensityMusic);
	}
	
	/// <summary>
	/// Each spawn picks one of 8 outcomes: 0-5 place fx[0] at the node of the same index, while 6
	/// and 7 place fx[1] at nodes 2 and 4 and count as bad balls.
	/// </summary>
	protected void DefendUpdate(){
		if(plane.material.mainTextureOffset.y <= 1){
			plane.material.mainTextureOffset += offset_defend;
		}else{
			plane.material.mainTextureOffset = Vector2.zero;
		}
		
		if(gameCountDown > 0){
			gameCountDown -= Time.deltaTime;
			//counters for spawn fxs
			countDown -= Time.deltaTime;
			if(countDown <= 0){
				int i = Random.Range(0,8);
				GameObject go;
				
				switch(i){
					case 0: 
						go = (GameObject) Instantiate(fx[0], nodes[0].transform.position, Quaternion.identity);
						break; 
					case 1: 
						go = (GameObject) Instantiate(fx[0], nodes[1].transform.position, Quaternion.identity);
						break;
					case 2: 
						go = (GameObject)  Instantiate(fx[0], nodes[2].transform.position, Quaternion.identity);
						break;
					case 3: 
						go = (GameObject)  Instantiate(fx[0], nodes[3].transform.position, Quaternion.identity);
						break;
					case 4: 
						go = (GameObject)  Instantiate(fx[0], nodes[4].transform.position, Quaternion.identity);
						break;
					case 5: 
						go = (GameObject)  Instantiate(fx[0], nodes[5].transform.position, Quaternion.identity);
						break;
					case 6:
						go = (GameObject)  Instantiate(fx[1], nodes[2].transform.position, Quaternion.identity);
						badBalls ++;
						break;
					case 7: 
						go = (GameObject)  Instantiate(fx[1], nodes[4].transform.position, Quaternion.identity);
						badBalls ++;
						break;
					default:
						go = (GameObject)  Instantiate(fx[0], nodes[6].transform.position, Quaternion.identity);
						break;
				}
				// Ball speed is (7..11 + defenceAttemps) / 10, so on the first attempt it ranges
				// from 0.8 to 1.2.
				float speed = (Random.Range(7,12)+defenceAttemps)/10f;
				go.GetComponent<balls_defendMinigame>().init(player1.go.transform.position, speed);
				ballsList.Add(go.transform);
				// Integer Random.Range excludes its upper bound, so with 10 intervals and
				// defenceAttemps 1 the index is 0-4, and at the cap of 6 it is 5-9.
				countDown = countDownTime[Random.Range(defenceAttemps-1,(countDownTime.Length-6)+defenceAttemps)];
			}
		}else{
			// Guarded by IsPlaying so the ending setup runs while the end sequence starts, not on
			// every later frame.
			if(!seq_CamEndDefend.IsPlaying){
				seq_CamEndDefend.Play();
				plane.enabled = false;
				Animator ani = player1.go.GetComponent<Animator>();
				ani.SetBool("defend_Starter",false);
				ani.SetBool("defend_End",true);
				player2.go.GetComponent<Animator>().SetBool("enemyMagicForDefendStart",false);
			}
		}
	}
	
	/// <summary>
	/// Damage is zeroed and round forced to 1 before FinishTurn, so the defend phase ends the
	/// current side's turn without any health loss.
	/// </summary>
	public void DefendEnding(){
		InitPositionOfCharacters();
		
		state = stateMachine.battleMode;
		CalculateDefendMinigameResult();
		if(round == 0)round = 1;
		isOnAction = false;
		FinishTurn();
		
		mCam.transform.position = cam_idlePosition;
		mCam.transform.rotation = cam_idleRotation;
		
		seq_CamEndDefend.Stop();
		seq_CamPreparationForDefend.Stop();
		foreach(Transform t in ballsList){
			if(t!=null) Destroy(t.gameObject);
		}
		currentIntensityMusic --;
		SetMusicIntensity(currentIntensityMusic);
		
	}
	
	protected void CalculateDefendMinigameResult(){
		// Always zero damage, whatever defendCounter or badBalls hold.
		damage = 0;
		print("GOOD DEFEND.  ki = "+player1.ki );		
	}
	
	public void IncreaseDefendCounter(int value = 1){
		defendCounter += value;
	}
	
	/// <summary>
	/// A decrease defaults to 5, five times the default increase.
	/// </summary>
	public void DecreaseDefendCounter(int value = 5){
		defendCounter -= value;

	}

	#endregion	
	
	protected void fill_goPool(){
		for (int i = 0; i < enemies.Length; i++){
			// Five inactive copies of each enemies prefab are parented under the pool object, each
			// given an enemiesRunAgainsYou component that LightningUpdate sets speeds on.
			for (int t = 0; t < 5; t++){
                goPool_IN.Add((GameObject)Instantiate(enemies[i], gameObjectPool.transform.position, Quaternion.identity));
				goPool_IN[goPool_IN.Count-1].transform.parent = gameObjectPool.transform;
				goPool_IN[goPool_IN.Count-1].AddComponent<enemiesRunAgainsYou>();
				goPool_IN[goPool_IN.Count-1].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Takes the first inactive pooled object with the given tag, unparents it and appends it to
	/// goPool_OUT; returning right after RemoveAt keeps the loop index valid, and with no match
	/// nothing spawns.
	/// </summary>
	protected void poolOut(string tag, Vector3 position){		
		for (int i = 0; i < goPool_IN.Count; i++)
			if(goPool_IN[i].tag == tag){
				goPool_IN[i].SetActive(true);
				goPool_IN[i].transform.parent = null;
				goPool_IN[i].transform.position = position;
				goPool_IN[i].transform.rotation = Quaternion.identity;
				goPool_OUT.Add(goPool_IN[i]);
				goPool_IN.RemoveAt(i);
				return;
			}		
	}
	
	/// <summary>
	/// Returns the oldest active enemy, goPool_OUT[0], to the pool in the order it was spawned.
	/// </summary>
	protected void poolIn(){
		if(goPool_OUT.Count > 0) {
			goPool_OUT[0].SetActive(false);
			goPool_OUT[0].transform.parent = gameObjectPool.transform;
			goPool_OUT[0].transform.rotation = Quaternion.identity;
			goPool_IN.Add(goPool_OUT[0]);
			goPool_OUT.RemoveAt(0);
        }
	}
    /// <summary>
    /// Moves every active enemy back into the pool and empties goPool_OUT in one step; it is used
    /// when a lightning run ends or fails.
    /// </summary>
    protected void poolIn_Everything(){
		for (int i = 0; i < goPool_OUT.Count; i++){			
            goPool_OUT[i].SetActive(false);
			goPool_OUT[i].transform.parent = gameObjectPool.transform;
			goPool_OUT[i].transform.rotation = Quaternion.identity;
			goPool_IN.Add(goPool_OUT[i]);
		}
		goPool_OUT.Clear();
	}

}
