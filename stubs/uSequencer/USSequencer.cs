// Stand-in for the uSequencer cut-scene player (it plays a rendered sequence, not rebuilt): logs the
// sequence and plays nothing.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public void Play() { Debug.Log("USSequencer: play " + name); }
}
