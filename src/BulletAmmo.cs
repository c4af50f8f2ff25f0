/*
 * A pooled missile pickup that bobs and spins until the robot touches it. On contact it hides its
 * renderers and collider, frees its emitters, plays a sound, broadcasts ActivateBlasterInput to
 * the robot and slows time to 0.005. Init runs on spawn, restores visibility and starts the idle
 * tweens unless the scene is the level editor. Only in CANNONBLAST mode can the pickup apply its
 * camera settings, and only there does allowRespawn let Respawn restore it.
 */
using UnityEngine;
using System.Collections;

public class BulletAmmo : MonoBehaviour {

	private static int AMMO_BOMB = 1;
	
	static int	AMMO_GRAVITY;
	
	int ammoType = 1;	
	
	Vector3 newGravity = new Vector3(0, -20, 0);
	
	float maxTime = 0.8f;
	float minTime = 0.11f;
	
	/// <summary>
	/// Cached in Awake. Each user fetches it again when it is null.
	/// </summary>
	private ParticleEmitter[] pe;
	
	private bool allowRespawn = true;
	
	public float	camOffsetX;
	public float	camOffsetY;
	public float	camRotationX;
	public float	camRotationY;
	private float	maxCamMod = 5;
	
	public float	cameraZoom;
	
	public bool		isEditor = false;
	
	// Use this for initialization
	void Awake () {
		pe = gameObject.GetComponentsInChildren<ParticleEmitter>();
	}
	
	void Init() {
		
		gameObject.SetActiveRecursively(true);
		
		// Old tweens are killed first so the looping tweens don't stack on repeated spawns.
		Go.killAllTweensWithTarget(transform);
		
		allowRespawn = false;	
		
		if(Globals.gameMode == GameMode.CANNONBLAST){
			allowRespawn = true;	
		}
			
		collider.enabled = true;
		
		if(pe == null) pe = gameObject.GetComponentsInChildren<ParticleEmitter>();
			// Emitters are parented back and centered, because a touch detaches them to the scene
			// root.
			for(int i = 0; i < pe.Length; i++){ 
				
				if(pe[i]){
					pe[i].emit = true;
					pe[i].transform.parent = transform;
					pe[i].transform.localPosition = Vector3.zero;
			}
		}
		
		
		Renderer[] rend = gameObject.GetComponentsInChildren<Renderer>();
		for(int i = 0; i < rend.Length; i++){
			rend[i].enabled = true;
		}
	
		
		
		// Once set, isEditor stays true for this instance, and OnTriggerEnter then ignores every
		// hit.
		if(Application.loadedLevelName == "LevelEditor"){
			isEditor = true;
		}
		
		if(!isEditor){
		
			// Bobs 0.2 up and down every 0.7 s in a ping-pong that never ends, while the next
			// tween spins it 360 degrees on y every 3.1 s.
			Go.to(gameObject.transform, 0.7f, new GoTweenConfig()
					  .position(new Vector3(0, 0.2f, 0), true)
					  .setEaseType(GoEaseType.QuadInOut)
					  .setIterations(-1, GoLoopType.PingPong));
			
			Go.to(gameObject.transform, 3.1f, new GoTweenConfig()
					  .rotation(new Vector3(0, 360, 0), true)
					  .setEaseType(GoEaseType.Linear)
					  .setIterations(-1));
			
		}
		
	}
	
	void OnSpawned() {
		Init();
	}
	
	void OnDespawned() {
		
		allowRespawn = false;
		
		for(int i = 0; i < pe.Length; i++){ 
				
				if(pe[i]){
					pe[i].emit = false;
					pe[i].transform.parent = transform;
					// This sets the world position, not the local one, so despawned emitters sit
					// at the world origin.
					pe[i].transform.position = Vector3.zero;
			}
		}
		
		Go.killAllTweensWithTarget(gameObject.transform);
		
	}

	void OnTriggerEnter(Collider col){
		
		if(isEditor){
			return;
		}
		
		if(col.CompareTag("Robot")) {
			Go.killAllTweensWithTarget(gameObject.transform);
			if(Globals.gameMode == GameMode.CANNONBLAST){
				
				
				
				// Both values must be nonzero; a pickup with zoom set but camRotationX at 0 leaves
				// the camera alone.
				if(cameraZoom != 0 && camRotationX != 0){
				
					Go.killAllTweensWithTarget(Managers.Cam.Cam3d.transform);
				
					Managers.Cam.SetCameraRotationMod(camRotationX, camRotationY);
					Managers.Cam.SetCameraZoom(cameraZoom);
					
					Managers.Cam.MoveToCameraMods(new Vector3(camOffsetX, camOffsetY, cameraZoom));
					
				}
				
				if(Globals.gameMode == GameMode.CANNONBLAST){
					
					if(pe == null) pe = gameObject.GetComponentsInChildren<ParticleEmitter>();
					
					for(int i = 0; i < pe.Length; i++){
						
						if(pe[i]){
							pe[i].emit = false;
							pe[i].transform.parent = null;
						}
					}
					
					Renderer[] rend = gameObject.GetComponentsInChildren<Renderer>();
					for(int i = 0; i < rend.Length; i++){
						rend[i].enabled = false;
					}
					
					collider.enabled = false;
				
				}
			}
			else {
				// If nothing on the sub-state handles ReduceEndGameTime, no error is raised.
				Managers.Game.SubState.SendMessage("ReduceEndGameTime", SendMessageOptions.DontRequireReceiver);
				
				if(pe == null) pe = gameObject.GetComponentsInChildren<ParticleEmitter>();
				for(int i = 0; i < pe.Length; i++){ 
					
					if(pe[i]){
						pe[i].emit = false;
						pe[i].transform.parent = null;
					}
				}
					
				Renderer[] rend = gameObject.GetComponentsInChildren<Renderer>();
				for(int i = 0; i < rend.Length; i++){
					rend[i].enabled = false;
				}
					
				collider.enabled = false;
				
			}
			
			
			Managers.Audio.Play(Managers.Audio.pickUpMissile);
			col.gameObject.BroadcastMessage("ActivateBlasterInput", gameObject);
			// Game time runs at 0.5% of normal from this point.
			Time.timeScale = 0.005f;
		}
		
		
		
	}
	
	public void StartRespawn(){
		StartCoroutine(Respawn());
	}
	
	IEnumerator Respawn(){
		print("RespawnMissile " + allowRespawn);
		// WaitForSeconds counts scaled time, so at a timeScale of 0.005 this wait lasts 400 real
		// seconds.
		yield return new WaitForSeconds(2.0f);
		
		if(!allowRespawn){
			yield break;	
			}
		
		print("RespawnMissile 2");
		collider.enabled = true;
		if(pe == null) pe = gameObject.GetComponentsInChildren<ParticleEmitter>();
		for(int i = 0; i < pe.Length; i++){ 
			pe[i].emit = true;
			pe[i].transform.parent = transform;
			pe[i].transform.localPosition = Vector3.zero;
		}
		
		Renderer[] rend = gameObject.GetComponentsInChildren<Renderer>();
		for(int i = 0; i < rend.Length; i++){
			rend[i].enabled = true;
		}
		
		
	}
}
