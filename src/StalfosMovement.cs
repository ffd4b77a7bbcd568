/*
 * Wanders an enemy over the grid with occasional pauses. After one Reposition, the loop re-decides
 * direction when the Prober reports the way blocked or GridMover reports arrival, then steps. With
 * has_stop_time set, it pauses stop_time seconds after about one step in five.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class StalfosMovement : MonoBehaviour {
	private GridMover gridMover;
	public bool moving = true;
	public Util.Direction currentDirection = Util.Direction.Down;
	public float stop_time = 2f;
	public bool has_stop_time = true;
	public float flip_interval = 0.3f;
	public float change_direction_interval = 1f;
	public char direction = ' ';
	
	private Prober prober;
	
	void Start() {
		gridMover = GetComponent<GridMover>();
		
		StartCoroutine(Move());

		prober = transform.GetChild(0).GetComponent<Prober>();
	}

	private IEnumerator Move() {
		yield return gridMover.Reposition();
		while (true) {
			if (moving) {
				// Next(0, 1) has an exclusive upper bound and only returns 0, so every arrival
				// leads to a new decision.
				if (prober.DirectionBlocked(currentDirection) || (gridMover.arrived && new System.Random().Next(0, 1) == 0)) {
					DecideDirection();
				}
				yield return gridMover.Move(currentDirection);

				if (has_stop_time && UnityEngine.Random.Range(0, 5) == 0) { //stop for a little bit
					yield return new WaitForSeconds(stop_time);
				}
			}
			yield return null;
		}
	}

	void OnCollisionStay(Collision collision) {
		// Every collision, on any layer, interrupts the current grid step.
		gridMover.interrupted = true;
	}

	private void DecideDirection() {
		// A Stop direction is treated as Up so that the inverse used below is defined, making Down
		// the excluded side.
		if (currentDirection == Util.Direction.Stop) {
			this.currentDirection = Util.Direction.Up;
		}

		var inverseDir = Util.GetInverseDirection(currentDirection);

		var possibleDirections = new HashSet<Util.Direction>{ 
			Util.Direction.Up, 
			Util.Direction.Down, 
			Util.Direction.Left, 
			Util.Direction.Right, 
		};

		var restrictedDirections = new HashSet<Util.Direction>();

		//remove previous direction to try to avoid dead ends
		possibleDirections.Remove(inverseDir);

		//remove blocked values
		foreach (var dir in possibleDirections) {
			if (prober.DirectionBlocked(dir)) {
				restrictedDirections.Add(dir);
			}
		}

		foreach (var dir in restrictedDirections) {
			possibleDirections.Remove(dir);
		}

			var possibleDirectionsList = possibleDirections.ToList();

			Util.Direction dirPicked = Util.Direction.Stop;

			//if any randoms are possible, pick from them
			if (possibleDirectionsList.Count() > 0) {
				var randomIndex = UnityEngine.Random.Range(0, possibleDirectionsList.Count());
				dirPicked = possibleDirectionsList[randomIndex];
			} else {
				//could try to decide to go backwards during original blocked
				if (!prober.DirectionBlocked(inverseDir)) {
					dirPicked = inverseDir;
				} else {
					dirPicked = Util.Direction.Stop;
				}
			}
			this.currentDirection = dirPicked;
	}
}
