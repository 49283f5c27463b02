/*
 * Runs a selection screen like Menu1a that also shows a world background and flag for each side
 * and sets music intensity when enabled. Start reads the roster from gameSystemInformationStorage
 * only when playerPrefsCharacters is set, and asks the storage for each character's rival. When a
 * rival equals the character itself, Start calls NextLevel and reads the rival again. Every step,
 * and init, calls checkBackgroundWorlds, which picks one of three backgrounds and flags per side
 * by id: below 4, 4 to 8, or 9 and up. init repeats the setup on later returns to this screen once
 * Start has run, and OnEnable sends musicIntensityLevel to the tagged DynamicSoundtrackController.
 */
using UnityEngine;

public class Menu1a1 : MonoBehaviour {

    // This is a reference to the camera's GUILayer.
    // We use it to find objects on the screeen when the user clicks.
    GUILayer guilayer;

    /// <summary>
    /// Triples per side; checkBackgroundWorlds keeps exactly one of each triple active.
    /// </summary>
    public GameObject leftBackgroundGO1;
    public GameObject leftBackgroundGO2;
    public GameObject leftBackgroundGO3;
    public GameObject rightBackgroundGO1;
    public GameObject rightBackgroundGO2;
    public GameObject rightBackgroundGO3;
    public GameObject leftFlag1;
    public GameObject leftFlag2;
    public GameObject leftFlag3;
    public GameObject rightFlag1;
    public GameObject rightFlag2;
    public GameObject rightFlag3;
    
    public GameObject[] leftCharacters;
    public GameObject[] rightCharacters;
    
    /// <summary>
    /// Used as set in the inspector unless playerPrefsCharacters replaces it in Start or init.
    /// </summary>
    public int[] characters_available;
    public int[] levelOfCharacters_available;
    private int[] rivalsIndex;
    private int currentIndex;


    private gameSystemInformationStorage gameStorage;
    // Where the gameObject
    private levelInformation informationStorage;
    
    public GameObject mainMenuGameObject;

    /// <summary>
    /// When false, the inspector list is used unchanged.
    /// </summary>
    public bool playerPrefsCharacters = false;
    /// <summary>
    /// Set at the end of Start so init does nothing before Start has built the arrays.
    /// </summary>
    bool firstTimeDone = false;
    
    //Music purposes
    public int musicIntensityLevel = 3;


    
    // Initializations
    void Start() {
        gameStorage = GameObject.Find ("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();

        if (playerPrefsCharacters)
        {
            characters_available = gameStorage.GetCharacterAvailableIndex();
        }
        
        levelOfCharacters_available = new int[characters_available.Length];
        for (int i = 0; i < characters_available.Length; i++)
        {
            levelOfCharacters_available[i] = 1;
        }
        
        informationStorage = GameObject.Find ("levelInformationStorage_Spawn").GetComponent<levelInformation>();
        
        // Retrieve the GUILayer:
        guilayer = Camera.main.GetComponent< GUILayer >();
        
        rivalsIndex = new int[characters_available.Length];
        for (int i = 0; i < rivalsIndex.Length; i++)
        {
            rivalsIndex[i] = gameStorage.GetLevelWhereCharacterIs(characters_available[i]);

            // When the storage gives a character itself as rival, NextLevel is called with -1 and
            // the rival is read once more. That second value is used without another check.
            if (rivalsIndex[i] == characters_available[i])
            {
                gameStorage.NextLevel(characters_available[i], -1);
                rivalsIndex[i] = gameStorage.GetLevelWhereCharacterIs(characters_available[i]);
            }
        }
        
        leftCharacters[characters_available[currentIndex]].SetActive(true);
        rightCharacters[rivalsIndex[currentIndex]].SetActive(true);
        // Runs after the pair is shown so the backgrounds match currentIndex.
        checkBackgroundWorlds();
        
        informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        
        print("Character :" + characters_available[currentIndex] + "     VS      Enemy :" + rivalsIndex[currentIndex]);

        firstTimeDone = true;
    }
    
    // Each frame, respond to keys and mouse clicks
    void Update() {
        
        if (Input.GetMouseButtonDown(0))
        {
            
            if(guilayer.HitTest(Input.mousePosition) != null){
                
                string n = guilayer.HitTest(Input.mousePosition).name;
                switch(n)
                {
                    case "GUI_next":
                        next();
                        break;
                    case "GUI_prev":
                        prev();
                        break;
                    case "GUI_Back":
                        // Back hides the current pair before leaving, so init can show a pair
                        // cleanly on the next visit.
                        leftCharacters[characters_available[currentIndex]].SetActive(false);
                        rightCharacters[rivalsIndex[currentIndex]].SetActive(false);

                        mainMenuGameObject.SetActive(true);
                        GameObject.Find("menu_spawn").GetComponent<Menu3>().init();
                        transform.parent.gameObject.SetActive(false);
                        break;
                    case "GUI_play":
                        //We destroy previous background music (since we are going to change between many scenes)
                        Destroy(GameObject.Find("Audio Background"));
                        
                        gameStorage.uiCoins.gameObject.SetActive(false);
                        
                        Application.LoadLevel("BattleMode");
                        break;
                }
            }
        }
        
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            prev();
        if (Input.GetKeyDown(KeyCode.RightArrow))
            next();
    }
    
    
    public void prev()
    {
        if (characters_available.Length != 1)
        {
            leftCharacters[characters_available[currentIndex]].SetActive(false);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(false);
            
            if (currentIndex > 0)
            {
                currentIndex--;
            }
            else
            {
                currentIndex = characters_available.Length - 1;
            }
            
            leftCharacters[characters_available[currentIndex]].SetActive(true);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(true);

            // Backgrounds are refreshed to follow the new pair.
            checkBackgroundWorlds();
            
            informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        }
    }
    
    public void next()
    {
        if (characters_available.Length != 1)
        {
            print ("next");
            leftCharacters[characters_available[currentIndex]].SetActive(false);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(false);
            
            // Wraps from the last entry back to 0; with 3 entries, 2 goes to 0.
            if (currentIndex < characters_available.Length - 1)
            {
                currentIndex++;
            }
            else
            {
                currentIndex = 0;
            }
            
            leftCharacters[characters_available[currentIndex]].SetActive(true);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(true);

            checkBackgroundWorlds();
            informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        }
    }

    /// <summary>
    /// Example: character 5 against rival 10 shows the second left background and flag and the
    /// third right ones. The final else-if test always holds once it is reached.
    /// </summary>
    private void checkBackgroundWorlds()
    {
        print ("currentIndex: " + characters_available[currentIndex]);
        if (characters_available[currentIndex] < 4)
        {
            leftBackgroundGO1.SetActive(true);
            leftBackgroundGO2.SetActive(false);
            leftBackgroundGO3.SetActive(false);

            leftFlag1.SetActive(true);
            leftFlag2.SetActive(false);
            leftFlag3.SetActive(false);
        }
        else if (characters_available[currentIndex] < 9)
        {
            leftBackgroundGO1.SetActive(false);
            leftBackgroundGO2.SetActive(true);
            leftBackgroundGO3.SetActive(false);
            
            leftFlag1.SetActive(false);
            leftFlag2.SetActive(true);
            leftFlag3.SetActive(false);
        }
        else if (characters_available[currentIndex] >= 9)
        {
            leftBackgroundGO1.SetActive(false);
            leftBackgroundGO2.SetActive(false);
            leftBackgroundGO3.SetActive(true);

            leftFlag1.SetActive(false);
            leftFlag2.SetActive(false);
            leftFlag3.SetActive(true);
        }

        // The rival side uses the same thresholds of 4 and 9 on rivalsIndex.
        if (rivalsIndex[currentIndex] < 4 )
        {
            rightBackgroundGO1.SetActive(true);
            rightBackgroundGO2.SetActive(false);
            rightBackgroundGO3.SetActive(false);

            rightFlag1.SetActive(true);
            rightFlag2.SetActive(false);
            rightFlag3.SetActive(false);
        }
        else if (rivalsIndex[currentIndex] < 9 )
        {
            rightBackgroundGO1.SetActive(false);
            rightBackgroundGO2.SetActive(true);
            rightBackgroundGO3.SetActive(false);

            rightFlag1.SetActive(false);
            rightFlag2.SetActive(true);
            rightFlag3.SetActive(false);
        }
        else if (rivalsIndex[currentIndex] >= 9)
        {
            rightBackgroundGO1.SetActive(false);
            rightBackgroundGO2.SetActive(false);
            rightBackgroundGO3.SetActive(true);

            rightFlag1.SetActive(false);
            rightFlag2.SetActive(false);
            rightFlag3.SetActive(true);
        }
    }


    /// <summary>
    /// Rebuilds the roster, levels and rivals, then shows the pair at the kept currentIndex. Unlike
    /// Start, it does not call NextLevel when a rival equals its character.
    /// </summary>
    public void init()
    {
        if (firstTimeDone)
        {
            gameStorage = GameObject.Find ("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
            
            if (playerPrefsCharacters)
            {
                characters_available = gameStorage.GetCharacterAvailableIndex();
            }
            
            levelOfCharacters_available = new int[characters_available.Length];
            for (int i = 0; i < characters_available.Length; i++)
            {
                levelOfCharacters_available[i] = 1;
            }
            
            informationStorage = GameObject.Find ("levelInformationStorage_Spawn").GetComponent<levelInformation>();
            
            // Retrieve the GUILayer:
            guilayer = Camera.main.GetComponent< GUILayer >();
            
            rivalsIndex = new int[characters_available.Length];
            for (int i = 0; i < rivalsIndex.Length; i++)
            {
                rivalsIndex[i] = gameStorage.GetLevelWhereCharacterIs(characters_available[i]);
            }
            
            // currentIndex keeps its earlier value, so it must still fall inside the reloaded
            // roster.
            leftCharacters[characters_available[currentIndex]].SetActive(true);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(true);
            checkBackgroundWorlds();
            
            informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        }
    }
    
    /// <summary>
    /// Runs on every activation, and before Start on the first one.
    /// </summary>
    void OnEnable()
    {
        setMusicIntensity();
    }

    private void setMusicIntensity()
    {
        // Requires an object tagged DynamicSoundController that carries a
        // DynamicSoundtrackController; the untyped GetComponent result is cast to that type.
        GameObject dynamicSoundGO = GameObject.FindGameObjectWithTag("DynamicSoundController");
        DynamicSoundtrackController dynamicSoundController = (DynamicSoundtrackController)dynamicSoundGO.GetComponent("DynamicSoundtrackController");
        dynamicSoundController.SetIntensity(musicIntensityLevel);
    }
}
