/*
 * While an object tagged player stays in this trigger, spawns a copy of the scene object named
 * WallMaster at one of four fixed points chosen by index. Indexes 0 and 1 start it top-to-bottom,
 * and 2 and 3 start it bottom-to-top. The shared WallMasterCounter limits spawns: each costs one
 * from remaining_wallMasters and must come more than interval seconds after the last spawn by any
 * prober. RecycleWallmaster adds one back when a wall master's animation state exits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WallMasterProber : MonoBehaviour
{
    private WallMasterCounter wallMasterCounter;
    /// <summary>
    /// A copy is made of an object already in the scene, found by name.
    /// </summary>
    private GameObject wallMasterPrefab;

    /// <summary>
    /// Must be 0 to 3, because other values throw KeyNotFoundException in InstantiateWallMaster.
    /// </summary>
    public int index;
    private Dictionary<int, Vector3> idxToPos = new Dictionary<int, Vector3>()
    {
        {0, new Vector3(68, 42) },
        {1, new Vector3(75, 42) },
        {2, new Vector3(68, 34) },
        {3, new Vector3(75, 34) }
    };

    private Dictionary<int, bool> topToBottom = new Dictionary<int, bool>()
    {
        {0, true},
        {1, true},
        {2, false },
        {3, false }
    };

    void Start()
    {
        GameObject counterObject = GameObject.Find("WallMasterCounter");
        wallMasterCounter = counterObject.GetComponent<WallMasterCounter>();
        wallMasterPrefab = GameObject.Find("WallMaster");
    }

    private void InstantiateWallMaster()
    {
        GameObject instance = Instantiate(wallMasterPrefab, idxToPos[index], Quaternion.identity);
        WallMasterController controllerOfNewInstance = instance.GetComponent<WallMasterController>();
        controllerOfNewInstance.topBottom = topToBottom[index];
        controllerOfNewInstance.Go();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag != "player")
        {
            return;
        }

        // With interval 1 and the last spawn at 10.0, a stay at 10.5 does nothing and a stay at
        // 11.2 spawns; time starts at 0, so the first spawn needs Time.time above 1.
        if (wallMasterCounter.remaining_wallMasters > 0 && Time.time > wallMasterCounter.time + wallMasterCounter.interval)
        {
            wallMasterCounter.time = Time.time;
            wallMasterCounter.remaining_wallMasters -= 1;
            InstantiateWallMaster();
        }
    }

}
