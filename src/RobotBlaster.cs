/*
 * Aims the robot's blaster at the mouse, draws a guide line that bounces, then fires a pooled bomb
 * along the aim. StartUpdate starts two loops. UpdateRotate turns the blaster toward the mouse and
 * calls ShootRay, which fills shootRays, guideLine and lastUsedIndex by raycasting and reflecting
 * off hits tagged BouncePad. RenderRays reads those arrays to place up to MAX_RAYS line renderers
 * and the end icon. EndUpdate stops both loops, hides the lines and fires. The arrays are sized in
 * Awake, and InitRenderer creates the renderers once.
 */
using UnityEngine;
using System.Collections;

public class RobotBlaster : MonoBehaviour {
	
	public Transform endIcon;
	
	Transform targetFollow;
	string targetFollowState = "none";
	
	bool allowRotateUpdate = false;
	public Transform bulletSpawn;
	Ray aimRay;
	Vector3 mousePos;
	Vector3 worldPos;
	Vector3 velNorm;
	float baseAngle;
	
	/// <summary>
	/// Each mask sets one bit, so 1 &lt;&lt; 18 lets a raycast hit only layer 18. curHitMask ORs
	/// the four together.
	/// </summary>
	int layerMask_GravityCube = 1 << 18;
	int layerMask_Star = 1 << 19;
	int layerMask_Breakable = 1 << 11;
	int layerMask_Spline = 1 << 22;
	
	int rayEndIndex = 0;
	
	/// <summary>
	/// Pulls each hit point back 0.001 along its ray, so the next ray starts just outside the
	/// surface it hit.
	/// </summary>
	float reflectRadiusOffset = 0.001f,
		  rageSplineDepth = 0.1f;
	
	Ray[] shootRays;
	RaycastHit[] rayHits;
	Vector3[] rayReflects;
	
	int lastUsedIndex = 0;
	
	int curBulletType;
	private static int BULLET_NONE = -1;
	private static int BULLET_GRAVITY = 1;
	
	LineRenderer[] lineRenderers;
	static int BULLET_BOMB;
	int curHitMask;
	int endHitMask;
	
	LineSegment[] guideLine;
	static int MAX_RAYS = 6;
	
	public LineRenderer linePF;
	bool drawRays = false;
	Transform _parentTrans;
	Transform _trans;
	GameObject ammoObject;
	void Awake(){
		_parentTrans = transform.parent;
		_trans = transform;
		shootRays = new Ray[MAX_RAYS];
		rayHits = new RaycastHit[MAX_RAYS];
		rayReflects = new Vector3[MAX_RAYS];
		InitRenderer();
	}
	
	void InitRenderer(){
		// The null check keeps StartUpdate's repeated call from instantiating a second set of
		// renderers.
		if (lineRenderers == null){
			lineRenderers = new LineRenderer[MAX_RAYS];
			guideLine = new LineSegment[MAX_RAYS];
			for (int a = 0; a < lineRenderers.Length; a++){
				lineRenderers[a] = Instantiate(linePF) as LineRenderer;
				lineRenderers[a].transform.parent = Managers.Game.transform;
				LineSegment newLine = new LineSegment();
				newLine.SetLineSegment(Vector3.zero, Vector3.zero, null);
				guideLine[a] = newLine;
			}
		}
	}
	
	void ResetLevel(){
		drawRays = false;
	}
	
	void OnLevelWasLoaded(){
		drawRays = false;
	}
	
	void SetDrawRays(bool draw){
		drawRays = draw;
	}
	
	void StartUpdate(int type){
		print("StartUpdate");
		allowRotateUpdate = true;
		targetFollowState = "none";
		bulletSpawn = transform.FindChild("BulletSpawn");
		curBulletType = type;
		drawRays = true;
		// Type -1 aims without drawing a guide.
		if (BULLET_NONE == curBulletType){
			drawRays = false;
		}
		
		curHitMask = layerMask_GravityCube | layerMask_Breakable | layerMask_Spline | layerMask_Star;
		InitRenderer();
		endIcon.gameObject.SetActive(true);
		StartCoroutine("UpdateRotate");
		StartCoroutine("RenderRays");
	}
	
	public void SetAmmoObject(GameObject ammoObj){
		ammoObject = ammoObj;
	}
	
	void EndUpdate(){
		drawRays = false;
		for (int i = 0; i < shootRays.Length; i++){
			lineRenderers[i].gameObject.SetActive(false);
			lineRenderers[i].renderer.enabled = false;
		}
		StopCoroutine("RenderRays");
		StopCoroutine("UpdateRotate");
		ShootBombBullet();
		endIcon.gameObject.SetActive(false);
		allowRotateUpdate = true;
		targetFollowState = "none";
	}
	
	
	
	IEnumerator RenderRays(){
		while (drawRays){
			if (shootRays == null){
				drawRays = false;
				yield break;
			}
			int i = 0;
			for (; i < shootRays.Length; i++){
				lineRenderers[i].gameObject.SetActive(false);
				lineRenderers[i].renderer.enabled = false;
				// Every segment is hidden first, and only 0 to lastUsedIndex are shown again, so
				// segments from a longer earlier trace disappear.
				if (i <= lastUsedIndex){
					lineRenderers[i].gameObject.SetActive(true);
					lineRenderers[i].renderer.enabled = true;
					if (i != 0){
						// Bounce segments are flattened to z 0, while the first segment starts at
						// z 0.8.
						guideLine[i].startPos = PritavikUtils.SetVectorZ(guideLine[i].startPos, 0);
						guideLine[i].endPos = PritavikUtils.SetVectorZ(guideLine[i].endPos, 0);
					}else if (i == 0){
						guideLine[i].startPos = PritavikUtils.SetVectorZ(guideLine[i].startPos, 0.8f);
					}
					
					lineRenderers[i].SetPosition(0, guideLine[i].startPos);
					lineRenderers[i].SetPosition(1, guideLine[i].endPos);
					if (i == lastUsedIndex){
						// Sets the end icon 0.2 units back from the last hit, along the ray's
						// direction.
						endIcon.position = guideLine[i].endPos - (shootRays[i].direction  * 0.2f);
					}
					
					float guideLength = Vector2.Distance(guideLine[i].startPos, guideLine[i].endPos);
					// Tiling is 0.6 per unit of length, so a 5-unit segment repeats the texture 3
					// times. Vector2.Distance ignores z.
					lineRenderers[i].renderer.material.SetTextureScale("_MainTex", new Vector2(guideLength * 0.6f, 1));
				}
			}
			
			// realtimeSinceStartup ignores Time.timeScale, and the loop yields at least one frame
			// each pass.
			float pauseEndTime = Time.realtimeSinceStartup + 0.01f;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
		}
	}
	
	void ShootRay(Ray startRay, int maxRays){
		shootRays[0] = startRay;
		rayEndIndex = maxRays;
		int last = 0;
		int rayIndex = 0;
		int i;
		for(i = 0; i < maxRays; i++){
			rayIndex++;
			if (i == 0){//intial, just use what is passed in
				// The first entry holds the screen-space mouse offset. It serves only as the
				// incoming direction for the first reflection.
				rayReflects[i] = worldPos;
			}else{
				Vector3 newPos = shootRays[last].GetPoint(
					rayHits[last].distance - reflectRadiusOffset);
				rayReflects[i] = Vector3.Reflect(rayReflects[last], 
					rayHits[last].normal);
				
				// Forcing z to the start ray's z keeps every bounce in the aiming plane.
				rayReflects[i].z = startRay.origin.z;
				shootRays[i] = new Ray(newPos, rayReflects[i]);
			}
			
			guideLine[i].startPos = shootRays[i].origin;
			
			RaycastHit hit;
			if (Physics.Raycast(shootRays[i].origin, 
				shootRays[i].direction, out hit, 30, curHitMask)){
				rayHits[i] = hit;
				
				if (rayIndex < shootRays.Length){
					shootRays[rayIndex].origin = 
						shootRays[i].GetPoint(hit.distance - reflectRadiusOffset);
					guideLine[i].endPos = shootRays[rayIndex].origin;
					lastUsedIndex = i;
					guideLine[i].lastIndex = true;
				}else{
					guideLine[i].endPos = shootRays[i].GetPoint(hit.distance - reflectRadiusOffset);
					guideLine[i].lastIndex = false;
				}
				
				// Only a BouncePad hit lets the trace continue. Any other hit ends it at that
				// segment.
				if (!hit.collider.CompareTag("BouncePad")){
					lastUsedIndex = i;
					guideLine[i].lastIndex = true;
					return;
				}
			}else{//Use this if ray is shooting in a direction with no objects?
				lastUsedIndex = i;
				// A miss draws a 20-unit segment and ends the trace.
				guideLine[i].endPos = shootRays[i].GetPoint(20f);
				guideLine[i].lastIndex = true;
				if (rayIndex < shootRays.Length){
					shootRays[rayIndex].origin = guideLine[i].endPos;
				}
				return;
			}
			last = i;
		}
	}
	IEnumerator UpdateRotate(){
		mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y);
		// worldPos is a screen-space offset from the parent to the mouse. Atan2(x, y) measures
		// from straight up. With the mouse directly to the right, velNorm is (1, 0), the angle is
		// 90 and z becomes -90, so _trans.up points right.
		worldPos = mousePos - Camera.main.WorldToScreenPoint(_parentTrans.position);
		velNorm = Vector3.Normalize(new Vector3(worldPos.x, worldPos.y));
		baseAngle = Mathf.Atan2(velNorm.x, velNorm.y) * Mathf.Rad2Deg;
		_trans.eulerAngles = new Vector3(0, 0, -baseAngle);
		Vector3 spawnPos = bulletSpawn.position;
		spawnPos.z = 0;
		aimRay = new Ray(spawnPos, _trans.up);
		ShootRay(aimRay, MAX_RAYS);
		
		yield return new WaitForSeconds(0.0001f);
		// Restarts itself after each pass while allowRotateUpdate is set, so the aim is recomputed
		// about once per frame.
		if (allowRotateUpdate){
			StartCoroutine("UpdateRotate");
		}
	}
	void CallUpdateRotate(){
		if(!allowRotateUpdate)
				return;
		
		StartCoroutine("UpdateRotate");
	}
	
	void ShootBombBullet(){
		// Uses the last aim direction stored by UpdateRotate.
		float baseAngle = Mathf.Atan2(velNorm.x, velNorm.y) * Mathf.Rad2Deg;

		Vector3 bSpawnPos = bulletSpawn.position;
		Transform bomb = PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].Spawn(Managers.PFM.robotBomb);
		bomb.position = bSpawnPos;
		bomb.SendMessage("SetAmmoObject", ammoObject);
		bomb.name = "bullet";
		bomb.eulerAngles = PritavikUtils.SetVectorZ(bomb.eulerAngles,
			-baseAngle);
		
		int speed = 30;
		// Speed is 30 units per second along the bomb's local up, which the rotation above aligns
		// with the aim.
		bomb.rigidbody.velocity = bomb.TransformDirection(Vector3.up * speed);
	}
	
	
}
