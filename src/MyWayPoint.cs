using UnityEngine;

public class MyWayPoint : MonoBehaviour {
	public Transform[] waypoints;
	public float speed = 2f;
	public bool go;
	public bool reverse;
	private int reached;

	// Walks the waypoints in order, or from the last to the first when reverse, and stops at the last one.
	void Update () {
		if (!go || reached >= waypoints.Length) {
			return;
		}
		Transform target = waypoints [reverse ? waypoints.Length - 1 - reached : reached];
		transform.position = Vector3.MoveTowards (transform.position, target.position, speed * Time.deltaTime);
		if (transform.position == target.position) {
			reached++;
		}
	}
}
