using UnityEngine;

public class MagicCylinderScript : MonoBehaviour
{
	private BattleMode bm;

	public float magicRotation = 1.0f;
	private Vector2 offset = new Vector2(0.01f, 0);

	public Material[] elementMaterials;


	// Use this for initialization
	void Start ()
	{
		bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleMode>();
	}

	// Update is called once per frame
	void Update ()
	{
		// Scrolls the texture by 0.01 × magicRotation per second and wraps to zero once x passes
		// 1. With magicRotation 1, one wrap takes about 100 seconds.
		if (gameObject.renderer.material.mainTextureOffset.x <= 1f) {
			// repositiong the texture after the rotation
			gameObject.renderer.material.mainTextureOffset += offset * magicRotation * Time.deltaTime;
		} else {
			gameObject.renderer.material.mainTextureOffset = Vector2.zero;
		}
	}

	// Reset the rotation when activated
	void OnEnable()
	{
		// Restarts the scroll each time the object is enabled.
		gameObject.renderer.material.mainTextureOffset = Vector2.zero;
	}

}
