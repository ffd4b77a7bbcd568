/*
 * Builds the scene that Program loads. Build, hooked to sceneLoaded, clears the shared lists and
 * the template cursor, sets which layers ignore each other, lays out the Custom scene or the main
 * one, and then fills blank art and sound fields. Every object is made through Obj, so it lands in
 * built, which Placeholders walks at the end. Templates sit on a row at y -20, three units apart
 * by the templateX cursor, below the rooms at y 0 to 10. The helpers below stack on Obj, Box, Body
 * and Anim.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Lays out the two scenes on sceneLoaded, as the engine's scene files would: the objects that the
/// scripts look up, the templates they clone (active, placed apart below the rooms), the prefabs
/// they hold in fields (inactive), each Animator's states and a few room objects. Art and sound are
/// blank placeholders named after the field that holds them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the layer numbers for Build's collision rules: projectiles never touch the player
    /// or probes, and boomerangs never touch probes. The sword shares the player's layer.
    /// </summary>
    public const int PlayerLayer = 8, ProjectileLayer = 9, BoomerangLayer = 10, ProbeLayer = 11;

    /// <summary>The interface texts, in the order the example prints them.</summary>
    public static readonly List<Text> texts = new List<Text>();

    /// <summary>
    /// Holds every object made since the last Build, in creation order; Placeholders walks it once
    /// building is done.
    /// </summary>
    static readonly List<GameObject> built = new List<GameObject>();
    /// <summary>
    /// The cursor is advanced by 3 before each template or pickup placed on the row, so the first
    /// lands at x 3.
    /// </summary>
    static float templateX;

    /// <summary>
    /// Static state outlives a scene, so it is reset first. Without that, texts would keep the
    /// labels of the previous scene and new templates would carry on the old row further right.
    /// </summary>
    public static void Build(Scene scene, LoadSceneMode mode)
    {
        texts.Clear();
        built.Clear();
        templateX = 0;
        Physics.IgnoreLayerCollision(PlayerLayer, ProjectileLayer);
        Physics.IgnoreLayerCollision(ProbeLayer, ProjectileLayer);
        Physics.IgnoreLayerCollision(ProbeLayer, BoomerangLayer);
        // Only a scene named Custom gets the custom layout; any other name, the default Scene
        // included, gets the main one.
        if (scene.name == "Custom") BuildCustom();
        else BuildMain();
        // This runs last, so fields the builders already set are no longer null and keep their
        // values.
        built.ForEach(Placeholders);
    }

    /// <summary>Gives each empty sound or sprite field of the object's scripts a blank placeholder
    /// named after the field.</summary>
    public static void Placeholders(GameObject go)
    {
        // Each component's class chain is walked up to Component with DeclaredOnly lookups, since
        // a base class's private fields show only on that class. Only public or [SerializeField]
        // fields that are still null change: a null AudioClip field named hit would get new
        // AudioClip("hit").
        foreach (var component in go.GetComponents<Component>())
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && field.GetValue(component) == null)
                    {
                        if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip(field.Name));
                        if (field.FieldType == typeof(Sprite)) field.SetValue(component, new Sprite(field.Name));
                    }
    }

    static void BuildMain()
    {
        // The camera sits over the first room's centre, x 39.5.
        Camera(39.5f, 5);
        var states = new RuntimeAnimatorController();
        // One controller serves all three attacks. Each state's exit behaviours run in list order
        // when it ends. The swing state shows the child named Sword while it plays, so that child
        // must keep its name and stay under the player.
        states.AddState("swing", 0.3f, new ThrowFlyingSword(), new ResetAttacking()).activeChildren.Add("Sword");
        states.AddState("arrow", 0.2f, new ShootArrow(), new ResetAttacking());
        states.AddState("boomerang", 0.2f, new ThrowBoomerang(), new ResetAttacking());
        var player = Player("Player", 39.5f, 2, states, 5);
        var sword = Obj("Sword", 39.5f, 2, player.transform);
        sword.layer = PlayerLayer;
        Box(sword, true, 2.2f);
        sword.AddComponent<DamageStunTrigger>();
        // The sword starts hidden; only the swing state turns it on.
        sword.SetActive(false);
        var inventory = player.GetComponent<Inventory>();
        var health = player.GetComponent<HealthManager>();
        health.has_damage_sound = true;
        var damageTaker = player.GetComponent<DamageTaker>();
        player.AddComponent<PlayerDestroyer>();
        player.AddComponent<Collector>();
        var weaponControl = player.AddComponent<WeaponControl>();
        player.AddComponent<SwordSwinger>();
        player.AddComponent<FlyingSwordThrower>();
        player.AddComponent<BowShooter>();
        var bombs = player.AddComponent<BombWeapon>();
        bombs.bomb_AoE = Obj("BombArea", 39.5f, 2);
        bombs.bomb_AoE.AddComponent<MeshFilter>();
        bombs.bomb_AoE.AddComponent<MeshRenderer>();
        bombs.isFilled = true;
        bombs.polygonSides = 16;
        // The radius is copied once, from bomb_radius as it stands right after AddComponent; a
        // later change to bomb_radius does not reach polygonRadius.
        bombs.polygonRadius = bombs.bomb_radius;
        player.AddComponent<BoomerangThrower>();
        player.AddComponent<Cheater>();
        player.AddComponent<RoomTransition>();

        var panel = Obj("Panel", 0, 0);
        panel.AddComponent<RectTransform>();
        panel.AddComponent<LerpToDesiredUIPosition>();
        // Label order sets the order Program prints the texts in. Each displayer reads the
        // player's own inventory or health.
        Label("RupeeText", panel).AddComponent<RupeeDisplayer>().inventory = inventory;
        Label("KeyText", panel).AddComponent<KeyDisplayer>().inventory = inventory;
        Label("BombText", panel).AddComponent<BombDisplayer>().inventory = inventory;
        Label("HealthText", panel).AddComponent<HealthDisplayer>().healthManager = health;
        Label("CheatText", panel).AddComponent<CheatDisplayer>().damageTaker = damageTaker;
        weaponControl.weapon_display = Label("WeaponText", panel).GetComponent<Text>();

        // The arrow and flying sword use the projectile layer, and the boomerang uses its own.
        // ProjectileInitiator multiplies the normalized aim by speed, so an arrow moves 10 units a
        // second.
        var arrow = Projectile("ArrowProjectilePrefab", ProjectileLayer, 10);
        arrow.AddComponent<DamageStunTrigger>();
        arrow.AddComponent<ProjectileDestroyer>();
        arrow.AddComponent<DefaultDestroyer>();
        var flyingSword = Projectile("FlyingSwordPrefab", ProjectileLayer, 8);
        flyingSword.AddComponent<DamageStunTrigger>();
        flyingSword.AddComponent<ProjectileDestroyer>();
        var swordDestroyer = flyingSword.AddComponent<SwordDestroyer>();
        swordDestroyer.inventory = inventory;
        var boomerang = Projectile("PlayerBoomerang", BoomerangLayer, 8);
        boomerang.AddComponent<BoomerangFlyer>();
        boomerang.AddComponent<BoomerangCollisionHandler>();
        boomerang.AddComponent<BoomerangDestroyer>();
        boomerang.AddComponent<DamageStunTrigger>().is_boomerang = true;
        Template("BombWeaponPrefab").AddComponent<SpriteRenderer>();
        Effects();
        var burst = Template("FlyingSwordBurst");
        burst.AddComponent<FragmentDestroyer>();
        // The burst has no trigger, only an entry state played when its Animator first steps. Its
        // DestroyFragment event sits at the very end, and it still fires then, since an ending
        // step sends every event from the previous time on.
        Anim(burst, new RuntimeAnimatorController()).runtimeAnimatorController.entry = new AnimatorState { length = 0.5f, events = { (0.5f, "DestroyFragment") } };
        burst.SetActive(false);
        swordDestroyer.flyingSwordExplosion = burst;
        // Pickups share the row and cursor with Template, so they carry on three units apart.
        Pickup("RupeePrefab", "rupee", templateX += 3, -20);
        Pickup("HeartPrefab", "collectible_heart", templateX += 3, -20);
        Pickup("BombPrefab", "collectible_bomb", templateX += 3, -20);
        var keyPrefab = Pickup("KeyPrefab", "key", templateX += 3, -20);

        // The first room, x 32 to 47 and y 0 to 10, with a locked door north and a door east.
        var room = Obj("Room", 32, 0);
        // The first room spawns nothing.
        room.AddComponent<RoomBase>().spawn_objects = new GameObject[0];
        // Walls take their edges: this one spans x 31.5 to 47.5 and y -0.5 to 0.5, a 16 by 1 box
        // centred at (39.5, 0). The north wall leaves a gap from x 39 to 40 for the locked door,
        // and the east wall a gap from y 4.5 to 5.5 for the door tile.
        Wall(31.5f, 47.5f, -0.5f, 0.5f);
        Wall(31.5f, 39, 9.5f, 10.5f);
        Wall(40, 47.5f, 9.5f, 10.5f);
        Wall(31.5f, 32.5f, 0.5f, 9.5f);
        Wall(46.5f, 47.5f, 0.5f, 4.5f);
        Wall(46.5f, 47.5f, 5.5f, 9.5f);
        var door = Obj("LockedDoor", 39.5f, 10, tag: "locked");
        Box(door, false);
        door.AddComponent<SpriteRenderer>();
        door.AddComponent<DoorUnlocker>();
        Pickup("Rupee", "rupee", 35, 3);
        Pickup("Key", "key", 36, 3);
        Pickup("Bomb", "collectible_bomb", 37, 3);
        Pickup("Bow", "collectible_bow", 43, 3);
        Walker<StalfosMovement>("Stalfos", 44, 7).AddComponent<StalfosDestroyer>();
        // The east door tile is a trigger child of the room, placed in the east wall's gap.
        Box(Obj("Tile_DOOR_EAST", 47, 5, room.transform), true);

        // The next room spawns a stalfos on entry and drops a key once it is down.
        var next = Obj("Room10", 48, 0);
        var room10 = next.AddComponent<Room10>();
        // The spawned stalfos and the held key are inactive prefabs off to the side, below the
        // rooms.
        var spawn = Walker<StalfosMovement>("StalfosPrefab", 0, -30);
        spawn.AddComponent<StalfosDestroyer>();
        spawn.SetActive(false);
        var heldKey = Pickup("KeyPrefabHeld", "key", 0, -32);
        heldKey.SetActive(false);
        room10.spawn_objects = new[] { spawn };
        // The three spawn arrays each hold one entry.
        room10.spawn_x = new[] { 8f };
        room10.spawn_y = new[] { 5f };
        // key_prefab is non-public, so it is set through reflection with the NonPublic binding
        // flag.
        typeof(Room10).GetField("key_prefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(room10, heldKey);
        Box(Obj("Tile_DOOR_WEST", 48, 5, next.transform), true);

        var manager = Obj("GameManager", 0, 0);
        manager.AddComponent<SceneSwitcher>();
        manager.AddComponent<EECS494Helper>();
        manager.AddComponent<QuitGame>();
    }

    static void BuildCustom()
    {
        Camera(7.5f, 5);
        // This player has only the boomerang state and 10 health.
        var player = Player("CustomPlayer", 3, 2, Controller("boomerang", 0.2f, new ThrowBoomerang(), new ResetAttacking()), 10);
        player.AddComponent<CustomPlayerDestroyer>();
        player.AddComponent<CustomUIDisplayer>();
        player.AddComponent<Collector>();
        var thrower = player.AddComponent<CustomBooerangThrower>();
        thrower.pistonPrefab = Obj("Piston", 0, -30);
        thrower.pistonPrefab.AddComponent<PistonController>();
        Anim(thrower.pistonPrefab, new RuntimeAnimatorController());
        // The piston is an inactive prefab with an empty controller, so its Animator plays
        // nothing.
        thrower.pistonPrefab.SetActive(false);
        player.AddComponent<CustomRoomTransition>();

        foreach (var name in new[] { "HealthText", "KeyText", "WildText", "WeaponText", "WildMode", "Win" })
            Label(name, null).GetComponent<Text>().enabled = name == "HealthText" || name == "KeyText";
        foreach (var name in new[] { "WildImage", "BoomerangImage", "Stop" })
            Obj(name, 0, 0).AddComponent<Image>().enabled = false;
        // Find works here since the labels above were just made and are active. The newline in the
        // wild text prints as a space.
        GameObject.Find("Win").GetComponent<Text>().text = "You win!";
        GameObject.Find("WildText").GetComponent<Text>().text = "Stable\nToggle: Q";
        GameObject.Find("WildMode").GetComponent<Text>().text = "WILD MODE";
        GameObject.Find("WeaponText").GetComponent<Text>().text = "Boomerang: Z, back: R";

        var boomerang = Projectile("CustomBoomerang", BoomerangLayer, 10);
        // Unlike the main scene's boomerang, this one carries its own tag.
        boomerang.tag = "CustomBoomerang";
        boomerang.AddComponent<CustomBoomerangFlyer>();
        boomerang.AddComponent<CustomBoomerangCollision>();
        boomerang.AddComponent<BoomerangDestroyer>();
        boomerang.AddComponent<DamageStunTrigger>();
        Effects();
        Pickup("KeyPrefab", "key", templateX += 3, -20);
        // The target is a template tagged enemy, with one health.
        var target = Template("Target", "enemy");
        Box(target, false);
        Anim(target, new RuntimeAnimatorController());
        Health(target, 1);
        target.AddComponent<TargetController>();
        target.AddComponent<TargetDestroyer>();
        // Both bullets damage whatever is tagged player; only Bullet gets a flyer.
        Bullet("TargetBullet");
        Bullet("Bullet").AddComponent<BulletFlyer>();
        var walls = Template("Room5Walls");
        // Obj places children by world position, so the two walls sit 15 apart at y -15, five
        // above the template.
        Box(Obj("Wall", walls.transform.position.x, -15, walls.transform), false);
        Box(Obj("Wall", walls.transform.position.x + 15, -15, walls.transform), false);
        var upstairs = Template("UpstairsAnim");
        upstairs.AddComponent<UpstairsAnimPlayer>();
        // Its clip brings the player up into room 5, past the walls that close the doorway.
        Anim(upstairs, Controller("play", 1f, new UpstairsAnimEnd())).runtimeAnimatorController.states["play"].moves
            .Add(("CustomPlayer", new Vector3(1, 5, 0), new Vector3(2, 5, 0)));
        // This child gives the clip's move a target inside the template. Each step looks it up by
        // name under the animator and lerps it from local (1, 5) to (2, 5) over the one-second
        // state; with no such child the move is skipped.
        Obj("CustomPlayer", upstairs.transform.position.x, -20, upstairs.transform);
        Box(Template("LeftDoor"), false);
        // The wall column is 1 wide and 9 tall.
        Box(Template("WallColumn"), false, 1, 9);
        Pickup("CustomTriforce", "collectible_triforce", templateX += 3, -20).AddComponent<Win>();

        // The first room, x 0 to 15 and y 0 to 10, open to the east.
        Wall(-0.5f, 15.5f, -0.5f, 0.5f);
        Wall(-0.5f, 15.5f, 9.5f, 10.5f);
        Wall(-0.5f, 0.5f, 0.5f, 9.5f);
        // The east wall is split from y 4.5 to 5.5, leaving the doorway into room 5.
        Wall(14.5f, 15.5f, 0.5f, 4.5f);
        Wall(14.5f, 15.5f, 5.5f, 9.5f);
        var pickup = Obj("BoomerangPickup", 8, 6);
        Box(pickup, true);
        var cutscene = Obj("PickupAnim", 0, -40);
        cutscene.AddComponent<PickupAnimPlayer>();
        Anim(cutscene, Controller("start", 1f, new PickupAnimEnd()));
        cutscene.SetActive(false);
        // The cutscene is an inactive prefab. PickupAnimPlayer sets its start trigger a frame
        // after taking in the player, and after one second the state ends and runs PickupAnimEnd.
        pickup.AddComponent<BoomerangPickedUp>().pickupAnimationPrefab = cutscene;
        Walker<StalfosMovement>("CustomStalfos", 11, 7).AddComponent<CustomStalfosDestroyer>();

        // Room 5, x 16 to 31: the arena of four targets; its walls close both doorways.
        Wall(15.5f, 31.5f, -0.5f, 0.5f);
        Wall(15.5f, 31.5f, 9.5f, 10.5f);
        // Both side walls are split at y 4.5 to 5.5, so room 5 has doorways both west and east.
        Wall(15.5f, 16.5f, 0.5f, 4.5f);
        Wall(15.5f, 16.5f, 5.5f, 9.5f);
        Wall(30.5f, 31.5f, 0.5f, 4.5f);
        Wall(30.5f, 31.5f, 5.5f, 9.5f);
        var room5 = Obj("Room5", 16, 0);
        room5.AddComponent<Room5Logic>();
        // Target positions are world points: (19, 3) is three units in from the room's left edge
        // at 16.
        Obj("Target1Pos", 19, 3, room5.transform);
        Obj("Target2Pos", 28, 3, room5.transform);
        Obj("Target3Pos", 19, 8, room5.transform);
        Obj("Target4Pos", 28, 8, room5.transform);
        Obj("Room5Origin", 16, 0, room5.transform);
        // Box returns the collider, hence .gameObject; this trigger sits in the west doorway.
        Box(Obj("Room5Door", 15.5f, 5), true).gameObject.AddComponent<Room5DoorTrigger>();

        // Room 6, x 32 to 47: the boss behind its wall column.
        Wall(31.5f, 47.5f, -0.5f, 0.5f);
        Wall(31.5f, 47.5f, 9.5f, 10.5f);
        Wall(31.5f, 32.5f, 0.5f, 4.5f);
        Wall(31.5f, 32.5f, 5.5f, 9.5f);
        // Room 6's east wall is whole, so its only doorway is on the west.
        Wall(46.5f, 47.5f, 0.5f, 9.5f);
        var room6 = Obj("Room6", 32, 0);
        var aqua = Obj("CustomAqua", 0, -50, tag: "enemy");
        Box(aqua, false, 2, 2);
        Anim(aqua, new RuntimeAnimatorController());
        Health(aqua, 5);
        // The boss is not stunned by hits and has 5 health in a 2 by 2 box.
        aqua.GetComponent<DamageTaker>().stun = false;
        aqua.AddComponent<AquaShooter>();
        aqua.AddComponent<CustomAquaDestroyer>();
        Obj("Center", 0, -50, aqua.transform);
        aqua.SetActive(false);
        room6.AddComponent<Room6Logic>().customAquaPrefab = aqua;
        Obj("LeftDoorPos", 32, 5, room6.transform);
        Obj("AquaPos", 42, 5, room6.transform);
        Obj("WallPos", 40, 5, room6.transform);
        // The trigger at x 34 is two units inside the west doorway, and the shield at x 38 stands
        // before the boss position at 42.
        Box(Obj("Room6Door", 34, 5), true).gameObject.AddComponent<Room6Trigger>();
        Box(Obj("Shield", 38, 5), true).gameObject.AddComponent<ShieldCollider>();

        var manager = Obj("GameManager", 0, 0);
        manager.AddComponent<SceneSwitcher>().in_custom = true;
        manager.AddComponent<EECS494Helper>();
        manager.AddComponent<QuitGame>();
    }

    /// <summary>
    /// Tag and parent are set before the position, so x and y are world coordinates whatever the
    /// parent, and z is 0.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        built.Add(go);
        return go;
    }

    /// <summary>
    /// Each call moves the cursor first: within one Build the first template sits at (3, -20) and
    /// the next at (6, -20).
    /// </summary>
    static GameObject Template(string name, string tag = null) => Obj(name, templateX += 3, -20, tag: tag);

    /// <summary>A box collider, square unless a height is given.</summary>
    static BoxCollider Box(GameObject go, bool trigger, float width = 1, float height = 0)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        // A zero height means square, so Box(go, true) is 1 by 1 and Walker's 0.8 box is 0.8 by
        // 0.8; depth is always 1.
        box.size = new Vector3(width, height == 0 ? width : height, 1);
        return box;
    }

    static void Body(GameObject go) => go.AddComponent<Rigidbody>();

    static Animator Anim(GameObject go, RuntimeAnimatorController controller)
    {
        var animator = go.AddComponent<Animator>();
        animator.runtimeAnimatorController = controller;
        return animator;
    }

    /// <summary>
    /// The trigger name becomes the state's key, so SetTrigger with that name plays the state.
    /// </summary>
    static RuntimeAnimatorController Controller(string trigger, float length, params StateMachineBehaviour[] end)
    {
        var controller = new RuntimeAnimatorController();
        controller.AddState(trigger, length, end);
        return controller;
    }

    /// <summary>A player with what walking and taking damage need; the caller adds the rest.</summary>
    static GameObject Player(string name, float x, float y, RuntimeAnimatorController states, float health)
    {
        // The player is tagged player, on the player layer, with a solid 0.8 box and health equal
        // to its maximum.
        var player = Obj(name, x, y, tag: "player");
        player.layer = PlayerLayer;
        Body(player);
        Box(player, false, 0.8f);
        Anim(player, states);
        player.AddComponent<Inventory>();
        player.AddComponent<DirectionRecorder>();
        player.AddComponent<ArrowKeyMovement>();
        var manager = player.AddComponent<HealthManager>();
        manager.health = manager.max_health = health;
        player.AddComponent<DamageTaker>();
        return player;
    }

    static void Camera(float x, float y)
    {
        var camera = Obj("Main Camera", x, y, tag: "MainCamera");
        // Obj placed the camera at z 0, so it is moved back to z -10, keeping x and y.
        camera.transform.position = new Vector3(x, y, -10);
        camera.AddComponent<UnityEngine.Camera>();
    }

    static GameObject Label(string name, GameObject panel)
    {
        // A null panel leaves the label at the root; each label joins texts in call order.
        var go = Obj(name, 0, 0, panel?.transform);
        texts.Add(go.AddComponent<Text>());
        return go;
    }

    static void Wall(float left, float right, float bottom, float top) =>
        Box(Obj("Wall", (left + right) / 2, (bottom + top) / 2), false, right - left, top - bottom);

    static GameObject Pickup(string name, string tag, float x, float y)
    {
        // A pickup is a 1 by 1 trigger with a sprite renderer, tagged by its kind.
        var go = Obj(name, x, y, tag: tag);
        Box(go, true);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Projectile(string name, int layer, float speed)
    {
        // Projectiles are active templates on the row: 0.5 triggers with a rigidbody.
        var go = Template(name);
        go.layer = layer;
        Body(go);
        Box(go, true, 0.5f);
        go.AddComponent<ProjectileInitiator>().speed = speed;
        return go;
    }

    static GameObject Bullet(string name)
    {
        // Bullets are tagged bullet and are 0.3 triggers that damage the player tag.
        var go = Template(name, "bullet");
        Body(go);
        Box(go, true, 0.3f);
        go.AddComponent<BulletDestoyer>();
        go.AddComponent<DamageStunTrigger>().target_tag = "player";
        return go;
    }

    /// <summary>The Explosion and DeathAnim templates, each removed at its state's end.</summary>
    static void Effects()
    {
        // Both effects are templates, so each call takes two places on the row. Each removes
        // itself through SelfDestruct when its half-second state ends.
        var explosion = Template("Explosion");
        explosion.AddComponent<ExplosionController>();
        Anim(explosion, Controller("explode", 0.5f, new SelfDestruct()));
        var death = Template("DeathAnim");
        death.AddComponent<DeathAnimator>();
        Anim(death, Controller("die", 0.5f, new SelfDestruct()));
    }

    static void Health(GameObject go, float health)
    {
        var manager = go.AddComponent<HealthManager>();
        manager.health = manager.max_health = health;
        go.AddComponent<DamageTaker>();
    }

    /// <summary>A grid-walking enemy with its probes, damage trigger, health and the given movement;
    /// the caller adds its destroyer.</summary>
    public static GameObject Walker<T>(string name, float x, float y) where T : Component, new()
    {
        var go = Obj(name, x, y, tag: "enemy");
        Body(go);
        // Probes hang off a Prober child, one per side, 0.8 along Util.DirToVec of that side. Each
        // is a 0.4 trigger on the probe layer, which projectiles and boomerangs pass through.
        var prober = Obj("Prober", x, y, go.transform);
        prober.AddComponent<Prober>();
        foreach (var side in new[] { Util.Direction.Up, Util.Direction.Down, Util.Direction.Left, Util.Direction.Right })
        {
            var offset = Util.DirToVec(side) * 0.8f;
            var probe = Obj("Probe" + side, x + offset.x, y + offset.y, prober.transform);
            probe.layer = ProbeLayer;
            Box(probe, true, 0.4f);
            probe.AddComponent<ProbeChild>().direction = side;
        }
        // The body gets a solid 0.8 box and a 1 by 1 trigger, damages whatever is tagged player,
        // and has 2 health.
        Box(go, false, 0.8f);
        Box(go, true);
        go.AddComponent<DamageStunTrigger>().target_tag = "player";
        Anim(go, new RuntimeAnimatorController());
        go.AddComponent<GridMover>();
        go.AddComponent<T>();
        Health(go, 2);
        return go;
    }
}
