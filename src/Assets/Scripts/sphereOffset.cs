using UnityEngine;

public class sphereOffset : MonoBehaviour {
	public Vector2 offset= new Vector2(0,0.001f);
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Scrolls 0.001 per physics step and wraps to zero past 1; at the default 50 steps per
		// second, one cycle takes 20 seconds.
		if (this.gameObject.renderer.material.mainTextureOffset.y <= 1.0f) {
			this.gameObject.renderer.material.mainTextureOffset += offset;
		} else {
			this.gameObject.renderer.material.mainTextureOffset = Vector2.zero;
		}
	}
}
