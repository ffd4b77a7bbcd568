/*
 * Holds the current facing as axis values, which start at facing down (v_axis -1). ChangeDirection
 * sets a unit vector for Up, Down, Left or Right, and zeroes both axes for Stop. ArrowKeyMovement
 * also writes these fields while the player moves.
 */
using UnityEngine;

public class DirectionRecorder : MonoBehaviour
{
    public float h_axis;
    public float v_axis = -1f;

    public void ChangeDirection(Util.Direction dir)
    {
        switch (dir)
        {
            case (Util.Direction.Up):
                h_axis = 0;
                v_axis = 1;
                break;
            case (Util.Direction.Down):
                h_axis = 0;
                v_axis = -1;
                break;
            case (Util.Direction.Left):
                h_axis = -1;
                v_axis = 0;
                break;
            case (Util.Direction.Right):
                h_axis = 1;
                v_axis = 0;
                break;
            case (Util.Direction.Stop):
                h_axis = 0;
                v_axis = 0;
                break;
        }
    }
}
