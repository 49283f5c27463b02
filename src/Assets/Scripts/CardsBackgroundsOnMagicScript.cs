using UnityEngine;

public class CardsBackgroundsOnMagicScript : MonoBehaviour {
	public GameObject[] bgCards;
	public MeshRenderer cylinderRender ;
	public Material[] materials;
	// Use this for initialization
	void  Start (){
	


}

// Update is called once per frame
void  Update (){
	
}

public void  setCard ( int i  ){
	bgCards[i].SetActive (true);
	// Four cards share one material: indices 0-3 use materials[0], 4-7 use materials[1], and so
	// on.
	int matIndex = i / 4;
	cylinderRender.material = materials[matIndex];
}
}
