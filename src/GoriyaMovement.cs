/*
 * Moves a boomerang-throwing enemy on the grid and keeps its animator facing in step with its
 * direction. A coroutine repositions once, then loops: it re-decides direction when blocked or, by
 * chance, on arrival, steps via GridMover, and sometimes throws a boomerang and waits. The wait
 * ends when boomerang_thrown is cleared by RetrieveBoomerang, which runs when the boomerang's
 * Destroyed event fires. DirectionRecorder holds the facing axes that feed both the animator and
 * the boomerang's launch direction.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Collections;

public class GoriyaMovement : MonoBehaviour {
	private GameObject boomerangPrefab;

	private GridMover gridMover;
	public bool moving = true;
	public bool throw_boomerang = true;
	private Util.Direction currentDirection = Util.Direction.Down;
	private Prober prober;
	public bool boomerang_thrown = false;
	private DirectionRecorder directionRecorder;
	private Animator animator;
	private GoriyaDestroyer goriyaDestroyer;
	
	void Start() {
		gridMover = GetComponent<GridMover>();
		animator = GetComponent<Animator>();
		prober = transform.GetChild(0).GetComponent<Prober>();
		// The boomerang template is an object found in the scene by name and cloned on each throw.
		boomerangPrefab = GameObject.Find("GoriyaBoomerang");
		directionRecorder = GetComponent<DirectionRecorder>();
		goriyaDestroyer = GetComponent<GoriyaDestroyer>();

		StartCoroutine(Move());
		animator.SetBool("moving", true);
		UpdateAnimationDir();
	}

	private void ShootBoomerang() 
	{
		GameObject boomerang = Instantiate(boomerangPrefab, transform.position, Quaternion.identity);
		// The projectile takes its heading from the recorded axes, so those must be updated before
		// this call.
		boomerang.GetComponent<IProjectileInitable>().InitProjectile(directionRecorder.h_axis, directionRecorder.v_axis, this.gameObject);

		var boomerangDestroyer = boomerang.GetComponent<BoomerangDestroyer>();
		// These two subscriptions link lifetimes: the boomerang's end releases the wait in Move,
		// and the goriya's destruction also destroys its boomerang.
		boomerangDestroyer.Destroyed += RetrieveBoomerang;
		goriyaDestroyer.Destroyed += boomerangDestroyer.Destroy;
	}

	void OnCollisionStay(Collision collision) {
		// Only contacts with objects on layer 0, Unity's Default layer, interrupt the current grid
		// step.
		if (collision.gameObject.layer == 0) {
			gridMover.interrupted = true;
		}
	}

	private void RetrieveBoomerang() {
		boomerang_thrown = false;
	}

	private void UpdateAnimationDir() {
		animator.SetFloat("h_axis", directionRecorder.h_axis);
		animator.SetFloat("v_axis", directionRecorder.v_axis);
	}

	private IEnumerator Move() {
		yield return gridMover.Reposition();
		while (true) {
			if (moving) {
				// Range(0, 3) is 0 one time in three, so an unblocked goriya turns at about a third
				// of arrivals.
				if (prober.DirectionBlocked(currentDirection) || (gridMover.arrived && UnityEngine.Random.Range(0, 3) == 0)) {
					DecideDirection();
					directionRecorder.ChangeDirection(currentDirection);
					UpdateAnimationDir();
				}
				yield return gridMover.Move(currentDirection);

				// Range(0, 5) returns an integer from 0 to 4, so about one step in five ends with
				// a throw.
				if (throw_boomerang && UnityEngine.Random.Range(0, 5) == 0) {
					// The throw follows the facing direction, so a blocked facing is replaced
					// first and the throw heads toward an open side.
					if (prober.DirectionBlocked(currentDirection)) {
						DecideDirection();
						directionRecorder.ChangeDirection(currentDirection);
						UpdateAnimationDir();
					}

					animator.SetBool("moving", false);
					boomerang_thrown = true;
					ShootBoomerang();
					while (boomerang_thrown) { //wait for boomerang to come back to them
						yield return null;
					}
					animator.SetBool("moving", true);
				}
			}
			yield return null;
		}
	}

	//Same method as stalfos movement
	private void DecideDirection() {
		if (currentDirection == Util.Direction.Stop) {
			this.currentDirection = Util.Direction.Up;
		}

		var possibleDirections = new HashSet<Util.Direction>{ 
			Util.Direction.Up, 
			Util.Direction.Down, 
			Util.Direction.Left, 
			Util.Direction.Right, 
		};

		var restrictedDirections = new HashSet<Util.Direction>();

		//remove previous direction to try to avoid dead ends
		possibleDirections.Remove(Util.GetInverseDirection(currentDirection));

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
				var inverseDir = Util.GetInverseDirection(currentDirection);
				if (!prober.DirectionBlocked(inverseDir)) {
					dirPicked = inverseDir;
				} else {
					dirPicked = Util.Direction.Stop;
				}
			}
			this.currentDirection = dirPicked;
	}
}
