/*
 * Shows the assigned Inventory's rupee_count as "Rupees: N" in this object's Text, setting it in
 * Start and refreshing it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RupeeDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;

    private void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = "Rupees: " + inventory.rupee_count.ToString();
    }

    private void Update()
    {
        text_component.text = "Rupees: " + inventory.rupee_count.ToString();
    }
}
