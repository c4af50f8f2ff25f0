/*
 * Waits 0.6 s after start, then plays the assigned sequencer, logging before and after.
 */
using System.Collections;
using UnityEngine;

public class PlayMovie : MonoBehaviour {

	public USSequencer seq;
	
	IEnumerator Start () {
		yield return new WaitForSeconds(0.6f);
		print("PLAY SEQ");
		seq.Play();
		print("PLAY SEQ 2");
	}
}
