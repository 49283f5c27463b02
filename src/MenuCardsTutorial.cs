/*
 * Runs a click-driven tutorial in the cards menu, with tutorialStepIndex as its only progress
 * state: each advance shows that step's pop-up texture, plays its PlayMinotoro clip unless the
 * entry is -1, and moves both shockwave markers to that step's positions. Update sends left clicks
 * to the shop GUI layer for steps 4 to 8 and to the main layer otherwise, and ignores clicks while
 * improveWindow is active. The steps open the shop, give and take ambrosia, arm the x3 booster and
 * open the improve window; SetElementSelected(element, card) then improves a card and redraws the
 * element's four cards.
 */
using UnityEngine;

public class MenuCardsTutorial : MonoBehaviour {

    /// <summary>
    /// Chooses the language for PlayMinotoro clips and which scene step 12 loads: Tutorial3_SP when
    /// true, Tutorial3 when false.
    /// </summary>
    public bool									spanishLanguage;
    /// <summary>
    /// Both are turned off when ShopButton is clicked at step 4 and back on when Buy1Booster is
    /// clicked at step 8, opposite to shopParent.
    /// </summary>
    public GameObject[]							cardsMenuCameras = new GameObject[2];
    public GameObject							shopParent;
    public GameObject							shopMenuCamera;
    /// <summary>
    /// guilayer answers hit tests for steps 0 to 3 and 9 onward; guilayerShop answers them for
    /// steps 4 to 8.
    /// </summary>
    public GUILayer								guilayer;
    public GUILayer								guilayerShop;
    /// <summary>
    /// Passed to SetIntensity on the tagged DynamicSoundController each time this component is
    /// enabled.
    /// </summary>
    public int									musicIntensityLevel = 1;
    public GameObject							mainMenuGameObject, characterShopGameObject, improveWindow;
    public AutoRotateTutorial					newCardController;
    public CardsInformationStorage				cardInformationStorage;
    /// <summary>
    /// Indexed by element; after an improvement arrowGO is moved to the entry for that element, so
    /// it needs one entry per element passed in.
    /// </summary>
    public Vector3[]							elementButtonsPosition = new Vector3[5];
    public GameObject							arrowGO;

    //GUIText
    public GUIText guiCoins, guiAmbrosia;

    //Cards
    public GUITexture[] cards;
    /// <summary>
    /// One per card slot; changeTexturesForElement resets the first four to subLevelsTextures[0].
    /// </summary>
    public GUITexture[] sublevels;

    /// <summary>
    /// Start replaces this array with newCardController.textures before the first redraw.
    /// </summary>
    public Texture[] cardTexturesL1;
    public Texture[] cardTexturesL2;
    public Texture[] cardTexturesL3;
    public Texture[] cardTexturesL4;
    public Texture[] cardTexturesL5;
    /// <summary>
    /// Indexed by sublevel; an improvement that returns 0 animates from index 10, so at least 11
    /// entries are required.
    /// </summary>
    public Texture[] subLevelsTextures;
    /// <summary>
    /// Element whose four cards are drawn; deck and texture indices for it run from
    /// elementSelected*4 to elementSelected*4+3.
    /// </summary>
    private int elementSelected;
    /// <summary>
    /// Found by name in Start; only the click steps in Update that spend or grant currency use it.
    /// </summary>
    private gameSystemInformationStorage gameStorage;

    //Boosters
    public GUITexture							boosterX3, boosterX5;
    public Texture2D							boosterTextureX3;
    public GameObject							boosterArrow;
    private int 	number_BoosterX3;
	/// <summary>
	/// Set by clicking GUI_Booster_x3 at step 10 and cleared by UpdateBoosters; while set, an
	/// improvement passes 3 instead of 1 to ImproveCard or ImproveCardInTutorial.
	/// </summary>
	private bool	boosterX3Activated;

    //Tutorial
    public GUITexture tutorialPopUp;
    /// <summary>
    /// tutorialTextures, tutorialAudioMino, tutorialShockwave1 and tutorialShockwave2 are all
    /// indexed by tutorialStepIndex and need an entry for every step the tutorial reaches; a
    /// tutorialAudioMino entry of -1 means no clip.
    /// </summary>
    public Texture2D[] tutorialTextures;
    public int[] tutorialAudioMino;
    public GameObject shockWave1GameObject, shockWave2GameObject;
    public Vector3[] tutorialShockwave1;
    public Vector3[] tutorialShockwave2;
    /// <summary>
    /// Only ever increases: Update advances it on matching clicks and ShowNextTutorialPopUp
    /// advances it from outside.
    /// </summary>
    int tutorialStepIndex = 0;
    /// <summary>
    /// Shown again by ShowNextTutorialPopUp.
    /// </summary>
    public GameObject guiContinue;

	// Use this for initialization
	void Start () {
        
        // Must run before changeTexturesForElement, which reads cardTexturesL1 for deck entries
        // whose l value is 0.
        cardTexturesL1 = newCardController.textures;

        //1. Inicializar el initial element, card & level
        elementSelected = 0;

        // Draws element 0's four cards and resets their sublevel images.
        changeTexturesForElement();

        //2. Tutorial
        tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
        // Shows step 0 without advancing; a -1 entry in tutorialAudioMino skips the clip.
        if (tutorialAudioMino[tutorialStepIndex] != -1)
        {
            MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
        }

        // Looked up after the first redraw; nothing above uses gameStorage, only the click
        // handlers in Update do.
        gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
	}
	
	// Update is called once per frame
	void Update () {
        // While the improve window is open every click is ignored, so the step cannot advance
        // until improveWindow is inactive again.
        if (!improveWindow.activeSelf)
        {
            
            //1. Flechas
            print("Index:" + tutorialStepIndex);
            // Only a frame with a new left-button press is handled; a press over no GUI element of
            // the chosen layer does nothing.
            if (Input.GetMouseButtonDown(0))
            {
                // Steps 4 to 8 take place on the shop screen, so hits are tested against
                // guilayerShop; all other steps use guilayer.
                if (tutorialStepIndex >= 4 && tutorialStepIndex < 9)
                {

                    if (guilayerShop.HitTest(Input.mousePosition) != null)
                    {
                        // Element names decide which steps advance: steps 4 and 8 require a
                        // specific name, the other shop steps accept any hit.
                        string buttonPressed = guilayerShop.HitTest(Input.mousePosition).name;
                        print(string.Empty + buttonPressed + " stepIndex=" + tutorialStepIndex);

                        switch (tutorialStepIndex)
                        {
                            case 0: //El inicio del tutorial! Hay que pinchar en la pantalla para que aparezcan las flechas.
                                //Añadimos monedas de forma que se pueda gastar luego
                                gameStorage.AddCoins(5000, false, false, true);

                                //Nuevo texto y nuevo audio
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                break;
                            // Only a click on ShopButton advances from 4 to 5; it hides both
                            // card-menu cameras and shows the shop.
                            case 4: //Botón SHOP
                                if (buttonPressed == "ShopButton")
                                {
                                    MyAudioController.instance.PlaySound(Sounds.MI_ShopButton);

                                    tutorialStepIndex++;
                                    tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                    if (tutorialAudioMino[tutorialStepIndex] != -1)
                                    {
                                        MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                    }

                                    //Shockwaves
                                    shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                    shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                    cardsMenuCameras[0].SetActive(false);
                                    cardsMenuCameras[1].SetActive(false);
                                    shopParent.SetActive(true);


                                }
                                break;

                            // Step 7 hides the pop-up, advances to 8 and grants 10 ambrosia, the
                            // same amount step 8 spends on Buy1Booster.
                            case 7: //Ocultamos el popup y damos ambrosía para comprar el booster
                                tutorialPopUp.gameObject.SetActive(false);

								//Nuevo texto y nuevo audio
								tutorialStepIndex++;
								tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
								if (tutorialAudioMino[tutorialStepIndex] != -1)
								{
									MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
								}

								//Shockwaves
								shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
								shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                gameStorage.AddAmbrosia(10, false, false);
                                break;

                            case 8: //Comprar un booster
                                print("a= " + buttonPressed);
                                // Only Buy1Booster advances from 8 to 9: it returns to the card
                                // menu, shows the pop-up again, spends the 10 ambrosia and resets
                                // the booster display.
                                if (buttonPressed == "Buy1Booster")
                                {
                                    MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);

                                    //Nuevo texto y nuevo audio
                                    tutorialStepIndex++;
                                    tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                    if (tutorialAudioMino[tutorialStepIndex] != -1)
                                    {
                                        MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                    }

                                    //Shockwaves
                                    shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                    shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                    cardsMenuCameras[0].SetActive(true);
                                    cardsMenuCameras[1].SetActive(true);
                                    shopParent.SetActive(false);

                                    tutorialPopUp.gameObject.SetActive(true);

                                    gameStorage.SpendAmbrosia(10, false, false);
                                    // Runs after the purchase so boosterX3Activated starts false
                                    // and the x3 texture is restored.
                                    UpdateBoosters();
                                }
                                break;

                            // Steps 5 and 6 advance on any hit in the shop layer.
                            case 5:
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];
                                break;

                            case 6:
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];
                                break;

                            case 9:
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];
                                break;

                            default:
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];
                                break;
                        }
                    } 
                }
                else
                {
                    if (guilayer.HitTest(Input.mousePosition) != null)
                    {
                        string buttonPressed = guilayer.HitTest(Input.mousePosition).name;
                        print(string.Empty + buttonPressed);

                        // Steps 0 to 3 advance on any hit, step 9 advances and hides the pop-up,
                        // and steps 10 to 12 each require one named element.
                        switch (tutorialStepIndex)
                        {
                            case 0: //El inicio del tutorial! Hay que pinchar en la pantalla para que aparezcan las flechas.

                                //Nuevo texto y nuevo audio
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                break;

                            case 1: //Aquí tenemos las cartas seleccionadaa, esperando a que el usuario pulse continue.

                                //Nuevo texto y nuevo audio
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                break;
                            case 2: //Selecciona una carta pinchando sobre ella

                                //Nuevo texto y nuevo audio
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                break;
                            case 3: //VAS a MEJORAR, carflecha (de la parte superior) se sitúa en el botón shop

                                //Nuevo texto y nuevo audio
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                break;
                            case 4: //Botón SHOP
                                if (buttonPressed == "ShopButton")
                                {
                                    MyAudioController.instance.PlaySound(Sounds.MI_ShopButton);

                                    tutorialStepIndex++;
                                    tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                    if (tutorialAudioMino[tutorialStepIndex] != -1)
                                    {
                                        MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                    }

                                    //Shockwaves
                                    shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                    shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

                                    cardsMenuCameras[0].SetActive(false);
                                    cardsMenuCameras[1].SetActive(false);
                                    shopParent.SetActive(true);


                                }
                                break;

                            case 9:
                                tutorialStepIndex++;
                                tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
                                if (tutorialAudioMino[tutorialStepIndex] != -1)
                                {
                                    MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
                                }

                                //Shockwaves
                                shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

								// From step 10 the pop-up stays hidden, leaving only the shockwave
								// markers at step 10's positions.
								tutorialPopUp.gameObject.SetActive(false);
                                break;
                            case 10: //Pulsar en booster X3
                                // Clicking GUI_Booster_x3 arms the booster: the step moves to 11
                                // and the shockwaves move, but the pop-up texture and clip are not
                                // changed, and boosterArrow is placed over boosterX3.
                                if (buttonPressed == "GUI_Booster_x3")
                                {
                                    MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);

                                    tutorialStepIndex++;


                                    //Shockwaves
                                    shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
                                    shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];
                                    boosterArrow.SetActive(true);

                                    boosterArrow.transform.position = boosterX3.gameObject.transform.position;
                                    boosterX3Activated = true;
                                }
                                break;
                            case 11: //Pulsar el botón de "improve"
                                // Clicking GUI_improve starts the card spin loop, takes 5000 coins
                                // only if at least that many are held, and opens improveWindow,
                                // which blocks further clicks in Update.
                                if (buttonPressed == "GUI_improve")
                                {
                                    MyAudioController.instance.PlayCardSpinLoop();
                                    if (gameStorage.GetCoins() >= 5000)
                                    {

                                        gameStorage.SpendCoins(5000, false, false, true);
                                    }
                                   
                                    improveWindow.SetActive(true);
                                }
                                break;
                           
                            case 12: //Go to the third tutorial
                                // GUI_GoToTutorial3 loads Tutorial3, or Tutorial3_SP when
                                // spanishLanguage is set; no step after 12 is handled.
                                if (buttonPressed == "GUI_GoToTutorial3")
                                {
                                    MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);

                                    if(!spanishLanguage)
                                    {
                                        Application.LoadLevel("Tutorial3");
                                    }
                                    else
                                    {
                                        Application.LoadLevel("Tutorial3_SP");
                                    }


                                }
                                break;
                            default: break;
                        }


                    }
                }
            }
        }

        
    
	}
    //Booster
    void UpdateBoosters()
    {
        
        number_BoosterX3 = 1;
		
        // Hides boosterArrow and clears boosterX3Activated so the x3 multiplier applies to one
        // improvement only, then restores boosterX3's texture.
        boosterArrow.SetActive(false);
		boosterX3Activated = false;
		boosterX3.texture = boosterTextureX3;

       
    }
    /// <summary>
    /// Redraws the four card slots for elementSelected: deck entry elementSelected*4+i picks the
    /// texture array from its l value (0 to L1, 1 to L2, 2 to L3, 3 to L4, anything else to L5),
    /// and the same index picks the texture within it. For example, element 2 and i = 1 read deck
    /// entry 9; if its l is 2, slot 1 shows cardTexturesL3[9]. Each slot's sublevel image is then
    /// reset to index 0.
    /// </summary>
    void changeTexturesForElement()
    {
        //Las 4 cartas
        for (int i = 0; i < 4; i++)
        {
            switch (cardInformationStorage.deck.deck[elementSelected * 4 + i].l)
            {
                case 0: cards[i].texture = cardTexturesL1[i + elementSelected * 4]; break;
                case 1: cards[i].texture = cardTexturesL2[i + elementSelected * 4]; break;
                case 2: cards[i].texture = cardTexturesL3[i + elementSelected * 4]; break;
                case 3: cards[i].texture = cardTexturesL4[i + elementSelected * 4]; break;
                default: cards[i].texture = cardTexturesL5[i + elementSelected * 4]; break;
            }

            changeTexturesSubLevel(i, 0);
        }

    }

    /// <summary>
    /// Shows subLevelsTextures[subLevel] on the sublevel GUITexture of slot cardNum; subLevel must
    /// be a valid index.
    /// </summary>
    void changeTexturesSubLevel(int cardNum, int subLevel)
    {
                sublevels[cardNum].texture = subLevelsTextures[subLevel];
    }

/// <summary>
/// Makes element the selected one and redraws its four cards and sublevel images.
/// </summary>
public void SetElementSelected(int element, int card, int level)
    {
        //1. Stablish the element slected
        elementSelected = element;

        //2. Change the textures 
        changeTexturesForElement();
    }

    /// <summary>
    /// Sets the element selected. ELEMENT and CARD NOT TO BE CHANGED.
    /// </summary>
    /// <param name="element">Element.</param>
    /// <param name="card">Card.</param>
    public void SetElementSelected(int element, int card)
    {
        // PlayerPrefs.GetInt returns 0 for a missing isFirstTimePlayed key, so an unset flag takes
        // the ImproveCardInTutorial branch; any nonzero value uses ImproveCard.
        int nextSubLevel = 0;

        // Mejorem la carta
        if (PlayerPrefs.GetInt("isFirstTimePlayed") != 0)
        {
			// An armed x3 booster passes 3 to the improvement call instead of 1.
			if (boosterX3Activated) //Si está activado el booster
			{
				nextSubLevel = 	cardInformationStorage.ImproveCard(element, card, 3);
			}
			else
			{
				nextSubLevel = 	cardInformationStorage.ImproveCard(element, card, 1);
			}
            
        }
        else
        {
			if (boosterX3Activated) //Si está activado el booster
			{
				nextSubLevel = cardInformationStorage.ImproveCardInTutorial(element, card,3);
			}
			else
			{
				nextSubLevel = cardInformationStorage.ImproveCardInTutorial(element, card,1);
			}
        }


        // Defaults for a result of 0: animate from subLevelsTextures[10] to [0]. Any other result
        // n animates from n-1 to n, so 3 goes from [2] to [3].
        int textureBeforeImprove = 10;
        int textureAfterImprove = 0;
        
        //Comprobamos que mejora
        if (nextSubLevel != 0)
        {
            textureBeforeImprove = nextSubLevel - 1;
            textureAfterImprove = nextSubLevel;
        }
        // The animation is driven by the IncreaseSublevelScript on that card's sublevel object;
        // card must be a valid slot index.
        sublevels[card].gameObject.GetComponent<IncreaseSublevelScript>().increaseFromTexture1ToTexture2(subLevelsTextures[textureBeforeImprove], subLevelsTextures[textureAfterImprove]);



        //We actualize the current element with the new card
        elementSelected = element;
        // Re-reads the deck entries for element, so all four slots are redrawn from current deck
        // values and their sublevel images reset to index 0.
        changeTexturesForElement();
        // Disarms the booster after each improvement so the next one passes 1 unless the booster
        // is armed again.
        UpdateBoosters();

		changeTexturesForElement();

        // Moves arrowGO to the element's button position from elementButtonsPosition.
        arrowGO.transform.position = elementButtonsPosition[element];
    }

    /// <summary>
    /// Public way to advance one step from outside Update: shows the pop-up again, applies the new
    /// step's texture, clip and shockwave positions, and shows guiContinue.
    /// </summary>
    public void ShowNextTutorialPopUp()
    {
        tutorialPopUp.gameObject.SetActive(true);
        tutorialStepIndex++;
        tutorialPopUp.texture = tutorialTextures[tutorialStepIndex];
        if (tutorialAudioMino[tutorialStepIndex] != -1)
        {
            MyAudioController.instance.PlayMinotoro(tutorialAudioMino[tutorialStepIndex], spanishLanguage);
        }

        //Shockwaves
        shockWave1GameObject.transform.position = tutorialShockwave1[tutorialStepIndex];
        shockWave2GameObject.transform.position = tutorialShockwave2[tutorialStepIndex];

        guiContinue.SetActive(true);
    }

    /// <summary>
    /// Sets the element and redraws, like the three-argument overload.
    /// </summary>
    public void SetElementSelected(int element)
    {
        elementSelected = element;
        changeTexturesForElement();

        

    }



    /// <summary>
    /// Unity calls OnEnable before Start, so the music intensity is set before the tutorial's first
    /// step is shown.
    /// </summary>
    void OnEnable()
    {
        setMusicIntensity();
    }
    /// <summary>
    /// A GameObject tagged DynamicSoundController carrying a DynamicSoundtrackController must exist
    /// whenever this component is enabled; without one the lookup yields null and the call fails.
    /// </summary>
    private void setMusicIntensity()
    {
        //Obtenemos el GO donde está el DynamicSoundtrackController
        GameObject gOControlDynMusicSoundSystem = GameObject.FindGameObjectWithTag("DynamicSoundController");

        //Obtenemos el script que nos queremos cargar
        DynamicSoundtrackController scriptControlDynMusic = gOControlDynMusicSoundSystem.GetComponent<DynamicSoundtrackController>();

        //Actualizamos el intensity level
        scriptControlDynMusic.SetIntensity(musicIntensityLevel);
    }
}
