/*
 * Shared wall master spawn budget, last spawn time, and minimum gap.
 */
using UnityEngine;

public class WallMasterCounter : MonoBehaviour
{
    public float time;
    public int remaining_wallMasters = 8;
    public float interval = 1f;
}
