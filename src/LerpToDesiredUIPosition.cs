/*
 * Space toggles a hidden flag. Each frame the anchored position moves ease_factor of the remaining
 * distance toward (0,0) or (-272,0). Example: with 0.1, the first frame after hiding moves it from
 * 0 to -27.2.
 */
using UnityEngine;

public class LerpToDesiredUIPosition : MonoBehaviour
{
    public float ease_factor = .1f;

    private RectTransform rt;
    
    private bool hidden = false;
    private void Start()
    {
        rt = GetComponent<RectTransform>();
    }

    private void Update()
    {
        ProcessControls();

        Vector2 desired_pos = Vector2.zero;
        if (hidden)
        {
            desired_pos = new Vector2(-272,0);
        }
        
        rt.anchoredPosition += (desired_pos - rt.anchoredPosition) * ease_factor;
    }

    void ProcessControls()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            hidden = !hidden;
        }
    }
}
