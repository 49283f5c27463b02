using UnityEngine;

public class enemiesRunAgainsYou : MonoBehaviour {

	public float speed;
	private int node = -1;
	private Vector3 direction;

	// Runs back along the lightning track against the player, in its lane, at the track's height: towards the node
	// that init names, then each node before it as it passes one. Placed without init, it takes the nearest node.
	// Like the player, it covers each second speed times the way it had to its node when it turned to it.
	public void init(int n) {
		GameObject target = GameObject.Find("node" + n);
		if (target == null) {
			return;
		}
		node = n;
		transform.position = new Vector3(transform.position.x, target.transform.position.y, transform.position.z);
		direction = target.transform.position - transform.position;
		direction.x = 0;
	}

	public void lookNextNode() {
		if (node < 0) {
			init(NearestNode());
		}
		if (node > 0) {
			init(node - 1);
		}
	}

	void Update () {
		if (node < 0) {
			init(NearestNode());
		}
		transform.position = transform.position + direction * speed * Time.deltaTime;
	}

	private int NearestNode() {
		int nearest = -1;
		float best = float.MaxValue;
		GameObject target;
		for (int i = 0; (target = GameObject.Find("node" + i)) != null; i++) {
			float distance = Vector3.Distance(target.transform.position, transform.position);
			if (distance < best) {
				best = distance;
				nearest = i;
			}
		}
		return nearest;
	}

	void OnDisable () {
		node = -1;
		direction = Vector3.zero;
	}
}
