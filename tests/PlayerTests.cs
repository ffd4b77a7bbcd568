using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    public PlayerTests() => StandIn.Reset();

    [Fact]
    public void WalkMovesFourWaysAndNudgesTheIdleAxisOntoTheGrid()
    {
        var player = new GameObject("Player");
        player.transform.position = new Vector3(3, 2.3f, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        var animator = player.AddComponent<Animator>();
        player.AddComponent<Inventory>();
        player.AddComponent<DirectionRecorder>();
        var movement = player.AddComponent<ArrowKeyMovement>();

        StandIn.Hold(KeyCode.DownArrow);
        StandIn.Frame();
        StandIn.Release(KeyCode.DownArrow);
        StandIn.Hold(KeyCode.RightArrow);
        StandIn.Run(0.5f);

        Assert.InRange(player.transform.position.x, 3 + movement.movement_speed * 0.5f - 0.2f, 3 + movement.movement_speed * 0.5f + 0.1f);
        Assert.InRange(player.transform.position.y, 2.0f, 2.05f);
        Assert.True(animator.GetBool("moving"));
        Assert.Equal(1, animator.GetFloat("h_axis"));
    }
}
