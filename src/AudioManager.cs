/*
 * Wraps MasterAudio for sound effects, the music playlist and saved volume settings, with clip
 * references assigned in the Inspector. Every play and stop call addresses MasterAudio by the
 * clip's name, so a sound group or playlist clip with that exact name must exist. Volume and
 * MusicVolume write to both MasterAudio and PlayerPrefs. InitVolume reloads them at Start and
 * after UnPauseSound, and the toggle flags record whether each saved level is 0.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {	
	public Transform audioPrefab;
	
	public AudioClip shootSFX;
	public AudioClip warmUpBeforeShootSFX;
	public AudioClip outOfWallSFX;
	public AudioClip bouncePadSFX;
	public AudioClip countDownSFX;
    public AudioClip cubeHitCubeSFX;
    public AudioClip robotHitCubeSFX;
	public AudioClip robotHitWallSFX;
	public AudioClip buttonForwardSFX;
	public AudioClip buttonBackSFX;
    public AudioClip getLastStarSFX;
	public AudioClip getSecret;
	public AudioClip loseSFX;
    public AudioClip winBgSFX;
    public AudioClip slowMoSFX;
    public AudioClip enterGravityZoneSFX;
    public AudioClip enterPortalSFX;
    public AudioClip explosion1SFX;
	public AudioClip explosionPipeSFX;
	public AudioClip pipeSteamSFX;
	public AudioClip unlockAcheivementSFX;
	public AudioClip getStarSFX;
	public AudioClip getCoinSFX;
	public AudioClip cubeDispenceSFX;
	public AudioClip cannonRotate;
	public AudioClip labOpen;
	public AudioClip labClose;
	public AudioClip breakVent;
	public AudioClip breakGlass;
	public AudioClip pickUpMissile;
	public AudioClip aimMissile;
	public AudioClip fireMissile;
	public AudioClip missileMoving;
	public AudioClip activeMagnet;
	public AudioClip destroyCube;
	public AudioClip menu1;
	public AudioClip menu1_low;
	public AudioClip lab1;
	public AudioClip bonusLab;
	public AudioClip[] fanfare;
	
	private AudioSource themeAudioSorce;
	private AudioSource theme2AudioSorce;
	private AudioSource bgLoopAudioSorce;
	
	public float startVolume = 1f;
	public float startMusicVolume = 0.9f;	
	
	public AudioSource bgMusicSource1;
	public AudioSource bgMusicSource2;
	
	public MasterAudio master;
	
	public bool allowInGameSounds = true;
		
	public bool toggleVol;
	public bool toggleMusicVol;
	
	private float prevVolume;	 	
	private float prevMusicVolume;
	
	private bool isPaused;
	
	/// <summary>
	/// A fixed level of 0.4 that is never read from or written to PlayerPrefs.
	/// </summary>
	public float LowVolume
	{
		get { return 0.4f; }
	}
	
	[HideInInspector]
	public float Volume {
		// Returns 0 when the key was never saved; a fresh install has 1 saved by ResetGame before
		// Start reads it.
		get { return PlayerPrefs.GetFloat("volume"); }
		set {										
			// Applies the level immediately and also persists it, so it survives restarts.
			MasterAudio.MasterVolumeLevel = value;
			PlayerPrefs.SetFloat("volume", value);																				
		}
	}	
	
	[HideInInspector]
	public float MusicVolume {
		get { return PlayerPrefs.GetFloat("musicVolume"); }
		set {										
			MasterAudio.PlaylistMasterVolume = value;
			PlayerPrefs.SetFloat("musicVolume", value);																				
		}
	}	 
	
	void Start() {		
		InitVolume();
	}
	
	void InitVolume() {
		// A saved 0 means muted, so the toggles start on; any other level, even 0.2, starts them
		// off.
		if(Managers.Audio.Volume == 0) {
			toggleVol = true;
		} else {
			toggleVol = false;
		}
		if(Managers.Audio.MusicVolume == 0) {
			toggleMusicVol = true;
		} else {
			toggleMusicVol = false;
		}
		
		// Pushes the saved levels into MasterAudio, which undoes the playlist silencing done by
		// PauseSound.
		MasterAudio.MasterVolumeLevel = Managers.Audio.Volume;	
		MasterAudio.PlaylistMasterVolume = Managers.Audio.MusicVolume;		
	}
	
	public void PlayThemeOnBeat(AudioClip clip) {
		MasterAudio.TriggerPlaylistClip(clip.name);
	}
		
	public void PlayTheme(AudioClip clip, float volumeMod = 0f) {
		MasterAudio.TriggerPlaylistClip(clip.name);
	}	
	
	public void Play(AudioClip clip, float pitch) {
		// The overloads without a pitch argument pass null for it.
		MasterAudio.PlaySoundAndForget(clip.name, 1f, pitch, 0, null); 
	}
	
	public void Play(AudioClip clip, Vector3 pos, float pitch) {
		MasterAudio.PlaySound3DAtVector3(clip.name, pos, 1f, pitch, 0, null);
	}
	
	public void Play(AudioClip clip, Vector3 pos) {
		MasterAudio.PlaySound3DAtVector3(clip.name, pos, 1f, null, 0, null);
	}
	
	public void Play(AudioClip clip, Transform t) {
		// Follows the transform as it moves, unlike the Vector3 overloads, which play at a fixed
		// point.
		MasterAudio.PlaySound3DFollowTransformAndForget(clip.name, t, 1f, null, 0, null);
	}
	
	public void Play(AudioClip clip) {		
		MasterAudio.PlaySoundAndForget(clip.name, 1f, null, 0, null); 
	}
	
	public void Stop(AudioClip clip) {		
		MasterAudio.StopAllOfSound(clip.name);
	}	
	
	public void StopBGLoop(AudioClip clip) {		
		// Fades out over 0.3 seconds; the Instant variant below uses 0.05.
		MasterAudio.FadeOutAllOfSound(clip.name, 0.3f);
	}	
	
	public void StopBGLoopInstant(AudioClip clip) {		
		MasterAudio.FadeOutAllOfSound(clip.name, 0.05f);
	}	
	
	public void StartBGLoop(AudioClip clip) {		
		MasterAudio.FadeSoundGroupToVolume(clip.name, 1, 0.3f, null);
	}
	
	public void PlayLow(AudioClip clip, float pitch) {	
		// Plays at volume 0.35 instead of the 1 used by Play.
		MasterAudio.PlaySoundAndForget(clip.name, 0.35f, pitch, 0, null); 
	}	
	
	public void StopThemeInstant() {
		MasterAudio.StopPlaylist();
	}
	
	public void UpdateVolume() {		
	}
	
	public void PauseSound() {		
		isPaused = true;
		// Sets MasterAudio directly instead of going through MusicVolume, so the saved music level
		// in PlayerPrefs is kept for UnPauseSound to restore. Sound effects stay audible.
		MasterAudio.PlaylistMasterVolume = 0; 	
	}
	
	public void UnPauseSound() {
		isPaused = false;		
		InitVolume();
	}
	
	public void ToggleVolume() {
		// Flips the flag, then saves 0 or 1, so a custom level is lost. For example, 0.6 toggled
		// off becomes 0, and toggled back on becomes 1.
		toggleVol = !toggleVol;
		
		if(toggleVol) {
			Managers.Audio.Volume = 0;				
		} else {
			Managers.Audio.Volume = 1;
		} 	
	}
	
	public void ToggleMusicVolume() {
		toggleMusicVol = !toggleMusicVol;
		
		if(toggleMusicVol) {
			Managers.Audio.MusicVolume = 0;				
		} else {
			Managers.Audio.MusicVolume = 1;
		} 	
	}
	
}
