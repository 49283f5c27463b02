/*
 * Enables this wheel element's mesh collider only while it sits within one unit (squared distance
 * below 1) of the ElementVisibleOnWheel_Spawn point, so mouse raycasts can hit just that element.
 */
using UnityEngine;

public class WheelElements : MonoBehaviour {
	public int id;
	private Vector3 referencePosition;
	private MeshCollider meshCollider;
	// Use this for initialization
	void Start () {
		referencePosition = GameObject.Find("ElementVisibleOnWheel_Spawn").transform.position;
		meshCollider = gameObject.GetComponent<MeshCollider>();
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if( (transform.position - referencePosition).sqrMagnitude < 1f && !meshCollider.enabled)
		{
			meshCollider.enabled = true;
		}
		else if( (transform.position - referencePosition).sqrMagnitude >= 1f && meshCollider.enabled)
		{
			meshCollider.enabled = false;
		}
	}
}
