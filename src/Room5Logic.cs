/*
 * Runs a wave of four targets. EnterRoom5 runs only once; it unlocks wild mode, blinks the
 * WildMode text, pans the camera, and freezes the player. After 2.5 s it plays the upstairs
 * animation and starts the level. The level spawns the walls, then four target clones that fire
 * Destroyed as they die. OnTargetDestroy counts these deaths; on the fourth it drops a key,
 * removes the walls and stops listening for player death. Until then, a player death heals the
 * player, clears the targets and restarts the wave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Room5Logic : MonoBehaviour
{
    private GameObject customPlayer;
    private HealthManager healthManager;
    private CustomPlayerDestroyer customPlayerDestroyer;
    private bool in_room5;

    private Transform target1Pos;
    private Transform target2Pos;
    private Transform target3Pos;
    private Transform target4Pos;
    private List<GameObject> targets;

    /// <summary>
    /// Like room5WallsPrefab, this is a scene object found by name and used only as a template for
    /// Instantiate.
    /// </summary>
    private GameObject targetPrefab;

    /// <summary>
    /// This counter matches the four targets spawned per wave and is reset to 4 on each restart.
    /// </summary>
    private int targets_remaining = 4;
    private GameObject room5WallsPrefab;
    private Transform room5Origin;
    private GameObject room5Walls;

    public float camera_transition_time = 2.5f;
    /// <summary>
    /// This offset is added to the camera's x position when entering the room.
    /// </summary>
    private static float camera_x_distance = 16f;

    void Start()
    {
        targetPrefab = GameObject.Find("Target");
        customPlayer = GameObject.Find("CustomPlayer");
        healthManager = customPlayer.GetComponent<HealthManager>();
        customPlayerDestroyer = customPlayer.GetComponent<CustomPlayerDestroyer>();
        target1Pos = transform.Find("Target1Pos");
        target2Pos = transform.Find("Target2Pos");
        target3Pos = transform.Find("Target3Pos");
        target4Pos = transform.Find("Target4Pos");
        room5WallsPrefab = GameObject.Find("Room5Walls");
        room5Origin = transform.Find("Room5Origin");
    }

    IEnumerator WaitForCameratoTransition(Vector2 disp) 
    {
        Vector3 startPosition = Camera.main.transform.position;
        // Casting the Vector2 to Vector3 gives a z of 0, so the camera keeps its depth.
        Vector3 targetPosition = startPosition + (Vector3)disp;

        // Yielding the nested IEnumerator makes this coroutine wait until the move finishes.
        yield return CoroutineUtilities.MoveObjectOverTime(Camera.main.transform, startPosition, targetPosition, camera_transition_time);
    }

    IEnumerator BlinkWildMode() 
    {
        // The blink timing is a 2.5 s delay, three on/off flips of 0.2 s each, and 1.8 s of final
        // display, about 5.1 s in total.
        yield return new WaitForSeconds(2.5f);
        Text wildModeText = GameObject.Find("WildMode").GetComponent<Text>();
        wildModeText.enabled = true;
        yield return new WaitForSeconds(0.2f);
        wildModeText.enabled = false;
        yield return new WaitForSeconds(0.2f);
        wildModeText.enabled = true;
        yield return new WaitForSeconds(0.2f);
        wildModeText.enabled = false;
        yield return new WaitForSeconds(0.2f);
        wildModeText.enabled = true;
        yield return new WaitForSeconds(1.8f);
        wildModeText.enabled = false;
    }
    
    public void EnterRoom5() 
    {
        // The door trigger stays, so walking through it again must not start the room again.
        if (in_room5)
        {
            return;
        }
        CustomBooerangThrower customBoomerangThrower = customPlayer.GetComponent<CustomBooerangThrower>();
        customBoomerangThrower.UnlockWildMode();
        StartCoroutine(BlinkWildMode());
        
        in_room5 = true;
        // The in_room5 guard keeps this subscription from being added twice. OnTargetDestroy
        // removes it when the wave is won.
        customPlayerDestroyer.Destroyed += OnPlayerDie;
        StartCoroutine(WaitForCameratoTransition(new Vector2(camera_x_distance, 0)));
        StartCoroutine(EnterRoom5Late());
        ArrowKeyMovement arrowKeyMovement = customPlayer.GetComponent<ArrowKeyMovement>();
        // A stun with zero knockback holds the player still during the camera pan. UpstairsAnimEnd
        // releases it with StunStop.
        arrowKeyMovement.StunStart(new Vector2(0, 0));
    }

    IEnumerator EnterRoom5Late() 
    {
        // This fixed 2.5 s equals the default camera_transition_time but does not follow it if
        // that value changes.
        yield return new WaitForSeconds(2.5f);
        PlayUpstairsAnim();
        StartLevel();
    }

    IEnumerator StartLevelAsync()
    {
        Debug.Log("Staring level");
        // The walls are created only if none exist, so restarts after a death keep the same walls.
        if (room5Walls == null)
        {
            room5Walls = Instantiate(room5WallsPrefab, room5Origin.position, Quaternion.identity);
            Debug.Log("Creating room 5 wall");
        }

        yield return new WaitForSeconds(2);
        GameObject target1 = Instantiate(targetPrefab, target1Pos.position, Quaternion.identity);
        GameObject target2 = Instantiate(targetPrefab, target2Pos.position, Quaternion.identity);
        GameObject target3 = Instantiate(targetPrefab, target3Pos.position, Quaternion.identity);
        GameObject target4 = Instantiate(targetPrefab, target4Pos.position, Quaternion.identity);
        TargetController controller1 = target1.GetComponent<TargetController>();
        TargetController controller2 = target2.GetComponent<TargetController>();
        TargetController controller3 = target3.GetComponent<TargetController>();
        TargetController controller4 = target4.GetComponent<TargetController>();
        controller1.Activate();
        controller2.Activate();
        controller3.Activate();
        controller4.Activate();
        // The list is kept so that OnPlayerDie can destroy whichever targets survive.
        targets = new List<GameObject> { target1, target2, target3, target4 };

        TargetDestroyer destroyer1 = target1.GetComponent<TargetDestroyer>();
        TargetDestroyer destroyer2 = target2.GetComponent<TargetDestroyer>();
        TargetDestroyer destroyer3 = target3.GetComponent<TargetDestroyer>();
        TargetDestroyer destroyer4 = target4.GetComponent<TargetDestroyer>();
        // Each target's destroyer reports its own position once as it dies, and that position is
        // passed to OnTargetDestroy.
        destroyer1.Destroyed += OnTargetDestroy;
        destroyer2.Destroyed += OnTargetDestroy;
        destroyer3.Destroyed += OnTargetDestroy;
        destroyer4.Destroyed += OnTargetDestroy;

        
    }

    public void StartLevel() 
    {
        
        StartCoroutine(StartLevelAsync());
    }

    public void PlayUpstairsAnim()
    {
        Debug.Log("Trying to play upstairs Anim");
        GameObject upstairsAnim = Instantiate(GameObject.Find("UpstairsAnim"), room5Origin.position, Quaternion.identity);
        UpstairsAnimPlayer upstairsAnimPlayer = upstairsAnim.GetComponent<UpstairsAnimPlayer>();
        upstairsAnimPlayer.Play();

    }

    void OnTargetDestroy(Vector2 pos) 
    {
        targets_remaining --;
        // For example, after four destroys the counter goes from 4 to 0, and the key appears where
        // the last target stood.
        if (targets_remaining <= 0) 
        {
            Instantiate(GameObject.Find("KeyPrefab"), pos, Quaternion.identity);
            if (room5Walls != null) 
            {
                Destroy(room5Walls);
            }
            // Once unsubscribed, a player death no longer restarts this wave.
            customPlayerDestroyer.Destroyed -= OnPlayerDie;
        }
    }

    void OnPlayerDie() 
    {
        customPlayer.GetComponent<CustomBooerangThrower>().RetrieveBoomerang();
        healthManager.SetHealth(healthManager.max_health);
        foreach (GameObject target in targets)
        {
            // Targets that were already destroyed compare equal to null under Unity's overloaded
            // ==, so they are skipped.
            if (target != null) {
                Destroy(target);
            }
        }
        targets.Clear();
        targets_remaining = 4;
        PlayUpstairsAnim();
        StartLevel();
    }

}
