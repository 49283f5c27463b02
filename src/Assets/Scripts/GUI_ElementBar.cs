/*
 * Shows an element icon by setting this object's GUITexture from textures, either by direct index
 * or by element value.
 */
using UnityEngine;

public class GUI_ElementBar : MonoBehaviour {
	public Texture [] textures;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetElementTexture(int elementNumber){
		this.guiTexture.texture = textures[elementNumber];
	}
	
	public void SetElementTexture(el element){
		// Water through earth map to indices 0 to 4, so textures needs at least five entries; any
		// other value clears the texture.
		switch (element){
		case el.water:
			this.guiTexture.texture = textures[0];
			break;
		case el.fire:
			this.guiTexture.texture = textures[1];
			break;
		case el.metal:
			this.guiTexture.texture = textures[2];
			break;
		case el.wood:
			this.guiTexture.texture = textures[3];
			break;
		case el.earth:
			this.guiTexture.texture = textures[4];
			break;
		default:
			this.guiTexture.texture = null;
			break;
		}
	}
}
