// Stand-in for the MasterAudio sound plug-in (a sound device): keeps the master, playlist and bus
// volumes and what is playing, plays nothing, and logs what would play. Reachable both with and
// without `using DarkTonic.MasterAudio;`, as the game uses it both ways.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
	public class MasterAudioNamespaceMarker { }
}

public class SoundGroupVariation
{
	internal string sound;
	public bool IsPlaying { get; internal set; } = true;
	public void Stop(bool stopEndDetection = false) { IsPlaying = false; MasterAudio.playing.Remove(this); }
}

public class PlaySoundResult
{
	public bool SoundPlayed { get; internal set; }
	public SoundGroupVariation ActingVariation { get; internal set; }
}

public class MasterAudio : MonoBehaviour
{
	public static float MasterVolumeLevel { get; set; } = 1f;
	public static float PlaylistMasterVolume { get; set; } = 1f;
	public static string CurrentPlaylistClip { get; private set; }
	public static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
	internal static readonly List<SoundGroupVariation> playing = new List<SoundGroupVariation>();

	public static PlaySoundResult PlaySound(string sound, float volume = 1f, float? pitch = null, float delay = 0f, string variation = null)
	{
		Debug.Log("[sound] " + sound);
		var v = new SoundGroupVariation { sound = sound };
		playing.Add(v);
		return new PlaySoundResult { SoundPlayed = true, ActingVariation = v };
	}
	public static bool PlaySoundAndForget(string sound, float volume = 1f, float? pitch = null, float delay = 0f, string variation = null)
	{
		Debug.Log("[sound] " + sound);
		return true;
	}
	public static PlaySoundResult PlaySound3DAtVector3(string sound, Vector3 pos, float volume = 1f, float? pitch = null, float delay = 0f, string variation = null)
	{
		return PlaySound(sound, volume, pitch, delay, variation);
	}
	public static bool PlaySound3DFollowTransformAndForget(string sound, Transform t, float volume = 1f, float? pitch = null, float delay = 0f, string variation = null)
	{
		return PlaySoundAndForget(sound, volume, pitch, delay, variation);
	}
	public static void StopAllOfSound(string sound) { playing.RemoveAll(v => v.sound == sound); }
	/// <summary>
	/// Stops the sound at once and ignores time, whereas MasterAudio fades it out over that time.
	/// </summary>
	public static void FadeOutAllOfSound(string sound, float time) { StopAllOfSound(sound); }
	/// <summary>
	/// Volume and time are ignored and completed is never called in this stub, unlike MasterAudio,
	/// which fades the group and then calls it.
	/// </summary>
	public static void FadeSoundGroupToVolume(string sound, float volume, float time, System.Action completed = null) { }
	public static void ChangeVariationPitch(string sound, bool allVariations, string variation, float pitch) { }
	public static void SetBusVolumeByName(string bus, float volume) { BusVolumes[bus] = volume; }
	public static void TriggerPlaylistClip(string clip) { CurrentPlaylistClip = clip; Debug.Log("[music] " + clip); }
	public static void StopPlaylist() { CurrentPlaylistClip = null; }
}
