/*
 * Pulls each child ball toward this object: every frame each ball turns to face it and moves
 * forward by speed units per second. The start positions recorded in Start are restored on each
 * re-enable and by init.
 */
using UnityEngine;

public class ChildBallsComing : MonoBehaviour {
	public GameObject [] childBalls;
	public float speed = 1f;
	
	private Vector3[] initialPositions;
	private bool firstTime = true;
		
		// Use this for initialization
	void Start () {
		initialPositions = new Vector3[childBalls.Length];
		for (int b = 0; b < childBalls.Length; b++){
			initialPositions[b] = childBalls[b].transform.position;
			
			
		}
	}
	
		
		// Update is called once per frame
	void Update () {
		
		foreach (GameObject child in childBalls) {
            child.transform.LookAt(this.transform);
			child.transform.Translate(Vector3.forward * speed*Time.deltaTime);
		}
	}
	
	void OnEnable(){
		
		// Unity calls OnEnable before Start, so on the first call no positions are recorded yet
		// and only the flag is cleared.
		if(!firstTime){
			for (int b = 0; b < childBalls.Length; b++){
				childBalls[b].transform.position = initialPositions[b];
			}
		}
		else{
			firstTime = false;
		}
	}
	
	public void init(){
		for (int b = 0; b < childBalls.Length; b++){
				childBalls[b].transform.position = initialPositions[b];
		}
	}
}
