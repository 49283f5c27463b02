using UnityEngine;

public class enemiesRunAgainsYou : MonoBehaviour {

	public float speed;
	private int node = -1;

	// Runs from node to node back along the lightning track, on the track, against the player, keeping its lane.
	public void init(int n) {
		node = n;
	}

	public void lookNextNode() {
		if (node > 0) {
			node--;
		}
	}

	void Update () {
		if (node < 0) {
			return;
		}
		GameObject target = GameObject.Find("node" + node);
		if (target == null) {
			return;
		}
		Vector3 direction = target.transform.position - transform.position;
		direction.x = 0;
		Vector3 next = transform.position + direction * speed * Time.deltaTime;
		transform.position = new Vector3(next.x, target.transform.position.y, next.z);
	}

	void OnDisable () {
		node = -1;
	}
}
