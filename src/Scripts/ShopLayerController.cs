/*
 * Opens the shop when the GUI element named ShopButton is clicked. This happens only if the main
 * menu object is active and listening, or its parent object is inactive, and only if a shop object
 * is assigned.
 */
using UnityEngine;

public class ShopLayerController : MonoBehaviour {
	public GameObject shopMenu;
	public GUILayer guilayer;
	public Menu3 mainMenuScript;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(shopMenu != null)
			{
				if(guilayer.HitTest(Input.mousePosition) != null)
				{
					string buttonName = guilayer.HitTest(Input.mousePosition).name;
					switch(buttonName)
					{
						case "ShopButton":
							if( ( mainMenuScript.gameObject.activeSelf && mainMenuScript.GetState() == menu2_state.listening ) || !mainMenuScript.transform.parent.gameObject.activeSelf)
							{
								shopMenu.SetActive(true);
								MyAudioController.instance.PlaySound(Sounds.MI_ShopButton);
							}
							break;
					}	
				}
			}
		}
	}
}
