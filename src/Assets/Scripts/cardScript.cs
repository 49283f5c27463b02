/*
 * Animates a card's GUITexture between two sizes. The small size is scaled from a 923-pixel-wide
 * reference screen, and the big size is two thirds of the screen height. The card grows or shrinks
 * at 500 pixels per second and sits 5 units further along z while enlarged.
 */
using UnityEngine;

public class cardScript : MonoBehaviour {
	
	// Use this for initialization
	
	float widthValue;
	float heightValue;
	private enum animState {small, growing, big, dwarfing}
	private animState state;
	
	private float growingSpeed = 500;
	private float dwarfingSpeed = 500;

	
	void Start () {
		
		widthValue = gameObject.guiTexture.pixelInset.width;
		heightValue = gameObject.guiTexture.pixelInset.height;
		
		// Example: an inset 100 pixels wide on a 1846-pixel-wide screen becomes 200 by 200,
		// centred on the object's position. The height is set equal to the width here, while the
		// animation uses the original height-to-width ratio.
		float newWidthValue = Screen.width * widthValue / 923;
		float newHeightValue = newWidthValue;
		guiTexture.pixelInset = new Rect(- newWidthValue / 2, - newHeightValue / 2, newWidthValue, newHeightValue);
		

	}
	
	// Update is called once per frame
	void Update () {
		switch (state){
			case animState.big:
				
				break;
			case animState.dwarfing:
				// The inset's x and y stay fixed, so the card grows and shrinks from its
				// lower-left corner.
				guiTexture.pixelInset = new Rect (guiTexture.pixelInset.x, guiTexture.pixelInset.y, guiTexture.pixelInset.width - dwarfingSpeed * Time.deltaTime, (guiTexture.pixelInset.width - dwarfingSpeed * Time.deltaTime) *heightValue /  widthValue);
				if (guiTexture.pixelInset.height <= (Screen.width * widthValue / 923 * heightValue / widthValue)){
					guiTexture.pixelInset = new Rect (guiTexture.pixelInset.x, guiTexture.pixelInset.y, Screen.width * widthValue / 923, Screen.width * widthValue / 923 * heightValue / widthValue);
					state = animState.small;
					//Back to old position in front of others
					transform.position -= new Vector3(0,0,5);
				}	
				break;
			case animState.growing:
				guiTexture.pixelInset = new Rect (guiTexture.pixelInset.x, guiTexture.pixelInset.y, guiTexture.pixelInset.width + growingSpeed * Time.deltaTime, (guiTexture.pixelInset.width + growingSpeed * Time.deltaTime) *heightValue /  widthValue);
				// On a 720-pixel-high screen, the card stops growing at 480 pixels high.
				if (guiTexture.pixelInset.height >= (Screen.height/1.5f)){
					guiTexture.pixelInset = new Rect (guiTexture.pixelInset.x, guiTexture.pixelInset.y, Screen.height / 1.5f *widthValue / heightValue, Screen.height/1.5f);
					state = animState.big;
				}
				
				break;
			case animState.small:
				
				break;
		}
	}
	
	// call it in button OnTouch event For card
	public void startGrowing(){
		// Card will touch BG in the end of animation
		if(state == animState.small)
			transform.position += new Vector3(0,0,5);
		state = animState.growing;
	}
	
	// call it in button OnTouch event For crossButton
	public void startDwarfing(){
		state = animState.dwarfing;
	}
}
