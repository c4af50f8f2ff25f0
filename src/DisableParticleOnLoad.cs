/*
 * Fetches and stores this object's ParticleEmitter component when it awakes.
 */
using UnityEngine;

public class DisableParticleOnLoad : MonoBehaviour {

	ParticleEmitter pe;
	
	// Use this for initialization
	void Awake () {
		pe = GetComponent<ParticleEmitter>();
	}
	
	void OnLevelWasLoaded () {
	}
}
