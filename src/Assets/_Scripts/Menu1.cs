/*
 * Shows a character-versus-rival selection screen. Start gives each available character a random
 * level from 1 to 3 and a random rival id, shows the matching left and right character objects and
 * records the pair in levelInformation. Clicks on named GUI elements and the arrow keys step
 * through the list with wraparound: each step hides the old pair, shows the new one and records it
 * again. Back reactivates the main menu and reinitialises Menu3, while play removes the background
 * music object and loads BattleMode.
 */
using UnityEngine;

public class Menu1 : MonoBehaviour {

    // This is a reference to the camera's GUILayer.
    // We use it to find objects on the screeen when the user clicks.
    GUILayer guilayer;

    /// <summary>
    /// Indexed by id, not by list position: values from characters_available index leftCharacters,
    /// and values from rivalsIndex index rightCharacters.
    /// </summary>
    public GameObject[] leftCharacters;
    public GameObject[] rightCharacters;

    /// <summary>
    /// Character ids offered, set in the inspector; the list must not be empty, because Start reads
    /// entry currentIndex, which starts at 0.
    /// </summary>
    public int[] characters_available;
    public int[] levelOfCharacters_available;
    private int[] rivalsIndex;
    private int currentIndex;

    // Where the gameObject
    private levelInformation informationStorage;

    public GameObject mainMenuGameObject;


    // Initializations
    void Start() {
        levelOfCharacters_available = new int[characters_available.Length];
        for (int i = 0; i < characters_available.Length; i++)
        {
            // Integer Random.Range excludes its upper bound, so each level is 1, 2 or 3.
            levelOfCharacters_available[i] = Random.Range(1, 4);
        }

        informationStorage = GameObject.Find ("levelInformationStorage_Spawn").GetComponent<levelInformation>();

        // Retrieve the GUILayer:
        guilayer = Camera.main.GetComponent< GUILayer >();

        rivalsIndex = new int[characters_available.Length];
        for (int i = 0; i < rivalsIndex.Length; i++)
        {
            // Rival ids range from 0 to characters_available.Length-1, so rightCharacters needs at
            // least that many entries. Repeats, and a rival equal to the chosen character, can
            // both occur.
            rivalsIndex[i] = Random.Range(0, characters_available.Length);
        }

        leftCharacters[characters_available[currentIndex]].SetActive(true);
        rightCharacters[rivalsIndex[currentIndex]].SetActive(true);

        // Init here
        informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
    }
    
    // Each frame, respond to keys and mouse clicks
    void Update() {

        if (Input.GetMouseButtonDown(0))
          {

              if(guilayer.HitTest(Input.mousePosition) != null){
                           
               // Names that match no case fall through and do nothing.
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
                   mainMenuGameObject.SetActive(true);
                   // Menu3 must exist on an object named menu_spawn; it is reinitialised before
                   // this menu's parent is deactivated.
                   GameObject.Find("menu_spawn").GetComponent<Menu3>().init();
                   transform.parent.gameObject.SetActive(false);
                   break;
               case "GUI_play":
                   //We destroy previous background music (since we are going to change between many scenes)
                   Destroy(GameObject.Find("Audio Background"));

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
        // With a single entry there is nothing to step to, so the call is ignored.
        if (characters_available.Length != 1)
        {

            leftCharacters[characters_available[currentIndex]].SetActive(false);
            rightCharacters[rivalsIndex[currentIndex]].SetActive(false);
            
            // Wraps from position 0 to the last entry; with 3 entries, 0 goes to 2.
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
            
            // Set selected character
            informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        }
    }

    public void next()
    {
        if (characters_available.Length != 1)
        {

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
            
            // Set selected character
            informationStorage.setCharacters(characters_available[currentIndex], rivalsIndex[currentIndex]);
        }
    }

}
