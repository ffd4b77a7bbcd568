/*
 * Shows the assigned Inventory's KeyCount as "Keys: N" in this object's Text, setting it in Start
 * and refreshing it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyDisplayer : MonoBehaviour
{
    public Inventory inventory;
    private Text text_component;
    void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = "Keys: " + inventory.KeyCount.ToString();
    }

    void Update()
    {
        text_component.text = "Keys: " + inventory.KeyCount.ToString();
    }
}
