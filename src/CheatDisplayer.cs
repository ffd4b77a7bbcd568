/*
 * Shows "Cheating" or "Not Cheating" in this object's Text, following the assigned DamageTaker's
 * cheating flag in Start and in every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheatDisplayer : MonoBehaviour
{
    public DamageTaker damageTaker;
    private Text text_component;
    private void Start()
    {
        text_component = GetComponent<Text>();
        text_component.text = damageTaker.cheating ? "Cheating" : "Not Cheating";
    }

    private void Update()
    {
        text_component.text = damageTaker.cheating ? "Cheating" : "Not Cheating";
    }
}
