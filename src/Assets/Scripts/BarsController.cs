using UnityEngine;

public class BarsController : MonoBehaviour {

	public float maximunValue = 10f;
	private float fullWidth = -1f;

	public void SetMaximunValue(float value) {
		maximunValue = value;
	}

	// The bar is as long as the value is against the maximum.
	public void SetBarTexture(float value) {
		Rect inset = guiTexture.pixelInset;
		if (fullWidth < 0) {
			fullWidth = inset.width;
		}
		guiTexture.pixelInset = new Rect(inset.x, inset.y, fullWidth * Mathf.Clamp01(value / maximunValue), inset.height);
	}
}
