/*
 * Snaps the object back to initialLocalPosition whenever it is disabled.
 */
using UnityEngine;

public class ComeBackOnDisable : MonoBehaviour {

    public Vector3 initialLocalPosition;


	// Use this for initialization
	void Start () {
	
	}
	
	void OnDisable () {
        transform.localPosition = initialLocalPosition;
	
	}
}
