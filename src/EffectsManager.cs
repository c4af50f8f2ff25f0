/*
 * Spawns particle effects from the PathologicalGames pool named "Particles" and despawns them back
 * into it; the public fields hold effect references set in the Inspector. The pool is looked up in
 * Start, so SpawnEffect and DestroyEffect need Start to have run first.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour {
	
	public Transform gainMoneyExplosion;
	public ParticleSystem starExplosion;
	public ParticleSystem turretShootExplode;
	public ParticleSystem greenExplode;
	public ParticleSystem whiteExplode;
	public ParticleSystem redExplode;
	public ParticleSystem blueExplode;
	public ParticleSystem yellowExplode;
	public ParticleSystem goldTrail;
	public ParticleSystem greenTrail;
	public ParticleSystem bouncePadEffect;	
	public ParticleSystem portal;
	public ParticleSystem destroyCubePurple;	
	public ParticleSystem cannonShoot;
	public ParticleSystem missileExplode;
	public ParticleSystem tntExplode;
	public ParticleSystem pickupCoin;
	
	
	public Transform hitObject1;
	public ParticleSystem hitObject2;
	
	private PathologicalGames.SpawnPool effectsPool;

	// Use this for initialization
	void Start () {		
		effectsPool = PathologicalGames.PoolManager.Pools["Particles"];	
	}		
	
	public ParticleEmitter SpawnEffect(ParticleEmitter effect, Vector3 pos, Quaternion rot) {		
		return effectsPool.Spawn(effect, pos, rot);
	}	
	
	public ParticleSystem SpawnEffect(ParticleSystem effect, Vector3 pos, Quaternion rot) {		
		return effectsPool.Spawn(effect, pos, rot);
	}
	
	/// <summary>
	/// Converts the Euler angles, in degrees, into a Quaternion for the pool.
	/// </summary>
	public ParticleSystem SpawnEffect(ParticleSystem effect, Vector3 pos, Vector3 rot) {		
		return effectsPool.Spawn(effect, pos, Quaternion.Euler(rot) );
	}
	
	/// <summary>
	/// Returns the instance to the pool for reuse instead of destroying it.
	/// </summary>
	public void DestroyEffect(Transform effect) {
		effectsPool.Despawn(effect);
	}
}
