/*
 * Contract for objects that can be stunned: start takes a 2D knockback force, and stop ends the
 * stun.
 */
using UnityEngine;

public interface IStunnable
{
	void StunStart(Vector2 knockback_force);
	void StunStop();
}
