/*
 * Entry screen that decides which menu to open. On a first entry it creates shared helper objects
 * and opens the main menu after countDown seconds; on later entries it asks
 * LoadMenuInformationStorage which menu to open and opens it at once. Awake makes sure the in-app
 * purchase controller object exists before Start runs. Opening a menu means activating that menu
 * and the system information camera, then deactivating this object.
 */
using UnityEngine;

public class SpashScreen : MonoBehaviour {
	
	public GameObject mainMenu;
    public GameObject selectCharacterMenu;
    public GameObject charactersMenu;
    public GameObject cardsMenu;
    public GameObject shopMenu;

    public float countDown = 5.0f;
    private bool countDownEnable;
    
    private bool loadTutorial1;

    public GameObject systemInformationCamera;
    public GameObject systemTrackerGA;
    public GameObject[] characters;

	void Awake()
	{
    	Resources.UnloadUnusedAssets();

		// Comprobamos si existe el IAPController, si no estamos en
        // la MainMenu y venir directamente de Tutorial1 sin pasar por aqui
        // dara un error.
        GameObject IAPController = GameObject.Find("IAP_Controller_Spawn");

        if (IAPController == null)
        {
            IAPController = (GameObject)Instantiate(Resources.Load("IAP_Controller_Spawn"));
            // Instantiate names the copy with a "(Clone)" suffix, so it is renamed to match the
            // name that GameObject.Find looks for.
            IAPController.name = "IAP_Controller_Spawn";
        }
	}

    // Use this for initialization
    void Start ()
	{
        // Hides every character model before any menu is chosen.
        for (int i = 0; i < characters.Length; i++)
            characters[i].SetActive(false);
        

		GameObject LoadMenuInformationStorageSpawn = GameObject.Find("LoadMenuInformationStorage_Spawn");

		// With no storage object, this takes the splash path: it creates the storage, starts the
		// countdown, sets up analytics and returns without reading a next menu.
		if (LoadMenuInformationStorageSpawn == null)
        {            
            LoadMenuInformationStorageSpawn = (GameObject)Instantiate(Resources.Load("LoadMenuInformationStorage_Spawn"));

            LoadMenuInformationStorageSpawn.name = "LoadMenuInformationStorage_Spawn";

            countDownEnable = true;           

            Instantiate(Resources.Load("GACustomController"));
            // The tracker is created only when the controller reports analytics enabled and no
            // object with that name exists yet.
            if(GACustomController.instance.isGameAnalyticsEnable)
            {
                GameObject gaTracker;
                gaTracker = GameObject.Find("GA_SystemTracker");            
                if (gaTracker == null)
                {
                    gaTracker = (GameObject)Instantiate(systemTrackerGA);            

                    gaTracker.name = "GA_SystemTracker";

                }
            }
            
            return;
        }
        
		LoadMenuInformationStorage loadMenuStorage = LoadMenuInformationStorageSpawn.GetComponent<LoadMenuInformationStorage>();

		switch(loadMenuStorage.GetNextMenu())
		{        
    		case Menus.SelectCharacterMenu:
				countDownEnable = false;
                selectCharacterMenu.SetActive(true);
                // Found after selectCharacterMenu is activated, because GameObject.Find returns
                // only active objects.
                GameObject.Find("Menu1_spawn").GetComponent<SelectCharacterMenuController>().Init();
				gameObject.SetActive(false);
                systemInformationCamera.SetActive(true);
				break;

			case Menus.CharacterMenu:

            	countDownEnable = false;
                charactersMenu.SetActive(true);

                // Passes the character number stored for unlocking to the characters shop.
                GameObject.Find("CharacterMenuSpawn").GetComponent<characterShopScript>().UnlockCharacter(loadMenuStorage.GetCharacterToUnlock());

                systemInformationCamera.SetActive(true);
				gameObject.SetActive(false);
				break;

			case Menus.CardsMenu:
                cardsMenu.SetActive(true);
                gameObject.SetActive(false);
                systemInformationCamera.SetActive(true);
				break;

			case Menus.Shop:
                shopMenu.SetActive(true);
                gameObject.SetActive(false);
                systemInformationCamera.SetActive(true);
				break;

			case Menus.MainMenu:
                mainMenu.SetActive(true);
                gameObject.SetActive(false);
                systemInformationCamera.SetActive(true);
				break;

			// A requested splash screen stays on this object and lets Update run the countdown.
			case Menus.SplashScreen:
				
            	countDownEnable = true;

				break;
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (countDownEnable)
        {
            // With the default 5 seconds at 60 frames per second this takes about 300 frames; once
            // the value reaches zero or below, the main menu opens.
            if (countDown > 0)
            {
                countDown -= Time.deltaTime;
            }
            else
            {                			
				this.mainMenu.SetActive(true);
				gameObject.SetActive(false);
                systemInformationCamera.SetActive(true);
            }
        }     	
			
	}
	
}
