/*
 * Shows the assigned HealthManager's health as "Health: N" in this object's Text, setting it in
 * Start and refreshing it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthDisplayer : MonoBehaviour
{
    public HealthManager healthManager;
    private Text text_component;

    private void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = "Health: " + healthManager.health.ToString();
    }

    private void Update()
    {
        text_component.text = "Health: " + healthManager.health.ToString();
    }
}
