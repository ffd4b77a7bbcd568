/*
 * Contract for a destroy step returned as an IEnumerator, so it can run across frames as a Unity
 * coroutine.
 */
using UnityEngine;
using System.Collections;

public interface IDestroyable
{
	IEnumerator Destroy();

}
