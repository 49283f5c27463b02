/*
 * Runs the end-of-battle panel. LoadVictory or LoadYouLose picks the music, background and visible
 * buttons, and Update turns clicks on those buttons into a return to the menu scene or a revival
 * of the player. Continue and Home destroy the game storage object before loading MenuBegin.
 */
using UnityEngine;

public class EndBattleController : MonoBehaviour {
	public GUILayer guilayer;
		
		public GUITexture background;
		
		
		//buttonsGameObjects
		public GameObject uiContinue;
		public GameObject uiHome;
		public GameObject uiResurrection;
		
		
		public BattleMode bm;
		
		public Texture2D [] bgTextures = new Texture2D[2];
		
		
		private gameSystemInformationStorage gameStorage;
		
		public int ambrosiaToResurrection = 40;
		
		// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown (0)){
			if(guilayer.HitTest(Input.mousePosition) != null){
				
				string objectName = (guilayer.HitTest(Input.mousePosition)).name;
				print("touched: " + objectName);
			
				
				switch(objectName){
				
				case "UI_Continue":
					if(GameObject.Find("gameSystemInformationStorage_Spawn") != null){
						Destroy(GameObject.Find("gameSystemInformationStorage_Spawn"));
					}
					
					Application.LoadLevel("MenuBegin");
					break;
				case "UI_Home":
					
					if(GameObject.Find("gameSystemInformationStorage_Spawn") != null){
						Destroy(GameObject.Find("gameSystemInformationStorage_Spawn"));
					}
					
					// Home also tells the persistent menu storage to open character selection; the
					// LoadMenuInformationStorage_Spawn object must exist or this line throws.
					LoadMenuInformationStorage loadMenuStorage = GameObject.Find("LoadMenuInformationStorage_Spawn").GetComponent<LoadMenuInformationStorage>();
					loadMenuStorage.SetNextMenu(Menus.SelectCharacterMenu);
					Application.LoadLevel("MenuBegin");
					break;
				case "UI_Resurrection":
					if(GameObject.Find("gameSystemInformationStorage_Spawn") != null){
						gameStorage = GameObject.Find("gameSystemInformationStorage_Spawn").GetComponent<gameSystemInformationStorage>();
						
						// With the default cost of 40, a player holding 40 or more ambrosia pays
						// 40, BattleMode revives them and this panel hides. With less ambrosia, or
						// with no storage object, the click does nothing.
						if(gameStorage.GetAmbrosia() >= ambrosiaToResurrection){
							gameStorage.SpendAmbrosia(ambrosiaToResurrection, true, false);
							bm.Resurrection();
							this.gameObject.SetActive(false);
						}
						
					}
					
					
					break;
				}
			
			}
		}	
	}
	
	// MODIFICATIONS
	public void LoadVictory(){
		
		MyAudioController.instance.PlaySound(Sounds.Music_Victory);
		
					uiContinue.SetActive(true);
					uiHome.SetActive(false);
					uiResurrection.SetActive(false);
					
					
					// bgTextures holds the defeat background at index 0 and the victory background
					// at index 1.
					background.texture = bgTextures[1];
	}
	public void LoadYouLose(){
		
		MyAudioController.instance.PlaySound(Sounds.Music_Defeat);
		
					// Defeat offers Home and Resurrection but not Continue; victory offers only
					// Continue.
					uiContinue.SetActive(false);
					uiHome.SetActive(true);
					uiResurrection.SetActive(true);
					
					
					background.texture = bgTextures[0];
	}
}
