/*
 * Turns a trigger into a bounce pad: a rigidbody that enters has its velocity reflected about the
 * pad's -right axis, then a sound, a spawned effect and a squash tween on the model follow. Awake
 * sets the pad's rotation and scale before any bounce happens. A BounceReceiver on the other
 * object can veto the bounce, keyed by the name of the pad's parent object. The static
 * bouncesThisRound is shared by every pad and raises the pitch on each robot bounce in a row.
 */
using UnityEngine;
using System.Collections;

public class BouncePad : MonoBehaviour {

	
	Vector3 baseNormal;
	public GameObject bounceModel;
	private bool hasPlayerHit = false;
	
	private bool allowAudio = true;
	
	public GameObject bounceEffect;
	
	private bool allowBounceEffect = true;
	
	public ParentController pc;
	
	private bool checkVis = false;
	
	/// <summary>
	/// Shared by all pads. It is cleared on spawn and by any bounce from a non-robot, and it wraps
	/// to 0 once it passes 10.
	/// </summary>
	public static int bouncesThisRound;
	
	void Awake () {
		
		Vector3 rot = transform.rotation.eulerAngles;
		rot.x = 0;
		rot.y = 0;
		// An unrotated pad becomes z = 180. Its -right axis is then (1,0,0), so a velocity of
		// (-5,2,0) reflects to (5,2,0).
		if(rot.z == 0){
			rot.z = 180;
		}
		transform.rotation = Quaternion.Euler(rot);
		transform.localScale = Vector3.one;
		
		// Rotates (0, magnitude, 0) by the z angle and then normalizes, so the magnitude only
		// scales the vector. For z = 180 the result is (0,-1,0).
		baseNormal = GetXYDirection(transform.eulerAngles.z, transform.eulerAngles.magnitude);
		baseNormal = baseNormal.normalized;
		
	}
	
	/// <summary>
	/// Pool spawn hook. Restores the model's x and y scale in case a squash tween was killed
	/// partway, and clears the shared streak.
	/// </summary>
	public void OnSpawned(){
		
		Vector3 tempScale = bounceModel.transform.localScale;
		tempScale.x = 1;
		tempScale.y = 1;
		bounceModel.transform.localScale = tempScale;
		
		allowBounceEffect = true;
		
		bouncesThisRound = 0;
		
		
	}
	
	
	private Vector2 GetXYDirection(float angle, float magnitude){
		Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		Vector3 dir = rotation * new Vector3(0, magnitude, 0);	
		return dir;
	}
	
	/// <summary>
	/// Bumps the shared streak from outside, so the next robot bounce on any pad sounds 0.1 higher
	/// in pitch.
	/// </summary>
	public void UpdateRobotPitchBounce(){
		bouncesThisRound++;
	}
	
	
	void OnTriggerEnter(Collider col){
		
		Vector3 rot = transform.eulerAngles;
		baseNormal = GetXYDirection(rot.z, rot.magnitude);
		baseNormal = baseNormal.normalized;
		
			
		BounceReceiver br =  col.gameObject.GetComponent<BounceReceiver>();
		
		if(br){
			// The receiver is stamped here, before any rigidbody check, so the 0.1 s block starts
			// even when no bounce follows.
			if(!br.GetAllowBounce(pc.parentObj.name)){
				return;
				
			}
			br.SetBounced(pc.parentObj.name);
		}

		
		Rigidbody rigid;
		
		// When the collider has no attached body, the Rigidbody on its parent transform is used
		// instead.
		if(!col.rigidbody){
			rigid = col.transform.parent.GetComponent<Rigidbody>();
		}
		else {
			rigid = col.rigidbody;
		}
		
		// The reflection uses this axis, replacing the z-angle direction computed above.
		baseNormal = -transform.right;
		
		if(!rigid){
			return;
		}
		
		
		Vector3 newSpeed = Vector3.Reflect(rigid.velocity, baseNormal);
		
		
		// Kinematic bodies keep their velocity and trigger no sound, effect or squash.
		if(rigid.isKinematic) {
			return;
		}
		rigid.velocity = newSpeed;
		
		float pitch = 1.0f;
		if(col.CompareTag("Robot")){
			// The pitch runs from 1.1 at a count of 0 up to 2.1 at a count of 10. The count then
			// becomes 11 and resets to 0.
			pitch = 1.1f + bouncesThisRound * 0.1f;
			bouncesThisRound++;
			if(bouncesThisRound > 10) bouncesThisRound = 0;
		}
		else {
			bouncesThisRound = 0;
			pitch = Random.Range(1.1f,1.31f);
		}
		
		Managers.Audio.Play(Managers.Audio.bouncePadSFX, transform.position, pitch);
		
		if(Managers.Effects){
			Managers.Effects.SpawnEffect(Managers.Effects.bouncePadEffect, col.transform.position, Vector3.zero);
		}
		
		// The flag stops a new squash from restarting one that is still playing.
		// BounceEffectComplete restores x and y to 1 and clears the flag.
		if(bounceModel && allowBounceEffect){
			
			allowBounceEffect = false;
			Go.killAllTweensWithTarget(bounceModel.transform);
			
			Go.to(bounceModel.transform, 0.4f,
			new GoTweenConfig()
						  .scale(new Vector3(0.2f, 0.2f, 0), true)
						  .setDelay(0)
				.setEaseType(GoEaseType.BackIn)
				.onComplete(c => BounceEffectComplete()));
				
			
		}
		
	}
	
	private void BounceEffectComplete(){
		Vector3 tempScale = bounceModel.transform.localScale;
		tempScale.x = 1;
		tempScale.y = 1;
		bounceModel.transform.localScale = tempScale;
		allowBounceEffect = true;
	}
	
	private void OnEnable(){
		allowAudio = true;
		
	}
	
	private void OnDisable() {
		checkVis = false;
	}
	
	IEnumerator CheckIsVisible(){
		
		// Every 0.1 to 0.6 s, allowAudio is set to true only while the pad's viewport point lies
		// within 0..1 on both axes. OnDisable ends the loop after its current wait.
		while(checkVis){
			yield return new WaitForSeconds(0.1f + Random.Range(0.0f, 0.5f));
			Vector3 viewPos = Managers.Cam.Cam3d.WorldToViewportPoint(transform.position);
			
			
			if((viewPos.x >= 0 && viewPos.x <= 1) && (viewPos.y >= 0 && viewPos.y <= 1)){
				allowAudio = true;
			}
			else {
				allowAudio = false;
			}
			
		}
	}
	
	
}
