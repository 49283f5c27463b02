/*
 * Shop screen that records which menu opened it, hides that menu and the system information
 * camera, and restores both when GUI_Back is clicked. Clicking one of the three tab buttons shows
 * one item group and moves the arrow onto it. Buy buttons call gameStorage, either for in-game
 * exchanges or for purchases by product identifier. OnEnable and OnDisable swap minotaur and axe
 * visibility, and Back deactivates this object's parent, which triggers OnDisable.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {

    public GUILayer guilayer;
    public GameObject systemInformationCamera;

    public GameObject minotaur;
	public GameObject axe;
    public GameObject mainMenu;
    public GameObject cardsMenu;
    public GameObject selectMenu;
    public GameObject charactersMenu;
    public GameObject characterParent;

    public GameObject coinsParent;
    public GameObject manaParent;
    public GameObject boostersParent;

    public GameObject arrow;
    /// <summary>
    /// Menu to return to: 0 main, 1 cards, 2 character select, 3 characters shop. It stays at its
    /// last value if none of them is active, which on the first opening is 0, the main menu.
    /// </summary>
    private int backTo;

	public gameSystemInformationStorage gameStorage;	


    void OnEnable()
    {
        systemInformationCamera.SetActive(false);

        // The checks run in order and each one overwrites backTo, so if several menus are active
        // all are hidden and the last one in this list is where Back returns.
        if (mainMenu.activeSelf)
        {
        	mainMenu.SetActive(false);
            backTo = 0;
        }

        if (cardsMenu.activeSelf)
        {
        	cardsMenu.SetActive(false);
            backTo = 1;
        }

        if (selectMenu.activeSelf)
        {
        	// The character select and characters shop menus also hide characterParent, and Back
        	// shows it again in those two cases.
        	characterParent.SetActive(false);
        	selectMenu.SetActive(false);
            backTo = 2;
        }

        if (charactersMenu.activeSelf)
        {
        	characterParent.SetActive(false);
        	charactersMenu.SetActive(false);
            backTo = 3;
        }

		minotaur.SetActive(true);
		axe.SetActive(false);

        // Every opening starts on the boosters tab, whichever tab was showing when the shop was
        // last closed.
        arrow.transform.position = boostersParent.transform.position;

		boostersParent.SetActive(true);
		coinsParent.SetActive(false);
		manaParent.SetActive(false);
    }

    void OnDisable()
    {
        try
        {
		    minotaur.SetActive(false);
        	axe.SetActive(true);
        }
        catch
        {
            // Do nothing. 
            // Esto lo ponemos asi porque en la primera vez que se ejecuta
            // el minotauro todavia no existe. 
            // Intentar deshabilitarlo falla y pasa por aqui.
        }
    }
    // Use this for initialization
	void Start ()
    {
		// Found by name in Start, which replaces any value assigned to the public field.
		gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
	}

    // Update is called once per frame
    void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (guilayer.HitTest(Input.mousePosition) != null)  //check to see if we are hitting a gui object
            {
                switch (guilayer.HitTest(Input.mousePosition).name)
                {  //check each of the gui objects name
                    case "GUI_Boosters":
                    	// Each tab case shows exactly one of the three groups and moves the arrow
                    	// to that group's parent position.
                    	arrow.transform.position = boostersParent.transform.position;

						boostersParent.SetActive(true);
						coinsParent.SetActive(false);
						manaParent.SetActive(false);
                        MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                        break;

                    case "GUI_Coins":
                        arrow.transform.position = coinsParent.transform.position;

						boostersParent.SetActive(false);
						coinsParent.SetActive(true);
						manaParent.SetActive(false);
                        MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                        break;

                    case "GUI_Mana":
                        arrow.transform.position = manaParent.transform.position;

						boostersParent.SetActive(false);
						coinsParent.SetActive(false);
						manaParent.SetActive(true);
   
                        MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
                        break;


                    case "Buy1Booster":
						print("Buy1Booster");
                        gameStorage.AddBoosterX3(10);
                        break;

                    case "Buy2Booster":
						print("Buy2Booster");
						gameStorage.AddBoosterX5(20);
                        break;

                    case "Buy3Booster":

						// Purchases pass a product identifier string to gameStorage, which handles
						// the result.
						gameStorage.PurchaseItem("www.immortalfighterspro.pack1");
						MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);
						print("Buy3Booster");
                        break;

                    case "Buy4Booster":

						gameStorage.PurchaseItem("www.immortalfighterspro.pack2");
						MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

						print("Buy4Booster");
                        break;

                    case "Buy5Booster":

						gameStorage.PurchaseItem("www.immortalfighterspro.pack3");
						MyAudioController.instance.PlaySound(Sounds.BTI_Card_Place);

						print("Buy5Booster");
                        break;

                    case "GUI_Back":

						// The camera is restored before the switch, so it comes back even if
						// backTo matches no case.
						systemInformationCamera.SetActive(true);
                        switch(backTo)
                        {

                            case 0:
                                // Deactivating the parent hides the shop and runs OnDisable, which
                                // hides the minotaur and shows the axe again.
                                transform.parent.gameObject.SetActive(false);
                                this.mainMenu.SetActive(true);
                                break;
                            case 1:
                                transform.parent.gameObject.SetActive(false);
                                cardsMenu.SetActive(true);
                                break;
                            case 2:
                                transform.parent.gameObject.SetActive(false);
            
                                characterParent.SetActive(true);
                                selectMenu.SetActive(true);
                                break;
                            case 3:
                                transform.parent.gameObject.SetActive(false);

                                characterParent.SetActive(true);
                                charactersMenu.SetActive(true);
                                break;

                        }

                        break;

                    case "Buy1Coins":
                        print("Buy1Coins");
                        // Coin packs 1 and 2 call an exchange method with two amounts; packs 3 to
                        // 5 are purchases by identifier.
                        gameStorage.ExachangeAmbrosiaAndGetCoins(99, 100000);
                        break;

                    case "Buy2Coins":
                        print("Buy2Coins");
                        gameStorage.ExachangeAmbrosiaAndGetCoins(250, 300000);
                        break;

                    case "Buy3Coins":
                        print("Buy3Coins");
                        gameStorage.PurchaseItem("www.immortalfighterspro.coins100K");
                        break;

                    case "Buy4Coins":
                        print("Buy4Coins");
                        gameStorage.PurchaseItem("www.immortalfighterspro.coins300K");
                        break;

                    case "Buy5Coins":
                        print("Buy5Coins");
                        gameStorage.PurchaseItem("www.immortalfighterspro.coins1M");
                        break;

                    case "Buy1Mana":
                        print("Buy1Mana");
                        IAP_Controller.instance.PurchaseItem("www.immortalfighterspro.ambrosia99");
                        break;

                    case "Buy2Mana":
                        print("Buy2Mana");
                        gameStorage.PurchaseItem("www.immortalfighterspro.ambrosia250");
                        break;

                    case "Buy3Mana":
                        print("Buy3Mana");
                        gameStorage.PurchaseItem("www.immortalfighterspro.ambrosia400");
                        break;

                    case "Buy4Mana":
                        print("Buy4Mana");
                        gameStorage.PurchaseItem("www.immortalfighterspro.ambrosia1500");
                        break;

                    case "Buy5Mana":
                        print("Buy5Mana");
                        gameStorage.PurchaseItem("www.immortalfighterspro.ambrosia5000");
                        break;

                    default:
                        break;
                }

            }       
        }
    }


}
