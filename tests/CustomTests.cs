using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomBoomerangTests
{
    public CustomBoomerangTests() => StandIn.Reset();

    static CustomBooerangThrower Unlocked()
    {
        Host.Load("Custom");
        var thrower = Host.Find<CustomBooerangThrower>("CustomPlayer");
        thrower.UnlockThrow();
        thrower.GetComponent<DirectionRecorder>().ChangeDirection(Util.Direction.Right);
        return thrower;
    }

    /// <summary>Checks one frame of the flyer's pull and drag against the rule.</summary>
    static void AssertPull(GameObject boomerang, float quadratic, float linear, float constant, float drag)
    {
        var body = boomerang.GetComponent<Rigidbody>();
        var toThrower = Host.Find("CustomPlayer").transform.position - boomerang.transform.position;
        float d = toThrower.magnitude;
        var expected = (body.velocity + toThrower.normalized * ((quadratic * d * d + linear * d + constant) * StandIn.FrameTime)) * (1 - drag * StandIn.FrameTime);
        StandIn.Frame();
        Assert.InRange((body.velocity - expected).magnitude, 0, 1e-3f);
        Assert.Equal(drag, body.drag);
    }

    [Fact]
    public void TheUnlockedThrowSendsABoomerangThatIsPulledBackAndCaughtAndBringsAPistonOnce()
    {
        Host.Load("Custom");
        var inventory = Host.Find<Inventory>("CustomPlayer");
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);

        var thrower = Unlocked();
        inventory = thrower.GetComponent<Inventory>();
        Host.Tap(KeyCode.Z);
        Assert.True(inventory.stunning);
        StandIn.Run(0.2f);
        var boomerang = Host.Find("CustomBoomerang(Clone)");
        Assert.True(boomerang.GetComponent<Rigidbody>().velocity.x > 0);
        var flyer = boomerang.GetComponent<CustomBoomerangFlyer>();
        AssertPull(boomerang, flyer.stable_quadratic_force, flyer.stable_linear_force, flyer.stable_constant_force, flyer.stable_drag);
        StandIn.Run(0.4f);
        Assert.False(inventory.stunning);
        StandIn.Run(0.1f);
        var piston = Host.Find("Piston(Clone)");
        Assert.Equal(3, piston.transform.position.x);
        Assert.InRange(piston.transform.position.y, 0.5f, 0.55f);
        Assert.Equal(1, piston.GetComponent<PistonController>().v_dir);
        Assert.Equal(180, piston.transform.rotation.eulerAngles.z);
        StandIn.Run(0.5f);
        Assert.True(piston.transform.position.y > 0.9f);

        for (int i = 0; i < 600 && boomerang; i++) StandIn.Frame();
        Assert.False(boomerang);
        Assert.False(inventory.boomerang_thrown);
        thrower.transform.position = new Vector3(3, 6.2f, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.3f);
        Assert.NotNull(Host.Find("CustomBoomerang(Clone)"));
        Assert.False(inventory.stunning);
        StandIn.Run(1);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Piston(Clone)");

        Unlocked().transform.position = new Vector3(3, 6.2f, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.7f);
        piston = Host.Find("Piston(Clone)");
        Assert.InRange(piston.transform.position.y, 7.45f, 7.5f);
        Assert.Equal((-1f, 0f), (piston.GetComponent<PistonController>().v_dir, piston.transform.rotation.eulerAngles.z));
    }

    [Fact]
    public void RetrievingSendsTheBoomerangStraightBack()
    {
        Unlocked();
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.4f);
        var boomerang = Host.Find("CustomBoomerang(Clone)");
        var flyer = boomerang.GetComponent<CustomBoomerangFlyer>();
        Host.Tap(KeyCode.R);
        var toThrower = Host.Find("CustomPlayer").transform.position - boomerang.transform.position;
        Assert.Equal(toThrower.normalized * flyer.retrieve_speed, boomerang.GetComponent<Rigidbody>().velocity);
        StandIn.Run(0.3f);
        Assert.False(boomerang);
    }

    [Fact]
    public void QTogglesWildModeOnlyOnceUnlockedAndTheFlyerFollowsTheMode()
    {
        var thrower = Unlocked();
        var text = Host.Find<Text>("WildText");
        var image = Host.Find<Image>("WildImage");
        Host.Tap(KeyCode.Q);
        Assert.False(thrower.wild_mode);
        thrower.UnlockWildMode();
        Assert.True(text.enabled && image.enabled);
        Host.Tap(KeyCode.Q);
        Assert.Equal(("Wild!\nToggle: Q", "wildImg"), (text.text, image.sprite.name));
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.3f);
        var boomerang = Host.Find("CustomBoomerang(Clone)");
        var flyer = boomerang.GetComponent<CustomBoomerangFlyer>();
        AssertPull(boomerang, flyer.wild_quadratic_force, flyer.wild_linear_force, flyer.wild_constant_force, flyer.wild_drag);
        Host.Tap(KeyCode.Q);
        Assert.Equal(("Stable\nToggle: Q", "stableImage"), (text.text, image.sprite.name));
        StandIn.Frame();
        AssertPull(boomerang, flyer.stable_quadratic_force, flyer.stable_linear_force, flyer.stable_constant_force, flyer.stable_drag);
    }
}
