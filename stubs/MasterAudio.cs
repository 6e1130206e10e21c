// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): buses that can be muted, sounds
// that are printed instead of played, and a playlist controller whose songs the host sets.
// Not the plug-in itself: own code written from what the game calls.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudio : MonoBehaviour
	{
		/// <summary>The bus every sound group is routed to.</summary>
		public string soundBus = "Main";
		readonly HashSet<string> mutedBuses = new HashSet<string>();

		static MasterAudio Instance { get { return FindObjectOfType<MasterAudio>(); } }

		public static PlaylistController OnlyPlaylistController { get { return FindObjectOfType<PlaylistController>(); } }

		public static void MuteBus(string busName)
		{
			Instance.mutedBuses.Add(busName);
			Debug.Log("[MasterAudio] bus " + busName + " muted");
		}

		public static void UnmuteBus(string busName)
		{
			Instance.mutedBuses.Remove(busName);
			Debug.Log("[MasterAudio] bus " + busName + " unmuted");
		}

		public static void MuteAllPlaylists() { OnlyPlaylistController.Mute(true); }

		public static void UnmuteAllPlaylists() { OnlyPlaylistController.Mute(false); }

		public static void PlaySound(string sType)
		{
			if (!Instance.mutedBuses.Contains(Instance.soundBus))
				Debug.Log("[MasterAudio] sound " + sType);
		}
	}

	public class PlaylistController : MonoBehaviour
	{
		public List<AudioClip> songs = new List<AudioClip>();
		bool muted;
		int index = -1;

		public AudioClip CurrentPlaylistClip { get; private set; }

		internal void Mute(bool mute)
		{
			muted = mute;
			Debug.Log("[MasterAudio] playlist " + (mute ? "muted" : "unmuted"));
		}

		public void PlayNextSong()
		{
			index = (index + 1) % songs.Count;
			CurrentPlaylistClip = songs[index];
			Debug.Log("[MasterAudio] song " + CurrentPlaylistClip.name + (muted ? " (muted)" : string.Empty));
		}
	}
}
