/*
 * A trigger on a path node that tells anything tagged Player, or tagged with one of the obstacle
 * tags, to head for its next node when it enters.
 */
using UnityEngine;

public class NodeTutorial : MonoBehaviour {
		
	private BattleModeTutorial spawn;
	
		// Use this for initialization
	void Start () {	
		
		// all the nodes has same name 
		spawn =  GameObject.Find ("BattleMode_Spawn").GetComponent<BattleModeTutorial> ();
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// Player entries go through BattleModeTutorial.LookNextNode. Obstacle tags call
		// lookNextNode on the entering object's enemiesRunAgainsYou component, which each such
		// object must carry. Other tags are ignored.
		switch (other.tag) {
		case "Player":
				print ("Collision in :" + name + " - " + other.name);
				spawn.LookNextNode ();
				break;
		case "obstacles":
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
		case "obstacle1":
				print ("obstacle");
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
		case "obstacle2":
				print ("obstacle");
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
		case "obstacle3":
				print ("obstacle");
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
		case "obstacle4":
				print ("obstacle");
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
		case "obstacle5":
				print ("obstacle");
				other.gameObject.GetComponent<enemiesRunAgainsYou>().lookNextNode();
				break;
				
		default:
				break;
		}
	}
}
