/*
 * Checks the player and everything it touches. Walking is tested on a player built from components
 * by hand; the sword, alt weapons, pickups, interface texts, cheating, damage and death are tested
 * on the main layout loaded through Host. Tests set fields such as health, position or inventory
 * flags directly, press keys with Host.Tap and Host.Hold, advance time with StandIn.Frame and
 * StandIn.Run, and then find objects by name, including spawned copies with the "(Clone)" suffix.
 * The assembly attribute makes every test class in the assembly run one at a time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerTests
{
    /// <summary>
    /// Resets the shared state before each test in this class.
    /// </summary>
    public PlayerTests() => StandIn.Reset();

    [Fact]
    public void WalkMovesFourWaysAndNudgesTheIdleAxisOntoTheGrid()
    {
        // The player is built from components with no scene loaded, so only these scripts act on
        // it.
        var player = new GameObject("Player");
        // y starts at 2.3, off the grid. After the walk right it must end between 2.0 and 2.05.
        player.transform.position = new Vector3(3, 2.3f, 0);
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        var animator = player.AddComponent<Animator>();
        player.AddComponent<Inventory>();
        player.AddComponent<DirectionRecorder>();
        var movement = player.AddComponent<ArrowKeyMovement>();
        // The puppet has no movement script, yet InputToAnimator must still set its animator and
        // facing from the held key.
        var puppet = new GameObject("Puppet");
        var puppetAnimator = puppet.AddComponent<Animator>();
        var puppetFacing = puppet.AddComponent<DirectionRecorder>();
        puppet.AddComponent<InputToAnimator>();

        // One frame of DownArrow comes first, so the later checks show the facing switching to
        // horizontal, with h_axis 1 and v_axis 0.
        StandIn.Hold(KeyCode.DownArrow);
        StandIn.Frame();
        StandIn.Release(KeyCode.DownArrow);
        StandIn.Hold(KeyCode.RightArrow);
        StandIn.Run(0.5f);

        // Half a second at movement_speed covers speed × 0.5. The range allows the walk to fall up
        // to 0.2 short or go 0.1 over.
        Assert.InRange(player.transform.position.x, 3 + movement.movement_speed * 0.5f - 0.2f, 3 + movement.movement_speed * 0.5f + 0.1f);
        Assert.InRange(player.transform.position.y, 2.0f, 2.05f);
        Assert.True(animator.GetBool("moving"));
        Assert.Equal(1, animator.GetFloat("h_axis"));
        Assert.True(puppetAnimator.GetBool("moving"));
        Assert.Equal((1f, 0f), (puppetFacing.h_axis, puppetFacing.v_axis));

        // A wall at x 0 stops the two-second walk left with the player at x 1, one unit from the
        // wall's centre.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 2, 0);
        wall.AddComponent<BoxCollider>();
        StandIn.Release(KeyCode.RightArrow);
        Host.Hold(KeyCode.LeftArrow, 2);
        Assert.Equal(1, player.transform.position.x, 2);
    }

    [Fact]
    public void SwordHurtsAndStunsAnEnemyAndThrowsAFlyingSwordAtFullHealthOnly()
    {
        Host.Load("Scene");
        var inventory = Host.Find<Inventory>("Player");
        // The stalfos is held still at x 41, within reach of the swing.
        var enemy = Host.StalfosAt(41, 2);
        Host.Tap(KeyCode.X);
        // The extra frame lets the sword's hit register before the checks.
        StandIn.Frame();

        Assert.True(inventory.attacking);
        Assert.True(Host.Find("Player").transform.Find("Sword").gameObject.activeSelf);
        // One hit leaves the stalfos at health 1 and sets its GridMover interrupting, which is the
        // stun.
        Assert.Equal(1, enemy.GetComponent<HealthManager>().health);
        Assert.True(enemy.GetComponent<GridMover>().interrupting);
        Assert.Contains("sword_swing_sound_clip", StandIn.Sounds);

        // By 0.3 s the swing has ended. Because the player has full health, a flying sword was
        // launched, and it has already moved below y 2.
        StandIn.Run(0.3f);
        Assert.False(inventory.attacking);
        var flyingSword = Host.Find("FlyingSwordPrefab(Clone)");
        Assert.True(flyingSword.transform.position.y < 2);
        StandIn.Run(0.05f);
        // Pressing X again while the flying sword is out does not remove it.
        Host.Tap(KeyCode.X);
        StandIn.Frame();
        Assert.True(flyingSword);
        // Within 30 frames the flying sword is gone and replaced by a burst, and
        // flying_sword_active is cleared so another one can be thrown.
        for (int i = 0; i < 30 && flyingSword; i++) StandIn.Frame();
        Assert.False(flyingSword);
        var burst = Host.Find("FlyingSwordBurst(Clone)");
        Assert.NotNull(burst);
        Assert.False(inventory.flying_sword_active);
        // The burst removes itself within 0.55 s.
        StandIn.Run(0.55f);
        Assert.False(burst);

        // At health 4, below full, the swing launches no flying sword.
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
        // Each test reloads the layout, so the inventory changes below start from a fresh player.
        Host.Load("Scene");
        var player = Host.Find("Player");
        var inventory = player.GetComponent<Inventory>();
        // has_alt_weapon plus one matching has_ flag, with current_weapon set to the same weapon,
        // gives the player exactly that weapon on Z.
        inventory.has_alt_weapon = true;
        inventory.has_bow = weapon == weapons.bow;
        inventory.has_bomb = weapon == weapons.bomb;
        inventory.has_boomerang = weapon == weapons.boomerang;
        inventory.current_weapon = weapon;
        // Facing right aims the weapon at the stalfos held at x 41.
        player.GetComponent<DirectionRecorder>().ChangeDirection(Util.Direction.Right);
        Host.StalfosAt(41, 2);
        return inventory;
    }

    [Fact]
    public void SpaceStepsThroughTheOwnedAltWeaponsOnly()
    {
        Host.LoadQuiet();
        var label = Host.Find<UnityEngine.UI.Text>("WeaponText");
        var inventory = Host.Find<Inventory>("Player");
        // With no alt weapon owned, Space keeps "None" and Z starts no attack.
        Host.Tap(KeyCode.Space);
        Host.Tap(KeyCode.Z);
        Assert.Equal("Alt: None(Z)", label.text);
        Assert.False(inventory.attacking);

        // Moving onto the layout's Bow collects it on the next frame and makes the bow the current
        // weapon.
        Host.Find("Player").transform.position = Host.Find("Bow").transform.position;
        StandIn.Frame();
        Assert.Equal("Alt: Bow(Z)", label.text);
        // With two weapons owned, Space alternates between them, from Bow to Rang and back to Bow.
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
        // Two rupees: the first shot costs one, which leaves one.
        inventory.rupee_count = 2;
        var enemy = Host.Find<HealthManager>("Stalfos");
        Host.Tap(KeyCode.Z);
        Assert.Equal(1, inventory.rupee_count);
        // The arrow exists at 0.2 s. By 0.3 s it has hit the stalfos, lowering its health to 1,
        // and removed itself.
        StandIn.Run(0.2f);
        Assert.NotNull(Host.Find("ArrowProjectilePrefab(Clone)"));
        StandIn.Run(0.1f);
        Assert.Equal(1, enemy.health);
        Assert.Null(Host.Find("ArrowProjectilePrefab(Clone)"));

        // A second Z right away spends no rupee.
        Host.Tap(KeyCode.Z);
        Assert.Equal(1, inventory.rupee_count);
        StandIn.Run(0.5f);
        // With no rupees, Z does not even start an attack.
        inventory.rupee_count = 0;
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);
    }

    [Fact]
    public void BombHurtsWhatIsInRangeAfterItsDelayOneAtATime()
    {
        var inventory = Armed(weapons.bomb);
        var bombs = Host.Find<BombWeapon>("Player");
        // While a bomb is out, the BombArea mesh is a polygon with one vertex per side.
        Host.Tap(KeyCode.Z);
        var mesh = Host.Find<MeshFilter>("BombArea").mesh;
        Assert.NotNull(Host.Find("BombWeaponPrefab(Clone)"));
        Assert.Equal(bombs.polygonSides, mesh.vertices.Length);
        // With can_use_multiple_bombs off, a second Z while the first bomb is out places no new
        // bomb.
        Host.Tap(KeyCode.Z);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BombWeaponPrefab(Clone)");

        // After bomb_delay the bomb is gone and the area mesh is emptied. The stalfos and the
        // player, both in range, each lose one health.
        StandIn.Run(bombs.bomb_delay);
        Assert.Empty(mesh.vertices);
        Assert.Null(Host.Find("BombWeaponPrefab(Clone)"));
        Assert.Equal(1, Host.Find<HealthManager>("Stalfos").health);
        Assert.Equal(4, Host.Find<HealthManager>("Player").health);

        // With can_use_multiple_bombs on, two quick taps leave two bombs out.
        bombs.can_use_multiple_bombs = true;
        Host.Tap(KeyCode.Z);
        Host.Tap(KeyCode.Z);
        Assert.Equal(2, System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "BombWeaponPrefab(Clone)").Length);

        // The hollow display: every triangle winds clockwise, as the filled fan does, so none is
        // culled, and together they cover the ring between the two polygons once.
        bombs.isFilled = false;
        bombs.centerRadius = 1;
        Host.Tap(KeyCode.Z);
        // Sums each triangle's signed area, which is half its 2D cross product. A negative cross
        // product means the triangle winds clockwise.
        float area = 0;
        for (int i = 0; i < mesh.triangles.Length; i += 3)
        {
            Vector3 a = mesh.vertices[mesh.triangles[i]], b = mesh.vertices[mesh.triangles[i + 1]], c = mesh.vertices[mesh.triangles[i + 2]];
            float cross = (b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x);
            Assert.True(cross < 0);
            area -= cross / 2;
        }
        int sides = bombs.polygonSides;
        // A regular n-gon of circumradius r has area n·sin(2π/n)/2·r². The ring is the outer
        // polygon minus an inner one of radius 1; for example, 8 sides and polygonRadius 2 give
        // 8·0.7071/2·3 ≈ 8.49.
        Assert.Equal(sides * Mathf.Sin(2 * Mathf.PI / sides) / 2 * (bombs.polygonRadius * bombs.polygonRadius - 1), area, 3);
    }

    [Fact]
    public void BoomerangTurnsAtItsFirstEnemyStunsStrongOnesHurtsWeakOnesAndIsCaught()
    {
        var inventory = Armed(weapons.boomerang);
        var enemy = Host.Find<HealthManager>("Stalfos");
        // At x 42 the stalfos is 2.5 units from the player, so the boomerang flies a little before
        // meeting it.
        enemy.transform.position = new Vector3(42, 2, 0);
        Host.Tap(KeyCode.Z);
        // By 0.45 s the boomerang has turned at the stalfos, which is stunned but keeps health 2.
        StandIn.Run(0.45f);
        var boomerang = Host.Find("PlayerBoomerang(Clone)");
        Assert.True(boomerang.GetComponent<BoomerangFlyer>().returning);
        Assert.Equal(2, enemy.health);
        Assert.True(enemy.GetComponent<GridMover>().interrupting);
        // Z while the boomerang is out starts no new throw.
        Host.Tap(KeyCode.Z);
        Assert.False(inventory.attacking);

        // Within a second the boomerang comes back and is caught, which removes it and clears
        // boomerang_thrown.
        StandIn.Run(1f);
        Assert.False(boomerang);
        Assert.False(inventory.boomerang_thrown);

        // One sent with no thrower marks its first enemy as the turn, with no error, and flies on.
        var errors = new System.IO.StringWriter();
        var standardError = System.Console.Error;
        System.Console.SetError(errors);
        try
        {
            // The copy is started with direction (1, 0). After 0.3 s it is marked returning, yet
            // it still moves at 8 units a second along +x.
            var stray = Object.Instantiate(Host.Find("PlayerBoomerang"), new Vector3(40, 2, 0), Quaternion.identity);
            stray.GetComponent<IProjectileInitable>().InitProjectile(1, 0, null);
            StandIn.Run(0.3f);
            Assert.True(stray.GetComponent<BoomerangFlyer>().returning);
            Assert.Equal(new Vector3(8, 0, 0), stray.GetComponent<Rigidbody>().velocity);
        }
        finally
        {
            System.Console.SetError(standardError);
        }
        Assert.Equal("", errors.ToString());

        // Two seconds later, a stalfos whose max health is 1 is hurt rather than stunned, and its
        // health drops to 0.
        StandIn.Run(2f);
        enemy.health = enemy.max_health = 1;
        enemy.transform.position = new Vector3(41, 2, 0);
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.4f);
        Assert.Equal(0, enemy.health);
    }
}

public class PickupAndInterfaceTests
{
    /// <summary>
    /// Puts the player on the pickup and runs one frame so the pickup's trigger fires.
    /// </summary>
    static void Touch(GameObject pickup)
    {
        Host.Find("Player").transform.position = pickup.transform.position;
        StandIn.Frame();
    }

    static GameObject Pickup(string tag)
    {
        // A tagged trigger box alone is collected, so pickups are recognised by their tag.
        var pickup = new GameObject(tag) { tag = tag };
        pickup.AddComponent<BoxCollider>().isTrigger = true;
        return pickup;
    }

    [Fact]
    public void EachPickupIsCountedOnceWithItsSoundAndRemoved()
    {
        Host.Load("Scene");
        var inventory = Host.Find<Inventory>("Player");
        var health = Host.Find<HealthManager>("Player");
        // The layout's four pickups are taken in this order. Taking the bow after the bomb leaves
        // the bomb as the current weapon.
        foreach (var name in new[] { "Rupee", "Key", "Bomb", "Bow" }) Touch(Host.Find(name));
        Assert.Equal((1, 1, 1), (inventory.rupee_count, inventory.KeyCount, inventory.bomb_count));
        Assert.True(inventory.has_bomb && inventory.has_bow);
        Assert.Equal(weapons.bomb, inventory.current_weapon);
        Assert.Equal("Alt: Bombs(Z)", Host.Find<UnityEngine.UI.Text>("WeaponText").text);
        Touch(Pickup("collectible_boomerang"));
        // The triforce has no inventory field to check; only its sound and its removal are
        // checked.
        Touch(Pickup("collectible_triforce"));
        Assert.True(inventory.has_boomerang);

        // A heart at full health 5 adds nothing but is still taken. At health 3, a heart adds one
        // point.
        var heart = Pickup("collectible_heart");
        Touch(heart);
        Assert.Equal(5, health.health);
        health.health = 3;
        Touch(Pickup("collectible_heart"));
        Assert.Equal(4, health.health);
        // Removal happens a frame later, so the heart is checked after another frame.
        StandIn.Frame();
        Assert.False(heart);
        foreach (var name in new[] { "Rupee", "Key", "Bomb", "Bow", "collectible_boomerang", "collectible_triforce", "collectible_heart" })
            Assert.Null(Host.Find(name));
        // Each pickup plays its own sound once, in touch order, and each of the two hearts plays
        // one.
        Assert.Equal(new[] { "rupee", "key", "bomb", "bow", "boomerang", "triforce", "heart", "heart" },
            StandIn.Sounds.ConvertAll(s => s.Replace("_collection_sound_clip", "")));
    }

    [Fact]
    public void InterfaceTextsFollowTheValuesAndSpaceSlidesThePanel()
    {
        Host.LoadQuiet();
        StandIn.Frame();
        var inventory = Host.Find<Inventory>("Player");
        inventory.rupee_count = 3;
        inventory.KeyCount = 2;
        inventory.bomb_count = 1;
        Host.Find<HealthManager>("Player").health = 4;
        Host.Find<DamageTaker>("Player").cheating = true;
        // The texts follow the new values on the next frame, in the order Scenes.texts lists them.
        StandIn.Frame();
        Assert.Equal(new[] { "Rupees: 3", "Keys: 2", "Bombs: 1", "Health: 4", "Cheating", "Alt: None(Z)" },
            Scenes.texts.ConvertAll(t => t.text));

        var panel = Host.Find<RectTransform>("Panel");
        // After one Space tap the panel has moved to -27.2, a tenth of the way to -272. One second
        // later it sits near -272, and a second tap brings it back near 0.
        Host.Tap(KeyCode.Space);
        Assert.Equal(-27.2f, panel.anchoredPosition.x, 3);
        StandIn.Run(1);
        Assert.InRange(panel.anchoredPosition.x, -272, -271);
        Host.Tap(KeyCode.Space);
        StandIn.Run(1);
        Assert.InRange(panel.anchoredPosition.x, -1, 0);
    }
}

public class CheatAndDamageTests
{
    [Fact]
    public void KeyOneTogglesCheatingWhichIgnoresDamage()
    {
        Host.Load("Scene");
        var inventory = Host.Find<Inventory>("Player");
        var health = Host.Find<HealthManager>("Player");
        // Alpha1 sets the counters and health to a fixed large value and grants the bomb and an
        // alt weapon.
        Host.Tap(KeyCode.Alpha1);
        Assert.Equal("Cheating", Host.Find<UnityEngine.UI.Text>("CheatText").text);
        Assert.Equal((114514, 114514, 114514, 114514f), (inventory.rupee_count, inventory.KeyCount, inventory.bomb_count, health.health));
        Assert.True(inventory.has_bomb && inventory.has_alt_weapon);
        // While cheating, half a second against the stalfos leaves health unchanged.
        Host.StalfosAt(40, 2);
        StandIn.Run(0.5f);
        Assert.Equal(114514, health.health);

        // Turning cheating off puts health back to 5 but keeps the counters.
        Host.Tap(KeyCode.Alpha1);
        Assert.Equal("Not Cheating", Host.Find<UnityEngine.UI.Text>("CheatText").text);
        Assert.Equal(5, health.health);
        Assert.Equal(114514, inventory.rupee_count);
    }

    [Fact]
    public void AnEnemyTouchHurtsKnocksBackAlongOneAxisStunsAndLeavesThePlayerInvincible()
    {
        Host.Load("Scene");
        var player = Host.Find("Player");
        var health = player.GetComponent<HealthManager>();
        // A stalfos at x 40, touching the player, costs one health within 0.05 s and pushes the
        // player left with no y motion.
        Host.StalfosAt(40, 2);
        StandIn.Run(0.05f);
        Assert.Equal(4, health.health);
        Assert.Contains("take_damage_sound_clip", StandIn.Sounds);
        var velocity = player.GetComponent<Rigidbody>().velocity;
        Assert.True(velocity.x < 0 && velocity.y == 0);

        // Holding right during the stun does not carry the player forward; it stays left of x 39.
        Host.Hold(KeyCode.RightArrow, 0.5f);
        Assert.True(player.transform.position.x < 39);
        // Put back on the stalfos at once, the player takes no damage, because it is still
        // invincible.
        player.transform.position = new Vector3(39.5f, 2, 0);
        StandIn.Frame();
        Assert.Equal(4, health.health);
        // After a second, the stun and the invincibility have ended, so holding right moves the
        // player right again.
        StandIn.Run(1);
        Host.Hold(KeyCode.RightArrow, 0.2f);
        Assert.True(player.GetComponent<Rigidbody>().velocity.x > 0);
    }

    [Fact]
    public void ThePlayersDeathLoadsTheSceneAgain()
    {
        Host.Load("Scene");
        var player = Host.Find("Player");
        // With health 1 and seven rupees, the touch kills the player and the scene loads again: a
        // new Player has health 5 and no rupees.
        player.GetComponent<HealthManager>().health = 1;
        player.GetComponent<Inventory>().rupee_count = 7;
        Host.StalfosAt(40, 2);
        StandIn.Run(0.1f);
        Assert.False(player);
        Assert.Equal(5, Host.Find<HealthManager>("Player").health);
        Assert.Equal(0, Host.Find<Inventory>("Player").rupee_count);
    }

    [Fact]
    public void AnEnemysDeathPlaysItsSoundMayDropAnItemAndLeavesTheDeathAnimation()
    {
        Host.Load("Scene");
        // At health 1, one sword hit destroys the stalfos. At most one of the rupee, heart or bomb
        // drops may appear.
        var enemy = Host.StalfosAt(41, 2);
        enemy.GetComponent<HealthManager>().health = 1;
        Host.Tap(KeyCode.X);
        StandIn.Run(0.05f);
        Assert.False(enemy);
        Assert.Contains("enemy_destroy_sound_clip", StandIn.Sounds);
        Assert.InRange(System.Array.FindAll(new[] { "RupeePrefab(Clone)", "HeartPrefab(Clone)", "BombPrefab(Clone)" }, n => Host.Find(n) != null).Length, 0, 1);
        Assert.NotNull(Host.Find("DeathAnim(Clone)"));
        StandIn.Run(0.5f);
        Assert.Null(Host.Find("DeathAnim(Clone)"));
    }
}
