/*
 * Runs a two-character card battle scene in Unity. Start calls InitInformationStorage to create
 * player1 and player2, then records the camera and character poses and fills the health, ki and
 * element bars. On each unpaused frame, Update reads mouse clicks on GUI elements through the main
 * camera's GUILayer. While a card is enlarged, clicks go to TouchControllerWhenBigCardIsShown;
 * otherwise, in battleMode state, they go to Battle when turn is true and to Battle_AI when it is
 * false. Card actions spend one ki through Cards_attack, Cards_heal or Cards_increaseStats, which
 * leave their result in the shared damage field.
 */
using UnityEngine;
using System.Collections.Generic;
public class BattleMode2 : MonoBehaviour {
	/// <summary>
	/// Chooses which handler Update calls in battleMode: true sends input to Battle, false runs
	/// Battle_AI on every frame.
	/// </summary>
	private bool turn=true;
	/// <summary>
	/// When true, Lightning and Defend resolve at once and call FinishTurn; when false, they play
	/// camera sequences and animator triggers instead.
	/// </summary>
	public bool onlyAI=true;
	/// <summary>
	/// Update only dispatches input in battleMode. Playing an enlarged card sets this to magic,
	/// which stops Battle from being called.
	/// </summary>
	public stateMachine state;
	/// <summary>
	/// Set by the PauseButton click. While it is true, Update skips the whole frame.
	/// </summary>
	public bool isPause;
	private gameSystemInformationStorage gameStorage;
	
	private GUILayer guilayer;
	public GameObject mCam;
	/// <summary>
	/// Result of the last action, shared by every attack and card path. Cards_heal and
	/// Cards_increaseStats reset it to zero after use.
	/// </summary>
	float damage;
	
	public GameObject player1GameObject;
	public Player player1;
	public GameObject player2GameObject;
	public Player player2;
	public GameObject ui;
	public GameObject sphereEviroment;
	/// <summary>
	/// True while a card is enlarged. Update then routes all clicks to
	/// TouchControllerWhenBigCardIsShown instead of Battle.
	/// </summary>
	public bool uiBigCardEnable=false;
	/// <summary>
	/// Set in the card1 to card5 cases of Battle together with cardSelectedNumber, which holds the
	/// matching index (0 to 4) into cardsController.cards.
	/// </summary>
	cardScript cardSelected;
	int cardSelectedNumber;
	private CardsController cardsController;
	/// <summary>
	/// Resource paths indexed by the character numbers in levelInformation. For example, character1
	/// = 1 loads characterPrefabs[1].
	/// </summary>
	public string[] characterPrefabs;
	public GameObject[] explosionFX;
	public CardsBackgroundsOnMagicScript backgroundCards;
	public GameObject magicCylinder;
	public GameObject specialMenuGO;
	public GUIText guiTextPlayer2Element;
	public GUIText guiPlayer2Cards;
	Vector3 battleModeInitialPosition;
	
	//Camera Positions
	Vector3 cam_idlePosition;
	Quaternion cam_idleRotation;
	/// <summary>
	/// Index 0 holds player1 and index 1 holds player2. SetPlayer1Position and SetPlayer2Position
	/// restore these poses.
	/// </summary>
	Vector3[] characterInitialPosition=new Vector3[2];
	Quaternion[] characterInitialRotation=new Quaternion[2];
	
	//Sequences
	public USSequencer seq_CamPreparationForLightning;
	public USSequencer seq_CamEndLightning;
	//Defend Positions
	public USSequencer seq_CamPreparationForDefend;
	public USSequencer seq_CamEndDefend;
	
	//Magic Positions
	public USSequencer seq_CamPreparationMagic1;
	public USSequencer seq_CamPreparationMagic2;
	
	//Normal attack
	public USSequencer seq_CamAttack;
	
	//Neutral Positions
	public USSequencer seq_EnemyAttack1;
	
	//Defend
	public USSequencer seq_EnemyDefend;
	
	//Attack Lightning
	public USSequencer seq_EnemyLightning;
	
	//Attack Magic
	public USSequencer seq_EnemyMagic;
	
	//EndFight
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
	
	private DynamicSoundtrackController dsc;
	
	private int currentIntensityMusic=1;
	
	// Use this for initialization
	void Start () {
		
		// Must run first, because the lines below read player1.go and player2.go, which this call
		// creates.
		InitInformationStorage();
		
		GameObject mControllerGO=GameObject.FindGameObjectWithTag("DynamicSoundController");
		dsc=mControllerGO.GetComponent<DynamicSoundtrackController>();
		
		
		// Every click handler in this class identifies its target through this GUILayer's HitTest.
		guilayer=Camera.main.GetComponent<GUILayer>();
		state=stateMachine.battleMode;
		mCam=Camera.mainCamera.gameObject;
		
		//Camera initial Values
		cam_idlePosition=mCam.transform.position;
		cam_idleRotation=mCam.transform.rotation;
		battleModeInitialPosition=transform.position;
		// Poses are taken after the players exist, so the sequencer callbacks at the end of the
		// class can put the characters back here.
		characterInitialPosition[0]=player1.go.transform.position;
		characterInitialPosition[1]=player2.go.transform.position;
		characterInitialRotation[0]=player1.go.transform.rotation;
		characterInitialRotation[1]=player2.go.transform.rotation;
		
		
		// The same animator parameter is set true on the left character and false on the right
		// one.
		player1.go.GetComponent<Animator>().SetBool("player1",true);
		player2.go.GetComponent<Animator>().SetBool("player1",false);
		
		
		
		cardsController=GameObject.Find("cards").GetComponent<CardsController>();
		
		
		// These are the same calls that later refresh the bars after ki or health changes.
		guiPlayer1Ki.SetBarTexture(player1.ki); 
		guiPlayer1Health.SetBarTexture((player1.health)); 
		
		guiPlayer2Ki.SetBarTexture(player2.ki); 
		guiPlayer2Health.SetBarTexture((player2.health)); 
		
		guiPlayer1Element.SetElementTexture(player1._godController.getElement());
		guiPlayer2Element.SetElementTexture(player2._godController.getElement());

	}
	/// <summary>
	/// Builds the two players by one of three paths. If the level storage object has a
	/// levelInformation component, the prefabs are loaded by character index, player1 is placed at
	/// z -6 and player2 at z 3 turned 180 degrees, and the storage object is destroyed. If that
	/// object exists without the component, or does not exist at all, the inspector GameObjects are
	/// instantiated at the same spots and wrapped as Player(2, go).
	/// </summary>
	private void InitInformationStorage(){
		//Check if the gameSystem has a music storage object
		if(GameObject.Find("gameSystemInformationStorage_Spawn")!=null)
		{
			// gameStorage stays null when the storage object is not in the scene.
			gameStorage=GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		}
		
		//Check if the gameSystem has a character storage object
		if(GameObject.Find("levelInformationStorage_Spawn")!=null)
		{
			levelInformation levelInfo=GameObject.Find("levelInformationStorage_Spawn").GetComponent<levelInformation>();
			if(levelInfo!=null){
				player1=new Player(levelInfo.character1,levelInfo.level1,(GameObject)Resources.Load(characterPrefabs[levelInfo.character1]),new Vector3(0,0,-6));
				player2=new Player(levelInfo.character2,levelInfo.level2,(GameObject)Resources.Load(characterPrefabs[levelInfo.character2]),new Vector3(0,0,3),new Vector3(0,180,0));
				
				// Only player1 receives the "Player" tag, and only on the levelInformation path.
				player1.go.tag="Player";
				
				print("Destroy!!!");
				Destroy(GameObject.Find("levelInformationStorage_Spawn"));
				
			}else{
				
				//Instantiate characters
				GameObject playerSpawn=(GameObject)Instantiate(player1GameObject,new Vector3(0,0,-6),Quaternion.identity);
				player1=new Player(2,playerSpawn);
				playerSpawn=(GameObject)Instantiate(player2GameObject,new Vector3(0,0,3),Quaternion.Euler(new Vector3(0,180,0)));
				player2=new Player(2,playerSpawn);
				
				player1.go.SetActive(true);
				player2.go.SetActive(true);
				
				
				
				print("NOT Destroy!!!");
			}
				
		}else
		{
			
			//Instantiate characters
			GameObject playerSpawn=(GameObject)Instantiate(player1GameObject,new Vector3(0,0,-6),Quaternion.identity);
			player1=new Player(2,playerSpawn);
			playerSpawn=(GameObject)Instantiate(player2GameObject,new Vector3(0,0,3),Quaternion.Euler(new Vector3(0,180,0)));
			player2=new Player(2,playerSpawn);
			
			player1.go.SetActive(true);
			player2.go.SetActive(true);
			
			
			
			print("NOT Destroy!!!");
		}
			
		
	}
	// Update is called once per frame
	void Update () {
		if(!isPause)
		{
			
			
			 // The Q key adds one ki, up to guiPlayer1Ki.maximunValue, but does not redraw the
			 // bar, unlike the click path below.
			 if(Input.GetKeyDown(KeyCode.Q))
			if(player1.ki<guiPlayer1Ki.maximunValue)
				player1.ki+=1f;
			
			 if(Input.GetKeyDown(KeyCode.P))
				player2.health=0.5f;
			
			
			// NEW UI FUNCTIONS 
			
			if (Input.GetMouseButtonDown(0) && guilayer.HitTest(Input.mousePosition)!=null){
				string hitObjName=guilayer.HitTest(Input.mousePosition).name;
				
				if(hitObjName=="guiText_Player1Ki"||hitObjName=="GUI_LeftKi"||hitObjName=="GUI_LeftHealth")
				{
					if(player1.ki<guiPlayer1Ki.maximunValue)
					player1.ki+=1f;
					
					guiPlayer1Ki.SetBarTexture(player1.ki); 
					
					
				}else if(hitObjName=="guiText_Player2Health"||hitObjName=="GUI_RightHealth")
				{
					// Sets player2 health to a fixed 0.5, not a relative change, and redraws the
					// bar.
					player2.health=0.5f;
					guiPlayer2Health.SetBarTexture((player2.health));
				}else if(hitObjName=="PauseButton")
				{
					// Pausing hides the main camera object and shows the pause menu. Update then
					// does nothing while isPause stays set.
					mCam.SetActive(false);
					pauseMenuGO.SetActive(true);
					isPause=true;
				}
			}
			
			
			
					
			if(!uiBigCardEnable){		
				switch(state)
				{
				case stateMachine.battleMode:{
					if(turn)
						Battle();
					else {
						print("battle AI");
						Battle_AI();	
					}					
				}break;
					default:{
						
					}break;
				}
				
			}else
			{
				TouchControllerWhenBigCardIsShown();
			}
		}else{
			
		}
	}
	/// <summary>
	/// Handles clicks while a card is enlarged. A click on any other element, or on no element,
	/// shrinks the card and returns input to Battle. A click on the card itself plays
	/// cardsController.cards[cardSelectedNumber] if player1 has at least 1 ki: it applies
	/// Cards_attack, shows the card background and the magic cylinder, and starts the magic2
	/// sequence for attack2 cards or magic1 for any other type. It then sets state to magic and
	/// shrinks the card. With too little ki, or an empty card list, the card stays enlarged.
	/// </summary>
	void TouchControllerWhenBigCardIsShown(){
		if (Input.GetMouseButtonDown(0)){
			if(guilayer.HitTest(Input.mousePosition)!=null){
					string hitObjName=guilayer.HitTest(Input.mousePosition).name;
					if(hitObjName!=cardSelected.gameObject.name){
						cardSelected.startDwarfing();
						uiBigCardEnable=false;
					}
					else{
						
						if(player1.ki>=1){
							if(cardsController.cards.Count>0){
							Cards_attack(cardsController.cards[cardSelectedNumber]);
							backgroundCards.setCard(cardsController.cards[cardSelectedNumber].id);
							magicCylinder.SetActive(true);
							// The card type picks both the camera sequence and the animator bool,
							// so these two must stay paired.
							switch(cardsController.cards[cardSelectedNumber].t)
							{
							case Card.type.attack2:{
									
								seq_CamPreparationMagic2.Stop();
								seq_CamPreparationMagic2.Play();
								player1.go.GetComponent<Animator>().SetBool("magic2", true);
								
								
							}break;
							default:{
									
								seq_CamPreparationMagic1.Stop();
								seq_CamPreparationMagic1.Play();
								player1.go.GetComponent<Animator>().SetBool("magic1", true);
								
							}break;
							}
							
							state=stateMachine.magic;
							cardSelected.startDwarfing();
							uiBigCardEnable=false;
							
							// The card is removed last, because every step above looks it up by
							// cardSelectedNumber in the same list.
							cardsController.removeUsedCard(cardSelectedNumber);
							
							
						

						}else{
							return;
						}
						
					}
						else
						{
							print("It's not possible. No enough ki ");
							return;
						}
						
					}
					
			}else{
				cardSelected.startDwarfing();
				uiBigCardEnable=false;
				
			}
			
		}
	}
	/// <summary>
	/// Acts only on a click that hits a GUI element, and the element's name selects the action.
	/// "Special" and any name without a case return with no effect.
	/// </summary>
	void Battle(){
		if (Input.GetMouseButtonDown(0) &&turn &&guilayer.HitTest(Input.mousePosition)!=null){
			string hitObjName=guilayer.HitTest(Input.mousePosition).name;
			switch(hitObjName)
			{
			case "Special":{
				
				//Check if the time is correct, else, return
				return;
				
			}
			
			case "Attack1":{
				seq_CamAttack.Stop();
				seq_CamAttack.Play();
				player1.go.GetComponent<Animator>().SetBool("attack1", true);
				// A basic attack's damage is just the element multiplier from RateOfDamage: 1.5, 1
				// or 0.5.
				damage=RateOfDamage(true);
				print("Basic Attack.\nDamage:"+damage);
			}break;
			
			case "Attack Lightning":{
				
				if(onlyAI){
					// Lightning scales the multiplier by level and doubles it. For example, level
					// 3 with rate 1.5 gives 2 * (3 * 1.5) = 9.
					damage= 2*(player1.level*RateOfDamage(true));
					print("Lightning Strike.\nDamage:"+damage);
				
					FinishTurn();
				}else{
					// When compareElementWith returns 2, player2 is moved to (10000, 10000, 10000)
					// for the lightning sequence and the UI is hidden. SetPlayer2Position later
					// restores the saved pose. Any other result falls back to a basic attack.
					if(player1.compareElementWith(player2)==2)
					{
					
					player2.go.transform.position=new Vector3(10000,10000,10000);
					
					seq_CamPreparationForLightning.Stop();
					seq_CamPreparationForLightning.Play();
					player1.go.GetComponent<Animator>().SetBool("lightning_attack_Starter", true);
					
					ui.SetActive(false);
					}else{
						seq_CamAttack.Stop();
						seq_CamAttack.Play();
						player1.go.GetComponent<Animator>().SetBool("attack1", true);
						damage=RateOfDamage(true);
						print("Basic Attack.\nDamage:"+damage);
					}
					
				}
				
			}break;
			case "Defend":{
				// This path adds one ki with no check against the bar maximum, unlike the ki click
				// in Update.
				if(onlyAI){
				damage=0;
				player1.ki++;
				print("GOOD DEFEND.  ki = "+player1.ki);
					FinishTurn();
				}
				else{
					
					player2.go.transform.position=new Vector3(10000,10000,10000);
					
					seq_CamPreparationForDefend.Stop();
					seq_CamPreparationForDefend.Play();
					player1.go.GetComponent<Animator>().SetBool("defend_Starter", true);
					
				}
				
				// The UI is hidden in both defend branches, including the instant onlyAI one.
				ui.SetActive(false);
			}break;
			
				
			// Slot N responds only when the list holds at least N cards. For example, with 2
			// cards, clicks on card3 to card5 are ignored. Setting uiBigCardEnable sends the
			// following clicks to TouchControllerWhenBigCardIsShown.
			case "card1":{
				
				if(cardsController.cards.Count>0){
					cardSelectedNumber=0;
					cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
					cardSelected.startGrowing();
					uiBigCardEnable=true;
				}
				
			}break;
			
			case "card2":{
				if(cardsController.cards.Count>1){
					cardSelectedNumber=1;
					cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
					cardSelected.startGrowing();
					uiBigCardEnable=true;
				}
			}break;
			
			case "card3":{
				if(cardsController.cards.Count>2){
					cardSelectedNumber=2;
					cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
					cardSelected.startGrowing();
					uiBigCardEnable=true;
				}
			}break;
			
			case "card4":{
				if(cardsController.cards.Count>3){
					cardSelectedNumber=3;
					cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
					cardSelected.startGrowing();
					uiBigCardEnable=true;
				}
			}break;
			
			case "card5":{
				if(cardsController.cards.Count>4){
					cardSelectedNumber=4;
					cardSelected=guilayer.HitTest(Input.mousePosition).GetComponent<cardScript>();
					cardSelected.startGrowing();
					uiBigCardEnable=true;
				}
				
			}break;
			
			// Element buttons map to fixed deck indices, four per element in the order water,
			// fire, metal, wood, earth. Slots 1 and 2 attack, slot 3 heals and slot 4 raises
			// stats. For example, wood3 is 3*4+2 = 14. The deck needs at least 20 entries, and
			// each use needs ki of at least 1.
			case "water1":{
				if(player1.ki>=1){
					//If ki is ok, card usage
					Cards_attack(player1.deck.deck[0]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
				
			case "water2":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[1]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "water3":{
				if(player1.ki>=1){
					Cards_heal(player1.deck.deck[2]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "water4":{
				if(player1.ki>=1){
					Cards_increaseStats(player1.deck.deck[3]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "fire1":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[4]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
					
			case "fire2":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[5]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
						
			case "fire3":{
				if(player1.ki>=1){
					Cards_heal(player1.deck.deck[6]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
						
			case "fire4":{
				if(player1.ki>=1){
					Cards_increaseStats(player1.deck.deck[7]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "metal1":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[8]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "metal2":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[9]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "metal3":{
				if(player1.ki>=1){
					Cards_heal(player1.deck.deck[10]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "metal4":{
				if(player1.ki>=1){
					Cards_increaseStats(player1.deck.deck[11]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "wood1":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[12]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "wood2":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[13]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "wood3":{
				if(player1.ki>=1){
					Cards_heal(player1.deck.deck[14]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "wood4":{
				if(player1.ki>=1){
					Cards_increaseStats(player1.deck.deck[15]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "earth1":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[16]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "earth2":{
				if(player1.ki>=1){
					Cards_attack(player1.deck.deck[17]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "earth3":{
				if(player1.ki>=1){
					Cards_heal(player1.deck.deck[18]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			case "earth4":{
				if(player1.ki>=1){
					Cards_increaseStats(player1.deck.deck[19]);
				}else{
					Debug.Log("It's not possible. No enough ki ");
				}
			}break;
			
			
			default:{
				return;
			}
			}
		}
	}
	/// <summary>
	/// The card methods reset target_AI to none after each use.
	/// </summary>
	enum TargetAI
	{
		none,
		loadKi,
		useCard,
		hit,
		random
	};
	TargetAI target_AI;
	private List<int> bestId=new List<int>();
	int tempEvaluation;
	private int bestEvaluation=2;
	/// <summary>
	/// Logs player2's level and branches on values 1 to 4, with every other level going to default.
	/// FinishTurn is called afterwards for every level.
	/// </summary>
	void Battle_AI(){
		Debug.Log("AI MOVEMENT "+player2.level);
		
		switch(player2.level)
		{
			case 1:
			
			break;
			case 2:
			
			break;
			case 3:
			
			break;
			case 4:
			
			break;
			default:
			
			break;
		}
		
		FinishTurn();
	}
	
	
	/// <summary>
	/// The card computes damage from player1's level, and it receives increasedStats by ref so it
	/// can update that value. Player1 takes on the card's element in the god controller and the
	/// element bar, and spends one ki. Callers check for ki of at least 1 first, so 1 becomes 0. A
	/// negative result is added to health, so damage -2 on health 10 gives 12.
	/// </summary>
	void Cards_attack(Card c)
	{
		damage=c.damage(player1.level,ref player1.increasedStats);
		
		player1.element=c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		player1.ki-=1;
		
		if(damage<0){
			player1.health-=damage;
		}
		Debug.Log("MAGIC CARD. "+c.name+" ki = "+player1.ki+" Damage: "+damage);
		target_AI=TargetAI.none;
	}
	
	/// <summary>
	/// A healing card returns negative damage, which the log prints with the sign flipped as the
	/// cured amount. For example, -3 raises health by 3 and logs "Cured: 3". damage is then zeroed,
	/// so a heal leaves no damage value behind.
	/// </summary>
	void Cards_heal(Card c)
	{
		damage=c.damage(player1.level,ref player1.increasedStats);
		player1.element=c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		player1.health-=damage;
		player1.ki-=1;
		
		Debug.Log("Enemy uses MAGIC CARD:"+c.name+"\nPlayer ki: "+player1.ki+"\nCured: "+(damage*-1));
		damage=0;
		target_AI=TargetAI.none;
	}
	
	/// <summary>
	/// The only effects here are through the ref increasedStats call, the element change and the
	/// one ki spent. damage is zeroed afterwards.
	/// </summary>
	void Cards_increaseStats(Card c)
	{
		damage=c.damage(player1.level,ref player1.increasedStats);
		player1.element=c.e;
		player1._godController.setElement(c.getElementNumber());
		guiPlayer1Element.SetElementTexture(c.getElementNumber());
		player1.ki-=1;
		Debug.Log("Player uses MAGIC CARD:"+c.name+"\nPlayer ki: "+player1.ki+"\nPlayer increases the stats!!!!");
		damage=0;
		target_AI=TargetAI.none;
	}
	
	/// <summary>
	/// Both branches ask player2 how its element compares with player1's, and they give mirrored
	/// multipliers. A result of 0 gives player1 1.5 and player2 0.5. A result of 1 gives 1 to both.
	/// Any other value gives player1 0.5 and player2 1.5.
	/// </summary>
	float RateOfDamage(bool isPlayer1)
	{
		
		if(isPlayer1)
		{
			switch(player2.compareElementWith(player1))
			{
				case 0:
					return 1.5f;
				case 1:
					return 1f;
				default:
					return 0.5f;
			}
		}
		else
		{ 
			switch(player2.compareElementWith(player1))
			{
				case 0:
					return 0.5f;
				case 1:
					return 1f;
				default:
					return 1.5f;
			}
		}
	}
	
	
	/// <summary>
	/// FinishTurn has an empty body, so the calls to it in Battle and Battle_AI leave turn and
	/// state unchanged.
	/// </summary>
	public void FinishTurn(){
	}
	
	public void setAnimatorBool(string s,bool p1=true){
	}
	
	public void lookNextNode(){
	}
	
	
	public void increaseDefendCounter(int value=1){
	}
	
	public void decreaseDefendCounter(int value=5){
	}
	
	
	public void moveCharacterLightning_Left(){
		
	}
	
	public void moveCharacterLightning_Right(){
	}
	
	
	public void onCollisionInLightning(Vector3 pos){
	}
	
	
	
	public void deadOrAliveEventOnSequence(){
	}
	
	public void initPositionOfCharacters(){
		
	}
	
	
	public void lightningEnd(){
	}
	
	public void defendEnding(){
	}
	
	public void endMagic(){
	}
	
	
	public void lightiningInit()
	{
	}
	
	public void defendInit()
	{
	}
	
	
	public void enableDisableGUILayout(){
	}
	
	
	public void DisableMagicCylinder(){
	}
	
	//Called from sequencer...
	public void SetPlayer1Position()
	{
		// Restores the pose captured in Start. This undoes any move made for a sequence.
		player1.go.transform.position=characterInitialPosition[0];
		player1.go.transform.rotation=characterInitialRotation[0];
	}
	
	//Called from sequencer...
	public void SetPlayer2Position()
	{
		// Brings player2 back from the (10000, 10000, 10000) position used by the lightning and
		// defend paths.
		player2.go.transform.position=characterInitialPosition[1];
		player2.go.transform.rotation=characterInitialRotation[1];
	}
}
