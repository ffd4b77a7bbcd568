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

    /// <summary>A stalfos held still one and a half units right of the player.</summary>
    static GameObject EnemyBeside()
    {
        var stalfos = Host.Find("Stalfos");
        stalfos.GetComponent<StalfosMovement>().moving = false;
        stalfos.transform.position = new Vector3(41, 2, 0);
        return stalfos;
    }

    [Fact]
    public void SwordHurtsAndStunsAnEnemyAndThrowsAFlyingSwordAtFullHealthOnly()
    {
        Host.Load("Scene");
        var inventory = Host.Find<Inventory>("Player");
        var enemy = EnemyBeside();
        Host.Tap(KeyCode.X);
        StandIn.Frame();

        Assert.True(inventory.attacking);
        Assert.True(Host.Find("Player").transform.Find("Sword").gameObject.activeSelf);
        Assert.Equal(1, enemy.GetComponent<HealthManager>().health);
        Assert.True(enemy.GetComponent<GridMover>().interrupting);
        Assert.Contains("sword_swing_sound_clip", StandIn.Sounds);

        StandIn.Run(0.3f);
        Assert.False(inventory.attacking);
        var flyingSword = Host.Find("FlyingSwordPrefab(Clone)");
        Assert.True(flyingSword.transform.position.y < 2);
        StandIn.Run(0.5f);
        Assert.False(flyingSword);
        Assert.NotNull(Host.Find("Explosion(Clone)"));
        Assert.False(inventory.flying_sword_active);

        Host.Find<HealthManager>("Player").health = 4;
        Host.Tap(KeyCode.X);
        StandIn.Run(0.5f);
        Assert.Null(Host.Find("FlyingSwordPrefab(Clone)"));
    }
}

public class AltWeaponTests
{
    /// <summary>The layout's player owning the given alt weapon, facing the stalfos beside it.</summary>
    static Inventory Armed(weapons weapon)
    {
        Host.Load("Scene");
        var player = Host.Find("Player");
        var inventory = player.GetComponent<Inventory>();
        inventory.has_alt_weapon = true;
        inventory.has_bow = weapon == weapons.bow;
        inventory.has_bomb = weapon == weapons.bomb;
        inventory.has_boomerang = weapon == weapons.boomerang;
        inventory.current_weapon = weapon;
        player.GetComponent<DirectionRecorder>().ChangeDirection(Util.Direction.Right);
        var stalfos = Host.Find("Stalfos");
        stalfos.GetComponent<StalfosMovement>().moving = false;
        stalfos.transform.position = new Vector3(41, 2, 0);
        return inventory;
    }

    [Fact]
    public void SpaceStepsThroughTheOwnedAltWeaponsOnly()
    {
        Host.Load("Scene");
        var label = Host.Find<UnityEngine.UI.Text>("WeaponText");
        var inventory = Host.Find<Inventory>("Player");
        Host.Tap(KeyCode.Space);
        Host.Tap(KeyCode.Z);
        Assert.Equal("Alt: None(Z)", label.text);
        Assert.False(inventory.attacking);

        Host.Find("Player").transform.position = Host.Find("Bow").transform.position;
        StandIn.Frame();
        Assert.Equal("Alt: Bow(Z)", label.text);
        inventory.has_boomerang = true;
        Host.Tap(KeyCode.Space);
        Assert.Equal("Alt: Rang(Z)", label.text);
        Host.Tap(KeyCode.Space);
        Assert.Equal("Alt: Bow(Z)", label.text);
    }

    [Fact]
    public void BowSpendsARupeeAnArrowThatHurtsTheEnemyItMeets()
    {
        var inventory = Armed(weapons.bow);
        inventory.rupee_count = 2;
        var enemy = Host.Find<HealthManager>("Stalfos");
        Host.Tap(KeyCode.Z);
        Assert.Equal(1, inventory.rupee_count);
        StandIn.Run(0.2f);
        Assert.NotNull(Host.Find("ArrowProjectilePrefab(Clone)"));
        StandIn.Run(0.1f);
        Assert.Equal(1, enemy.health);
        Assert.Null(Host.Find("ArrowProjectilePrefab(Clone)"));

        Host.Tap(KeyCode.Z);
        Assert.Equal(1, inventory.rupee_count);
        StandIn.Run(0.5f);
        inventory.rupee_count = 0;
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);
    }

    [Fact]
    public void BombHurtsWhatIsInRangeAfterItsDelayOneAtATime()
    {
        var inventory = Armed(weapons.bomb);
        var bombs = Host.Find<BombWeapon>("Player");
        Host.Tap(KeyCode.Z);
        var mesh = Host.Find<MeshFilter>("BombArea").mesh;
        Assert.NotNull(Host.Find("BombWeaponPrefab(Clone)"));
        Assert.Equal(bombs.polygonSides, mesh.vertices.Length);
        Host.Tap(KeyCode.Z);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BombWeaponPrefab(Clone)");

        StandIn.Run(bombs.bomb_delay);
        Assert.Empty(mesh.vertices);
        Assert.Null(Host.Find("BombWeaponPrefab(Clone)"));
        Assert.Equal(1, Host.Find<HealthManager>("Stalfos").health);
        Assert.Equal(4, Host.Find<HealthManager>("Player").health);

        bombs.can_use_multiple_bombs = true;
        Host.Tap(KeyCode.Z);
        Host.Tap(KeyCode.Z);
        Assert.Equal(2, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BombWeaponPrefab(Clone)").Length);
    }

    [Fact]
    public void BoomerangTurnsAtItsFirstEnemyStunsStrongOnesHurtsWeakOnesAndIsCaught()
    {
        var inventory = Armed(weapons.boomerang);
        var enemy = Host.Find<HealthManager>("Stalfos");
        enemy.transform.position = new Vector3(42, 2, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.45f);
        var boomerang = Host.Find("PlayerBoomerang(Clone)");
        Assert.True(boomerang.GetComponent<BoomerangFlyer>().returning);
        Assert.Equal(2, enemy.health);
        Assert.True(enemy.GetComponent<GridMover>().interrupting);
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);

        StandIn.Run(1f);
        Assert.False(boomerang);
        Assert.False(inventory.boomerang_thrown);

        StandIn.Run(2f);
        enemy.health = enemy.max_health = 1;
        enemy.transform.position = new Vector3(41, 2, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.4f);
        Assert.Equal(0, enemy.health);
    }
}
