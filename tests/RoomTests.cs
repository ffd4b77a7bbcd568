using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
    public RoomTests() => StandIn.Reset();

    /// <summary>A room of the given kind at (0, 20) whose one spawn is the layout's stalfos
    /// prefab, with east and north door tiles.</summary>
    static T Room<T>() where T : RoomBase, new()
    {
        var room = new GameObject(typeof(T).Name).AddComponent<T>();
        room.transform.position = new Vector3(0, 20, 0);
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
        enemy.GetComponent<HealthManager>().AlterHealth(-10);
        StandIn.Frame();
    }

    [Fact]
    public void AnEastDoorSlidesPlayerAndCameraAndTheKeyRoomGivesItsKeyOnceItsEnemyIsDown()
    {
        Host.Load("Scene");
        var player = Host.Find("Player");
        var camera = Host.Find("Main Camera").transform;
        player.transform.position = new Vector3(45.5f, 5, 0);
        var start = Host.Find<RoomBase>("Room");
        var next = Host.Find<Room10>("Room10");
        start.player_is_in_room = true;

        var (from, to) = Scripts.Slide(player, KeyCode.RightArrow);
        Assert.Equal(from.x + 4.6f, to.x, 3);
        Assert.Equal(from.y, to.y, 3);
        Assert.Equal(new Vector3(55.5f, 5, -10), camera.position);
        Assert.False(start.player_is_in_room);
        Assert.True(next.player_is_in_room);
        var enemy = next.spawn_objects[0];
        Assert.Equal("StalfosPrefab(Clone)", enemy.name);
        next.EnterRoom("Tile_DOOR_WEST");
        Assert.Single(GameObject.FindGameObjectsWithTag("enemy"), e => e.name == "StalfosPrefab(Clone)");

        StandIn.Run(1);
        Assert.Null(Host.Find("KeyPrefabHeld(Clone)"));
        Kill(enemy);
        StandIn.Frame();
        Assert.Equal(new Vector3(56, 5, 0), Host.Find("KeyPrefabHeld(Clone)").transform.position);
        Assert.Single(StandIn.Sounds, "item_jingle_sound_clip");
    }

    [Fact]
    public void KeyCarrierRoomsHoldTheKeyOnTheirFirstEnemyUntilItIsDestroyed()
    {
        Host.Load("Scene");
        foreach (var room in new RoomBase[] { Room<Room24>(), Room<Room30>() })
        {
            Scripts.Set(room, "key_prefab", Host.Find("KeyPrefab"));
            room.EnterRoom("Tile_DOOR_WEST");
            var carrier = room.spawn_objects[0];
            Assert.Equal(new Vector3(3, 23, 0), carrier.transform.position);
            StandIn.Run(1);
            var key = GameObject.FindGameObjectsWithTag("key").Single(k => k.name == "KeyPrefab(Clone)");
            Assert.Equal(carrier.transform.position, key.transform.position);
            Assert.False(key.GetComponent<BoxCollider>().enabled);
            Kill(carrier);
            StandIn.Frame();
            Assert.True(key.GetComponent<BoxCollider>().enabled);
            Object.Destroy(key);
            StandIn.Frame();
        }
    }

    [Fact]
    public void ArenaRoomsBlockTheirEastDoorOnEntryAndOpenItWhenAllAreDown()
    {
        Host.Load("Scene");
        foreach (var room in new RoomBase[] { Room<Room12>(), Room<Room44>() })
        {
            var door = room.transform.Find("Tile_DOOR_EAST");
            StandIn.Frame();
            room.EnterRoom("Tile_DOOR_WEST");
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
        var pickup = new GameObject("BoomerangPickup") { tag = "collectible_boomerang" };
        pickup.SetActive(false);
        Scripts.Set(room33, "boomerang_pickup_prefab", pickup);
        room33.EnterRoom("Tile_DOOR_WEST");
        StandIn.Run(0.5f);
        Assert.Null(Host.Find("BoomerangPickup(Clone)"));
        Kill(room33.spawn_objects[0]);
        StandIn.Frame();
        Assert.Equal(new Vector3(8, 25, 0), Host.Find("BoomerangPickup(Clone)").transform.position);

        var room43 = Room<Room43>();
        room43.EnterRoom("Tile_DOOR_WEST");
        room43.ExitRoom("Tile_DOOR_WEST");
        room43.EnterRoom("Tile_DOOR_WEST");
        Assert.Single(StandIn.Sounds, "room_enter_sound_clip");
    }
}
