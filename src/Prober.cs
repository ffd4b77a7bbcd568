/*
 * Collects four blocked flags written by ProbeChild triggers and answers DirectionBlocked queries.
 * Update pins it to its parent's origin each frame.
 */
using UnityEngine;

public class Prober : MonoBehaviour {
	public bool north_blocked = false;
	public bool south_blocked = false;
	public bool west_blocked = false;
	public bool east_blocked = false;

	void Update() {
		transform.localPosition = Vector3.zero;
	}

	public bool DirectionBlocked(Util.Direction dir) {
		if (dir == Util.Direction.Up) {
			return north_blocked;
		} else if (dir == Util.Direction.Down) {
			return south_blocked;
		} else if (dir == Util.Direction.Left) {
			return west_blocked;
		} else if (dir == Util.Direction.Right) {
			return east_blocked;
		}
		// Stop, or any other value, counts as unblocked.
		return false;
	}
}
