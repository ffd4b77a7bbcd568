/*
 * Static helpers that convert between Direction values, axis input and unit vectors, and that
 * reverse a direction. Stop and NONE are both treated as no movement.
 */
using UnityEngine;

public class Util : MonoBehaviour
{
    public enum Direction
    {
        Stop, Up, Down, Left, Right, NONE
    }

    public static Vector2 DirToVec(Util.Direction dir)
    {
        switch (dir)
        {
            case Util.Direction.Stop: return Vector2.zero;
            case Util.Direction.Up: return new Vector2(0, 1);
            case Util.Direction.Down: return new Vector2(0, -1);
            case Util.Direction.Left: return new Vector2(-1, 0);
            case Util.Direction.Right: return new Vector2(1, 0);
        }
        // Reached only for NONE, which has no case, so it moves no more than Stop.
        return Vector2.zero;
    }

    /// <summary>
    /// Horizontal input wins: (1, 1) gives Right, v_input is read only when h_input is exactly 0,
    /// and (0, 0) gives Stop.
    /// </summary>
    public static Util.Direction InputToDirection(float h_input, float v_input)
    {
        Util.Direction dir = Util.Direction.Stop;
        if (h_input > 0)
        {
            dir = Util.Direction.Right;
        }
        else if (h_input < 0)
        {
            dir = Util.Direction.Left;
        }
        else if (v_input > 0)
        {
            dir = Util.Direction.Up;
        }
        else if (v_input < 0)
        {
            dir = Util.Direction.Down;
        }
        return dir;
    }

    public static Util.Direction GetInverseDirection(Util.Direction dir)
    {
        if (dir == Util.Direction.Up) return Util.Direction.Down;
        if (dir == Util.Direction.Down) return Util.Direction.Up;
        if (dir == Util.Direction.Left) return Util.Direction.Right;
        if (dir == Util.Direction.Right) return Util.Direction.Left;
        // Stop and NONE both give Stop.
        return Util.Direction.Stop;
    }
}
