/*
 * Contract for setting up a projectile from horizontal and vertical axis values and an optional
 * thrower, which defaults to null.
 */
using UnityEngine;

public interface IProjectileInitable
{
	void InitProjectile(float h_axis, float v_axis, GameObject thrower = null);

}
