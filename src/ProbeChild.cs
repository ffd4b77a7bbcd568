/*
 * Acts as one directional trigger around a mover. It sets its side's flag on the parent Prober
 * while something overlaps and clears it on exit.
 */
using UnityEngine;

public class ProbeChild : MonoBehaviour {
	public Util.Direction direction;

	private Prober prober;
	
	void Start () {
		prober = transform.parent.GetComponent<Prober>();
	}

	void OnTriggerStay(Collider other) {
		if (direction == Util.Direction.Up) {
			prober.north_blocked = true;
		} else if (direction == Util.Direction.Down) {
			prober.south_blocked = true;
		} else if (direction == Util.Direction.Left) {
			prober.west_blocked = true;
		} else if (direction == Util.Direction.Right) {
			prober.east_blocked = true;
		}
	}

	/// <summary>
	/// An exit clears the flag even if another collider remains, but OnTriggerStay sets it again on
	/// the next physics step.
	/// </summary>
	void OnTriggerExit(Collider other) {
		if (direction == Util.Direction.Up) {
			prober.north_blocked = false;
		} else if (direction == Util.Direction.Down) {
			prober.south_blocked = false;
		} else if (direction == Util.Direction.Left) {
			prober.west_blocked = false;
		} else if (direction == Util.Direction.Right) {
			prober.east_blocked = false;
		}
	}
}
