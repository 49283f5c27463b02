using UnityEngine;

public class MenuCards1 : MonoBehaviour 
{
	public GameObject systemInformationCamera;
	
	public GUILayer guilayer;
	
	public GameObject mainMenuGameObject;

	public GameObject characterShopGameObject;

	public GameObject improveWindow;

	public GameObject skipButton;

	public GameObject guiImproveButton;

	public AutoRotate newCardController;
	
	public CardsInformationStorage cardInformationStorage;

	public GameObject arrowGO;

	public Vector3[] elementButtonsPosition = new Vector3[5];
	
	public GUITexture[] cards;
	
	public GUITexture[] sublevels;
	
	public Texture[] cardTexturesL1;//it changes for level of the player

	public Texture[] cardTexturesL2;
	
	public Texture[] cardTexturesL3;
	
	public Texture[] cardTexturesL4;
	
	public Texture[] cardTexturesL5;

	public int musicIntensityLevel = 1;

	public Texture[] subLevelsTextures;
	
	private int elementSelected;
	
	private gameSystemInformationStorage gameStorage;

	public GUITexture boosterX3;

	public GUITexture boosterX5;

	public GameObject boosterArrow;

	private int number_BoosterX3;

	private int number_BoosterX5;

	private bool boosterX3Activated = false;

	private bool boosterX5Activated = false;
	
	public Texture2D[] boosterTextureX3 = new Texture2D[2];
	
	public Texture2D[] boosterTextureX5 = new Texture2D[2];

	void OnEnable()
	{
		UpdateBoosters();
		setMusicIntensity();
	}

	// Use this for initialization
	void Start () 
	{
		systemInformationCamera.SetActive(true);
		gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
		cardTexturesL1 = newCardController.textures;
		elementSelected = 0;
		
		changeTexturesForElement();

	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!improveWindow.activeSelf)
		{
			if (Input.GetMouseButtonDown(0)) 
			{
				if(guilayer.HitTest(Input.mousePosition)!=null)
				{
					string guiName = guilayer.HitTest(Input.mousePosition).name;
#if UNITY_EDITOR	
							print (string.Empty + guiName);
#endif
					switch(guiName)
					{
					//back button
					case "GUI_Back":	mainMenuGameObject.SetActive(true);
						GameObject.Find ("menu_spawn").GetComponent<Menu3>().init ();
						transform.parent.gameObject.SetActive(false);
						MyAudioController.instance.PlaySound(Sounds.MI_BackButton);
							break;
						case "GUI_play":	
							break;
						case "GUI_Water":	if(elementSelected != 0) 
						{
							arrowGO.transform.position = elementButtonsPosition[0];
									elementSelected = 0;
									changeTexturesForElement();
							MyAudioController.instance.PlaySound(Sounds.M_Element_Selected_Water);
						}
							break;
						case "GUI_Fire":	if(elementSelected != 1) 
						{
							arrowGO.transform.position = elementButtonsPosition[1];
									elementSelected = 1;
									changeTexturesForElement();
							MyAudioController.instance.PlaySound(Sounds.M_Element_Selected_Fire);
						}
							break;
						case "GUI_Metal":	if(elementSelected != 2) 
						{
							arrowGO.transform.position = elementButtonsPosition[2];
									elementSelected = 2;
									changeTexturesForElement();
							MyAudioController.instance.PlaySound(Sounds.M_Element_Selected_Metal);
						}
							break;
						case "GUI_Wood":	if(elementSelected != 3) 
						{
							arrowGO.transform.position = elementButtonsPosition[3];
									elementSelected = 3;
									changeTexturesForElement();
							MyAudioController.instance.PlaySound(Sounds.M_Element_Selected_Wood);
						}
							break;
						case "GUI_Earth":	if(elementSelected != 4) 
						{
							arrowGO.transform.position = elementButtonsPosition[4];
									elementSelected = 4;
									changeTexturesForElement();
							MyAudioController.instance.PlaySound(Sounds.M_Element_Selected_Earth);
						}
							break;
						case "GUI_ChangeToCharacterShop": characterShopGameObject.SetActive(true);
							transform.parent.gameObject.SetActive(false);
							GameObject.Find("CharacterMenuSpawn").GetComponent<characterShopScript>().init();
							break;
							
						case "GUI_improve":	if(gameStorage.GetCoins() >= 5000)
						{
							gameStorage.SpendCoins(5000, true, false, false);
							improveWindow.SetActive(true);
							guiImproveButton.SetActive(false);
							skipButton.SetActive(true);
							MyAudioController.instance.PlayCardSpinLoop();
						}
							break;


						case "GUI_Booster_x3": 
							
							if(!boosterX3Activated)
							{
								if(number_BoosterX3 > 0)
								{
									boosterArrow.SetActive(true);
									boosterArrow.transform.position = boosterX3.gameObject.transform.position;
									boosterX3Activated = true;
									boosterX5Activated = false;
									MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
								}
								
							}else{
								boosterArrow.SetActive(false);
								boosterX3Activated = false;
								MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
							}
							
							break;
							
						case "GUI_Booster_x5":  	
							
							if(!boosterX5Activated)
							{
								if(number_BoosterX5 > 0)
								{
									boosterArrow.SetActive(true);
									boosterArrow.transform.position = boosterX5.gameObject.transform.position;
									boosterX5Activated = true;
									boosterX3Activated = false;
									MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
								}
								
							}else{
								boosterArrow.SetActive(false);
								boosterX5Activated = false;
								MyAudioController.instance.PlaySound(Sounds.MI_SelectButton);
							}
						
						break;
						}
				}
			}
		}else{
			if (Input.GetMouseButtonDown(0)) 
			{
				if(guilayer.HitTest(Input.mousePosition)!=null)
				{
					if(guilayer.HitTest(Input.mousePosition).name == "GUI_skip")
					{
						newCardController.FinishShuffle();
						guiImproveButton.SetActive(true);
						skipButton.SetActive(false);
					}
				}
			}
		}
	}

	void UpdateBoosters()
	{
		number_BoosterX3 = IAP_Controller.instance.GetNumberOfBoosterX3();
		print ("boosterX3 = " + number_BoosterX3);
		number_BoosterX5 = IAP_Controller.instance.GetNumberOfBoosterX5();
		print ("boosterX5 = " + number_BoosterX5);

		boosterArrow.SetActive(false);
		boosterX3Activated = false;
		boosterX5Activated = false;
		
		if(number_BoosterX3 > 0)
		{
			boosterX3.texture = boosterTextureX3[1];
		}else{
			boosterX3.texture = boosterTextureX3[0];
		}
		
		if(number_BoosterX5 > 0)
		{
			boosterX5.texture = boosterTextureX5[1];
		}else{
			boosterX5.texture = boosterTextureX5[0];
		}
	}
	private void changeTexturesForElement()
	{
		int[] subLevels = cardInformationStorage.GetSubLevels(elementSelected);
		for(int i = 0; i < 4; i++)
		{
			switch(cardInformationStorage.deck.deck[elementSelected*4 + i].l)
			{
			case 0:
				cards[i].texture = cardTexturesL1[i + elementSelected*4];
					break;
			case 1:
				cards[i].texture = cardTexturesL2[i + elementSelected*4];
					break;
			case 2:
				cards[i].texture = cardTexturesL3[i + elementSelected*4];
					break;
			case 3:
				cards[i].texture = cardTexturesL4[i + elementSelected*4];
					break;
			default:
				cards[i].texture = cardTexturesL5[i + elementSelected*4];
				break;
			}


			changeTexturesSubLevel (i, subLevels[i]);
		}
	}	

	private void changeTexturesSubLevel(int cardNum, int subLevel)
	{
		sublevels[cardNum].texture = subLevelsTextures[subLevel];

	}

	public void SetElementSelected(int element, int card, int level)
	{
		this.elementSelected = element;
		
		changeTexturesForElement();
	}

	public void SetElementSelected(int element, int card)
	{
		int aux;

		if(boosterX5Activated)
		{
			aux = cardInformationStorage.ImproveCard(element, card, 5);
			gameStorage.SpendBoosterX5();
		}else if(boosterX3Activated)
		{
			aux = cardInformationStorage.ImproveCard(element, card, 3);
			gameStorage.SpendBoosterX3();
		}else
		{
			aux = cardInformationStorage.ImproveCard(element, card, 1);
		}
		print ("SubL:" + aux);
		   
		int t1 = 10;
		int t2 = 0;
		if(aux != 0)
		{
			t1 = aux-1;
			t2 = aux;
		}
		sublevels[card].gameObject.GetComponent<IncreaseSublevelScript>().increaseFromTexture1ToTexture2(subLevelsTextures[t1], subLevelsTextures[t2]);
		

		this.elementSelected = element;
		
		changeTexturesForElement();

		UpdateBoosters();
		changeTexturesForElement();

		//Arrow in the selected element--
		arrowGO.transform.position = elementButtonsPosition[element];

		guiImproveButton.SetActive(true);
		skipButton.SetActive(false);
	}

	public void SetElementSelected(int element)
	{
		this.elementSelected = element;
		
		changeTexturesForElement();
	}

	private void setMusicIntensity()
	{
		GameObject dynamicMusicGO = GameObject.FindGameObjectWithTag("DynamicSoundController");
		DynamicSoundtrackController dsc = dynamicMusicGO.GetComponent<DynamicSoundtrackController>();
		dsc.SetIntensity(musicIntensityLevel);
	}
}
