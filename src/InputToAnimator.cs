/*
 * Mirrors raw keyboard axes into the animator and DirectionRecorder, logging a deprecation notice
 * at start. Horizontal input wins: any horizontal value zeroes vertical, so diagonals face
 * sideways, and with no input the last facing is kept.
 */
using UnityEngine;

public class InputToAnimator : MonoBehaviour {

	private Animator animator;
	private DirectionRecorder directionRecorder;

	void Start () {
		Debug.Log("Deprecated");
		animator = GetComponent<Animator>();
		directionRecorder = GetComponent<DirectionRecorder>();
	}

	void Update () 
	{
		float h_axis = Input.GetAxisRaw("Horizontal");
		float v_axis = Input.GetAxisRaw("Vertical");

		if (Mathf.Abs(h_axis) > 0) {
			v_axis = 0;
		}

		if (h_axis != 0 || v_axis != 0) {
			animator.SetBool("moving", true);
			animator.SetFloat("h_axis", h_axis);
			animator.SetFloat("v_axis", v_axis);
			directionRecorder.h_axis = h_axis;
			directionRecorder.v_axis = v_axis;
		} else {
			animator.SetBool("moving", false);
		}
	}
}
