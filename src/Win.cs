using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the Win text when an object tagged player enters this trigger.
/// </summary>
public class Win : MonoBehaviour
{
    private Text winText;

    // Start is called before the first frame update
    void Start()
    {
        winText = GameObject.Find("Win").GetComponent<Text>();
    }

    void OnTriggerEnter(Collider other) 
    {
        if (other.tag == "player") {
            winText.enabled = true;
        }
    }
}
