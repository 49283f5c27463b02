using UnityEngine;

public class EnableCylinderRender : MonoBehaviour {
	public GameObject cylinderRender;
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter (Collider other) {
		switch(other.tag){
		case "Player":
			
			cylinderRender.renderer.enabled = true;
			break;
		// Objects without a tag also show the cylinder.
		case "Untagged":
			cylinderRender.renderer.enabled = true;
			break;
		}
		
	}
	
	//if the object coming dissapear
	void OnDisable(){
		// cylinderRender may already be destroyed when this runs. The failure is only logged.
		try{
		cylinderRender.renderer.enabled = false;
		}
		catch{
			Debug.Log("EnableCylinderRender Script EXCEPTION: CylinderRender already destroy. Not posible to disable");
		}
	}
}
