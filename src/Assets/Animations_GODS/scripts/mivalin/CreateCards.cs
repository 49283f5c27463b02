/*
 * Instantiates 20 GUI cards as children in a horizontal row, each showing the texture at its own
 * index, so cardsTextures needs 20 entries. Each card's x moves right by its pixel width divided
 * by 1000, times 1.5.
 */
using UnityEngine;
 
public class CreateCards : MonoBehaviour 
{
	public GameObject cardPrefab;

	public Texture[] cardsTextures;

	public GameObject[] cardList;


	// Use this for initialization
	void Start () 
	{
	  	cardList = new GameObject[20];
		Vector3 initialPositionXCard = new Vector3(0.1f, 0.5f, 0.0f);
		for(int i = 0; i < 20; i++)
		{
			cardList[i] = (GameObject)Instantiate(cardPrefab, transform.position, transform.rotation);
			cardList[i].name = "GUI_Card" + i;
			cardList[i].transform.parent = transform;
			cardList[i].transform.position = initialPositionXCard;
			cardList[i].guiTexture.texture = cardsTextures[i];
			initialPositionXCard.x += cardList[i].guiTexture.pixelInset.width/1000.0f*1.5f;
		}

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
