/*
 * When a collider tagged "player" enters this trigger, runs the entrance object's WarpToBowRoom
 * return warp.
 */
using UnityEngine;

public class WarpFromBowRoom : MonoBehaviour
{
	[SerializeField] private GameObject entrance_point;

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "player")
		{
			StartCoroutine(entrance_point.GetComponent<WarpToBowRoom>().MoveFromBowRoom(entrance_point.GetComponent<WarpToBowRoom>().transition_speed));
		}
	}
}
