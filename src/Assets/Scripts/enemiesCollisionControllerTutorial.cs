using UnityEngine;

public class enemiesCollisionControllerTutorial : MonoBehaviour {
	
	private BattleModeTutorial bm;

	// Use this for initialization
	void Start () {
		bm = GameObject.Find("BattleMode_Spawn").GetComponent<BattleModeTutorial>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Same as the main version, but the Player hit is reported to BattleModeTutorial.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		print ("Collide cube");
		if (collision.gameObject.tag == "Player") {
			print("You Lose " + transform.name);
			bm.OnCollisionInLightning(transform.position);
		}
	}
}
