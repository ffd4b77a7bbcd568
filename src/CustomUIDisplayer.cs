/*
 * Writes health and key strings into the UI Text objects named "HealthText" and "KeyText". Each
 * lookup happens on first use and is cached, so the setters work before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomUIDisplayer : MonoBehaviour
{
	private Text healthText;
	private Text keyText;

	public void SetHealth(string health) {
		// Unity's null check also fails for a destroyed Text, so a replaced UI object is found
		// again.
		if (!healthText) {
			GameObject health_ui = GameObject.Find("HealthText");
			healthText = health_ui.GetComponent<Text>();
		}
		healthText.text = health;
	}

	public void SetKey(string key) {
		if (!keyText) {
			GameObject key_ui = GameObject.Find("KeyText");
			keyText = key_ui.GetComponent<Text>();
		}
		keyText.text = key;
	}
	// Start is called before the first frame update
	void Start()
	{

	}
}
