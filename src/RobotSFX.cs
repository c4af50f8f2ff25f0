/*
 * Plays a random voice clip from one of several clip arrays through the audio manager and returns
 * that clip's length. Hit voices are throttled, so a new one can start at most every 0.1 seconds.
 * Fly-toward-camera voices are blocked until two seconds after the chosen clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;

public class RobotSFX : MonoBehaviour {
	
	public AudioClip[] voicesHit;
	public AudioClip[] voicesWin;
	public AudioClip[] voicesLose;
	public AudioClip[] voicesOther;
	public AudioClip[] voicesStoreBuy;
	public AudioClip[] voicesStoreEquip;
	public AudioClip[] voicesStoreTab;
	public AudioClip[] voicesAnnoyed;
	public AudioClip[] voicesIntro;
	public AudioClip[] voicesFlyTowardCam;
	public AudioClip[] voicesInterestingLong;
	public AudioClip[] voicesWaveHi;
	
	private bool allowPlay = true;
	private bool allowPlayTowardCam = true;
	
	void Start () {
	
	}
	
	public void PlayInterestingLong () {
		PlayRandom (voicesInterestingLong);
	}
	
	public void PlayIntro () {
		PlayRandom (voicesIntro);
	}
	
	public void PlayStoreBuy () {
		PlayRandom (voicesStoreBuy);
	}
	
	public void PlayStoreEquip () {
		PlayRandom (voicesStoreEquip);
	}
	
	public void PlayStoreTab () {
		PlayRandom (voicesStoreTab);
	}
	
	public void PlayOther () {
		PlayRandom (voicesOther);
	}
	
	public void PlayWin () {
		PlayRandom (voicesWin);
	}
	
	public void PlayWaveHi () {
		PlayRandom (voicesWaveHi);
	}
	
	public void PlayLose () {
		PlayRandom (voicesLose);
	}
	
	public void PlayAnnoyed () {
		PlayRandom (voicesAnnoyed);
	}
	
	public void PlayHit () {
		if (!allowPlay) {
			return;
		}
		
		StartCoroutine (ResetAllow());
		
		PlayRandom (voicesHit);
	}
	
	public void PlayFlyTowardCam () {
		if (!allowPlayTowardCam) {
			return;
		}
		
		// The block lasts the clip length plus 2 seconds: a 1.5 second clip blocks repeats for 3.5
		// seconds.
		StartCoroutine (ResetTowardCam ( PlayRandom (voicesFlyTowardCam, -0.2f) + 2));
	}
	
	public float PlayRandom (AudioClip[] clips) {
		// Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1; the
		// array needs at least one clip.
		int voiceIndex = Random.Range (0,clips.Length);
		
		Managers.Audio.Play (clips[voiceIndex], transform.position);
		
		return clips[voiceIndex].length;
	}
	public float PlayRandom (AudioClip[] clips, float volMod) {
		int voiceIndex = Random.Range (0,clips.Length);
		
		// This overload passes the Transform itself to the audio manager rather than its position.
		Managers.Audio.Play (clips[voiceIndex], transform);
		
		return clips[voiceIndex].length;
	}
	
	private IEnumerator ResetAllow () {
		allowPlay = false;
		// Scaled time, so while timeScale is 0 the flag stays false until time resumes.
		yield return new WaitForSeconds (0.1f);
		allowPlay = true;
	}
	
	private IEnumerator ResetTowardCam (float time) {
		allowPlayTowardCam = false;
		yield return new WaitForSeconds (time);
		allowPlayTowardCam = true;
	}
}
