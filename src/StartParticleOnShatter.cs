/*
 * Keeps its particle systems stopped until a ShatterEffect message plays them with explosion
 * sound, plus steam sound if enabled. Disabling stops the steam sound.
 */
using UnityEngine;

public class StartParticleOnShatter : MonoBehaviour {
public ParticleSystem[] pSystems;
public bool useSteamAudio;
	void Start () {
		
		foreach(ParticleSystem p in pSystems){
			p.Stop();	
			Managers.Audio.Stop(Managers.Audio.pipeSteamSFX);
		}
	}
	
	void ShatterEffect(){
		print("SHATTER");
		foreach(ParticleSystem p in pSystems){
			p.Play();	
			if(useSteamAudio)
			Managers.Audio.Play(Managers.Audio.pipeSteamSFX);	
			// Both Play calls sit inside the loop, so they run once per particle system.
			Managers.Audio.Play(Managers.Audio.explosionPipeSFX);	
		}
	}
	
	void OnDisable(){
		if(useSteamAudio)
			Managers.Audio.Stop(Managers.Audio.pipeSteamSFX);	
	
	}
	

}
