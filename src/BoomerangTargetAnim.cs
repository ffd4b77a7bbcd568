/*
 * Animates a boomerang target. While its BoomerangTarget reports not hit, three nested cubes spin
 * every frame. SetHit hides the inner cube and starts a coroutine that slides the bars outward,
 * then either fades them to invisible or, if the target returns to idle, slides them back. Start
 * caches the idle bar positions and derives the hit positions and the starting colour, so SetHit
 * must not run before Start. SetIdle only re-shows the inner cube and leaves the bars' positions
 * and alpha as the coroutine left them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangTargetAnim : MonoBehaviour
{
	private BoomerangTarget target_info;
	public AnimationCurve on_hit_curve;
	public AnimationCurve on_reset_curve;
	private GameObject inner_cube;
	private GameObject middle_cube;
	private GameObject outer_cube;
	/// <summary>
	/// Start writes hit positions for indices 0 through 11, so this array needs at least 12 entries
	/// or Start throws IndexOutOfRangeException.
	/// </summary>
	public GameObject[] bars;
	// initial inner position
	private Vector3[] bars_idle_pos;
	/// <summary>
	/// Each entry is the idle local position plus 0.5 on two axes; for example, bar 0 idle at
	/// (1,0,1) gets a hit position of (1.5,0,1.5).
	/// </summary>
	private Vector3[] bars_hit_pos;
	private Color bar_initial_color;
	/// <summary>
	/// The authored starting alpha. Fading multiplies it by (1 - progress), so bars fade from their
	/// own opacity down to 0 rather than from 1.
	/// </summary>
	private float bar_transparency_range;

    // Start is called before the first frame update
    void Start()
    {
	    target_info = GetComponent<BoomerangTarget>();
        inner_cube = transform.Find("InnerCube").gameObject;
        middle_cube = transform.Find("MiddleCube").gameObject;
       outer_cube = transform.Find("OuterCube").gameObject;
		// Idle positions are captured once, so both lerps run between fixed endpoints no matter
		// where a bar is when a hit starts.
		bars_idle_pos = new Vector3[bars.Length];
		for (int i = 0; i < bars.Length; i++) {
		    bars_idle_pos[i] = bars[i].transform.localPosition;
		}
		bars_hit_pos = new Vector3[bars.Length];
		// 0-1: right top x+z
		bars_hit_pos[0] = bars_idle_pos[0] + new Vector3(0.5f, 0, 0.5f);
		// 2-3: left top x-z
		bars_hit_pos[1] = bars_idle_pos[1] + new Vector3(-0.5f, 0, 0.5f);
		// 4-5: left bot
		bars_hit_pos[2] = bars_idle_pos[2] + new Vector3(-0.5f, 0, -0.5f);
		// 6-7: right bot
		bars_hit_pos[3] = bars_idle_pos[3] + new Vector3(0.5f, 0, -0.5f);
		// 8-9: top left x-y
		bars_hit_pos[4] = bars_idle_pos[4] + new Vector3(0, 0.5f, -0.5f);
		// 10-11: bot left x+y
		bars_hit_pos[5] = bars_idle_pos[5] + new Vector3(0, -0.5f, -0.5f);
		// 12-13: top right
		bars_hit_pos[6] = bars_idle_pos[6] + new Vector3(0, 0.5f, 0.5f);
		// 14-15: bot right
		bars_hit_pos[7] = bars_idle_pos[7] + new Vector3(0, -0.5f, 0.5f);
		// 16-17: front
		bars_hit_pos[8] = bars_idle_pos[8] + new Vector3(0.5f, -0.5f, 0);
		// 18-19: right
		bars_hit_pos[9] = bars_idle_pos[9] + new Vector3(0.5f, 0.5f, 0);
		// 20-21: left
		bars_hit_pos[10] = bars_idle_pos[10] + new Vector3(-0.5f, 0.5f, 0);
		// 22-23: bot
		bars_hit_pos[11] = bars_idle_pos[11] + new Vector3(-0.5f, -0.5f, 0);
		// Only bar 0's colour is read, and every bar's fade is built from it, so all bars end the
		// fade with bar 0's RGB.
		bar_initial_color = bars[0].gameObject.GetComponent<MeshRenderer>().material.color;
		bar_transparency_range = bar_initial_color.a;
    }

    // Update is called once per frame
    void Update()
    {
	    // Rates are degrees per second scaled by deltaTime, so spin speed does not depend on frame
	    // rate; the cubes freeze for as long as is_hit stays true.
	    if (!target_info.is_hit) {
		    Vector3 inner_cube_rot_comp = new Vector3(15f, 30f, 45f);
		    inner_cube.transform.Rotate(inner_cube_rot_comp * Time.deltaTime);
		    Vector3 middle_cube_rot_comp = new Vector3(-15f, 15f, 15f);
		    middle_cube.transform.Rotate(middle_cube_rot_comp * Time.deltaTime);
		    Vector3 outer_cube_rot_comp = new Vector3(-15f, 15f, 30f);
		    outer_cube.transform.Rotate(outer_cube_rot_comp * Time.deltaTime);	    
	    }
    }

    /// <summary>
    /// Calling this again while HitAnim is still running starts a second coroutine that writes the
    /// same bars every frame.
    /// </summary>
    public void SetHit() {
	    inner_cube.gameObject.SetActive(false);
	    StartCoroutine(HitAnim());
    }

    IEnumerator HitAnim() {
	    // Fade mode uses the full hit_duration. Return mode splits it in half, so with
	    // hit_duration 2 the bars take 1 s out and 1 s back.
	    float animation_duration = target_info.hit_duration;
	    if (target_info.return_to_idle_after_hit_duration_expires) {
		    animation_duration = target_info.hit_duration / 2;
	    }
	    float initial_time = Time.time;
	    // This is 0 on entry, so the loop always runs at least one frame.
	    float progress = (Time.time - initial_time) / animation_duration;
	    while (progress < 1)
	    {
		    // On the last pass, progress can slightly exceed 1. That is why the snap below sets
		    // the exact end pose after the loop.
		    progress = (Time.time - initial_time) / animation_duration;
		    for (int i = 0; i < bars.Length; i++) {
			    Vector3 new_position = Vector3.Lerp(bars_idle_pos[i], bars_hit_pos[i], on_hit_curve.Evaluate(progress));
			    bars[i].transform.localPosition = new_position;
			    if (!target_info.return_to_idle_after_hit_duration_expires) {
				    Color c = bar_initial_color;
				    c.a = bar_transparency_range * (1 - progress);
				    bars[i].gameObject.GetComponent<MeshRenderer>().material.color = c;
			    }
		    }		
		    yield return null; // waits a frame before continuing with the loop
	    }
	    // The last frame rarely lands exactly on progress 1, so the bars are forced to their hit
	    // positions and, in fade mode, to alpha 0.
	    for (int i = 0; i < bars.Length; i++) {
		    bars[i].transform.localPosition = bars_hit_pos[i];
		    if (!target_info.return_to_idle_after_hit_duration_expires) {
			    Color c = bar_initial_color;
			    c.a = 0;
			    bars[i].gameObject.GetComponent<MeshRenderer>().material.color = c;
		    }
	    }	
	    // reset to idle
	    if (target_info.return_to_idle_after_hit_duration_expires) {
		    initial_time = Time.time;
		    progress = (Time.time - initial_time) / animation_duration;
		    while (progress < 1) {
			    progress = (Time.time - initial_time) / animation_duration;
			    for (int i = 0; i < bars.Length; i++) {
				    Vector3 new_position = Vector3.Lerp(bars_hit_pos[i], bars_idle_pos[i], on_reset_curve.Evaluate(progress));
				    bars[i].transform.localPosition = new_position;
			    }
			    yield return null; // waits a frame before continuing with the loop
		    }
		    for (int i = 0; i < bars.Length; i++) {
			    bars[i].transform.localPosition = bars_idle_pos[i];
		    }	
	    }
    }

    /// <summary>
    /// The bars are not moved here. In fade mode they stay invisible and displaced.
    /// </summary>
    public void SetIdle() {
	    inner_cube.gameObject.SetActive(true);
    }
}
