/*
 * At start, places the object at positionWhenPlayer1 when its parent is tagged Player, else at
 * positionWhenEnemy; it must have a parent.
 */
using UnityEngine;

public class SetPositionWhenPlayerOrEnemy : MonoBehaviour {

    public Vector3 positionWhenPlayer1;
    public Vector3 positionWhenEnemy;

	// Use this for initialization
	void Start () {

        if (transform.parent.tag == "Player")
        {
            transform.position = positionWhenPlayer1;
        }
        else
        {
            transform.position = positionWhenEnemy;
        }
	
	}
}
