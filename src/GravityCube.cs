/*
 * A pooled physics cube pulled by its Gravity component instead of Unity's gravity; the pull
 * direction also picks its color by shifting the texture offset. Awake sets up the rigidbody and
 * applies startGrav only when startWithGrav is set. Spawn turns the pull on and delays contact
 * sounds, while despawn resets motion, scale, name, trail and pull and then turns the pull off.
 * DestroyCube arrives as a message from zones, unlinks the dispenser, plays a sound and effect and
 * despawns the cube.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;


public class GravityCube : MonoBehaviour {

	public Vector3 startGrav = new Vector3(0, 0, 0);
	private string baseCollisionTag;
	private Vector3 startRot;
	public bool isInPortal = false;
	private Gravity gravityCtrl;
	public bool isColliding;
	private bool inGravityZone;
	private bool isGravityOn;
	public bool startWithGrav;
	public bool isRobotRun;
	
	private float startDrag;
	
	private float contactSFXTime;
	private bool allowContactSound;
	
	public LEGravity leGravity;
	
	private ParticleSystem starTrail;
	private TransformConstraint trailCns;
	
	private Collider theBaseCollider;
	
	[HideInInspector]
	public bool isTrailAttached;
	
	public CubeDispencer dispencer;
	
	private string startName;
	
	

	void OnInit() {
		startName = gameObject.name;
	}
	
	// Use this for initialization
	void Awake() {
		
		rigidbody.drag = 0;
		rigidbody.mass = 0.02f;
		rigidbody.angularDrag = 0.4f;
		
		startRot = transform.eulerAngles;

		
		allowContactSound = false;
		
		theBaseCollider = transform.GetComponent<Collider>();
		
		gravityCtrl = gameObject.GetComponent<Gravity>();
		
		if(!startWithGrav){
			gravityCtrl.SetGravity2(new Vector3(0, 0f, 0f));
		}
		else if(gravityCtrl){
			gravityCtrl.SetGravity2(startGrav);
			FindObjectColor(startGrav);
		}
		// Built-in gravity is off, so the Gravity component supplies all of the pull.
		rigidbody.useGravity = false;
		rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
	}
	
	private void Start() {
		
	}
	
	
	 //use when generating cubes (object pool)
	public void OnSpawned() {
		
		gravityCtrl.TurnOn();
		isTrailAttached = false;

		
		StartCoroutine(AllowContactSound());
	   
	}
	
	//use to revert stack of object back to inactive
	//similar to reseting all variables in the object)
	public void OnDespawned() {
		// Parents the cube back under the pool's transform, taking it out of the level hierarchy.
		transform.parent = PoolManager.Pools[_GameSaveLoad.poolName].transform;
		
		
		
		
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		transform.localScale = Vector3.one;
		
		
		// The pull returns to startGrav even when startWithGrav is false, then TurnOff stops it
		// until the next spawn.
		gravityCtrl.SetGravity2(startGrav);
		FindObjectColor(startGrav);
		
		RemoveTrailEffect();
		
		// startName is set only in OnInit.
		gameObject.name = startName;
		
		allowContactSound = false;
		
		
		gravityCtrl.TurnOff();
	}
	
	private void SetDispencer(CubeDispencer cd){
		dispencer = cd;
	}
	
	public void SetStartGravity(LEGravity gravity){
		
		
		startGrav = Globals.GravityDir[gravity];
		gravityCtrl = gameObject.GetComponent<Gravity>();
		
		if(!startWithGrav){
			gravityCtrl.SetGravity2(new Vector3(0, 0f, 0f));
		}
		else if(gravityCtrl){
			
			gravityCtrl.SetGravity2(startGrav);
			FindObjectColor(startGrav);
		}
		
	}
	
	public Color FindObjectColor(Vector3 newGravity){
		
		Renderer rend = gameObject.GetComponentInChildren<Renderer>();
		
		Vector2 val = Vector2.zero;
		float totalDivs = 0.2f;
		Color retVal;
		
		// The y tests come before the x tests, so (3,-2,0) counts as green. The x offsets are blue
		// 0, red 0.2, green 0.4, yellow 0.6 and white 0.8.
		if(newGravity.y > 0) {
			//small red bar
			leGravity = LEGravity.RED_UP;
			val.x = totalDivs;
			retVal = Color.red;
		}
		else if(newGravity.y < 0) {
			//small green bar
			leGravity = LEGravity.GREEN_DOWN;
			val.x = totalDivs * 2.0f;
			retVal = Color.green;
		}
		else if(newGravity.x < 0) {
			//small blue bar
			leGravity = LEGravity.BLUE_LEFT;
			val.x = 0;
			retVal = Color.blue;
		}
		else if(newGravity.x > 0) {
			//small yellow bar
			leGravity = LEGravity.YELLOW_RIGHT;
			val.x = totalDivs * 3.0f;
			retVal = Color.yellow;
		}
		else {
			leGravity = LEGravity.WHITE_NONE;
			val.x = totalDivs * 4.0f;
			retVal = Color.white;
		}
		
		// Renderer.materials gives this renderer its own material instances, so other cubes keep
		// their offsets.
		rend.materials[0].SetTextureOffset("_MainTex", val);
		return retVal;
		
	}
	
	private void TurnGravityOn() {
		gravityCtrl.TurnOn();
	}
	
	
	private IEnumerator AllowContactSound(){
		allowContactSound = false;
		yield return new WaitForSeconds(2.5f + Random.Range(0.1f, 0.5f));
		allowContactSound = true;
	}
	
	private void OnCollisionEnter(Collision collisionInfo){
		
		isColliding = true;
			
	    // After each sound the coroutine blocks again for 2.6 to 3.0 s, so at most one contact
	    // sound plays per window.
	    if(allowContactSound){
			float randTime = 1.3f + Random.Range(-0.3f, 0.3f);			
			if(Managers.PFM && Managers.Audio.allowInGameSounds){
				Managers.Audio.Play(Managers.Audio.cubeHitCubeSFX,  randTime);
			}
			StartCoroutine("AllowContactSound");
		}
    }
	
	private void AddTrailEffect(){
		
		if(isTrailAttached){
			return;
		}
		
		isTrailAttached = true;
		
		// The trail's TransformConstraint targets the cube, so the trail follows it, and
		// isTrailAttached keeps a second trail from spawning.
		starTrail = Managers.Effects.SpawnEffect(Managers.Effects.goldTrail, transform.position, transform.rotation);
		
		trailCns = starTrail.GetComponent<PathologicalGames.TransformConstraint>();
			
		trailCns.target = transform;
			
		starTrail.enableEmission = true;
	}
	
	private void RemoveTrailEffect(){
		
		if(starTrail){
			isTrailAttached = false;
			trailCns.target = null;
			starTrail.enableEmission = false;
			
			Managers.Effects.DestroyEffect(starTrail.transform);
			starTrail = null;
			trailCns = null;
		}		
	}
	
	private void DestroyCube(){
		
		if(dispencer){
			dispencer.RemoveFromSpawnList(this.gameObject);
			dispencer = null;
		}
		
		Managers.Audio.Play(Managers.Audio.destroyCube, transform.position, Random.Range(1.0f,1.2f));
		
		DestroyEffect();
		
		// Despawns only while the pool still counts the cube as spawned, so a second DestroyCube
		// message does not despawn it twice.
		if(PoolManager.Pools[_GameSaveLoad.poolName].IsSpawned(transform)){
			PoolManager.Pools[_GameSaveLoad.poolName].Despawn(transform);
		}
	}
	
	private void DestroyEffect(){
		ParticleSystem tempEffect = Managers.Effects.destroyCubePurple;
		RemoveTrailEffect();
		 
			Managers.Effects.SpawnEffect(tempEffect, transform.position, transform.rotation);
		
		
	}
	
}
