/*
 * Survives scene loads and holds per-character unlock flags and progress levels, stored as
 * PlayerPrefsX arrays. It also mirrors the coin and ambrosia balances kept by IAP_Controller. The
 * Add and Spend methods change the local balance, optionally write it through to PlayerPrefs or
 * IAP_Controller, and raise a flag. Update then moves the on-screen number toward the new balance
 * frame by frame. NextLevel advances a character's progress and pays prizes looked up in
 * GameEconomics.
 */
using UnityEngine;

public class gameSystemInformationStorage : MonoBehaviour
{
	[HideInInspector]
	private AudioSource audioSource;
	private int coins;
	private int ambrosia;
	
	/// <summary>
	/// One unlock flag per character id; 13 locked entries when nothing is saved.
	/// </summary>
	private bool[] characters_available;
	/// <summary>
	/// Progress level per character id; NextLevel stops advancing it at 13.
	/// </summary>
	public int[] levelOfProgress;
	private int[] levelOfCharacters_available;
	
	public GUIText uiCoins;
	public GUIText uiAmbrosia;
	public GameEconomics gameEconomics;
	
	private bool increaseCoins;
	private bool increaseAmbrosia;
	private bool decreaseCoins;
	private bool decreaseAmbrosia;
	 /// <summary>
	 /// Set by SpendCoins from its withSound argument. When false, the end of the next count skips
	 /// StopMoneyLoop and resets this to true.
	 /// </summary>
	 private bool soundIncreaseCoins = true;
	// Use this for initialization
	void Awake ()
	{
		DontDestroyOnLoad(transform.gameObject);
		gameEconomics = new GameEconomics();
		
	    
		characters_available = PlayerPrefsX.GetBoolArray("charactersArray");
		// An empty saved array means no save exists yet. Defaults are built in memory and written
		// only when something later saves. Progress is loaded only when flags were saved.
		if(characters_available.Length == 0)
		{
			characters_available = new bool[13];
			levelOfProgress = new int[13];
			for(int i = 0 ; i < characters_available.Length; i ++)
			{
				characters_available[i] = false;
				levelOfProgress[i] = 0;
			}
		}
		else
		{
			levelOfProgress = PlayerPrefsX.GetIntArray("levelOfProgressArray");
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Balances come from IAP_Controller, so the labels start at the real values and the
		// counting in Update starts from there.
		coins = GetCoins();
		uiCoins.text = "" + coins;
		
		ambrosia = GetAmbrosia(); 
		uiAmbrosia.text = "" + ambrosia;
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(increaseCoins)
		{
			// Counts up about 5000 coins a second. At 0.02 s a frame that is 100 per frame, so
			// going from 1200 to 1500 takes three frames, and the last frame clamps the text to
			// 1500.
			uiCoins.text = "" + ( int.Parse( uiCoins.text ) + Mathf.RoundToInt(5000 * Time.deltaTime) );
            if(int.Parse( uiCoins.text ) >= coins)
			{
				uiCoins.text = "" + coins;
				increaseCoins = false;
                if (soundIncreaseCoins)
                {
                    MyAudioController.instance.StopMoneyLoop();
                }
                else
                {
                    soundIncreaseCoins = true;
                }
			}
		}
		if(increaseAmbrosia)
		{
			// Ambrosia moves one unit per frame, whatever the frame time.
			uiAmbrosia.text = "" + ( int.Parse( uiAmbrosia.text ) + 1 );
			if(int.Parse( uiAmbrosia.text ) >= ambrosia)
			{
				uiAmbrosia.text = "" + ambrosia;
				increaseAmbrosia = false;
			}
		}
		if(decreaseCoins)
		{
            uiCoins.text = "" + (int.Parse(uiCoins.text) - Mathf.RoundToInt(5000 * Time.deltaTime));
            if (int.Parse(uiCoins.text) <= coins)
			{
				uiCoins.text = "" + coins;
				decreaseCoins = false;
                if (soundIncreaseCoins)
                {
                    MyAudioController.instance.StopMoneyLoop();
                }
                else
                {
                    soundIncreaseCoins = true;
                }
			}
		}
		if(decreaseAmbrosia)
		{
			uiAmbrosia.text = "" + ( int.Parse( uiAmbrosia.text ) - 1 );
			if(int.Parse( uiAmbrosia.text ) <= ambrosia)
			{
				uiAmbrosia.text = "" + ambrosia;
				decreaseAmbrosia = false;
			}
		}
	}
	public void NextLevel(int characterIndex, int enemyIndex = -1)
	{
		print("LevelEconomics: " + characterIndex + "  -  " +levelOfProgress[ characterIndex ]);
		// With the default enemy, progress below 13 just advances and is saved, with no prize.
		if(enemyIndex == -1 && levelOfProgress[ characterIndex ] < 13)
		{
			levelOfProgress[ characterIndex ] ++;
			PlayerPrefsX.SetIntArray("levelOfProgressArray", levelOfProgress);	
			return;
		}
		if(levelOfProgress[ characterIndex ] < 13)
		{
			LevelEconomics le = gameEconomics.GetLevelEconomics(characterIndex, enemyIndex);
			// Beating the enemy that matches the current level advances progress and pays the main
			// prize; any other enemy pays the secondary prize. For example, character 2 at level 5
			// beating enemy 5 moves to level 6.
			if(enemyIndex == levelOfProgress[ characterIndex ])
			{
				levelOfProgress[ characterIndex ] ++;
				PlayerPrefsX.SetIntArray("levelOfProgressArray", levelOfProgress);
				
				
				
				AddCoins(    le.GetCoinsPrize(), true, false, false          );
				AddAmbrosia( le.GetAmbrosiaPrize()          );		
			}
			else
			{
				AddCoins(    le.GetCoinsSecondaryPrize(), true, false, false );
				AddAmbrosia( le.GetAmbrosiaSecondaryPrize() );	
			}
		}
		else
		{
			// At level 13 only the secondary prize is paid, and in this branch the coin count
			// plays its sound.
			LevelEconomics le = gameEconomics.GetLevelEconomics(characterIndex, enemyIndex);
			AddCoins(    le.GetCoinsSecondaryPrize(), true, false, true   );
			AddAmbrosia( le.GetAmbrosiaSecondaryPrize()  );
		}
        uiCoins.gameObject.SetActive(true);
	}
	public int GetLevelWhereCharacterIs(int index)
	{
		print("taking level where character is" + levelOfProgress[ index ] );
		return levelOfProgress[ index ];
	}
	public void UnlockCharacter(int index)
	{
		// Unlocking resets progress to 0 and saves both arrays.
		characters_available[index] = true;
		levelOfProgress[ index ] = 0;
		PlayerPrefsX.SetBoolArray("charactersArray", characters_available);
		PlayerPrefsX.SetIntArray("levelOfProgressArray", levelOfProgress);
	}
	
	public void UnlockCharacter(int index, int levelOfProgressValue)
	{
		characters_available[index] = true;
		levelOfProgress[ index ] = levelOfProgressValue;
		PlayerPrefsX.SetBoolArray("charactersArray", characters_available);
		PlayerPrefsX.SetIntArray("levelOfProgressArray", levelOfProgress);
	}
	
	public bool IsCharacterUnlocked(int index)
	{
		return characters_available[index];
	}
	
	public int[] GetCharacterAvailableIndex(bool inOrder)
	{
		// Returns the unlocked character ids in ascending order.
		System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();
		for(int i = 0; i < characters_available.Length; i++)
		{
			if(characters_available[i])
			{
				indices.Add(i);
			}
		}
		return indices.ToArray();
	}
	
	public int[] GetCharacterAvailableIndex()
	{
		// Returns the first N entries of orderAssasin, where N is the number of unlocked flags,
		// not the unlocked ids themselves. With three characters unlocked it returns {2, 4, 9}.
		int[] orderAssasin = new int[13]{       2      ,     4      ,       9       ,    5      ,       7       ,       0       ,       10      ,       3       ,          11    ,       8       ,     1       ,          12      ,         6      };
		int counter = 0;
		System.Collections.Generic.List<int> indices = new System.Collections.Generic.List<int>();
		for(int i = 0; i < characters_available.Length; i++)
		{
			if(characters_available[i])
			{
				indices.Add(orderAssasin[counter]);
				counter++;
			}
		}
		return indices.ToArray();
	}
	/// <summary>
	/// By default the change goes to IAP_Controller and not to PlayerPrefs; NextLevel passes
	/// withSound false for the level-up and mismatched-enemy prizes.
	/// </summary>
	public void AddCoins(int num, bool storeIAP = true, bool storeInPlayerPrefs = false, bool withSound = true)
	{	
		coins += num;
		
		if(storeInPlayerPrefs)
		{
			PlayerPrefs.SetInt("coins", coins);
		}
		
		if(storeIAP)
		{
			IAP_Controller.instance.AddCoins(num);
		}
		
		increaseCoins = true;
		if(withSound)
		{
			MyAudioController.instance.PlayMoneyLoop();
		}
		
	}
	public void SpendCoins(int num, bool storeIAP = true, bool storeInPlayerPrefs = false, bool withSound = true)
	{
		coins -= num;
		
		if(storeInPlayerPrefs)
		{
			PlayerPrefs.SetInt("coins", coins);
		}
		
		if(storeIAP)
		{
			IAP_Controller.instance.SpendCoins(num);
		}
		
		decreaseCoins = true;
		
        
		if(withSound)
		{
			MyAudioController.instance.PlayMoneyLoop();
		}
        soundIncreaseCoins = withSound;
	}
	
	
	public int GetCoins()
	{
		// Refreshes the local cache from IAP_Controller before returning it.
		coins = IAP_Controller.instance.GetCoins();
		return coins;
	}
	
	public void AddAmbrosia(int num, bool storeIAP = true, bool storeInPlayerPrefs = false)
	{
		ambrosia += num;
		if(storeInPlayerPrefs)
		{
			PlayerPrefs.SetInt("ambrosia", ambrosia);
		}
		
		if(storeIAP)
		{
			IAP_Controller.instance.AddAmbrosia(num);
		}
		
		increaseAmbrosia = true;
		// Every call plays the add sound.
		MyAudioController.instance.PlaySound(Sounds.M_Ambrosia_Add);
	}
	public void SpendAmbrosia(int num, bool storeIAP = true, bool storeInPlayerPrefs = false)
	{
		ambrosia -= num;
		
		if(storeInPlayerPrefs)
		{
			PlayerPrefs.SetInt("ambrosia", ambrosia);
		}
		
		if(storeIAP)
		{
			IAP_Controller.instance.SpendAmbrosia(num);
		}
		
		decreaseAmbrosia = true;
		
		MyAudioController.instance.PlaySound(Sounds.M_Ambrosia_Remove);
	}
	public int GetAmbrosia()
	{
		ambrosia = IAP_Controller.instance.GetAmbrosia();
		return ambrosia;
	}
	public void AddBoosterX3(int price)
	{
		IAP_Controller.instance.AddBoosterX3(price);
		// Ambrosia is re-read after the purchase, and the decrease flag makes the label count down
		// to the new balance.
		ambrosia = IAP_Controller.instance.GetAmbrosia();
		decreaseAmbrosia = true;
	}
	public void SpendBoosterX3()
	{
		bool canRemove = Unibiller.DebitBalance("BoosterX3", 1);
	}
	public void AddBoosterX5(int price)
	{
		IAP_Controller.instance.AddBoosterX5(price);
		ambrosia = IAP_Controller.instance.GetAmbrosia();
		decreaseAmbrosia = true;
	}
	public void SpendBoosterX5()
	{
		bool canRemove = Unibiller.DebitBalance("BoosterX5", 1);
	}
	public void ExachangeAmbrosiaAndGetCoins(int amb, int c)
	{
		// Coins are added and ambrosia re-read only when Unibiller accepts the debit; otherwise
		// the attempt is only logged.
		bool canpay = Unibiller.DebitBalance("Ambrosia", amb);
		if(canpay)
		{
			AddCoins(c);
			ambrosia = IAP_Controller.instance.GetAmbrosia();
			decreaseAmbrosia = true;
		}
		else
		{
			print("Not possible to spend " + amb + " of Ambrosia");
		}
		
	}
	
	public void PurchaseItem(string id)
	{
		IAP_Controller.instance.PurchaseItem(id);
		ambrosia = IAP_Controller.instance.GetAmbrosia();
		coins = IAP_Controller.instance.GetCoins();
		// Labels jump straight to the new balances without counting.
		uiCoins.text = "" + coins;
		uiAmbrosia.text = "" + ambrosia;
	}
	public void UpdateUI()
	{
		ambrosia = IAP_Controller.instance.GetAmbrosia();
		coins = IAP_Controller.instance.GetCoins();
		uiCoins.text = "" + coins;
		uiAmbrosia.text = "" + ambrosia;
	}
	public void DisableUI()
	{
		uiCoins.transform.parent.gameObject.SetActive(false);
		uiAmbrosia.transform.parent.gameObject.SetActive(false);
	}
	public void EnableUI()
	{
		uiCoins.transform.parent.gameObject.SetActive(true);
		uiAmbrosia.transform.parent.gameObject.SetActive(true);
	}
}
