/*
 * Tests rooms, doors, block and target puzzles, warps and the old man's text, using the main
 * layout's rooms alongside rooms built by hand. Room adds a RoomBase of any kind with one stalfos
 * spawn and east and north door triggers, and Kill drops an enemy's health and runs a frame. Rooms
 * are entered either directly with EnterRoom and ExitRoom, or by walking the player through a door
 * with Scripts.Slide. Time runs through StandIn, and the checks read positions, collider trigger
 * flags, sprite names and the list of sounds played.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    /// <summary>
    /// Resets the shared state before each test in this class.
    /// </summary>
    public RoomTests() => StandIn.Reset();

    /// <summary>A room of the given kind at (0, 20) whose one spawn is the layout's stalfos
    /// prefab, with east and north door tiles.</summary>
    static T Room<T>() where T : RoomBase, new()
    {
        // The object is named after the room type and placed at (0, 20), so a spawn at (3, 3)
        // lands at (3, 23), as a later check expects.
        var room = new GameObject(typeof(T).Name).AddComponent<T>();
        room.transform.position = new Vector3(0, 20, 0);
        // Borrows the stalfos prefab from the layout's Room10, so a scene must be loaded before
        // this is called.
        room.spawn_objects = new[] { Host.Find<Room10>("Room10").spawn_objects[0] };
        room.spawn_x = new[] { 3f };
        room.spawn_y = new[] { 3f };
        foreach (var name in new[] { "Tile_DOOR_EAST", "Tile_DOOR_NORTH" })
        {
            var door = new GameObject(name);
            door.transform.parent = room.transform;
            door.AddComponent<BoxCollider>().isTrigger = true;
            door.AddComponent<SpriteRenderer>();
        }
        Scenes.Placeholders(room.gameObject);
        return room;
    }

    static void Kill(GameObject enemy)
    {
        // A change of -10 is more than the stalfos's health in these tests. The frame lets its
        // death take effect.
        enemy.GetComponent<HealthManager>().AlterHealth(-10);
        StandIn.Frame();
    }

    [Fact]
    public void AnEastDoorSlidesPlayerAndCameraAndTheKeyRoomGivesItsKeyOnceItsEnemyIsDown()
    {
        Host.LoadQuiet();
        var player = Host.Find("Player");
        var camera = Host.Find("Main Camera").transform;
        // The player stands at (45.5, 5), beside the start room's east door, and the start room is
        // marked as holding the player.
        player.transform.position = new Vector3(45.5f, 5, 0);
        var start = Host.Find<RoomBase>("Room");
        var next = Host.Find<Room10>("Room10");
        start.player_is_in_room = true;

        // The slide moves the player 4.6 units right with y unchanged. The camera moves to (55.5,
        // 5, -10), 16 units right of the start room's x 39.5, and the room flags swap.
        var (from, to) = Scripts.Slide(player, KeyCode.RightArrow);
        Assert.Equal(from.x + 4.6f, to.x, 3);
        Assert.Equal(from.y, to.y, 3);
        Assert.Equal(new Vector3(55.5f, 5, -10), camera.position);
        Assert.False(start.player_is_in_room);
        Assert.True(next.player_is_in_room);
        var enemy = next.spawn_objects[0];
        Assert.Equal("StalfosPrefab(Clone)", enemy.name);
        // Entering Room10 a second time must not spawn a second stalfos.
        next.EnterRoom("Tile_DOOR_WEST");
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"), e => e.name == "StalfosPrefab(Clone)");

        // No key appears while the enemy lives. Once it dies, the held key appears at (56, 5) and
        // the jingle plays once.
        StandIn.Run(1);
        Assert.Null(Host.Find("KeyPrefabHeld(Clone)"));
        Kill(enemy);
        StandIn.Frame();
        Assert.Equal(new Vector3(56, 5, 0), Host.Find("KeyPrefabHeld(Clone)").transform.position);
        Assert.Single(StandIn.Sounds, "item_jingle_sound_clip");

        // Transition times below zero move player and camera back at once.
        var transition = player.GetComponent<RoomTransition>();
        transition.player_transition_time = transition.camera_transition_time = -1;
        Scripts.Slide(player, KeyCode.LeftArrow);
        // After the slide left, the player's collider is solid again and the camera is back at x
        // 39.5.
        Assert.False(player.GetComponent<Collider>().isTrigger);
        Assert.Equal(new Vector3(39.5f, 5, -10), camera.position);
    }

    [Fact]
    public void KeyCarrierRoomsHoldTheKeyOnTheirFirstEnemyUntilItIsDestroyed()
    {
        Host.Load("Scene");
        // Room24 and Room30 both make their first spawn carry the key. key_prefab is private, so
        // it is set by reflection.
        foreach (var room in new RoomBase[] { Room<Room24>(), Room<Room30>() })
        {
            Scripts.Set(room, "key_prefab", Host.Find("KeyPrefab"));
            room.EnterRoom("Tile_DOOR_WEST");
            var carrier = room.spawn_objects[0];
            // The spawn at (3, 3) is offset by the room's origin (0, 20).
            Assert.Equal(new Vector3(3, 23, 0), carrier.transform.position);
            StandIn.Run(1);
            var key = GameObject.FindGameObjectsWithTag("key").Single(k => k.name == "KeyPrefab(Clone)");
            // After a second, the key sits on the carrier with its collider off, so it cannot be
            // picked up. The carrier's death turns the collider back on.
            Assert.Equal(carrier.transform.position, key.transform.position);
            Assert.False(key.GetComponent<BoxCollider>().enabled);
            Kill(carrier);
            StandIn.Frame();
            Assert.True(key.GetComponent<BoxCollider>().enabled);
            // The key is removed before the next room, so that Single finds only the new room's
            // key.
            Object.Destroy(key);
            StandIn.Frame();
        }
    }

    [Fact]
    public void ArenaRoomsBlockTheirEastDoorOnEntryAndOpenItWhenAllAreDown()
    {
        Host.Load("Scene");
        // Room12 and Room44 both block their east door while their enemy lives.
        foreach (var room in new RoomBase[] { Room<Room12>(), Room<Room44>() })
        {
            var door = room.transform.Find("Tile_DOOR_EAST");
            // One frame runs before entry, so the room's scripts have started when EnterRoom is
            // called.
            StandIn.Frame();
            room.EnterRoom("Tile_DOOR_WEST");
            // On entry the door turns solid with the blocked sprite, and it stays so for the half
            // second while the enemy lives. Killing the enemy makes the door a trigger again with
            // the unblocked sprite.
            Assert.False(door.GetComponent<BoxCollider>().isTrigger);
            Assert.Equal("door_blocked_sprite", door.GetComponent<SpriteRenderer>().sprite.name);
            StandIn.Run(0.5f);
            Assert.False(door.GetComponent<BoxCollider>().isTrigger);
            Kill(room.spawn_objects[0]);
            StandIn.Frame();
            Assert.True(door.GetComponent<BoxCollider>().isTrigger);
            Assert.Equal("door_unblocked_sprite", door.GetComponent<SpriteRenderer>().sprite.name);
        }
    }

    [Fact]
    public void Room33GivesABoomerangOnceClearedAndRoom43PlaysItsSoundOnFirstEntryOnly()
    {
        Host.Load("Scene");
        var room33 = Room<Room33>();
        // The pickup is inactive, so GameObject.Find can only return the active clone spawned when
        // the room is cleared.
        var pickup = new GameObject("BoomerangPickup") { tag = "collectible_boomerang" };
        pickup.SetActive(false);
        Scripts.Set(room33, "boomerang_pickup_prefab", pickup);
        room33.EnterRoom("Tile_DOOR_WEST");
        StandIn.Run(0.5f);
        Assert.Null(Host.Find("BoomerangPickup(Clone)"));
        Kill(room33.spawn_objects[0]);
        StandIn.Frame();
        // The boomerang appears at (8, 25), offset (8, 5) from the room's origin, and only after
        // the enemy is killed.
        Assert.Equal(new Vector3(8, 25, 0), Host.Find("BoomerangPickup(Clone)").transform.position);

        var room43 = Room<Room43>();
        // Enter, exit, then enter again: the sound plays on the first entry only.
        room43.EnterRoom("Tile_DOOR_WEST");
        room43.ExitRoom("Tile_DOOR_WEST");
        room43.EnterRoom("Tile_DOOR_WEST");
        Assert.Single(StandIn.Sounds, "room_enter_sound_clip");
    }
}

public class DoorTests
{
    /// <summary>
    /// Resets the shared state before each test in this class.
    /// </summary>
    public DoorTests() => StandIn.Reset();

    [Fact]
    public void ALockedDoorSpendsAKeyToOpenAndStaysShutWithout()
    {
        Host.LoadQuiet();
        var player = Host.Find("Player");
        var inventory = player.GetComponent<Inventory>();
        var door = Host.Find("LockedDoor");
        // From (39.5, 8) the player walks up into LockedDoor. With no key it stops between y 8.5
        // and 9.11, and the door keeps its "locked" tag.
        player.transform.position = new Vector3(39.5f, 8, 0);
        Host.Hold(KeyCode.UpArrow, 1);
        Assert.InRange(player.transform.position.y, 8.5f, 9.11f);
        Assert.Equal("locked", door.tag);

        // Stepping back before a key is given lets the next walk reach the door again.
        Host.Hold(KeyCode.DownArrow, 0.5f);
        inventory.KeyCount = 1;
        Host.Hold(KeyCode.UpArrow, 1);
        // The key is spent, the collider becomes a trigger with the unlocked sprite and the unlock
        // sound, and the player walks on past y 10.
        Assert.Equal(0, inventory.KeyCount);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal("unlocked_sprite", door.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("door_unlock_sound_clip", StandIn.Sounds);
        Assert.True(player.transform.position.y > 10);
    }

    [Fact]
    public void ADoubleDoorOpensBothHalvesForOneKey()
    {
        Host.LoadQuiet();
        var player = Host.Find("Player");
        player.GetComponent<Inventory>().KeyCount = 2;
        // The door is placed on the player's way up from y 2. Two keys are given so the check can
        // show that only one is spent.
        var door = new GameObject("DoubleDoor") { tag = "locked" };
        door.transform.position = new Vector3(39.5f, 4, 0);
        door.AddComponent<BoxCollider>();
        var unlocker = door.AddComponent<DoorUnlockerDouble>();
        unlocker.inventory = player.GetComponent<Inventory>();
        unlocker.LeftDoor = new GameObject("LeftHalf");
        unlocker.RightDoor = new GameObject("RightHalf");
        var halves = new[] { unlocker.LeftDoor.AddComponent<SpriteRenderer>(), unlocker.RightDoor.AddComponent<SpriteRenderer>() };
        Scenes.Placeholders(door);
        Host.Hold(KeyCode.UpArrow, 1);
        Assert.Equal(1, player.GetComponent<Inventory>().KeyCount);
        // Both halves change sprite although only one key was used.
        Assert.Equal(new[] { "left_unlocked_sprite", "right_unlocked_sprite" }, halves.Select(h => h.sprite.name));
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
    }

    [Fact]
    public void ABlockSlidesOnceAfterBeingPushedAnAllowedWayLongEnoughAndOpensItsDoor()
    {
        Host.LoadQuiet();
        var block = new GameObject("Block");
        // The block sits 2 units right of the player's x 39.5. The door at (44, 8) is tied to it
        // through DoorUnlockOnBlockPush.
        block.transform.position = new Vector3(41.5f, 2, 0);
        block.AddComponent<BoxCollider>();
        var pushable = block.AddComponent<PushableBlock>();
        var door = new GameObject("PuzzleDoor") { tag = "locked" };
        door.transform.position = new Vector3(44, 8, 0);
        door.AddComponent<BoxCollider>();
        door.AddComponent<SpriteRenderer>();
        door.AddComponent<DoorUnlockOnBlockPush>().block = block;
        Scenes.Placeholders(block);
        Scenes.Placeholders(door);

        // A 1.7 s push changes nothing while pushing east is not allowed.
        Host.Hold(KeyCode.RightArrow, 1.7f);
        Assert.Equal(41.5f, block.transform.position.x);
        pushable.can_be_pushed_east = true;
        StandIn.Frame();
        // With east allowed, a 1.2 s push still does not move the block. A frame with no key held
        // separates each push.
        Host.Hold(KeyCode.RightArrow, 1.2f);
        Assert.Equal(41.5f, block.transform.position.x);
        StandIn.Frame();
        // A 1.6 s push starts the slide. Over the next 1.1 s the block moves one unit to 42.5, and
        // the door then opens.
        Host.Hold(KeyCode.RightArrow, 1.6f);
        Assert.True(pushable.block_already_pushed);
        Assert.False(door.GetComponent<BoxCollider>().isTrigger);
        StandIn.Run(1.1f);
        Assert.Equal(42.5f, block.transform.position.x);
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.Equal("unlocked_sprite", door.GetComponent<SpriteRenderer>().sprite.name);
        // Once pushed, the block never moves again, and only the push-start sound and the puzzle
        // jingle are played.
        Host.Hold(KeyCode.RightArrow, 3);
        Assert.Equal(42.5f, block.transform.position.x);
        Assert.Equal(new[] { "block_push_start_sound_clip", "door_unlock_puzzle_jingle" }, StandIn.Sounds);
    }
}

public class TargetPuzzleTests
{
    /// <summary>
    /// Resets the shared state before each test in this class.
    /// </summary>
    public TargetPuzzleTests() => StandIn.Reset();

    /// <summary>A boomerang target: its three cubes, twelve bars and curves from 0 to 1.</summary>
    static BoomerangTarget Target(float x, float y)
    {
        var go = new GameObject("Target");
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider>().isTrigger = true;
        // The cubes are found by name under the target; a hit hides the inner one.
        foreach (var cube in new[] { "InnerCube", "MiddleCube", "OuterCube" }) new GameObject(cube).transform.parent = go.transform;
        var anim = go.AddComponent<BoomerangTargetAnim>();
        // Both curves rise from 0 to 1 over one second.
        anim.on_hit_curve = anim.on_reset_curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        // Twelve bars start at the target's centre. A hit moves them outward, and going back to
        // idle returns them to zero.
        anim.bars = Enumerable.Range(0, 12).Select(i => new GameObject("Bar" + i)).ToArray();
        foreach (var bar in anim.bars)
        {
            bar.transform.parent = go.transform;
            bar.transform.localPosition = Vector3.zero;
            bar.AddComponent<MeshRenderer>();
        }
        var target = go.AddComponent<BoomerangTarget>();
        Scenes.Placeholders(go);
        return target;
    }

    /// <summary>The layout's player with the boomerang, facing right; the stalfos is moved away.</summary>
    static void Boomerang()
    {
        Host.LoadQuiet();
        var inventory = Host.Find<Inventory>("Player");
        inventory.has_alt_weapon = inventory.has_boomerang = true;
        inventory.current_weapon = weapons.boomerang;
        Host.Find<DirectionRecorder>("Player").ChangeDirection(Util.Direction.Right);
        // The stalfos is moved to (34, 8), out of the throw's path.
        Host.Find("Stalfos").transform.position = new Vector3(34, 8, 0);
    }

    [Fact]
    public void ABoomerangSetsATargetHitWhichReturnsToIdleAfterItsHitDuration()
    {
        Boomerang();
        // The target at x 42.5 is 3 units right of the player, in the boomerang's path.
        var target = Target(42.5f, 2);
        target.return_to_idle_after_hit_duration_expires = true;
        var bar = target.GetComponent<BoomerangTargetAnim>().bars[0].transform;
        Host.Tap(KeyCode.Z);
        StandIn.Run(0.6f);
        Assert.True(target.is_hit);
        Assert.False(target.transform.Find("InnerCube").gameObject.activeSelf);
        Assert.True(bar.localPosition.x > 0);
        Assert.Contains("target_hit_sound_clip", StandIn.Sounds);
        // hit_duration later, with return_to_idle_after_hit_duration_expires set, the target is
        // idle again: the cube is shown and the bar is back at zero.
        StandIn.Run(target.hit_duration);
        Assert.False(target.is_hit);
        Assert.True(target.transform.Find("InnerCube").gameObject.activeSelf);
        Assert.Equal(Vector3.zero, bar.localPosition);
    }

    [Fact]
    public void PuzzleRoomsRemoveTheirWallsOnceAllTargetsAreHitAtOnce()
    {
        // Each puzzle room script gets the same setup. Boomerang reloads the scene for each one.
        foreach (var room in new[] { "room_2", "room_3", "room_4" })
        {
            Boomerang();
            var first = Target(42.5f, 2);
            // The second target starts at y 6, off the line of the throw, so the first throw can
            // hit only the first target.
            var second = Target(43.5f, 6);
            var targets = new[] { first.gameObject, second.gameObject };
            var wall = new GameObject("SpecialWall") { tag = room + "_special_wall" };
            var puzzle = new GameObject("Puzzle");
            if (room == "room_2") puzzle.AddComponent<Room2>().boomerang_targets = targets;
            if (room == "room_3") { var r = puzzle.AddComponent<Room3>(); r.boomerang_targets = targets; r.targets_hit_in_a_row = true; }
            if (room == "room_4") { var r = puzzle.AddComponent<Room4>(); r.boomerang_targets = targets; r.targets_hit_in_a_row = true; }
            Scenes.Placeholders(puzzle);

            Host.Tap(KeyCode.Z);
            // Three seconds after the first throw, only room_2's first target is still hit.
            StandIn.Run(3);
            Assert.False(Host.Find<Inventory>("Player").boomerang_thrown);
            Assert.Equal(room == "room_2", first.is_hit);

            // With both targets in line, one throw hits both. The tagged wall still exists after 1
            // s and is destroyed by 1.5 s, with its sound.
            second.transform.position = new Vector3(43.5f, 2, 0);
            Host.Tap(KeyCode.Z);
            StandIn.Run(1);
            Assert.True(wall);
            StandIn.Run(0.5f);
            Assert.False(wall);
            Assert.Contains("all_targets_hit_sound_clip", StandIn.Sounds);
            // For room_4, a target set idle and then hit again stays hit past hit_duration, even
            // with return to idle switched on.
            if (room == "room_4")
            {
                first.return_to_idle_after_hit_duration_expires = true;
                first.SetIdle();
                first.SetHit();
                StandIn.Run(first.hit_duration + 0.1f);
                Assert.True(first.is_hit);
            }
        }
    }
}

public class BowRoomAndOldManTests
{
    /// <summary>
    /// Resets the shared state before each test in this class.
    /// </summary>
    public BowRoomAndOldManTests() => StandIn.Reset();

    static GameObject Trigger(string name, float x, float y, Transform parent = null)
    {
        var go = new GameObject(name);
        // The parent is set before the position, and transform.position is in world space, so (x,
        // y) holds under any parent.
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    [Fact]
    public void WarpsFadeToTheBowRoomAndBackSpawningItsEnemiesOnce()
    {
        Host.LoadQuiet();
        var player = Host.Find("Player");
        var camera = Host.Find("Main Camera").transform;
        var room = new GameObject("BowRoom").AddComponent<RoomBow>();
        room.spawn_objects = new[] { Host.Find<Room10>("Room10").spawn_objects[0] };
        // Both spawn coordinates are 20 and the room sits at the origin, so its enemy goes to (20,
        // 20).
        room.spawn_x = room.spawn_y = new[] { 20f };
        var screen = new GameObject("BlackScreen").AddComponent<SpriteRenderer>();
        var warp = Trigger("WarpToBowRoom", 36, 6, room.transform).AddComponent<WarpToBowRoom>();
        warp.transition_speed = 0.5f;
        // black_screen and player are private fields, set by reflection as a scene file would set
        // them.
        Scripts.Set(warp, "black_screen", screen.gameObject);
        Scripts.Set(warp, "player", player);
        Scripts.Set(Trigger("WarpFromBowRoom", 19, 51).AddComponent<WarpFromBowRoom>(), "entrance_point", warp.gameObject);

        StandIn.Frame();
        // Stepping onto the warp spawns the room's enemy at once, and in the next moments stuns
        // the player and fades in the black screen.
        player.transform.position = new Vector3(36, 6, 0);
        StandIn.Frame();
        Assert.Equal(new Vector3(20, 20, 0), room.spawn_objects[0].transform.position);
        StandIn.Run(0.25f);
        Assert.True(player.GetComponent<Inventory>().stunning);
        // A quarter second in, the screen's alpha is between 0.3 and 0.7. By 0.55 s the player is
        // at (19, 53) and the camera at (23.52, 50.56, -10).
        Assert.InRange(screen.color.a, 0.3f, 0.7f);
        StandIn.Run(0.3f);
        Assert.Equal(new Vector3(19, 53, 0), player.transform.position);
        Assert.Equal(new Vector3(23.52f, 50.56f, -10), camera.position);
        // Another half second clears the screen and ends the stun.
        StandIn.Run(0.5f);
        Assert.Equal(0, screen.color.a);
        Assert.False(player.GetComponent<Inventory>().stunning);

        // After walking down onto the return warp and waiting, the player is at (23, 60) and the
        // camera at (23.52, 61.56, -10).
        Host.Hold(KeyCode.DownArrow, 0.5f);
        StandIn.Run(1.1f);
        Assert.Equal(new Vector3(23, 60, 0), player.transform.position);
        Assert.Equal(new Vector3(23.52f, 61.56f, -10), camera.position);
        // Warping in again spawns no second enemy.
        player.transform.position = new Vector3(36, 6, 0);
        StandIn.Run(1.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"), e => e.name == "StalfosPrefab(Clone)");
    }

    [Fact]
    public void TheOldMansTwoLinesAreWrittenLetterByLetterOnceAndHisFireFlips()
    {
        Host.LoadQuiet();
        var tile = new GameObject("FontTile");
        tile.AddComponent<SpriteRenderer>();
        // The font tile template is inactive, so GameObject.Find matches only its clones.
        tile.SetActive(false);
        var generator = new GameObject("TextGenerator").AddComponent<TextGenerator>();
        Scripts.Set(generator, "font_tile", tile);
        Scenes.Placeholders(generator.gameObject);
        var oldMan = Trigger("OldMan", 36, 6);
        Scripts.Set(oldMan.AddComponent<TextDisplayer>(), "text_generator", generator.gameObject);
        var fire = oldMan.AddComponent<SpriteRenderer>();
        oldMan.AddComponent<OldManFireAnim>();

        StandIn.Frame();
        Host.Find("Player").transform.position = new Vector3(36, 6, 0);
        // The fire's flipX turns on at 0.1 s and off again at 0.2 s.
        StandIn.Run(0.1f);
        Assert.True(fire.flipX);
        StandIn.Run(0.1f);
        Assert.False(fire.flipX);
        // No letter is written in the first 2.0 s; one has appeared by 2.2 s.
        StandIn.Run(1.7f);
        Assert.Null(Host.Find("FontTile(Clone)"));
        StandIn.Run(0.2f);
        Assert.NotNull(Host.Find("FontTile(Clone)"));
        // After the text is finished, leaving and coming back writes nothing more.
        StandIn.Run(5.5f);
        Host.Find("Player").transform.position = new Vector3(39.5f, 2, 0);
        StandIn.Run(0.5f);
        Host.Find("Player").transform.position = new Vector3(36, 6, 0);
        StandIn.Run(3);

        var tiles = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "FontTile(Clone)").ToArray();
        // Turns a tile's sprite name into its letter. font_space and font_period map to a space
        // and a period; any other name is cut after its first five characters and upper-cased, so
        // font_e gives E.
        string Letter(string sprite) => sprite == "font_space" ? " " : sprite == "font_period" ? "." : sprite.Substring(5).ToUpper();
        // Both lines are written once, run together in tile order: 33 tiles, matched by 33 write
        // sounds.
        Assert.Equal("EASTMOST PENNINSULAIS THE SECRET.", string.Concat(tiles.Select(t => Letter(t.GetComponent<SpriteRenderer>().sprite.name))));
        // The first tile is at (3, 41). Tile 19, the twentieth, is the first letter of the second
        // line and sits at (4.5, 40.5).
        Assert.Equal(new Vector3(3, 41, 0), tiles[0].transform.position);
        Assert.Equal(new Vector3(4.5f, 40.5f, 0), tiles[19].transform.position);
        Assert.Equal(33, StandIn.Sounds.Count(s => s == "text_write_sound_clip"));
    }
}
