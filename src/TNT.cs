/*
 * Pooled explosive. Contacts or a Star trigger arm a fuse, and once fuseTime has passed, Update
 * pushes every rigidbody not tagged Robot within explodeRadius, plays a pitch-varied explosion
 * sound, spawns the blast effect and despawns itself. allowExplode gates arming; with
 * delayAllowExplode set, it stays false for 0.5 seconds after each spawn via ResetTNT. Power and
 * radius overridden for a BulletBomb hit are restored after the blast and on despawn.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class TNT : MonoBehaviour 
{
	/// <summary>
	/// Left at its default of 0, so AddExplosionForce gets no upward modifier.
	/// </summary>
	private float explodeUpPower;
	public float explodePower = 33;
	private float explodeRadius = 5;
	public Transform explodePoint;
	private float timePassed = 0;
	public float fuseTime = 0.05f;
	private bool startFuse;
	public ParticleEmitter particle;
	public bool ZoomOnExplosion;
	public bool explodeOnAnyContact;
    private float basePower;
    private float baseRadius;
	
    public bool delayAllowExplode = true;
	private bool allowExplode;

    void Start() 
	{
        // Captured before any override so that later blasts and despawns can restore them.
        basePower = explodePower;
        baseRadius = explodeRadius;

        // With the delay enabled, the object cannot arm until ResetTNT runs after a spawn.
        allowExplode = !delayAllowExplode;

        // Without an assigned point, the blast is centred on this object's own transform.
        if(!explodePoint) explodePoint = transform;
	}

	void Update() 
	{
		if (startFuse) timePassed += Time.deltaTime;	
        
		// With fuseTime 0.05 at 60 fps, the blast fires about four frames after arming, since 4 ×
		// 0.0167 ≈ 0.067 exceeds 0.05.
		if(startFuse && timePassed > fuseTime)
		{
			Collider[] colliders = Physics.OverlapSphere(rigidbody.position, explodeRadius);

            foreach(Collider col in colliders)
            {
                // Skips entries that are null or already destroyed.
                if(!col) continue;

                if(col.rigidbody && col.tag != "Robot")
                {
                    col.rigidbody.AddExplosionForce(explodePower, explodePoint.position, explodeRadius, explodeUpPower);
                }
            }

            // Restores the base power and radius once the blast has used a BulletBomb override.
            explodePower = basePower;
            explodeRadius = baseRadius;

            // Pitch is randomized within 0.9 to 1.1.
            float pitchV = 1f + Random.Range(-0.1f, 0.1f);
            
            Managers.Audio.Play(Managers.Audio.explosion1SFX, pitchV);

            Managers.Effects.SpawnEffect(Managers.Effects.tntExplode, transform.position, Managers.Effects.tntExplode.transform.rotation);
            
            if(gameObject)
            {
                // The fuse is cleared before despawning so that a reused instance starts unarmed.
                startFuse = false;
                timePassed = 0;
				PoolManager.Pools[_GameSaveLoad.poolName].Despawn(transform);
            }
        }
	}

    /// <summary>
    /// Started from OnSpawned: it reapplies the spawn lockout and then allows arming after 0.5
    /// seconds.
    /// </summary>
    public IEnumerator ResetTNT()
    {
        allowExplode = !delayAllowExplode;
        yield return new WaitForSeconds(0.5f);
        allowExplode = true;
    }

	void OnTriggerEnter(Collider col)
	{	
        if(!allowExplode) return;

		// Trigger contacts arm the fuse only for objects tagged Star.
		if (col.transform.tag == "Star") {
			startFuse = true;
		}
	}

    void OnCollisionEnter(Collision col)
    {
        if(!allowExplode) return;

        // Hits on objects without a rigidbody, or tagged Platform, arm only when
        // explodeOnAnyContact is set or this object's squared speed exceeds 1.5 (about 1.22 units
        // per second).
        if(!col.rigidbody || col.gameObject.CompareTag("Platform"))
        {
            if(explodeOnAnyContact || rigidbody.velocity.sqrMagnitude > 1.5f)
                startFuse = true;

            return;
        }

		// Against rigidbodies, the threshold is a squared speed of 10 (about 3.16 units per
		// second) for either body.
		if(explodeOnAnyContact || col.rigidbody.velocity.sqrMagnitude > 10 || rigidbody.velocity.sqrMagnitude > 10) {
         	startFuse = true;
		}

        // A BulletBomb hitting a ShatterObject releases it from kinematic control, arms a
        // 10-power, 1-radius blast, and pushes the object 12 units per second along negative z.
        if(col.gameObject.tag == "ShatterObject" && this.gameObject.tag == "BulletBomb")
        {   
            col.rigidbody.isKinematic = false;
            explodePower = 10;
            explodeRadius = 1;
		    startFuse = true;
            Vector3 velocity = col.rigidbody.velocity;
            velocity.z -= 12;
            col.rigidbody.velocity = velocity;
            col.rigidbody.angularVelocity = velocity;
        }
    }

    /// <summary>
    /// Pool spawn callback: clears any leftover fuse and restarts the post-spawn lockout.
    /// </summary>
    public void OnSpawned()
    {
        startFuse = false;
        timePassed = 0;

        if(delayAllowExplode)
            StartCoroutine("ResetTNT");
    }

    /// <summary>
    /// Pool despawn callback: restores base power and radius in case an override never fired, and
    /// relocks arming until the next spawn.
    /// </summary>
    public void OnDespawned()
    {
        explodePower = basePower;
        explodeRadius = baseRadius;

        startFuse = false;
        timePassed = 0;

        if(delayAllowExplode)
            allowExplode = false;
    }
}
