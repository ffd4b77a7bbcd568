/*
 * Drives the custom level through scenes loaded by Host, with StandIn.Run and StandIn.Frame
 * advancing time and Host.Tap and Host.Hold giving key input, then asserts on positions,
 * velocities, flags, sounds and UI. Each class resets StandIn in its constructor, and helpers
 * build the repeated setups: Unlocked for a right-facing thrower, EnterRoom5 and EnterRoom6 for
 * arena entries, and AssertPull for one frame of the flyer's force rule. The tests cover the
 * player boomerang, cutscenes, the room 5 targets, the room 6 boss, doors, HUD texts and screen
 * shake.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomBoomerangTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so Reset runs before each one and no StandIn
    /// state carries over between tests.
    /// </summary>
    public CustomBoomerangTests() => StandIn.Reset();

    /// <summary>
    /// Host.Load runs again here, so any component fetched before this call belongs to the old
    /// scene and must be fetched again. Facing right makes throws travel in +x, which the first
    /// test checks through velocity.x &gt; 0.
    /// </summary>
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
        // Builds the expected velocity for the next frame: the pull along the unit vector to the
        // thrower is quadratic·d² + linear·d + constant, scaled by the frame time, and the sum is
        // then damped by (1 − drag·frameTime). For example, with d = 2, quadratic 0.5, linear 1
        // and constant 3, the pull is 0.5·4 + 2 + 3 = 7 per second.
        var expected = (body.velocity + toThrower.normalized * ((quadratic * d * d + linear * d + constant) * StandIn.FrameTime)) * (1 - drag * StandIn.FrameTime);
        StandIn.Frame();
        // A 1e-3 tolerance absorbs float rounding, so the check fails only when the mode's
        // constants were not the ones used.
        Assert.InRange((body.velocity - expected).magnitude, 0, 1e-3f);
        // The body's drag must equal the active mode's drag, which shows the flyer copies it onto
        // the Rigidbody.
        Assert.Equal(drag, body.drag);
    }

    [Fact]
    public void TheUnlockedThrowSendsABoomerangThatIsPulledBackAndCaughtAndBringsAPistonOnce()
    {
        Host.Load("Custom");
        var inventory = Host.Find<Inventory>("CustomPlayer");
        // Before UnlockThrow, Z must not start an attack.
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);

        var thrower = Unlocked();
        // Unlocked reloaded the scene, so the Inventory fetched above no longer belongs to the
        // live player.
        inventory = thrower.GetComponent<Inventory>();
        Host.Tap(KeyCode.Z);
        Assert.True(inventory.stunning);
        StandIn.Run(0.2f);
        var boomerang = Host.Find("CustomBoomerang(Clone)");
        Assert.True(boomerang.GetComponent<Rigidbody>().velocity.x > 0);
        var flyer = boomerang.GetComponent<CustomBoomerangFlyer>();
        AssertPull(boomerang, flyer.stable_quadratic_force, flyer.stable_linear_force, flyer.stable_constant_force, flyer.stable_drag);
        // By about 0.6 s after the throw, the thrower is no longer stunned even though the
        // boomerang is still flying.
        StandIn.Run(0.4f);
        Assert.False(inventory.stunning);
        StandIn.Run(0.1f);
        var piston = Host.Find("Piston(Clone)");
        // The piston must appear at x 3, just above y 0.5, moving with v_dir 1 and turned 180°;
        // half a second later it must be above y 0.9.
        Assert.Equal(3, piston.transform.position.x);
        Assert.InRange(piston.transform.position.y, 0.5f, 0.55f);
        Assert.Equal(1, piston.GetComponent<PistonController>().v_dir);
        Assert.Equal(180, piston.transform.rotation.eulerAngles.z);
        StandIn.Run(0.5f);
        Assert.True(piston.transform.position.y > 0.9f);

        // Allows up to 600 frames for the boomerang to come back and be caught, and stops early
        // once the object is destroyed.
        for (int i = 0; i < 600 && boomerang; i++) StandIn.Frame();
        Assert.False(boomerang);
        Assert.False(inventory.boomerang_thrown);
        thrower.transform.position = new Vector3(3, 6.2f, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.3f);
        Assert.NotNull(Host.Find("CustomBoomerang(Clone)"));
        Assert.False(inventory.stunning);
        StandIn.Run(1);
        // A second throw from (3, 6.2) in the same scene must not spawn another piston, so exactly
        // one "Piston(Clone)" remains.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "Piston(Clone)");

        // In a fresh scene, the same throw spot produces the first piston, this time near y
        // 7.45–7.5 with v_dir −1 and no rotation.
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
        // Exact equality holds because no frame runs between pressing R and reading the velocity,
        // so it is the retrieve velocity exactly as set.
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
        // Q does nothing before UnlockWildMode.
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
        // One frame passes after switching back before the stable pull is checked.
        StandIn.Frame();
        AssertPull(boomerang, flyer.stable_quadratic_force, flyer.stable_linear_force, flyer.stable_constant_force, flyer.stable_drag);
    }
}

public class CutsceneTests
{
    public CutsceneTests() => StandIn.Reset();

    [Fact]
    public void ThePickupCutsceneHoldsPlayerAndStalfosUnlocksTheThrowAndRestoresControl()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        var stalfos = Host.Find("CustomStalfos");
        var pickup = Host.Find("BoomerangPickup");
        // Starting at (8, 4) and holding up for 0.3 s brings the player onto the pickup, which
        // starts the cutscene.
        player.transform.position = new Vector3(8, 4, 0);
        Host.Hold(KeyCode.UpArrow, 0.3f);
        var cutscene = Host.Find("PickupAnim(Clone)");
        Assert.False(pickup);
        Assert.Equal(cutscene.transform, player.transform.parent);
        Assert.Equal(cutscene.transform, stalfos.transform.parent);
        Assert.True(player.GetComponent<Inventory>().stunning);
        // While the cutscene runs, animators and stalfos movement are off, and both characters are
        // parented to the cutscene object.
        Assert.False(player.GetComponent<Animator>().enabled || stalfos.GetComponent<Animator>().enabled || stalfos.GetComponent<StalfosMovement>().enabled);
        Assert.True(Host.Find<Image>("Stop").enabled);

        StandIn.Run(1.2f);
        Assert.False(cutscene);
        Assert.Null(player.transform.parent);
        Assert.Null(stalfos.transform.parent);
        Assert.True(player.GetComponent<Animator>().enabled && stalfos.GetComponent<Animator>().enabled && stalfos.GetComponent<StalfosMovement>().enabled);
        // Once control returns, the player's Animator has v_axis −1.
        Assert.Equal(-1, player.GetComponent<Animator>().GetFloat("v_axis"));
        Assert.True(Host.Find<Text>("WeaponText").enabled && Host.Find<Image>("BoomerangImage").enabled);
        Assert.False(Host.Find<Image>("Stop").enabled);
        var before = player.transform.position;
        // Moving left and throwing both work again, which shows control was handed back.
        Host.Hold(KeyCode.LeftArrow, 0.2f);
        Assert.True(player.transform.position.x < before.x);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.2f);
        Assert.NotNull(Host.Find("CustomBoomerang(Clone)"));
    }

    [Fact]
    public void TheThiefCutsceneTakesThePlayerPlaysItsSoundsAndGivesItBack()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        var thief = new GameObject("ThiefAnim");
        thief.transform.position = new Vector3(6, 6, 0);
        var states = new RuntimeAnimatorController();
        states.AddState("start", 1, new ThiefAnimEnd()).events.AddRange(new[] { (0.2f, "PlayBungee"), (0.5f, "PlayCling"), (0.8f, "PlaySieist") });
        thief.AddComponent<Animator>().runtimeAnimatorController = states;
        thief.AddComponent<ThiefAnimPlayer>();
        // The thief gets a child named "CustomPlayer" before Scenes.Placeholders is called on it.
        new GameObject("CustomPlayer").transform.parent = thief.transform;
        Scenes.Placeholders(thief);

        Host.Hold(KeyCode.RightArrow, 0.5f);
        // Holding right for half a second leaves the player exactly at (3, 2).
        Assert.Equal(new Vector3(3, 2, 0), player.transform.position);
        StandIn.Run(0.55f);
        Assert.Equal(thief.transform, player.transform.parent);
        Assert.False(player.GetComponent<Animator>().enabled);
        StandIn.Run(1);
        Assert.Equal(new[] { "bungee", "cling", "sieist" }, StandIn.Sounds);
        Assert.False(thief);
        Assert.Null(player.transform.parent);
        Assert.True(player.GetComponent<Animator>().enabled);
        Assert.False(Host.Find<Image>("Stop").enabled);
        Host.Hold(KeyCode.RightArrow, 0.5f);
        // When the thief is gone, holding right carries the player past x 4.
        Assert.True(player.transform.position.x > 4);
    }
}

public class ArenaTests
{
    public ArenaTests() => StandIn.Reset();

    /// <summary>
    /// FindGameObjectsWithTag matches a single tag, so the three tag lists are concatenated before
    /// filtering by name; an object carrying any other tag is not found.
    /// </summary>
    static GameObject[] Named(string name) => GameObject.FindGameObjectsWithTag("Untagged").Concat(GameObject.FindGameObjectsWithTag("enemy"))
        .Concat(GameObject.FindGameObjectsWithTag("bullet")).Where(o => o.name == name).ToArray();

    /// <summary>CustomPlayer, able to throw, walks into the door trigger in room 5's doorway.</summary>
    static GameObject EnterRoom5()
    {
        Host.Load("Custom");
        // The stalfos is stopped first.
        Host.Find<StalfosMovement>("CustomStalfos").moving = false;
        var player = Host.Find("CustomPlayer");
        player.GetComponent<CustomBooerangThrower>().UnlockThrow();
        player.transform.position = new Vector3(13, 5, 0);
        StandIn.Hold(KeyCode.RightArrow);
        // Holds right for at most 60 frames and stops as soon as the inventory reports stunning,
        // which marks the moment the room's entry begins; the key is then released so it stays up
        // for the rest of the test.
        for (int i = 0; i < 60 && !player.GetComponent<Inventory>().stunning; i++) StandIn.Frame();
        StandIn.Release(KeyCode.RightArrow);
        return player;
    }

    [Fact]
    public void Room5BringsWildModeTheUpstairsCutsceneWallsAndFourShootingTargetsThatLeaveAKey()
    {
        var player = EnterRoom5();
        Assert.True(Host.Find<Image>("WildImage").enabled && Host.Find<Text>("WildText").enabled);
        Assert.True(player.GetComponent<Inventory>().stunning);
        StandIn.Run(2.5f);
        // Within 2.5 s the camera settles on room 5's position, with the camera's z at −10.
        Assert.Equal(new Vector3(23.5f, 5, -10), Host.Find("Main Camera").transform.position);
        Assert.True(Host.Find<Text>("WildMode").enabled);
        Assert.Equal(Host.Find("UpstairsAnim(Clone)").transform, player.transform.parent);
        Assert.NotNull(Host.Find("Room5Walls(Clone)"));
        StandIn.Run(1.1f);
        Assert.Null(player.transform.parent);
        Assert.False(player.GetComponent<Inventory>().stunning);
        Assert.Null(Host.Find("UpstairsAnim(Clone)"));
        Assert.Equal(new Vector3(18, 5, 0), player.transform.position);
        StandIn.Run(1);
        var targets = Named("Target(Clone)");
        Assert.Equal(4, targets.Length);

        // Holding right for 3.5 s must leave the player between x 29.5 and 30.2.
        Host.Hold(KeyCode.RightArrow, 3.5f);
        Assert.InRange(player.transform.position.x, 29.5f, 30.2f);
        StandIn.Run(0.5f);
        Assert.Equal(4, Named("TargetBullet(Clone)").Length);
        // Follows the bullet nearest the player for up to 180 frames; it must end in an explosion
        // and a health of 9.
        var bullet = Named("TargetBullet(Clone)").OrderBy(b => (b.transform.position - player.transform.position).magnitude).First();
        for (int i = 0; i < 180 && bullet; i++) StandIn.Frame();
        Assert.False(bullet);
        Assert.NotEmpty(Named("Explosion(Clone)"));
        Assert.Equal(9, player.GetComponent<HealthManager>().health);

        foreach (var target in targets)
        {
            Assert.NotNull(Host.Find("Room5Walls(Clone)"));
            var y = target.transform.position.y;
            // Each target is hit from its own x on row y 5, throwing down if the target sits below
            // y 5 and up otherwise; the walls must still stand until the last target falls.
            Scripts.ThrowAt(player, target, target.transform.position.x, 5, y < 5 ? KeyCode.DownArrow : KeyCode.UpArrow);
            Assert.False(target);
        }
        // Casting to Vector2 drops z, so only x and y of the key must match the last target's
        // position.
        Assert.Equal((Vector2)targets.Last().transform.position, (Vector2)Host.Find("KeyPrefab(Clone)").transform.position);
        // Walls and leftover bullets are removed only after one more frame.
        StandIn.Frame();
        Assert.Null(Host.Find("Room5Walls(Clone)"));
        Assert.Empty(Named("TargetBullet(Clone)"));

        // Walking back out west through the door trigger does not start the room again.
        player.transform.position = new Vector3(18, 5, 0);
        Host.Hold(KeyCode.LeftArrow, 1.5f);
        StandIn.Run(5);
        Assert.True(player.transform.position.x < 15);
        Assert.Equal(new Vector3(23.5f, 5, -10), Host.Find("Main Camera").transform.position);
        Assert.Empty(Named("Target(Clone)"));
    }

    [Fact]
    public void DyingToTheBulletsInRoom5RestoresHealthAndStartsAgainWithFourTargets()
    {
        var player = EnterRoom5();
        // The damage is set on the "TargetBullet" object found in the scene, so bullets spawned
        // afterwards should carry −10.
        Host.Find<DamageStunTrigger>("TargetBullet").health_change = -10;
        StandIn.Run(5);
        Assert.Equal(4, Named("Target(Clone)").Length);
        // Up to 600 frames for the bullets to kill the player, which clears the targets; health
        // must then be back at 10, and four targets return within 2.1 s.
        for (int i = 0; i < 600 && Named("Target(Clone)").Length > 0; i++) StandIn.Frame();
        Assert.Equal(10, player.GetComponent<HealthManager>().health);
        Assert.Empty(Named("Target(Clone)"));
        StandIn.Run(2.1f);
        Assert.Equal(4, Named("Target(Clone)").Length);
    }

    [Fact]
    public void TargetBulletsAreGoneAfterTenSeconds()
    {
        var player = EnterRoom5();
        StandIn.Run(8.6f);
        // The player is moved to (22, 20) before the bullets found at 8.6 s are followed for
        // another 10 s; every one of them must be gone.
        player.transform.position = new Vector3(22, 20, 0);
        var bullets = Named("TargetBullet(Clone)");
        Assert.NotEmpty(bullets);
        StandIn.Run(10);
        Assert.All(bullets, b => Assert.False(b));
    }
}

public class BossAndEndTests
{
    public BossAndEndTests() => StandIn.Reset();

    /// <summary>CustomPlayer, able to throw, walks into room 6's trigger; gives the player.</summary>
    static GameObject EnterRoom6()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        player.GetComponent<CustomBooerangThrower>().UnlockThrow();
        player.transform.position = new Vector3(33.5f, 5, 0);
        // Two frames give the trigger at x 33.5 time to fire before the test reads the room's
        // state.
        StandIn.Frame();
        StandIn.Frame();
        return player;
    }

    [Fact]
    public void Room6BringsTheDoorTheColumnAndTheBossWhoseBulletsHomeAndWhoseDeathLeavesTheTriforceThatShowsWin()
    {
        var player = EnterRoom6();
        var health = player.GetComponent<HealthManager>();
        Assert.Null(Host.Find("Room6Door"));
        // Entering room 6 raises both max_health and health to 200, and the health text follows.
        Assert.Equal((200f, 200f), (health.max_health, health.health));
        Assert.Equal("200", Host.Find<Text>("HealthText").text);
        Assert.Equal(new Vector3(32, 5, 0), Host.Find("LeftDoor(Clone)").transform.position);
        Assert.Null(Host.Find("WallColumn(Clone)"));
        StandIn.Run(0.2f);
        Assert.Equal(new Vector3(40, 5, 0), Host.Find("WallColumn(Clone)").transform.position);
        StandIn.Run(2);
        var boss = Host.Find("CustomAqua(Clone)");
        Assert.Equal(new Vector3(42, 5, 0), boss.transform.position);
        StandIn.Frame();
        var bullet = Host.Find("Bullet(Clone)");
        var shot = bullet.GetComponent<Rigidbody>().velocity;
        var straight = (player.transform.position - boss.transform.position).normalized;
        // Computes the angle in degrees between the aim straight at the player and the shot's
        // direction as acos of the dot product of the two unit vectors; the shot must be within
        // 60° of straight. For example, a dot of 0.5 gives 60°, and the 0.01 margin covers
        // rounding.
        Assert.InRange(System.Math.Acos(straight.x * shot.normalized.x + straight.y * shot.normalized.y) * 180 / System.Math.PI, 0, 60.01);
        StandIn.Run(boss.GetComponent<AquaShooter>().shoot_interval);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("bullet").Count(b => b.name == "Bullet(Clone)"));
        // A bullet placed 1.5 to the right of the player and moving straight up must point toward
        // −x after one frame, checked to two decimals, which shows that bullets home.
        bullet.transform.position = player.transform.position + new Vector3(1.5f, 0, 0);
        bullet.GetComponent<Rigidbody>().velocity = new Vector3(0, 4, 0);
        StandIn.Frame();
        Assert.Equal(-1, bullet.GetComponent<Rigidbody>().velocity.normalized.x, 2);

        var next = GameObject.FindGameObjectsWithTag("bullet").Last(b => b.name == "Bullet(Clone)");
        // A bullet placed at x 38 must be destroyed within one frame.
        next.transform.position = new Vector3(38, 5, 0);
        StandIn.Frame();
        Assert.False(next);

        Scripts.ThrowAt(player, boss, 39, 5, KeyCode.RightArrow);
        Assert.False(boss);
        Assert.Null(Host.Find("WallColumn(Clone)"));
        // The Triforce appears at the position of the boss's first child.
        Assert.Equal(boss.transform.GetChild(0).position, Host.Find("CustomTriforce(Clone)").transform.position);
        Assert.NotNull(Host.Find("Explosion(Clone)"));
        Assert.Contains(StandIn.Sounds, s => s.StartsWith("explosion"));
        Assert.False(Host.Find<Text>("Win").enabled);
        // The win text and the Triforce sound appear only after walking right for 3 s.
        Host.Hold(KeyCode.RightArrow, 3);
        Assert.True(Host.Find<Text>("Win").enabled);
        Assert.Contains("triforce_collection_sound_clip", StandIn.Sounds);

        // A death after the win brings back neither the boss nor the column.
        Host.Find<DamageStunTrigger>("Bullet").health_change = -200;
        var last = Object.Instantiate(Host.Find("Bullet"), player.transform.position, Quaternion.identity);
        StandIn.Run(2.5f);
        Assert.False(last);
        Assert.Null(Host.Find("CustomAqua(Clone)"));
        Assert.Null(Host.Find("WallColumn(Clone)"));
    }

    [Fact]
    public void DyingToTheBulletsInRoom6RestoresHealthAndBringsBackTheBossAndTheColumn()
    {
        var player = EnterRoom6();
        // At −100 per hit, two hits bring the 200 health to zero.
        Host.Find<DamageStunTrigger>("Bullet").health_change = -100;
        StandIn.Run(2.3f);
        var boss = Host.Find("CustomAqua(Clone)");
        for (int i = 0; i < 600 && boss; i++) StandIn.Frame();
        Assert.False(boss);
        Assert.Equal(200, player.GetComponent<HealthManager>().health);
        StandIn.Run(2.3f);
        Assert.NotNull(Host.Find("CustomAqua(Clone)"));
        Assert.NotNull(Host.Find("WallColumn(Clone)"));
        // The respawn must not stack doors; exactly one "LeftDoor(Clone)" remains.
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "LeftDoor(Clone)");
    }
}

public class CustomRoomAndEndTests
{
    public CustomRoomAndEndTests() => StandIn.Reset();

    [Fact]
    public void ANorthDoorSlidesPlayerAndCameraAndCallsTheThrownBoomerangBack()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        var camera = Host.Find("Main Camera").transform;
        var room = new GameObject("RoomA").AddComponent<RoomBase>();
        room.player_is_in_room = true;
        // The door is a trigger named "Tile_DOOR_NORTH" parented to a RoomBase that has
        // player_is_in_room set.
        var door = new GameObject("Tile_DOOR_NORTH");
        door.transform.parent = room.transform;
        door.transform.position = new Vector3(3, 10, 0);
        door.AddComponent<BoxCollider>().isTrigger = true;
        var thrower = player.GetComponent<CustomBooerangThrower>();
        thrower.UnlockThrow();
        thrower.GetComponent<DirectionRecorder>().ChangeDirection(Util.Direction.Right);
        player.transform.position = new Vector3(3, 8.5f, 0);
        Host.Tap(KeyCode.Z);
        // After 0.7 s the boomerang is still in flight when the slide starts.
        StandIn.Run(0.7f);
        var boomerang = Host.Find("CustomBoomerang(Clone)");

        var (from, to) = Scripts.Slide(player, KeyCode.UpArrow);
        // The slide moves the player 4.6 upward, checked to three decimals, and moves the camera
        // to (7.5, 16, −10).
        Assert.Equal(from.y + 4.6f, to.y, 3);
        Assert.Equal(new Vector3(7.5f, 16, -10), camera.position);
        Assert.False(room.player_is_in_room);
        Assert.False(boomerang);
    }

    [Fact]
    public void TextsFollowHealthAndKeysAndACustomStalfosLeavesAKey()
    {
        Host.Load("Custom");
        var player = Host.Find("CustomPlayer");
        var stalfos = Host.Find("CustomStalfos");
        StandIn.Frame();
        // Health going from its starting value to "9" after −1 shows the player starts with 10.
        player.GetComponent<HealthManager>().AlterHealth(-1);
        player.GetComponent<Inventory>().KeyCount = 2;
        Assert.Equal(("9", "2"), (Host.Find<Text>("HealthText").text, Host.Find<Text>("KeyText").text));

        stalfos.GetComponent<HealthManager>().AlterHealth(-10);
        var at = stalfos.transform.position;
        // The stalfos is destroyed only on the next frame, and its key appears at the exact
        // position it had.
        StandIn.Frame();
        Assert.False(stalfos);
        Assert.Equal(at, Host.Find("KeyPrefab(Clone)").transform.position);
        Assert.NotNull(Host.Find("DeathAnim(Clone)"));
        Assert.Contains("enemy_destroy_sound_clip", StandIn.Sounds);
    }

    [Fact]
    public void ScreenShakeMovesTheOneInstanceWithinItsRadiusThenBack()
    {
        Host.Load("Custom");
        var shaken = new GameObject("Shaken");
        shaken.transform.parent = Host.Find("Main Camera").transform;
        shaken.transform.localPosition = Vector3.zero;
        shaken.AddComponent<ScreenShakeEffect>();
        var second = new GameObject("Second").AddComponent<ScreenShakeEffect>();
        StandIn.Run(0.1f);
        // The second ScreenShakeEffect is removed within 0.1 s while its GameObject "Second"
        // remains, so only one instance lives on.
        Assert.False(second);
        Assert.NotNull(Host.Find("Second"));

        ScreenShakeEffect.Shake(0.5f, 0.3f);
        // For 25 frames after Shake(0.5, 0.3), the offset must be above zero and no larger than
        // the 0.3 radius; the small margins allow for float rounding.
        for (int i = 0; i < 25; i++)
        {
            Assert.InRange(shaken.transform.localPosition.magnitude, 0.001f, 0.3001f);
            StandIn.Frame();
        }
        // After the shake, the object returns exactly to zero local offset.
        StandIn.Run(0.1f);
        Assert.Equal(Vector3.zero, shaken.transform.localPosition);
    }
}
