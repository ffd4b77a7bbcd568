/*
 * Tests enemy movement and hazards in scenes loaded by Host: grid steps, stalfos wandering and
 * wall handling, gel pauses, the goriya's boomerang, wall masters and the blade trap. Helpers
 * place box-collider walls, record a position after each frame and test whether a point lies on a
 * whole-number tile. WallMasters builds the counter, a WallMaster template with a Hand child and
 * indexed probers. Random.InitState fixes the random sequence where wandering matters, and waits
 * are frame loops with a cap that stop once their condition holds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GridWandererTests
{
    public GridWandererTests() => StandIn.Reset();

    static void Wall(float x, float y, float width, float height)
    {
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(x, y, 0);
        // The collider size is the wall's full extent centered on (x, y); for example, Wall(33, 7,
        // 1, 5) spans x 32.5–33.5 and y 4.5–9.5.
        wall.AddComponent<BoxCollider>().size = new Vector3(width, height, 1);
    }

    /// <summary>Runs frame by frame, keeping the object's position after each.</summary>
    static List<Vector3> Track(GameObject go, float seconds)
    {
        var path = new List<Vector3>();
        // Counts 60 frames per second, so Track(go, 0.5) records 30 positions; the first entry is
        // taken after the first frame, not before it.
        for (int i = 0; i < seconds * 60; i++)
        {
            StandIn.Frame();
            path.Add(go.transform.position);
        }
        return path;
    }

    /// <summary>
    /// A point is on a tile when both coordinates lie within 0.05 of a whole number; for example,
    /// (3.97, 2.02) passes and (3.5, 2) fails.
    /// </summary>
    static bool OnTile(Vector3 p) => Mathf.Abs(p.x - Mathf.Round(p.x)) < 0.05f && Mathf.Abs(p.y - Mathf.Round(p.y)) < 0.05f;

    [Fact]
    public void GridMoverStepsOneTileOrHalfATileAndStops()
    {
        Host.Load("Scene");
        var mover = Host.Find<GridMover>("Stalfos");
        mover.GetComponent<StalfosMovement>().moving = false;
        StandIn.Run(0.5f);
        var start = mover.transform.position;
        // A single step must move exactly one tile and leave the body with zero velocity
        // afterwards.
        mover.StartCoroutine(mover.Move(Util.Direction.Left));
        StandIn.Run(0.5f);
        Assert.InRange((mover.transform.position - (start + new Vector3(-1, 0, 0))).magnitude, 0, 0.05f);
        Assert.Equal(Vector3.zero, mover.GetComponent<Rigidbody>().velocity);
        // half_grid halves the step, so the move down adds −0.5 in y.
        mover.half_grid = true;
        mover.StartCoroutine(mover.Move(Util.Direction.Down));
        StandIn.Run(0.5f);
        Assert.InRange((mover.transform.position - (start + new Vector3(-1, -0.5f, 0))).magnitude, 0, 0.05f);
    }

    [Fact]
    public void AStalfosWalledInOnThreeSidesWalksOnlyTheOpenWay()
    {
        Host.Load("Scene");
        var stalfos = Host.Find("Stalfos");
        stalfos.transform.position = new Vector3(34, 9, 0);
        // With the stalfos at (34, 9), these walls cover x 33 and x 35 from y 4.5 to 9.5, so west
        // and east are blocked; the test also expects north blocked and only south open.
        Wall(33, 7, 1, 5);
        Wall(35, 7, 1, 5);
        StandIn.Frame();
        StandIn.Frame();
        var prober = stalfos.transform.GetChild(0).GetComponent<Prober>();
        Assert.True(prober.north_blocked && prober.west_blocked && prober.east_blocked);
        Assert.False(prober.south_blocked);
        var path = Track(stalfos, 1);
        // The stalfos must keep x 34 to two decimals and end below y 8.1, so it walks south.
        Assert.All(path, p => Assert.Equal(34, p.x, 2));
        Assert.True(path.Last().y < 8.1f);
    }

    [Fact]
    public void AFreeStalfosWalksTileToTileAndNowAndThenPauses()
    {
        Host.Load("Scene");
        Random.InitState(3);
        var stalfos = Host.Find("Stalfos");
        stalfos.transform.position = new Vector3(40, 6, 0);
        Host.Find("Player").transform.position = new Vector3(33, 1, 0);
        var path = Track(stalfos, 12);
        // Each entry is true when a frame left the position unchanged.
        var still = path.Zip(path.Skip(1), (a, b) => a == b).ToList();
        int longest = 0, run = 0;
        // run counts the current streak of still frames and longest keeps the maximum. For
        // example, T, T, F, T gives runs 1, 2, 0, 1 and a longest of 2; it must reach stop_time·60
        // − 2 frames.
        foreach (var s in still) longest = System.Math.Max(longest, run = s ? run + 1 : 0);
        Assert.True(longest >= stalfos.GetComponent<StalfosMovement>().stop_time * 60 - 2);
        // Every position where the stalfos stood still must be on a tile, and with seed 3 it must
        // visit more than five distinct rounded tiles.
        Assert.All(path.Where((p, i) => i > 0 && i < still.Count && still[i]), p => Assert.True(OnTile(p)));
        Assert.True(path.Select(p => (Mathf.Round(p.x), Mathf.Round(p.y))).Distinct().Count() > 5);
    }

    [Fact]
    public void AStalfosSwordedFlushAgainstAWallWalksOnAfterItsStun()
    {
        Host.Load("Scene");
        var stalfos = Host.StalfosAt(45, 2);
        Host.Hold(KeyCode.RightArrow, 1);
        stalfos.GetComponent<StalfosMovement>().moving = true;
        Host.Tap(KeyCode.X);
        StandIn.Run(1);
        // After the sword stun, the stalfos sits at x 46.1 against the wall and must later reach a
        // tile more than 0.5 away from (46, 2).
        Assert.Equal(46.1f, stalfos.transform.position.x, 2);
        var path = Track(stalfos, 3);
        Assert.Contains(path, p => OnTile(p) && (p - new Vector3(46, 2, 0)).magnitude > 0.5f);
    }

    [Fact]
    public void AGelPausesAfterEachStep()
    {
        Host.LoadQuiet();
        var gel = Scenes.Walker<GelMovement>("Gel", 40, 6);
        gel.GetComponent<GelMovement>().stop_time = 0.5f;
        var path = Track(gel, 3);
        var steps = path.Zip(path.Skip(1), (a, b) => a != b).ToList();
        // A move starts where a still frame is followed by a moving frame. For example, F, T, T,
        // F, F, T gives 2 starts; with a stop_time of 0.5 s, 3 s must show 3 to 5 starts.
        int moves = steps.Zip(steps.Skip(1), (a, b) => !a && b).Count(started => started);
        Assert.InRange(moves, 3, 5);
        // Frames that are still both now and one frame before must be on a tile.
        Assert.All(path.Where((p, i) => i > 0 && i < steps.Count && !steps[i] && !steps[i - 1]), p => Assert.True(OnTile(p)));
    }

    [Fact]
    public void AGoriyaThrowsItsBoomerangWaitsForItAndTakesItAlongWhenItDies()
    {
        Host.LoadQuiet();
        Random.InitState(1);
        var template = new GameObject("GoriyaBoomerang");
        // The template is placed at y −60, well below the play area.
        template.transform.position = new Vector3(0, -60, 0);
        template.layer = Scenes.BoomerangLayer;
        template.AddComponent<Rigidbody>();
        template.AddComponent<BoxCollider>().isTrigger = true;
        template.AddComponent<ProjectileInitiator>().speed = 6;
        template.AddComponent<BoomerangFlyer>();
        template.AddComponent<BoomerangCollisionHandler>().target_tag = "player";
        template.AddComponent<BoomerangDestroyer>();
        var goriya = Scenes.Walker<GoriyaMovement>("Goriya", 40, 6);
        goriya.AddComponent<DirectionRecorder>();
        goriya.AddComponent<GoriyaDestroyer>();
        Scenes.Placeholders(goriya);
        Host.Find("Player").transform.position = new Vector3(33, 1, 0);
        var movement = goriya.GetComponent<GoriyaMovement>();

        for (int i = 0; i < 600 && !movement.boomerang_thrown; i++) StandIn.Frame();
        StandIn.Frame();
        var boomerang = Host.Find("GoriyaBoomerang(Clone)");
        var facing = goriya.GetComponent<DirectionRecorder>();
        // The boomerang must leave along the goriya's recorded h_axis and v_axis.
        Assert.Equal(new Vector3(facing.h_axis, facing.v_axis, 0), boomerang.GetComponent<Rigidbody>().velocity.normalized);
        var held = goriya.transform.position;
        // The goriya must stay exactly where it was for as long as boomerang_thrown is true; when
        // that ends, the boomerang is gone and the goriya walks again.
        for (int i = 0; i < 600 && movement.boomerang_thrown; i++)
        {
            Assert.Equal(held, goriya.transform.position);
            StandIn.Frame();
        }
        Assert.False(boomerang);
        var path = Track(goriya, 1);
        Assert.NotEqual(held, path.Last());

        for (int i = 0; i < 1200 && !movement.boomerang_thrown; i++) StandIn.Frame();
        boomerang = Host.Find("GoriyaBoomerang(Clone)");
        // Killing the goriya during a second throw must destroy its boomerang with it.
        goriya.GetComponent<HealthManager>().AlterHealth(-10);
        StandIn.Frame();
        Assert.False(goriya);
        Assert.False(boomerang);
    }
}

public class WallMasterAndBladeTests
{
    public WallMasterAndBladeTests() => StandIn.Reset();

    /// <summary>The counter, the WallMaster template (its hand a child) and probers of the given
    /// indexes around the player's start.</summary>
    static WallMasterCounter WallMasters(params int[] indexes)
    {
        Host.LoadQuiet();
        var counter = new GameObject("WallMasterCounter").AddComponent<WallMasterCounter>();
        var template = new GameObject("WallMaster");
        template.transform.position = new Vector3(0, -60, 0);
        var states = new RuntimeAnimatorController();
        states.AddState("topbottom", 3, new RecycleWallmaster());
        states.AddState("bottomtop", 3, new RecycleWallmaster());
        template.AddComponent<Animator>().runtimeAnimatorController = states;
        template.AddComponent<Rigidbody>().isKinematic = true;
        template.AddComponent<WallMasterController>();
        var hand = new GameObject("Hand") { tag = "enemy" };
        hand.transform.parent = template.transform;
        hand.transform.localPosition = Vector3.zero;
        hand.AddComponent<BoxCollider>().isTrigger = true;
        hand.AddComponent<WallMasterCollider>();
        hand.AddComponent<HealthManager>().health = 2;
        hand.AddComponent<DamageTaker>();
        hand.AddComponent<WallMasterDestroyer>();
        foreach (var index in indexes)
        {
            var prober = new GameObject("WallMasterProber");
            // Probers sit at x 39.5 − index on y 2, so index 0 lies at x 39.5 and index 2 at x
            // 37.5.
            prober.transform.position = new Vector3(39.5f - index, 2, 0);
            prober.AddComponent<BoxCollider>().isTrigger = true;
            prober.AddComponent<WallMasterProber>().index = index;
        }
        return counter;
    }

    static GameObject[] Clones() => GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "WallMaster(Clone)").ToArray();

    [Fact]
    public void WallMastersComeOnePerIntervalWhileThePoolLastsAndGiveTheirSlotBackAtTheirStateEnd()
    {
        var counter = WallMasters(0, 2);
        counter.remaining_wallMasters = 2;
        // With a pool of 2, the first wall master appears within about 1 s.
        StandIn.Run(1.05f);
        Assert.Single(Clones());
        Assert.Equal(new Vector3(68, 42, 0), Clones()[0].transform.position);
        // The player is moved onto the index-2 prober's x.
        Host.Find("Player").transform.position = new Vector3(37.5f, 2, 0);
        StandIn.Run(0.5f);
        Assert.Single(Clones());
        StandIn.Run(0.6f);
        // The second wall master appears at a different spot, with topBottom false, and the pool
        // reaches 0.
        Assert.Equal(new[] { new Vector3(68, 42, 0), new Vector3(68, 34, 0) }, Clones().Select(c => c.transform.position));
        Assert.Equal(new[] { true, false }, Clones().Select(c => c.GetComponent<WallMasterController>().topBottom));
        Assert.Equal(0, counter.remaining_wallMasters);
        Host.Find("Player").transform.position = new Vector3(33, 1, 0);
        StandIn.Run(1.5f);
        Assert.Equal(2, Clones().Length);
        // Each clone leaves when its 3 s state ends: the first appeared by 1.05 s and is gone at
        // 4.15 s, while the second appeared between 1.55 and 2.15 s and is gone by 5.65 s; each
        // departure returns one slot to the pool.
        StandIn.Run(0.5f);
        Assert.Single(Clones());
        Assert.Equal(1, counter.remaining_wallMasters);
        StandIn.Run(1.5f);
        Assert.Empty(Clones());
        Assert.Equal(2, counter.remaining_wallMasters);
    }

    [Fact]
    public void AWallMastersTouchSendsANonCheatingPlayerBackToTheStart()
    {
        WallMasters(0);
        var player = Host.Find("Player");
        StandIn.Run(1.1f);
        player.GetComponent<DamageTaker>().cheating = true;
        player.transform.position = new Vector3(68, 42, 0);
        StandIn.Frame();
        Assert.Equal(new Vector3(68, 42, 0), player.transform.position);
        // The player is moved off the hand before cheating is turned off.
        player.transform.position = new Vector3(71, 42, 0);
        StandIn.Frame();
        player.GetComponent<DamageTaker>().cheating = false;
        player.transform.position = new Vector3(68, 42, 0);
        StandIn.Frame();
        // A touch without cheating sends the player to (39.5, 1) and the camera to (39.52, 6.56,
        // −10).
        Assert.Equal(new Vector3(39.5f, 1, 0), player.transform.position);
        Assert.Equal(new Vector3(39.52f, 6.56f, -10), Host.Find("Main Camera").transform.position);
    }

    [Fact]
    public void AStunPausesAWallMasterAndItsDeathLeavesTheDeathAnimation()
    {
        WallMasters(0);
        StandIn.Run(1.1f);
        var wallMaster = Clones()[0];
        var animator = wallMaster.GetComponent<Animator>();
        var hand = wallMaster.transform.Find("Hand").GetComponent<DamageTaker>();
        hand.StartTryingTakingDamage(1, Vector2.zero);
        StandIn.Frame();
        // A stun stops the wall master's animation (speed 0) and restores speed 1 once stun_time
        // has passed.
        Assert.Equal(0, animator.speed);
        StandIn.Run(hand.stun_time + 0.1f);
        Assert.Equal(1, animator.speed);
        // Waiting out invincible_time lets the second point of damage count, and it empties the
        // hand's 2 health.
        StandIn.Run(hand.invincible_time);
        hand.StartTryingTakingDamage(1, Vector2.zero);
        StandIn.Frame();
        Assert.False(wallMaster);
        Assert.NotNull(Host.Find("DeathAnim(Clone)"));
    }

    [Fact]
    public void ABladeTrapClampsOnceATimeAndItsAnimationSwitchesTheBladesDamage()
    {
        Host.LoadQuiet();
        var trap = new GameObject("BladeTrap");
        trap.transform.position = new Vector3(44, 2, 0);
        var states = new RuntimeAnimatorController();
        // The 1.5-length clamp state fires DamageDisableStart and DamageDisableEnd events.
        states.AddState("clamp_left", 1.5f, new ResetAnimation()).events.AddRange(new[] { (0.2f, "DamageDisableStart"), (1.2f, "DamageDisableEnd") });
        trap.AddComponent<Animator>().runtimeAnimatorController = states;
        var playState = trap.AddComponent<AnimPlayState>();
        trap.AddComponent<BladeTrapController>();
        var blade = trap.AddComponent<DamageStunTrigger>();
        blade.target_tag = "player";
        trap.AddComponent<BoxCollider>().isTrigger = true;
        trap.AddComponent<DamageDisabler>();
        var sensor = new GameObject("Sensor");
        sensor.transform.parent = trap.transform;
        sensor.transform.position = new Vector3(41, 2, 0);
        sensor.AddComponent<BoxCollider>().isTrigger = true;
        sensor.AddComponent<BladeColliderController>().position = "left";
        var health = Host.Find<HealthManager>("Player");

        // Holding right carries the player into the sensor at x 41, which starts the clamp.
        Host.Hold(KeyCode.RightArrow, 1);
        Assert.True(playState.is_playing);
        Assert.Equal(5, health.health);
        StandIn.Run(0.4f);
        // One hit lowers health from 5 to 4 during the clamp.
        Assert.Equal(4, health.health);
        StandIn.Run(0.3f);
        Assert.False(playState.is_playing);
        StandIn.Run(0.2f);
        // The clamp finishes and then starts again while the player is still near the sensor.
        Assert.True(playState.is_playing);
    }
}
