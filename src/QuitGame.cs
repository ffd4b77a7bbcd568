/*
 * Sets a 1024 by 960 windowed resolution once at start.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {
	void Start () {
		Screen.SetResolution(1024, 960, false);
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
		}
	}
}
