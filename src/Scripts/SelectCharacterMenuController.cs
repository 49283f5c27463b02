/*
 * Runs a character-select screen. It builds the list of playable character ids and pairs each one
 * with a rival level read from the persistent game storage. It then keeps the left-side model, the
 * name label, the world background, the three level-map panels and the character wheel in step
 * with the selected position. Init runs from Start and again on each later OnEnable. Prev, Next
 * and ChangeCharacter move currentIndex, repeat the same refresh steps and store the position in
 * LoadMenuInformationStorage, so the menu reopens on the same character. Update reads the mouse
 * and keys and turns the wheel over several frames.
 */
using UnityEngine;

public class SelectCharacterMenuController : MonoBehaviour
{
	public int musicIntensityLevel = 3;
	public GameObject systemInformationCamera;
	public GUILayer guilayer;
	public Transform[] worldButtons = new Transform[3]; 
	/// <summary>
	/// Indexed by character id, that is by the values held in characters_available, not by menu
	/// position.
	/// </summary>
	public string[] godNames = new string[13];
	/// <summary>
	/// Indexed by menu position (currentIndex); ShowCurrentWorldMenu snaps the wheel to the entry
	/// for the selected position.
	/// </summary>
	public Quaternion[] wheelRotations;
	public GameObject wheelCharacters;
	public Texture2D[] backgroundWorlds = new Texture2D[3];
	public WheelLocked wheelLocks;
	public Transform arrow;
	public GUIText characterName;
	public GUITexture backgroundTexture;
	public LevelsMapMenu[] levelsMapMenu = new LevelsMapMenu[3];
	/// <summary>
	/// Which of the three world panels is shown; ShowWorldMenu wraps it back into 0..2.
	/// </summary>
	private int indexMapMenu;
	public GameObject[] leftCharacters;
	/// <summary>
	/// Character ids in menu order; Init replaces the inspector values with the storage's ordered
	/// list when playerPrefsCharacters is set.
	/// </summary>
	public int[] characters_available;
	/// <summary>
	/// Parallel to characters_available: entry i is the stored progress level of character
	/// characters_available[i], used as that character's rival.
	/// </summary>
	private int[] rivalsIndex;
	private gameSystemInformationStorage gameStorage;
	private levelInformation informationStorage;
	private LoadMenuInformationStorage loadMenuInformationStorage;
	/// <summary>
	/// A position in characters_available, not a character id; -1 until Init reads the saved
	/// position.
	/// </summary>
	private int currentIndex = -1;
	public GameObject mainMenuGameObject;
	public bool playerPrefsCharacters;
	/// <summary>
	/// OnEnable fires before Start on the first activation, so this flag keeps Init from running
	/// there. Start runs it instead, and later re-enables run it again to pick up changed progress.
	/// </summary>
	private bool firstTimeDone;
	public float wheelSpeed = 1.0f;
	public bool wheelRotating = false;
	/// <summary>
	/// Wheel rotation when the current turn began; Update measures the turned angle against it.
	/// </summary>
	private Quaternion rotationOrigin;
	private bool isRotatingToPrevious;
	// Use this for initialization
	void Start () 
	{
		systemInformationCamera.SetActive(true);
		Init();
		firstTimeDone = true;
	}
	public void OnEnable()
	{
		// Any exception from the tag lookup or the intensity call is discarded, so the menu still
		// opens when no object carries that tag.
		try
		{
			GameObject go = GameObject.FindGameObjectWithTag("DynamicSoundController");
			DynamicSoundtrackController dsc = go.GetComponent<DynamicSoundtrackController>();
			dsc.SetIntensity(musicIntensityLevel);
		}
		catch(System.Exception e){}
		
		if(firstTimeDone)
		{
			Init();
		}
	}
	public void Init()
	{
		loadMenuInformationStorage = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
		currentIndex = loadMenuInformationStorage.GetCharacterInSelectMenu();
		// A negative stored position means none was saved yet; it defaults to the first character
		// and writes that back.
		if(currentIndex < 0)
		{
			currentIndex = 0;
			loadMenuInformationStorage.SetCharacterInSelectMenu(currentIndex);
		}
		gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		if(playerPrefsCharacters)
		{
			characters_available = gameStorage.GetCharacterAvailableIndex();
		}
		informationStorage = GameObject.Find("levelInformationStorage_Spawn").GetComponent<levelInformation>();
		rivalsIndex = new int[characters_available.Length];
		
		// A character's rival is its own progress level. If that level equals its own id, its
		// progress is advanced once. For example, character 4 at level 4 goes through
		// NextLevel(4), which moves its progress to 5 (below 13), so its rival becomes 5.
		for(int i = 0; i < rivalsIndex.Length; i++)
		{
			rivalsIndex[i] = gameStorage.GetLevelWhereCharacterIs( characters_available[i] ) ;
			if(rivalsIndex[i] == characters_available[i])
			{
				gameStorage.NextLevel(characters_available[i]);
				rivalsIndex[i] =  gameStorage.GetLevelWhereCharacterIs( characters_available[i] ) ;
			}
		}
		
		// leftCharacters is indexed by character id. rivalsIndex must be filled before
		// ShowCurrentWorldMenu, which reads it.
		leftCharacters[ characters_available[ currentIndex ] ].SetActive(true);
		ShowCurrentWorldMenu();
		
		informationStorage.setCharacters( characters_available[ currentIndex ], rivalsIndex[ currentIndex ]);
		print("Character :" + characters_available[ currentIndex ] + "     VS      Enemy :"  + rivalsIndex[ currentIndex ]) ;
		
		LoadMaps( rivalsIndex[ currentIndex ] );
		
		characterName.text = "" + godNames[ characters_available[ currentIndex ] ];
		print("characters available" + characters_available.Length); 
		// WheelLocked hides the first N lock objects and shows the rest, N being the count of
		// available characters.
		wheelLocks.SetEnable( characters_available.Length );
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.R))
		{
			print("" + wheelCharacters.transform.rotation.x + " - " + wheelCharacters.transform.rotation.y + " - " + wheelCharacters.transform.rotation.z + " - " + wheelCharacters.transform.rotation.w);
		}
		// Up and Down start a wheel turn and apply the first frame's step at once; the block below
		// continues it.
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			RotateWheelToNext();
			isRotatingToPrevious = false;
			wheelCharacters.transform.Rotate(0, wheelSpeed * Time.deltaTime, 0);
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			RotateWheelToPrevious();
			isRotatingToPrevious = true;
			wheelCharacters.transform.Rotate(0, wheelSpeed * -1.0f * Time.deltaTime, 0);
		}
		
		
		if(wheelRotating)
		{
			// Each frame turns the wheel wheelSpeed * deltaTime degrees until it is 27.7 degrees
			// from rotationOrigin. With wheelSpeed 100 and 0.02 s frames, that is 2 degrees a
			// frame, so the turn passes 27.7 after about 14 frames.
			if(Mathf.Abs(Quaternion.Angle(wheelCharacters.transform.rotation, rotationOrigin)) < 27.7f ) 
			{
				if(isRotatingToPrevious)
				{			
					wheelCharacters.transform.Rotate(0, wheelSpeed * -1.0f * Time.deltaTime, 0);
				}
				else
				{
					wheelCharacters.transform.Rotate(0, wheelSpeed * Time.deltaTime, 0);
				}
			}
			else
			{
				wheelRotating = false;
			}
		}
		
		// A left click first raycasts into the 3D scene for a wheel element, then tests the GUI
		// layer for a named button.
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
     		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
    		 if (Physics.Raycast(ray, out hit))
			 {
				print("HITTED" + hit.transform.name);
				// WheelElements enable their colliders only near a reference point, so only the
				// element resting there can be hit.
				WheelElements we = hit.transform.GetComponent<WheelElements>();
				if(we != null)
				{
					print("there is element");
					// The element id is passed as a menu position, not as a character id.
					ChangeCharacter(we.id);
					MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
				}
			 }
			if(guilayer.HitTest(Input.mousePosition) != null)
			{
				string buttonName = guilayer.HitTest(Input.mousePosition).name;
				switch(buttonName)
				{
				 	case "GUI_Up":
						break;
					case "GUI_Down":
						break;
					// The next and prev arrows step the world panel; ShowWorldMenu wraps the value
					// when it leaves 0..2.
					case "GUI_next":
						indexMapMenu++;
						ShowWorldMenu();
						break;
					case "GUI_prev":
						indexMapMenu--;
						ShowWorldMenu();
						break;
					case "GUI_Asgard":
						// A direct world button switches panels only while none of the three
						// panels is fading in or out.
						if(( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 1 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[1].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 2 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[2].GetState() != ExchangeMenuState.fadeOut ))
						{
							indexMapMenu = 0;
							ShowWorldMenu();
						}
						break;
					case "GUI_Nile":
						if(( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 1 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[1].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 2 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[2].GetState() != ExchangeMenuState.fadeOut ))
						{
							indexMapMenu = 1;
							ShowWorldMenu();
						}
						break;
					case "GUI_Olympus":
						if(( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[0].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 1 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[1].GetState() != ExchangeMenuState.fadeOut )
						&& ( levelsMapMenu[ 2 ].GetState() != ExchangeMenuState.fadeIn ) && ( levelsMapMenu[2].GetState() != ExchangeMenuState.fadeOut ))
						{
							indexMapMenu = 2;
							ShowWorldMenu();
						}
						break;
					// Back hides this character's model, reactivates and re-inits the main menu,
					// then deactivates this menu's parent object.
					case "GUI_Back":
						leftCharacters[ characters_available[ currentIndex ] ].SetActive(false);
						mainMenuGameObject.SetActive(true);
						GameObject.Find("menu_spawn").GetComponent<Menu3>().init();
						transform.parent.gameObject.SetActive(false);
						MyAudioController.instance.PlaySound(Sounds.MI_BackButton);
						break;
					case "GUI_play":
						break;
					default:
						break;
				}	
			}
		}
		
		if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			Prev();
		}
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			Next();
		}
		// G advances the current character's stored progress; rivalsIndex keeps its old value
		// until Init runs again.
		if(Input.GetKeyDown(KeyCode.G))
		{
			print("Current Index " + currentIndex);
			gameStorage.NextLevel(characters_available[currentIndex]);
		}
		if(Input.GetKeyDown(KeyCode.DownArrow) && !wheelRotating)
		{
			RotateWheelToPrevious();
		}
		if(Input.GetKeyDown(KeyCode.UpArrow) && !wheelRotating)
		{
			RotateWheelToNext();
		}
		
	}
	public void Prev()
	{
		// While any map panel is fading, nothing changes and no sound plays.
		for(int i = 0; i < levelsMapMenu.Length; i++)
		{
			if( levelsMapMenu[i].IsFading() )
			{
				return;
			}
		}
		// With a single character, only the sound plays. Otherwise the position wraps, so position
		// 0 of three goes to 2.
		if(characters_available.Length != 1)
		{		
			leftCharacters[characters_available[currentIndex]].SetActive(false);
			if(currentIndex > 0)
			{
				currentIndex--;	
			}
			else
			{
				currentIndex = characters_available.Length -1;
			}
			leftCharacters[characters_available[currentIndex]].SetActive(true);
			ShowCurrentWorldMenu();
			// CheckBackgroundWorlds calls ShowCurrentWorldMenu again, so the panel and wheel are
			// refreshed twice.
			CheckBackgroundWorlds();
			informationStorage.setCharacters( characters_available[ currentIndex ], rivalsIndex[ currentIndex ] );
			LoadMaps( rivalsIndex[ currentIndex ] );
			characterName.text = "" + godNames[ characters_available[ currentIndex ] ];
			// Saving the position lets the next Init reopen on this character.
			loadMenuInformationStorage.SetCharacterInSelectMenu(currentIndex);
		}
		MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Left);
	}
	public void Next()
	{
		for(int i = 0; i < levelsMapMenu.Length; i++)
		{
			if( levelsMapMenu[i].IsFading() )
			{
				return;
			}
		}
		if(characters_available.Length != 1)
		{
			print("next");
			leftCharacters[ characters_available[currentIndex] ].SetActive(false);
			// Wraps from the last position back to 0; with three characters, 2 becomes 0.
			if(currentIndex < characters_available.Length -1 )
			{
				currentIndex++;	
			}
			else
			{
				currentIndex = 0;
			}
			leftCharacters[ characters_available[currentIndex] ].SetActive(true);
			ShowCurrentWorldMenu();
			CheckBackgroundWorlds();
			informationStorage.setCharacters( characters_available[ currentIndex ], rivalsIndex[ currentIndex ] );
			LoadMaps( rivalsIndex[ currentIndex ] );
			characterName.text = "" + godNames[ characters_available[ currentIndex ] ];
			loadMenuInformationStorage.SetCharacterInSelectMenu(currentIndex);
		}
		
		MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Right);
	}
	public void ChangeCharacter(int newCharacterId)
	{
		for(int i = 0; i < levelsMapMenu.Length; i++)
		{
			if( levelsMapMenu[i].IsFading() )
			{
				return;
			}
		}
		print("NCID: " + newCharacterId);
		// Accepts only ids below the list length; the id becomes the new menu position directly.
		if(characters_available.Length > newCharacterId )
		{
			leftCharacters[ characters_available[currentIndex] ].SetActive(false);
			currentIndex = newCharacterId;
			leftCharacters[ characters_available[currentIndex] ].SetActive(true);
			ShowCurrentWorldMenu();
			CheckBackgroundWorlds();
			informationStorage.setCharacters( characters_available[ currentIndex ], rivalsIndex[ currentIndex ] );
			LoadMaps( rivalsIndex[ currentIndex ] );
			characterName.text = "" + godNames[ characters_available[ currentIndex ] ];
			loadMenuInformationStorage.SetCharacterInSelectMenu(currentIndex);
		}
	}
	public void RotateWheelToNext()
	{
		// A request made while a turn is running keeps that turn's origin and direction, but the
		// sound still plays.
		if(!wheelRotating)
		{
			wheelRotating = true;
			rotationOrigin = wheelCharacters.transform.rotation;
			isRotatingToPrevious = false;
		}
		
		MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Up);
	}
	public void RotateWheelToPrevious()
	{
		if(!wheelRotating)
		{
			wheelRotating = true;
			rotationOrigin = wheelCharacters.transform.rotation;
			isRotatingToPrevious = true;
		}
		MyAudioController.instance.PlaySound(Sounds.M_Character_Select_Down);
	}
	private void CheckBackgroundWorlds()
	{
		print("currentIndex: " + characters_available[ currentIndex ]);
		// The background is chosen from the character id: 0–3 use backgroundWorlds[0], 4–8 use [1]
		// and 9 or more use [2]. For example, id 6 gets backgroundWorlds[1].
		if(characters_available[ currentIndex ] < 4 )
		{
			backgroundTexture.texture = backgroundWorlds[0];
		}
		else if(characters_available[ currentIndex ] < 9 )
		{
			backgroundTexture.texture = backgroundWorlds[1];
		}
		else if(characters_available[ currentIndex ] >= 9 )
		{
			backgroundTexture.texture = backgroundWorlds[2];
		}
		
		ShowCurrentWorldMenu();
	}
	private void ShowCurrentWorldMenu()
	{
		// Applies the same thresholds to the rival level to pick the panel, moves the arrow to
		// that world's button and snaps the wheel to the preset rotation for the current position.
		if(rivalsIndex[ currentIndex ] < 4 )
		{
			indexMapMenu = 0;
			levelsMapMenu[0].Show();	
			levelsMapMenu[1].Hide();
			levelsMapMenu[2].Hide();
		}
		else if(rivalsIndex[ currentIndex ] < 9 )
		{
			indexMapMenu = 1;
			levelsMapMenu[0].Hide();
			levelsMapMenu[1].Show();
			levelsMapMenu[2].Hide();
		}
		else if(rivalsIndex[ currentIndex ] >= 9 )
		{
			indexMapMenu = 2;
			levelsMapMenu[0].Hide();
			levelsMapMenu[1].Hide();
			levelsMapMenu[2].Show();
		}
		arrow.position = worldButtons[ indexMapMenu ].position;
		
		wheelCharacters.transform.rotation = wheelRotations[ currentIndex ];
	}
	private void ShowWorldMenu()
	{
		// Wraps the panel index: 3 becomes 0 and -1 becomes 2.
		if(indexMapMenu > 2)
		{
			indexMapMenu = 0;
		}
		else if(indexMapMenu < 0)
		{
			indexMapMenu = 2;
		}
		
		arrow.position = worldButtons[ indexMapMenu ].position;
		
		if(indexMapMenu == 0)
		{
			levelsMapMenu[1].Hide();
			levelsMapMenu[2].Hide();
			levelsMapMenu[0].Show();
		}
		else if(indexMapMenu == 1)
		{
			levelsMapMenu[0].Hide();
			levelsMapMenu[2].Hide();
			levelsMapMenu[1].Show();
		}
		else if(indexMapMenu == 2)
		{
			levelsMapMenu[0].Hide();
			levelsMapMenu[1].Hide();
			levelsMapMenu[2].Show();
		}
	}
	private void LoadMaps( int level )
	{
		// Every panel loads maps for the same rival level and the current character id.
		for(int j = 0; j < levelsMapMenu.Length; j++)
		{
			levelsMapMenu[j].LoadCurrentMap( level, characters_available[ currentIndex ] );
		}
	}
}
