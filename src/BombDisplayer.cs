/*
 * Shows the assigned Inventory's bomb_count as "Bombs: N" in this object's Text, setting it in
 * Start and refreshing it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BombDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;
    private void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = "Bombs: " + inventory.bomb_count.ToString();
    }

    private void Update()
    {
        text_component.text = "Bombs: " + inventory.bomb_count.ToString();
    }
}
