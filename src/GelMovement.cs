/*
 * Drives a wandering enemy across the grid. After one Reposition, a coroutine loop asks GridMover
 * to step in currentDirection and then pauses stop_time seconds. The Prober on the first child
 * reports which sides are blocked, and DecideDirection picks a random unblocked direction when the
 * current one is blocked or GridMover reports arrival.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

public class GelMovement : MonoBehaviour {
	private GridMover gridMover;
	public bool moving = true;
	private Util.Direction currentDirection = Util.Direction.Down;
	public float stop_time = 2f;
	private Prober prober;
	
	void Start() {
		gridMover = GetComponent<GridMover>();
		prober = transform.GetChild(0).GetComponent<Prober>();

		StartCoroutine(Move());
	}

	private IEnumerator Move() {
		yield return gridMover.Reposition();
		while (true) {
			if (moving) {
				// Prober never reports Stop as blocked, so once stopped the gel re-decides only on
				// arrival.
				if (prober.DirectionBlocked(currentDirection) || gridMover.arrived) {
					DecideDirection();
				}
				yield return gridMover.Move(currentDirection);
				yield return new WaitForSeconds(stop_time);
			}
			yield return null;
		}
	}

	private void DecideDirection() {
		var possibleDirections = new HashSet<Util.Direction>{ 
			Util.Direction.Up, 
			Util.Direction.Down, 
			Util.Direction.Left, 
			Util.Direction.Right, 
		};

		var restrictedDirections = new HashSet<Util.Direction>();

		//remove blocked values
		foreach (var dir in possibleDirections) {
			if (prober.DirectionBlocked(dir)) {
				restrictedDirections.Add(dir);
			}
		}

		// Blocked directions are gathered first and removed here, because removing from a HashSet
		// while enumerating it throws.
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
				dirPicked = Util.Direction.Stop;
			}
			this.currentDirection = dirPicked;
	}
}
