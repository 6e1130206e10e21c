/*
 * Static wrapper that applies the sound and music preferences stored in PlayerConfig to
 * MasterAudio. Sound effects go through the bus named Main, and music goes through all playlists.
 * Init applies the saved state at startup, and the toggles flip a preference and then apply it.
 * MuteAudio and UnmuteAudio silence and restore output without changing any preference.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class AudioPlayer
{
    public static void Init()
    {
        if (!PlayerConfig.Instance.Sound)
        {
            MasterAudio.MuteBus("Main");
        }

        if (!PlayerConfig.Instance.Music)
        {
            MasterAudio.MuteAllPlaylists();
        }
    }

    public static void ToggleSFX()
    {
        // The stored flag is flipped first, so the branch below reads the new value.
        PlayerConfig.Instance.Sound = !PlayerConfig.Instance.Sound;
        if (!PlayerConfig.Instance.Sound)
        {
            MasterAudio.MuteBus("Main");
        }
        else
        {
            MasterAudio.UnmuteBus("Main");
        }
    }

    public static void ToggleMusic()
    {
        PlayerConfig.Instance.Music = !PlayerConfig.Instance.Music;
        if (!PlayerConfig.Instance.Music)
        {
            MasterAudio.MuteAllPlaylists();
        }
        else
        {
            MasterAudio.UnmuteAllPlaylists();
        }
    }

    public static void PlaySound(string soundName)
    {
        MasterAudio.PlaySound(soundName);
    }

    public static void PlayMusic()
    {
        if (MasterAudio.OnlyPlaylistController.CurrentPlaylistClip == null)
        {
            MasterAudio.OnlyPlaylistController.PlayNextSong();
        }
    }

    public static void MuteAudio()
    {
        // Only channels the player has enabled are touched, so UnmuteAudio never turns on a
        // channel that was switched off in the settings.
        if (PlayerConfig.Instance.Sound)
        {
            MasterAudio.MuteBus("Main");
        }
        if (PlayerConfig.Instance.Music)
        {
            MasterAudio.MuteAllPlaylists();
        }
    }

    public static void UnmuteAudio()
    {
        if (PlayerConfig.Instance.Sound)
        {
            MasterAudio.UnmuteBus("Main");
        }
        if (PlayerConfig.Instance.Music)
        {
            MasterAudio.UnmuteAllPlaylists();
        }
    }
}
