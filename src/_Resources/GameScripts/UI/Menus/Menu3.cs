/*
 * Main menu controller that sends clicks on GUI elements, hit-tested through guiCamera's GUILayer,
 * to play, shop, options, cards, characters, tutorial and debug actions. It switches screens by
 * activating another menu object and deactivating this object's parent. Update runs a state
 * machine over listening, animating, tutorialLanguage and exit, and while a pop-up is open only
 * that pop-up's buttons respond. Play needs a press and a release on the same button, linked
 * through op. It then counts down two seconds while the character attacks, before the character
 * selection menu opens. OnEnable shows the minotaur and axe and sets the music intensity;
 * OnDisable hides the minotaur.
 */
using UnityEngine;

public class Menu3 : MonoBehaviour {

    public GameObject systemInformationCamera;

    public GameObject minotaur;
	public GameObject axe;
    public GameObject guiCamera;
    private GUILayer guilayer;

    /// <summary>
    /// Passed to the soundtrack controller every time this menu is enabled.
    /// </summary>
    public int musicIntensityLevel = 2;

    /// <summary>
    /// Holds 1 between a press on the Play button and its release; every release resets it.
    /// </summary>
    private int op;
    /// <summary>
    /// Shared timer: in listening it times the Idle and IdleLook switch, and in animating it times
    /// the delay before the character selection menu opens.
    /// </summary>
    private float countDown;
    public float menuCountDownTime = 10.0f;
    private menu2_state state;
	/// <summary>
	/// Difficulty passed to informationStorage, cycling from 1 to 4; it starts at 1 for each new
	/// instance because Start sends it on.
	/// </summary>
	private int levelCounter = 1;

    public GameObject character;

    /// <summary>
    /// These three are shown again whenever a pop-up is cancelled or the options or back text is
    /// chosen.
    /// </summary>
    public GUITexture guiButton1;
    public GUITexture guiButton2;
    public GUITexture guiButton3;

    public GUIText guiButton4;
	public GUIText guiButton5;
    public GUIText guiButton6;
    public GUIText guiButton7;
    public GUIText guiButton8;
	public GUIText guiButton8_1;

    /// <summary>
    /// The shop button shows and hides guiButton9 and guiButton10 together.
    /// </summary>
    public GameObject guiButton9;
    public GameObject guiButton10;
    public GUIText guiButton11;
    
    public GameObject optionsParent;
    
    public Material sky;

    public GameObject selectCharacerMenu;
    public GameObject shopMenu;
    public GameObject cardsMenu;
    public GameObject shopCharactersMenu;    
    private levelInformation informationStorage;
    private gameSystemInformationStorage gameStorage;
	public VolumeButtonController _volumeButtonController;

    public GameObject popUpExit;
    public GameObject popUpTutorialLanguage;
    
    public bool betaTestersGift = false;

    /// <summary>
    /// Runs on every activation, including a return from another menu, so the minotaur, axe and
    /// music intensity are set again each time.
    /// </summary>
    void OnEnable()
    {
        minotaur.SetActive(true);
        axe.SetActive(true);
        setMusicIntensity();
    }

    void OnDisable()
    {
        try
        {
            minotaur.SetActive(false);
        }
        catch
        {
            // Do nothing. 
            // Esto lo ponemos asi porque en la primera vez que se ejecuta
            // el minotauro todavia no existe. 
            // Intentar deshabilitarlo falla y pasa por aqui.
        }
    }
    
    void Start ()
	{
        systemInformationCamera.SetActive(true);
        RenderSettings.skybox = sky;
        guilayer = guiCamera.GetComponent<GUILayer>();
        state = menu2_state.listening;
        countDown = menuCountDownTime;
        // Font size is one sixteenth of the screen width, as in Menu2: 1024 pixels gives 64.
        float sizeTemplate = Screen.width*8f/128f;
        guiButton4.fontSize = (int)sizeTemplate;
        guiButton5.fontSize = (int)sizeTemplate;
        guiButton6.fontSize = (int)sizeTemplate; 

        informationStorage = GameObject.Find("levelInformationStorage_Spawn").GetComponent<levelInformation>();
        // Sends the same value for both parameters; levelCounter is 1 at this point.
        informationStorage.setLevels(levelCounter, levelCounter);

        gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
        gameStorage.uiCoins.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns to listening with a full timer and no pending press.
    /// </summary>
    public void init()
    {
        state = menu2_state.listening;
        countDown = menuCountDownTime;
        op = 0;
    }
    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
        	// Tutorial language pop-up: only Cancel, Spanish and English react, and every other
        	// element is ignored until Cancel.
        	case menu2_state.tutorialLanguage:

                if (Input.GetMouseButtonDown(0))
                {

                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "ButtonCancel":

                                guiButton1.gameObject.SetActive(true);
                                guiButton2.gameObject.SetActive(true);
                                guiButton3.gameObject.SetActive(true);

                                popUpTutorialLanguage.SetActive(false); 
                                state = menu2_state.listening;
                                // isFirstTimePlayed reads as 1 when unset, so on a first run the
                                // options panel stays hidden after Cancel; otherwise it is shown
                                // again.
                                if(PlayerPrefs.GetInt("isFirstTimePlayed", 1) != 1)
                                    optionsParent.SetActive(true);

                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                break;
                            case "Spanish":
                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                // Spanish loads "Tutorial1_SP" and English loads "Tutorial1";
                                // neither choice changes isFirstTimePlayed here.
                                Application.LoadLevel("Tutorial1_SP");
                                break;
                            case "English":
                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                Application.LoadLevel("Tutorial1");
                                break;
                        }
                    }
                }
        		break;
        	// Exit confirmation: Cancel goes back to listening, and OK quits the application.
        	case menu2_state.exit:

                if (Input.GetMouseButtonDown(0))
                {
                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "ButtonCancel":

                                guiButton1.gameObject.SetActive(true);
                                guiButton2.gameObject.SetActive(true);
                                guiButton3.gameObject.SetActive(true);

                                popUpExit.SetActive(false);
                                state = menu2_state.listening;

                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                break;
                            case "ButtonOK":
                                Application.Quit();
                                break;
                        }
                    }
                }
        		break;
            case menu2_state.animating:
                countDown -= Time.deltaTime;
                if (countDown < 0)
                {
                	// After two seconds the selection menu is shown; deactivating the parent also
                	// deactivates this object, so Update stops running.
                	selectCharacerMenu.SetActive(true);
                	transform.parent.gameObject.SetActive(false);
                }
                break;
            case menu2_state.listening:
                countDown -= Time.deltaTime;
                if (countDown < 0)
                {
                    // Same Idle and IdleLook alternation as in listening in Menu2, using the
                    // shared countDown.
                    if (character.animation.IsPlaying("Idle"))
                    {                        
                        character.animation.CrossFade("IdleLook");
                        countDown = 5.208f;
                    }
                    else
                    {
                        character.animation.CrossFade("Idle");
                        countDown = menuCountDownTime;
                    }
                }
                if (Input.GetMouseButtonDown(0))
                {

                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                    	print("touched: " + guilayer.HitTest(Input.mousePosition).name);
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "GUI_Play_Button":
                                print("playerprefs= " + PlayerPrefs.GetInt("isFirstTimePlayed", 1));
                                // Because the default is 1, a first Play opens the tutorial
                                // language pop-up instead of arming the press; only a stored value
                                // other than 1 sets op.
                                if(PlayerPrefs.GetInt("isFirstTimePlayed", 1) == 1)
                                {
                                    popUpTutorialLanguage.SetActive(true);
                                    state = menu2_state.tutorialLanguage;
                                    optionsParent.SetActive(false);
                                }
                                else
                                {
                                    op = 1;

                                    MyAudioController.instance.PlaySound(Sounds.MI_StartButton, 0.5f);
                                }
                                    
                                break;
                            case "GUI_Shop_Button":
                                // Shows both shop sub-buttons when they are hidden; otherwise it
                                // asks each buttonsAnimation to close rather than deactivating
                                // them directly.
                                if (!guiButton9.activeSelf)
                                {
                                    guiButton9.SetActive(true);
                                    guiButton10.SetActive(true);
                                    MyAudioController.instance.PlaySound(Sounds.MI_Inventory_Open);
                                }
                                else
                                {
                                    guiButton9.GetComponent<buttonsAnimation>().closing();
                                    guiButton10.GetComponent<buttonsAnimation>().closing();
                                    MyAudioController.instance.PlaySound(Sounds.MI_Inventory_Close);
                                }
                                optionsParent.SetActive(false);
                                break;

                            case "GUI_Options_Button":
                            	guiButton1.gameObject.SetActive(true);
                                guiButton2.gameObject.SetActive(true);
                                guiButton3.gameObject.SetActive(true);
                                guiButton9.SetActive(false);
                                guiButton10.SetActive(false);

                                // Shows guiButton11 and the options panel if either one is hidden,
                                // and hides both only when both are showing.
                                if (!guiButton11.gameObject.activeSelf || !optionsParent.activeSelf)
                                {
                                    guiButton11.gameObject.SetActive(true);
                                    optionsParent.SetActive(true);
                                }
                                else
                                {
                                    guiButton11.gameObject.SetActive(false);
                                    optionsParent.SetActive(false);


                                }
                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                break;

                            case "GUI_Cards_Button":
                                cardsMenu.SetActive(true);
                                // The cards menu is activated first, then deactivating the parent
                                // hides this menu.
                                transform.parent.gameObject.SetActive(false);
                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                break;

                            case "GUI_Characters_Button":
                                shopCharactersMenu.SetActive(true);
                                transform.parent.gameObject.SetActive(false);
                                // This find comes after shopCharactersMenu is activated, because
                                // GameObject.Find returns only active objects.
                                GameObject.Find("CharacterMenuSpawn").GetComponent<characterShopScript>().init();
                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                                break;

                            case "GUI Text - Difficulty":
                                // Cycles 1, 2, 3, 4, then back to 1: from 3 it becomes 4, and from
                                // 4 the else branch sets 1.
                                if (levelCounter < 4)
                                {
                                    levelCounter++;
                                }
                                else
                                {
                                    levelCounter = 1;
                                }
                                informationStorage.setLevels(levelCounter, levelCounter);

                                break;

                            case "GUI Text - Back":
                                guiButton1.gameObject.SetActive(true);
                                guiButton2.gameObject.SetActive(true);
                                guiButton3.gameObject.SetActive(true);
                                guiButton9.SetActive(false);
                                guiButton10.SetActive(false);
                                guiButton11.gameObject.SetActive(false);
                                optionsParent.SetActive(false);

                                break;

                            // Removes the card progress keys, one level key and five sub-level
                            // keys; other saved data is kept.
                            case "GUI Text - CleanCards":
                                PlayerPrefs.DeleteKey("CardsLevel");
                                PlayerPrefs.DeleteKey("CardsSubLevel1");
                                PlayerPrefs.DeleteKey("CardsSubLevel2");
                                PlayerPrefs.DeleteKey("CardsSubLevel3");
                                PlayerPrefs.DeleteKey("CardsSubLevel4");
                                PlayerPrefs.DeleteKey("CardsSubLevel5");
                                break;

                            case "GUI Text - CleanAll":
                                // Deletes every PlayerPrefs key, including isFirstTimePlayed, so
                                // the next Play opens the tutorial pop-up again.
                                PlayerPrefs.DeleteAll();
                                break;

                            case "GUI Text - AddCoins":
                                gameStorage.AddCoins(1000, true, false, true);                            
                                break;

                            case "GUI Text -Unlock_______________":
							print("NO TUTORIAL");
							// Marking the tutorial as played makes later Play presses skip the
							// language pop-up.
							PlayerPrefs.SetInt("isFirstTimePlayed", 0);
                                gameStorage.UnlockCharacter(2);

                                break;

                            case "GUI Text - AddAmbrosia":
                                gameStorage.AddAmbrosia(10, true, false);
                                break;

                            case "GUI Text - Play tutorial":
                            	// Loads the English tutorial directly, without the language
                            	// pop-up.
                            	Application.LoadLevel("Tutorial1");
                            	break;

                            case "TutorialButton":
                                popUpTutorialLanguage.SetActive(true);
                                state = menu2_state.tutorialLanguage;
                                optionsParent.SetActive(false);

                                MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);

                            	break;

                            case "guiVolume-":
								_volumeButtonController.VolumeLess();
                                
                                MyAudioController.instance.PlaySound(Sounds.MI_Slider_Increment);

                                break;

                            case "guiVolume+":
								_volumeButtonController.VolumeMore();
                                
                                MyAudioController.instance.PlaySound(Sounds.MI_Slider_Increment);

                                break;
                            // Opens the exit confirmation; from the next frame Update handles only
                            // its two buttons.
                            case "GUI_Back":
                                popUpExit.SetActive(true);
                                optionsParent.SetActive(false);
                                state = menu2_state.exit;

                                MyAudioController.instance.PlaySound(Sounds.MI_BackButton);
                                
                                break;

                            default:
                                break;
                        }
                    }
                }
                
                if (Input.GetMouseButtonUp(0))
                {
                    if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
                    {
                        switch (guilayer.HitTest(Input.mousePosition).name)
                        {  //check each of the gui objects name
                            case "GUI_Play_Button":
                                // Only a release that follows a press on Play, when op is 1,
                                // starts the attack; the op reset below clears any press released
                                // elsewhere.
                                if (op == 1)
                                {
                                    countDown = 2.0f;
                                    state = menu2_state.animating;
                                    if (character.animation.IsPlaying("Idle"))
                                    {

                                        character.animation.PlayQueued("Attack", QueueMode.PlayNow);
                                    }
                                    else
                                    {
                                        character.animation.PlayQueued("Attack", QueueMode.CompleteOthers);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    op = 0;
                }
                break;
            default:
                break;
        }

    }

    public menu2_state GetState()
    {
        return state;
    }

    void setMusicIntensity()
    {
        // The soundtrack controller is found by tag on every enable, so an object with that tag
        // must exist whenever this menu becomes active.
        GameObject DynamicSoundController = GameObject.FindGameObjectWithTag("DynamicSoundController");

        DynamicSoundtrackController _dynamicSoundtrackController = DynamicSoundController.GetComponent<DynamicSoundtrackController>();

        _dynamicSoundtrackController.SetIntensity(musicIntensityLevel);
    }
}
