/*
 * Raises Destroyed for the player without removing the object, and throws if nothing has
 * subscribed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomPlayerDestroyer : MonoBehaviour, IDestroyable
{
	public event System.Action Destroyed;
	public IEnumerator Destroy()
	{
		Destroyed();
		yield return null;
	}
}
