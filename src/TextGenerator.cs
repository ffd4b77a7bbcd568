/*
 * Draws text one character at a time by spawning a copy of font_tile for each character, left to
 * right, and setting its sprite from a table indexed by character code. Start fills that table, so
 * RenderText gives blank tiles until Start has run. RenderText upper-cases the text, spaces the
 * tiles 0.5 units apart and waits write_speed seconds after each one. When play_sound is set, a
 * write sound plays after each wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextGenerator : MonoBehaviour
{
    public AudioClip text_write_sound_clip;
    /// <summary>
    /// Copied once per character, and must carry a SpriteRenderer for RenderText to set.
    /// </summary>
    [SerializeField]
    private GameObject font_tile;

    [SerializeField]
    private Sprite font_space;
    [SerializeField]
    private Sprite font_period;
    [SerializeField]
    private Sprite font_0;
    [SerializeField]
    private Sprite font_1;
    [SerializeField]
    private Sprite font_2;
    [SerializeField]
    private Sprite font_3;
    [SerializeField]
    private Sprite font_4;
    [SerializeField]
    private Sprite font_5;
    [SerializeField]
    private Sprite font_6;
    [SerializeField]
    private Sprite font_7;
    [SerializeField]
    private Sprite font_8;
    [SerializeField]
    private Sprite font_9;
    [SerializeField]
    private Sprite font_a;
    [SerializeField]
    private Sprite font_b;
    [SerializeField]
    private Sprite font_c;
    [SerializeField]
    private Sprite font_d;
    [SerializeField]
    private Sprite font_e;
    [SerializeField]
    private Sprite font_f;
    [SerializeField]
    private Sprite font_g;
    [SerializeField]
    private Sprite font_h;
    [SerializeField]
    private Sprite font_i;
    [SerializeField]
    private Sprite font_j;
    [SerializeField]
    private Sprite font_k;
    [SerializeField]
    private Sprite font_l;
    [SerializeField]
    private Sprite font_m;
    [SerializeField]
    private Sprite font_n;
    [SerializeField]
    private Sprite font_o;
    [SerializeField]
    private Sprite font_p;
    [SerializeField]
    private Sprite font_q;
    [SerializeField]
    private Sprite font_r;
    [SerializeField]
    private Sprite font_s;
    [SerializeField]
    private Sprite font_t;
    [SerializeField]
    private Sprite font_u;
    [SerializeField]
    private Sprite font_v;
    [SerializeField]
    private Sprite font_w;
    [SerializeField]
    private Sprite font_x;
    [SerializeField]
    private Sprite font_y;
    [SerializeField]
    private Sprite font_z;

    /// <summary>
    /// Indexed by character code. Only space, the period, the digits and A to Z are filled, so
    /// other codes below 100 give a tile with no sprite, and codes of 100 or more throw
    /// IndexOutOfRangeException.
    /// </summary>
    Sprite[] int_to_sprite = new Sprite[100];
    /// <summary>
    /// When false, characters still appear at the same pace, but without sound.
    /// </summary>
    public bool play_sound = true;

    private void Start()
    {
        // Only upper-case letters are keyed, and RenderText upper-cases its input to match, so 'e'
        // becomes 'E' and reads index 69.
        int_to_sprite[(int) ' '] = font_space;
        int_to_sprite[(int) '.'] = font_period;
        int_to_sprite[(int) '0'] = font_0;
        int_to_sprite[(int) '1'] = font_1;
        int_to_sprite[(int) '2'] = font_2;
        int_to_sprite[(int) '3'] = font_3;
        int_to_sprite[(int) '4'] = font_4;
        int_to_sprite[(int) '5'] = font_5;
        int_to_sprite[(int) '6'] = font_6;
        int_to_sprite[(int) '7'] = font_7;
        int_to_sprite[(int) '8'] = font_8;
        int_to_sprite[(int) '9'] = font_9;
        int_to_sprite[(int) 'A'] = font_a;
        int_to_sprite[(int) 'B'] = font_b;
        int_to_sprite[(int) 'C'] = font_c;
        int_to_sprite[(int) 'D'] = font_d;
        int_to_sprite[(int) 'E'] = font_e;
        int_to_sprite[(int) 'F'] = font_f;
        int_to_sprite[(int) 'G'] = font_g;
        int_to_sprite[(int) 'H'] = font_h;
        int_to_sprite[(int) 'I'] = font_i;
        int_to_sprite[(int) 'J'] = font_j;
        int_to_sprite[(int) 'K'] = font_k;
        int_to_sprite[(int) 'L'] = font_l;
        int_to_sprite[(int) 'M'] = font_m;
        int_to_sprite[(int) 'N'] = font_n;
        int_to_sprite[(int) 'O'] = font_o;
        int_to_sprite[(int) 'P'] = font_p;
        int_to_sprite[(int) 'Q'] = font_q;
        int_to_sprite[(int) 'R'] = font_r;
        int_to_sprite[(int) 'S'] = font_s;
        int_to_sprite[(int) 'T'] = font_t;
        int_to_sprite[(int) 'U'] = font_u;
        int_to_sprite[(int) 'V'] = font_v;
        int_to_sprite[(int) 'W'] = font_w;
        int_to_sprite[(int) 'X'] = font_x;
        int_to_sprite[(int) 'Y'] = font_y;
        int_to_sprite[(int) 'Z'] = font_z;
    }


    /// <summary>
    /// Callers yield on this coroutine to wait for the whole string, and the tiles it spawns are
    /// neither tracked nor removed by this class.
    /// </summary>
    public IEnumerator RenderText(string text, float start_x_pos, float start_y_pos, float write_speed)
    {
        // first, cast the string to all uppercase
        text = text.ToUpperInvariant();

        // have a position marker to denote where to place new characters
        Vector3 pos = new Vector3(start_x_pos, start_y_pos, 0);

        // iterate through each character and add it to the screen
        for (int i = 0; i < text.Length; i++)
        {
            // create an instance of the font tile
            GameObject font_instance = Instantiate(font_tile, pos, Quaternion.Euler(0, 0, 0));
            // The tile's sprite comes from int_to_sprite at the character's code, so a comma (code
            // 44) gets no sprite and shows nothing.
            SpriteRenderer font_instance_sr = font_instance.GetComponent<SpriteRenderer>();

            // set the image of that font tile to the appropriate sprite
            font_instance_sr.sprite = int_to_sprite[(int) text[i]];

            // update our position marker to prepare to place the next character
            pos.x += 0.5f;
            // Each character waits for its delay and sound before the next is placed, so "HELLO"
            // at write_speed 0.15 takes at least 0.75 seconds, with tiles at x, x+0.5, x+1, x+1.5
            // and x+2.
            yield return StartCoroutine(WaitToPrintNextCharacter(write_speed));
        }
    }

    IEnumerator WaitToPrintNextCharacter(float duration)
    {
        float end_time = Time.time + duration;
        while (Time.time < end_time)
        {
            yield return null;
        }
        // The sound comes after the wait, so it follows the character placed just before.
        if (play_sound)
        {
            AudioSource.PlayClipAtPoint(text_write_sound_clip, Camera.main.transform.position);
        }
    }
}
