/*
 * When the object named Player first enters this trigger, it waits two seconds and then writes two
 * lines through the TextGenerator on text_generator. Each RenderText call is awaited, so the
 * second line begins only after the first has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextDisplayer : MonoBehaviour
{

    [SerializeField]
    private GameObject text_generator;
    // control the speed at which the text is written
    public float starting_x_pos = 3f;
    public float starting_y_pos = 41f;
    public float write_speed = 0.15f;
    /// <summary>
    /// Set on the first entry, so later entries never start the text again.
    /// </summary>
    private bool text_is_displayed;

    public string text_to_display = "eastmost penninsula";

    private void OnTriggerEnter(Collider other)
    {
        if (!text_is_displayed && other.name == "Player")
        {
            text_is_displayed = true;
            StartCoroutine(WriteText());
        }
    }

    private IEnumerator WriteText()
    {
        // write the first message here
        yield return StartCoroutine(WaitXSeconds(2f));
        yield return StartCoroutine(text_generator.GetComponent<TextGenerator>().RenderText(text_to_display, starting_x_pos, starting_y_pos, write_speed));

        // create a new string to render
        text_to_display = "is the secret.";

        // The second line starts 1.5 right and 0.5 down from the first, which with the defaults is
        // (4.5, 40.5); text_to_display keeps this new string afterwards.
        yield return StartCoroutine(text_generator.GetComponent<TextGenerator>().RenderText(text_to_display, starting_x_pos + 1.5f, starting_y_pos - 0.5f, write_speed));
    }

    IEnumerator WaitXSeconds(float duration)
    {
        // Checks Time.time once per frame until the duration has passed, so the real wait can run
        // up to one frame longer.
        float end_time = Time.time + duration;
        while (Time.time < end_time)
        {
            yield return null;
        }
    }
}
