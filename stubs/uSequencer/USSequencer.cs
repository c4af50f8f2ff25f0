// Stand-in for the uSequencer cut-scene player (it plays a rendered sequence, not rebuilt): logs the
// sequence and plays nothing.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public float Duration = 1f;
	public bool IsPlaying { get; private set; }
	public void Play() { IsPlaying = true; Debug.Log("USSequencer: play " + name); }
	public void Stop() { IsPlaying = false; }
}
