/*
 * A trigger volume that gives any object entering it the gravity vector newGravity. When that
 * changes the object's gravity, it may damp the object's x/y velocity and plays a colour-coded
 * particle burst and a sound. On spawn, the exact axis values of newGravity pick the colour enum
 * that selects the effect. ChangeGravityCube replaces a cube with a fresh pooled copy that keeps
 * its motion and dispenser link. In cannon-blast mode, a coroutine mutes the zone's sound while
 * the zone is off-screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityZone : MonoBehaviour
{
	public Vector3 newGravity;
	public bool instantChange;
	public bool faceVelocity;

	/// <summary>
	/// When false, entering objects keep their velocity unchanged.
	/// </summary>
	[HideInInspector] public bool dampen = true;
	
	private bool turnOfOnExit;
	private float xOffset = 1100f;
	private bool bounceChange;

	private Transform particle;
	private MeshFilter theMesh;
	private float yOffset;
	
	public Transform cubePrefab;

	public LEGravity gravity;
	
	private PathologicalGames.SpawnPool cubesPool;
	

	void OnSpawned()
	{
		tag = "GravityZone";
		cubesPool = PathologicalGames.PoolManager.Pools["GravityCubes"];
		// Exact float comparisons with x tested first, so (-20,0,0) gives BLUE_LEFT, (20,-20,0)
		// gives YELLOW_RIGHT, and any vector without an exact ±20 gives WHITE_NONE.
		if (newGravity.x == -20.0f)
			this.gravity = LEGravity.BLUE_LEFT;
		else if (newGravity.x == 20.0f)
			this.gravity = LEGravity.YELLOW_RIGHT;
		else if (newGravity.y == -20.0f)
			this.gravity = LEGravity.GREEN_DOWN;
		else if (newGravity.y == 20.0f)
			this.gravity = LEGravity.RED_UP;
		else
			this.gravity = LEGravity.WHITE_NONE;
	}

	
	private bool allowAudio = true;
	private float timeStep = 0.015f;
	/// <summary>
	/// For BulletBomb objects, 67 * 0.55 * 0.015 = 0.55275, so bombs keep about 55% of their x/y
	/// velocity.
	/// </summary>
	private float mul = 67f;

	IEnumerator ChangeGravityCube(Collider col)
	{
		Gravity grv = col.GetComponent<Gravity>();
		// Velocity is scaled before the copy is spawned, so the new cube inherits the damped
		// velocity.
		if (grv.GetGravity() != newGravity)
		{
			Vector3 vel = col.rigidbody.velocity;
			if (this.gravity != LEGravity.WHITE_NONE)
			{
				vel.x *= 0.75f;
				vel.y *= 0.75f;
			}
			
			col.rigidbody.velocity = vel;
			
			GameObject newCube = cubesPool.Spawn(cubePrefab, col.transform.position, 
			                                             col.transform.rotation).gameObject;
			
			newCube.rigidbody.velocity = col.rigidbody.velocity;
			newCube.rigidbody.angularVelocity = col.rigidbody.angularVelocity;
			GravityCube gCube = col.GetComponent<GravityCube>();
			// The dispenser link moves in this order: register the new cube, hand it the
			// dispenser, drop the old cube, then clear the old cube's reference.
			if (gCube.dispencer)
			{
				gCube.dispencer.AddToSpawnList(newCube);
				newCube.SendMessage("SetDispencer", gCube.dispencer);
				gCube.dispencer.RemoveFromSpawnList(gCube.gameObject);
				gCube.dispencer = null;
			}
			
			// Only cubes owned by this pool are despawned.
			if (cubesPool.IsSpawned(col.transform))
				cubesPool.Despawn(col.transform);
			
			var pitch = Random.Range(0.95f, 1.2f);
			if (allowAudio && Managers.Audio.allowInGameSounds)
				Managers.Audio.Play(Managers.Audio.enterGravityZoneSFX, pitch);
					
			ApplyParticleEffect(newCube);
		
			yield return new WaitForFixedUpdate();
		}
	}
	
	private void ApplyParticleEffect(GameObject go)
	{
		ParticleSystem explodeFX;
		
		if (this.gravity == LEGravity.RED_UP)
			explodeFX = Managers.Effects.redExplode;
		else if (this.gravity == LEGravity.BLUE_LEFT)
			explodeFX = Managers.Effects.blueExplode;
		else if (this.gravity == LEGravity.YELLOW_RIGHT)
			explodeFX = Managers.Effects.yellowExplode;
		else if (this.gravity == LEGravity.GREEN_DOWN)
			explodeFX = Managers.Effects.greenExplode;
		else
			explodeFX = Managers.Effects.whiteExplode;
		
		ParticleSystem fx = Managers.Effects.SpawnEffect(explodeFX, go.transform.position, 
		                			    go.transform.rotation);

		fx.transform.position = go.transform.position;
		// Constraining the effect to the object makes the burst follow it.
		fx.GetComponent<PathologicalGames.TransformConstraint>().target = go.transform;
	}

	void OnTriggerEnter(Collider col)
	{
		Gravity col_gravity = col.GetComponent<Gravity>();
		Rigidbody col_body = col.rigidbody;
		// The collider may belong to a child object, in which case the parent's Gravity and
		// Rigidbody are used.
		if (col && !col_gravity && col.transform.parent) {
			col_gravity = col.transform.parent.GetComponent<Gravity>();
			col_body = col.transform.parent.rigidbody;
		}
		
		if (col_gravity) {			
			// Damping, the effect and the sound happen only on a real change. Setting gravity and
			// broadcasting FindObjectColor happen on every entry.
			if (col_gravity.GetGravity() != newGravity) {
				if (dampen) {
					// Damp velocity for the cleaner transition between gravity zones.
					Vector3 vel = col_body.velocity;
					if (col.CompareTag("BulletBomb"))
					{
						vel.x *= mul * 0.55f * timeStep;
						vel.y *= mul * 0.55f * timeStep;
					}
					else if (this.gravity != LEGravity.WHITE_NONE)
					{
						vel.x *= 0.75f;
						vel.y *= 0.75f;
					}
					
					col_body.velocity = vel;
				}
				
				ApplyParticleEffect(col_gravity.gameObject);

				if (allowAudio && Managers.Audio.allowInGameSounds)
					Managers.Audio.Play(Managers.Audio.enterGravityZoneSFX);
			}
			
			col_gravity.SetGravity2(newGravity);
			col_gravity.gameObject.BroadcastMessage("FindObjectColor", newGravity, SendMessageOptions.DontRequireReceiver);
			
			// Zeroing velocity needs the object's gravity to be on, instantChange to be set and a
			// body to be present.
			if (col_gravity.GetIsOn() && instantChange && col_body)
				col_body.velocity = Vector3.zero;
			
		}
	}
	
	private bool checkVis;
	void OnEnable()
	{	
		allowAudio = true;
		// Outside this mode, allowAudio stays true.
		if(Globals.gameMode == GameMode.CANNONBLAST)
		{
			this.checkVis = true;
			StartCoroutine("CheckIsVisible");
		}
	}
	
	void OnDisable()
	{
		// The visibility loop exits after its current wait ends.
		this.checkVis = false;
	}
	
	IEnumerator CheckIsVisible()
	{
		while (checkVis)
		{
			// Waits between 2.0 and 4.1 seconds. A viewport point inside 0..1 on both axes counts
			// as visible.
			yield return new WaitForSeconds(2.0f + Random.Range(0.0f, 2.1f));
			Vector3 viewPos = Managers.Cam.Cam3d.WorldToViewportPoint(this.transform.position);
			if (viewPos.x >= 0 && viewPos.x <= 1 && viewPos.y >= 0 && viewPos.y <= 1)
				allowAudio = true;
			else
				allowAudio = false;
		}
	}
}
