/*
 * Plays an entry sound the first time the player enters; later entries only mark the player as in
 * the room.
 */
using UnityEngine;

public class Room43 : RoomBase
{
    private bool audio_played;
    public AudioClip room_enter_sound_clip;

    public override void EnterRoom(string door_name)
    {
        player_is_in_room = true;
        if (!audio_played)
        {
            audio_played = true;
            AudioSource.PlayClipAtPoint(room_enter_sound_clip, Camera.main.transform.position);
        }
    }
}
