/*
 * Moves the object upward at speed units per second and snaps it back to a fixed point once it
 * rises verticalRange above that point; with the defaults it resets past y 50.
 */
using UnityEngine;

public class RocksMovementForMenu : MonoBehaviour {

    private Vector3 speedVector;
    public float speed = 2.0f;
	public float verticalRange = 100.0f;

    private Vector3 initialPosition = new Vector3(0,-50,-6);

	void Start () 
    {
        speedVector = new Vector3(0, speed, 0);
	}
	
	void Update () 
    {
    	gameObject.transform.position += speedVector * Time.deltaTime;
        if (this.transform.position.y > this.initialPosition.y + this.verticalRange)
        {
            this.transform.position = this.initialPosition;
        }
	}
}
