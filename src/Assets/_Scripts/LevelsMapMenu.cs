/*
 * Drives a sliding level-selection map for one world. Update runs a small state machine over
 * ExchangeMenuState: it slides the object right toward shownPosition or left toward
 * hiddenPosition, and once the map is shown it routes left clicks on GUI elements by their name.
 * LoadCurrentMap must run before any level is clicked, because it fills unlockedButtons, idPlayer
 * and lastLevelUnlocked. OpenLevelMenu reads those values to ignore locked buttons, remember
 * levelSelected and fill in the enemy name, coins and ambrosia texts. The play button turns
 * levelSelected into a global index through GetEnemyIndex, stores it in levelInformation and loads
 * the BattleMode scene.
 */
using UnityEngine;

/// <summary>
/// Manage the map menu to select the level to fight in.
/// </summary>
public class LevelsMapMenu : MonoBehaviour {

    /// <summary>
    /// Chooses the offset added to a button index to get a global index (Asgard 0, Nile 4, Olympus
    /// 9) and the unlock rules in LoadCurrentMap.
    /// </summary>
    public enum World { Asgard, Nile, Olympus }

    // State of the menu
    ExchangeMenuState state;

    // This is a reference to the camera's GUILayer.
    // We use it to find objects on the screeen when the user clicks.
    GUILayer guilayer;

    /// <summary>
    /// Set per instance in the inspector; every world-dependent switch in this class reads it.
    /// </summary>
    public World worldMenu;
    public GameObject levelMenuGO;
    public GameObject mapBackground;

    /// <summary>
    /// Button i here is button i in LoadCurrentMap and OpenLevelMenu(i). The array must hold no
    /// more than five entries, the size of unlockedButtons, since LoadCurrentMap writes one flag
    /// per button.
    /// </summary>
    public GUITexture[] buttons;
    //Reference to levelInformationStorage (where the actual level information is stored)
    private levelInformation informationStorage;
    //Reference to gameSystemInformationStorage (where the global variables for the game are stored)
    private gameSystemInformationStorage gameStorage;
    //Reference to SelectCharacterMenuController (where the names of the gods are stored)
    private SelectCharacterMenuController selectCharacterMenuController;

    //GUIText enemyName
    public GUIText guiEnemyName;
    /// <summary>
    /// Coin and ambrosia texts are filled by OpenLevelMenu each time an unlocked level is opened.
    /// </summary>
    public GUIText guiEnemyCoins;
    public GUIText guiEnemyAmbrosia;
    //GUIText loading
    public GUITexture guiLoading;

    /// <summary>
    /// Button index of the player's own character on this map, or -1 when that character isn't on
    /// it; written by LoadCurrentMap.
    /// </summary>
    int indexPlayer1;
    /// <summary>
    /// Player character index from LoadCurrentMap, passed as the first argument to
    /// GetLevelEconomics.
    /// </summary>
    int idPlayer;
    /// <summary>
    /// Global level number from LoadCurrentMap; only the button whose global index equals it shows
    /// real prizes.
    /// </summary>
    int lastLevelUnlocked;
    /// <summary>
    /// Button index of the open level panel, or -1 when none is open; GetEnemyIndex returns -1
    /// while it is negative.
    /// </summary>
    int levelSelected = -1;


    /// <summary>
    /// Entry 0 is put on locked buttons and entry 1 on unlocked ones.
    /// </summary>
    public Texture2D[] buttonsTexture = new Texture2D[2];
    /// <summary>
    /// Lock flag per button, written by LoadCurrentMap; OpenLevelMenu ignores clicks on buttons
    /// whose flag is false.
    /// </summary>
    bool[] unlockedButtons = new bool[5];
    
    /// <summary>
    /// Slide endpoints. Update only compares x when deciding to stop, then copies the whole vector
    /// into transform.position.
    /// </summary>
    public Vector3 shownPosition = new Vector3( 0f, 0f, 0f );
    public Vector3 hiddenPosition = new Vector3( -0.53f, 0f, 0f );
    /// <summary>
    /// Units per second along x, because Update scales it by Time.deltaTime. At 0.2, crossing the
    /// 0.53 gap between the default positions takes about 2.65 seconds.
    /// </summary>
    public float fadeSpeed = 0.2f;


    // Initialization
    void Start() {
        // Collaborators are found by scene object name, so each named object must exist when Start
        // runs, or GetComponent is called on null.
        guilayer = GameObject.Find ("MainCamera_Background").GetComponent< GUILayer >();
        gameStorage = GameObject.Find ("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
        informationStorage = GameObject.Find ("levelInformationStorage_Spawn").GetComponent<levelInformation>();
        selectCharacterMenuController = GameObject.Find ("Menu1_spawn").GetComponent<SelectCharacterMenuController>();
    }
    
    // Each frame...
    void Update() {
        // The A key toggles through ShowOrHide, which does not reorder children or play the slide
        // sound the way Show and Hide do.
        if (Input.GetKeyDown(KeyCode.A))
            ShowOrHide();
        
        switch (state) {
            case ExchangeMenuState.hidden:
                // Runs every frame while hidden, so the children keep their back z values even if
                // something else moves them.
                MoveChildrenToTheBack();
                break;
                
            case ExchangeMenuState.fadeIn:
                // Moves right
                transform.position += Vector3.right * fadeSpeed * Time.deltaTime;
                // The first frame past shownPosition.x snaps the menu to shownPosition and
                // switches to shown; clicks are only handled from then on.
                if (transform.position.x > shownPosition.x){
                    transform.position = shownPosition;
                    state = ExchangeMenuState.shown;
                }
                break;
                
            case ExchangeMenuState.fadeOut:
                // Moves left
                transform.position += Vector3.left * fadeSpeed * Time.deltaTime;
                // Mirror of the fade in: overshooting hiddenPosition.x snaps the menu back and
                // ends in hidden.
                if (transform.position.x < hiddenPosition.x){
                    transform.position = hiddenPosition; 
                    state = ExchangeMenuState.hidden;
                }
                break;
                
            case ExchangeMenuState.shown:
                // Options for shown menu phase:
                //  - Selecting a level by clicking over it
                //  - Playing the selected level
                //  - Closing the level menu when clicked elsewhere
                if (Input.GetMouseButtonDown(0))
                {    
                    // HitTest returns the GUIElement under the cursor or null; it is called a
                    // second time below to read that element's name.
                    if(guilayer.HitTest(Input.mousePosition) != null)
                    {
                        string n = guilayer.HitTest(Input.mousePosition).name;
                        switch(n)
                        {
                            // Buttons GUI_level1 to GUI_level5 map to button indices 0 to 4.
                            case "GUI_level1":
                                OpenLevelMenu(0);
                                break;
                            case "GUI_level2":
                                OpenLevelMenu(1);
                                break;
                            case "GUI_level3":
                                OpenLevelMenu(2);
                                break;
                            case "GUI_level4":
                                OpenLevelMenu(3);
                                break;
                            case "GUI_level5":
                                OpenLevelMenu(4);
                                break;
                            case "GUI_play":
                                // If no level panel was opened, GetEnemyIndex gives -1 and that
                                // value is what gets stored.
                                informationStorage.setCharacter2(GetEnemyIndex());
                                gameStorage.uiCoins.gameObject.SetActive(false);
                                // The coin UI is hidden and the loading texture shown before the
                                // scene load starts.
                                guiLoading.gameObject.SetActive(true);

                                MyAudioController.instance.PlaySound(Sounds.MI_ToFight);
                                Application.LoadLevel("BattleMode");
                                break;
                            default:
                                // Clicking any other GUI element closes the level panel and clears
                                // the selection; a click that hits no element reaches none of
                                // these cases.
                                levelMenuGO.SetActive(false);
                                levelSelected = -1;
                                break;
                        }
                    }
                }
                break;
                
            default:
                // This shouldn't happen
                break;
        }
    }


    /// <summary>
    /// True only while sliding in either direction.
    /// </summary>
    public bool IsFading()
    {
        if (state == ExchangeMenuState.fadeIn || state == ExchangeMenuState.fadeOut)
            return true;
        return false;
    }

    public void Show()
    {
        // Children are brought forward even when the menu is already shown or sliding. The fade in
        // and its sound start only from hidden, and the level panel is closed in every case.
        MoveChildrenToTheFront();
        if (state == ExchangeMenuState.hidden)
        {
            state = ExchangeMenuState.fadeIn;
            MyAudioController.instance.PlaySound(Sounds.MI_Map_Slide);
        }
        levelMenuGO.SetActive(false);
    }
    
    public void Hide()
    {
        // Only a fully shown menu starts fading out; a menu still fading in keeps moving. The
        // children are pushed back and the panel closed at once either way.
        MoveChildrenToTheBack();
        if (state == ExchangeMenuState.shown)
        {
            state = ExchangeMenuState.fadeOut;
        }
        levelMenuGO.SetActive(false);
    }
    
    public void ShowOrHide()
    {
        // Every state other than hidden, including fadeIn, becomes fadeOut; for example, pressing
        // A mid slide-in reverses the slide.
        if (state == ExchangeMenuState.hidden)
            state = ExchangeMenuState.fadeIn;
        else
            state = ExchangeMenuState.fadeOut;
    }

    void MoveChildrenToTheFront()
    {

        // Only z changes, while x and y are kept: the background goes to -0.5 and every button to
        // 0.
        mapBackground.transform.localPosition = new Vector3(mapBackground.transform.localPosition.x, mapBackground.transform.localPosition.y, -0.5f);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.localPosition = new Vector3(buttons[i].transform.localPosition.x, buttons[i].transform.localPosition.y, 0.0f);
        }
    }

    void MoveChildrenToTheBack()
    {

        // The background goes to -2.5 and every button to -2, keeping x and y.
        mapBackground.transform.localPosition = new Vector3(mapBackground.transform.localPosition.x, mapBackground.transform.localPosition.y, -2.5f);

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].transform.localPosition = new Vector3(buttons[i].transform.localPosition.x, buttons[i].transform.localPosition.y, -2f);
        }
    }


    /// <summary>
    /// level is a global level number and player1Index the player's global character index. Each
    /// world first marks its buttons unlocked, except the one whose global index equals
    /// player1Index, then relocks the buttons above what level allows.
    /// </summary>
    public void LoadCurrentMap(int level, int player1Index)
    {
        print("Load CURRENT MAP");

        lastLevelUnlocked = level;
        // Stays -1 unless one of this world's buttons matches player1Index.
        indexPlayer1 = -1;
        idPlayer = player1Index;

        switch (worldMenu)
        {
            case World.Asgard:

                // Asgard button i is global index i, so it is compared with player1Index directly.
                for (int i = 0; i < buttons.Length; i++)
                {
                    if(i != player1Index)
                    {
                        buttons[i].texture = buttonsTexture[1];
                        unlockedButtons[i] = true;
                    }
                    else
                    {
                        buttons[i].texture = buttonsTexture[0];
                        unlockedButtons[i] = false;
                        indexPlayer1 = i;
                    }
                }

                // Example: level 1 locks buttons 2 and 3 and leaves 0 and 1 open unless one of
                // them is the player's. A level of 3 or higher relocks nothing here.
                if (level == 2)
                {
                    buttons[3].texture = buttonsTexture[0];
                    unlockedButtons[3] = false;
                }
                else if (level == 1)
                {
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                }
                else if (level == 0)
                {
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    buttons[1].texture = buttonsTexture[0];

                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                    unlockedButtons[1] = false;
                }

                break;

            case World.Nile:
                //4,5,6,7
                if (level < 4)
                {
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].texture = buttonsTexture[0];
                        unlockedButtons[i] = false;
                    }
                }
                else
                {
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        if (4+i != player1Index)
                        {
                            buttons[i].texture = buttonsTexture[1];
                            unlockedButtons[i] = true;
                        }
                        else
                        {
                            buttons[i].texture = buttonsTexture[0];
                            unlockedButtons[i] = false;
                            indexPlayer1 = i;
                        }
                    }
                }

                // Example: level 5 locks buttons 2, 3 and 4, leaving 0 and 1. For a level below 4
                // none of these branches match, and everything stays locked from above.
                if (level == 7)
                {
                    buttons[4].texture = buttonsTexture[0];
                    unlockedButtons[4] = false;
                }
                else if (level == 6)
                {
                    buttons[4].texture = buttonsTexture[0];
                    buttons[3].texture = buttonsTexture[0];
                    unlockedButtons[4] = false;
                    unlockedButtons[3] = false;
                }
                else if (level == 5)
                {
                    buttons[4].texture = buttonsTexture[0];
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    unlockedButtons[4] = false;
                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                }
                else if (level == 4)
                {
                    buttons[4].texture = buttonsTexture[0];
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    buttons[1].texture = buttonsTexture[0];

                    unlockedButtons[4] = false;
                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                    unlockedButtons[1] = false;
                }

                break;

            case World.Olympus:
                //9,10,11,12,13
                if (level < 9)
                {
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        buttons[i].texture = buttonsTexture[0];
                        unlockedButtons[i] = false;
                    }
                }
                else
                {
                    for (int i = 0; i < buttons.Length; i++)
                    {
                        if ((9 + i) != player1Index)
                        {
                            buttons[i].texture = buttonsTexture[1];
                            unlockedButtons[i] = true;
                        }
                        else
                        {
                            buttons[i].texture = buttonsTexture[0];
                            unlockedButtons[i] = false;
                            indexPlayer1 = i;
                        }
                    }
                }

                // Example: level 10 locks buttons 2 and 3. Button 4 is not touched by any of these
                // branches.
                if (level == 11)
                {
                    buttons[3].texture = buttonsTexture[0];
                    unlockedButtons[3] = false;
                }
                else if (level == 10)
                {
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                }
                else if (level == 9)
                {
                    buttons[3].texture = buttonsTexture[0];
                    buttons[2].texture = buttonsTexture[0];
                    buttons[1].texture = buttonsTexture[0];

                    unlockedButtons[3] = false;
                    unlockedButtons[2] = false;
                    unlockedButtons[1] = false;
                }

                break;
        }
    }


    /// <summary>
    /// Adds the world offset to levelSelected; for example, Nile button 2 gives 6. Returns -1 when
    /// no level is selected.
    /// </summary>
    private int GetEnemyIndex()
    {
        if (levelSelected >= 0)
        {
            switch (worldMenu)
            {
                case World.Asgard:
                    return levelSelected;
                case World.Nile:
                    return levelSelected + 4;
                case World.Olympus:
                    return levelSelected + 9;
            }
        }

        return -1;
    }



    /// <summary>
    /// i is a button index from 0 to 4; clicks on locked buttons do nothing, not even play a sound.
    /// </summary>
    private void OpenLevelMenu(int i)
    {
        if (unlockedButtons[i])
        {
            MyAudioController.instance.PlaySound(Sounds.MI_FightSelect);

            levelMenuGO.SetActive(true);
            // Must be set before GetEnemyIndex is called on the next line, so the name lookup uses
            // this button.
            levelSelected = i;

            // godNames is indexed by global character index.
            guiEnemyName.text = "" + selectCharacterMenuController.godNames[GetEnemyIndex()];

            switch (worldMenu)
            {
                case World.Asgard:
                    // Economics are fetched by player and global level index even when the prize
                    // texts below don't use them.
                    LevelEconomics e = gameStorage.gameEconomics.GetLevelEconomics(idPlayer, i);
                    // Only the button equal to lastLevelUnlocked shows its economics prizes; every
                    // other unlocked button shows the fixed texts 5000 coins and 0 ambrosia.
                    if (lastLevelUnlocked == i)
                    {
                        guiEnemyCoins.text = "" + e.GetCoinsPrize();
                    }
                    else
                    {
                        guiEnemyCoins.text = "5000";
                    }

                    if (lastLevelUnlocked == i)
                    {
                        guiEnemyAmbrosia.text = "" + e.GetAmbrosiaPrize();
                    }
                    else
                    {
                        guiEnemyAmbrosia.text = "0";
                    }

                    break;
                case World.Nile:
                    // Same as Asgard with offset 4; for example, with lastLevelUnlocked 6 only
                    // button 2 shows real prizes.
                    e = gameStorage.gameEconomics.GetLevelEconomics(idPlayer, i + 4);
                    if (lastLevelUnlocked == (i + 4))
                    {
                        guiEnemyCoins.text = "" + e.GetCoinsPrize();
                    }
                    else
                    {
                        guiEnemyCoins.text = "5000";
                    }

                    if (lastLevelUnlocked == (i + 4))
                    {
                        guiEnemyAmbrosia.text = "" + e.GetAmbrosiaPrize();
                    }
                    else
                    {
                        guiEnemyAmbrosia.text = "0";
                    }

                    break;
                case World.Olympus:
                    // Same rule with offset 9; with lastLevelUnlocked 10 only button 1 shows real
                    // prizes.
                    e = gameStorage.gameEconomics.GetLevelEconomics(idPlayer, i + 9);

                    if (lastLevelUnlocked == (i + 9))
                    {
                        guiEnemyCoins.text = "" + e.GetCoinsPrize();
                    }
                    else
                    {
                        guiEnemyCoins.text = "5000";
                    }

                    if (lastLevelUnlocked == (i + 9))
                    {
                        guiEnemyAmbrosia.text = "" + e.GetAmbrosiaPrize();
                    }
                    else
                    {
                        guiEnemyAmbrosia.text = "0";
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Lets other scripts read the slide state without changing it.
    /// </summary>
    public ExchangeMenuState GetState()
    {
        return this.state;
    }
}
