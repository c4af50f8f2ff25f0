/*
 * Drives one collectable star through a pooled lifetime. On spawn Init resets transforms and
 * starts a delayed bob-and-spin tween on the model. SetStarState bumps a global per-colour counter
 * and passes the resulting ID to the child Target. The Target calls CollectStar or
 * CollectRobotBlastStar, which update the global collected counts and may broadcast the win
 * sequence. StartWinSequence then flies qualifying stars to slots near the camera. While the
 * collected count equals a threshold, cubes or robots entering the trigger zoom the camera in, and
 * CheckForZoomEnd or OnTriggerExit zooms it back out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Star : MonoBehaviour 
{
	/// <summary>
	/// ACTIVE reacts to GravityCube objects and counts as yellow. ACTIVE_ROBOT reacts to Robot
	/// objects and counts as green. ACTIVE_FAIL counts as red.
	/// </summary>
	public StarState state = StarState.ACTIVE;
	
	
	public LEObjectMover mover;
	public Transform modelAnim = null;
	
	
	/// <summary>
	/// Stays 0 until SetStarState runs, then holds the sum of all three colour totals. It staggers
	/// the bob start and picks the slot in the win layout.
	/// </summary>
	private int StarID = 0;
	/// <summary>
	/// Counts objects that entered the trigger while slow motion applies. OnTriggerExit zooms out
	/// when it reaches zero.
	/// </summary>
	private int numBlocksTriggered = 0;
	private float startPos = 0;
	
	// for shorter time in tutorials
	private float baseTime = 1.4f;
	
	// for not despawning stars
	private bool allowDeactivation = true;
	
	
	/// <summary>
	/// Created only in Awake and cleared by Init, so Init depends on Awake having run first.
	/// </summary>
	private List<GameObject> triggeredObjs;
	
	
	private bool isStarCollected = false;
	private bool isInSlowMo = false;
	
	private ParticleEmitter baseParticleEmitter = null;
	
	private Transform sloMoCollider = null;
	
	
	
	/// <summary>
	/// Both tweens are assigned together in StartBounce and cleared together in OnDespawned. Pause
	/// and unpause therefore test only _TweenMove before using both.
	/// </summary>
	private AbstractGoTween _TweenMove = null;
	private AbstractGoTween _TweenRot = null;

	
	
	private Target target = null;
	
	private Transform starOutline = null;
	
	// slomo stuff
	// only used in level editor
	// when editing in unity and playtesting
	private float maxZoomTime = 5;
	
	// reference to entity container
	// for user created levels
	public LESectionContainer container;

	
	/// <summary>
	/// Per-star guard for StartWinSequence. It is separate from Globals.hasWinSequenceStarted,
	/// which stops the trigger handling on every star.
	/// </summary>
	private bool hasWinSequenceStarted = false;
	
	
	void Awake()
	{
		// only find objects if starOutline and target are undefined
		if (starOutline == null || target == null)
		{
			// Target lives on a child object, and SetStarID forwards the ID to it.
			target = gameObject.GetComponentInChildren<Target>();
			triggeredObjs = new List<GameObject>();
			starOutline = transform.Find("Anim/model/star_outline");
		}
	}
	
	void OnSpawned()
	{
		// Pool spawn hook: re-arms a reused star from scratch.
		Init();
	}
	
	void OnDespawned()
	{
		
		// Stops every tween on the model and the root before the star returns to the pool, so none
		// keeps running on the pooled instance.
		Go.killAllTweensWithTarget(modelAnim);
		Go.killAllTweensWithTarget(gameObject.transform);
		
		if (modelAnim)
			modelAnim.localScale = Vector3.one;
		
		if (_TweenMove != null)
			_TweenMove.destroy();
		
		// Only the move tween is destroyed explicitly. The rotation tween was already killed with
		// the model's tweens above.
		_TweenMove = null;
		_TweenRot = null;
		
		gameObject.transform.localScale = Vector3.one;
		
		if (baseParticleEmitter)
			baseParticleEmitter.emit = false;
	}	
	
	public void Init()
	{
		
		Go.killAllTweensWithTarget(modelAnim);
		Go.killAllTweensWithTarget(gameObject.transform);
		
		gameObject.transform.localScale = Vector3.one;
		
		starOutline.localScale = Vector3.one;
		
		
		// Drops any objects still listed from the previous use of this pooled star.
		triggeredObjs.Clear();
		
		baseParticleEmitter = gameObject.GetComponentInChildren<ParticleEmitter>();
		// Min and max emission are set to the same value, giving a steady rate. DoStarSequence
		// later lowers it to 15.
		SetParticle(25f);
		
		transform.localPosition = Vector3.zero;
		modelAnim.localPosition = Vector3.zero;
		
		transform.parent.position = PritavikUtils.SetVectorZ(transform.parent.position, 0f);
		
		transform.rotation = Quaternion.Euler(Vector3.zero);
		modelAnim.rotation = Quaternion.Euler(Vector3.zero);
		
		isInSlowMo = false;
		isStarCollected = false;
		numBlocksTriggered = 0;
		
		// Clearing the mover here lets StartBounce start the bob, unless SetMover assigns a new
		// mover before its delay ends.
		mover = null;
			
		StartCoroutine("StartBounce");
		
		hasWinSequenceStarted = false;
		
		if (baseParticleEmitter)
			baseParticleEmitter.emit = true;
	}
	
	public void SetStarID(int id)
	{
		StarID = id;
		target.SetStarID(id);
	}
	
	public void SetSectionContainer(LESectionContainer sc)
	{
		container = sc;
	}
	
	public void SetStarState(StarState newState)
	{
		state = newState;
		
		
		// In every non-disabled branch, the ID is the running total across all colours. For
		// example, with one red already set, the first yellow gets 0 + 0 + 1 + 1 = 2. IDs
		// therefore follow the order of SetStarState calls.
		if (state == StarState.DISABLED)
		{
			
		}
		else if (state == StarState.ACTIVE_FAIL)
		{
			Globals.totalRedStars ++;
			SetStarID(Globals.totalYellowStars + Globals.totalGreenStars + Globals.totalRedStars); 
		}
		else if (state == StarState.ACTIVE_ROBOT)
		{
			Globals.totalGreenStars ++;
			SetStarID(Globals.totalYellowStars + Globals.totalGreenStars + Globals.totalRedStars); 
		}
		else
		{
			Globals.totalYellowStars ++;
			SetStarID(Globals.totalYellowStars + Globals.totalGreenStars + Globals.totalRedStars);
		}
		
	}
	
	/// <summary>
	/// Tints the first child renderer's material dark red for ACTIVE_FAIL or green for
	/// ACTIVE_ROBOT. Other states keep the material colour.
	/// </summary>
	void SetMaterialColorFromState()
	{
		if (state == StarState.DISABLED)
		{
			
		}
		else if (state == StarState.ACTIVE_FAIL)
		{
			Color c = new Color(0.6f, 0.1f, 0.1f);
			
			GameObject starGO = gameObject.GetComponentInChildren<Renderer>().gameObject;
			starGO.renderer.material.color = c;
		}
		else if (state == StarState.ACTIVE_ROBOT)
		{
			Color c = new Color(0.3f, 0.8f, 0.3f);
			
			GameObject starGO = gameObject.GetComponentInChildren<Renderer>().gameObject;
			starGO.renderer.material.color = c;
		}
		else
		{
			
		}
	}
	
	
	
	/// <summary>
	/// Slow motion arms only when the collected count exactly equals the threshold. On any other
	/// count, the trigger counter is also reset to zero as a side effect.
	/// </summary>
	bool CheckActiveStarsForSlow()
	{
		
		if (Globals.totalCollectedStars == Globals.numStarsToActivateSlow)
			return true;
		
		numBlocksTriggered = 0;
		
		return false;
	}
	
	
	/// <summary>
	/// Runs only after the save data is loaded, before any win sequence, and in MAIN mode. Yellow
	/// stars watch GravityCube tags and green stars watch Robot tags.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (!_GameSaveLoad.isXMLLoaded) return;
		
		if (Globals.hasWinSequenceStarted)
			return;
		
		if (col && state == StarState.ACTIVE && Globals.gameMode == GameMode.MAIN)
		{
			if (col.gameObject.tag == "GravityCube" && CheckActiveStarsForSlow() && !isStarCollected)
			{			
				numBlocksTriggered ++;
				triggeredObjs.Add(col.gameObject);
				
				// Only the first object starts the zoom and the watcher coroutine. Later objects
				// are only counted, so a second CheckForZoomEnd loop is never started while one
				// runs.
				if (!isInSlowMo)
				{
					
					isInSlowMo = true;
					StartCoroutine("CheckForZoomEnd");
					
					Managers.Cam.ZoomToTarget(this.transform);
				}
			}
		}
		else if (col && state == StarState.ACTIVE_ROBOT && Globals.gameMode == GameMode.MAIN)
		{
			if (col.gameObject.tag == "Robot" && CheckActiveStarsForSlow() && !isStarCollected)
			{
				numBlocksTriggered ++;
				triggeredObjs.Add(col.gameObject);
				
				if (!isInSlowMo)
				{
					isInSlowMo = true;
					StartCoroutine("CheckForZoomEnd");
					
					Managers.Cam.ZoomToTarget(this.transform);
				}
			}
		}
	}
	
	/// <summary>
	/// Polls about once per real second until slow motion ends. It counts listed objects that still
	/// exist and are active, and zooms out when none remain or after maxZoomTime checks.
	/// </summary>
	IEnumerator CheckForZoomEnd()
	{
		float zoomTime = 0;	
		
		while(isInSlowMo)
		{		
			// do not allow zoom to level off while editor timescale == 0
			if (Time.timeScale == 0)
			{
				// A timescale of zero stalls this loop, so pausing does not count toward
				// maxZoomTime.
				while(Time.timeScale == 0)
					yield return 0;
			}
			
			// delay check for 1 sec, not reliant on timeScale;
			float pauseEndTime = Time.realtimeSinceStartup + 1f;
			while (Time.realtimeSinceStartup < pauseEndTime)
				yield return 0;			
			
			
			// Objects that were destroyed or deactivated while inside the trigger never raise
			// OnTriggerExit, so this check is what ends the zoom for them.
			int activeCount = 0;
			foreach(GameObject obj in triggeredObjs)
			{
				if (obj != null && obj.activeSelf)
					activeCount ++;
			}
			
			// safety valve for editor objects
			// that are never destroyed
			if (zoomTime >= maxZoomTime)
				activeCount = 0;
			
			if (isInSlowMo && activeCount <= 0)
			{	
				isInSlowMo = false;
				triggeredObjs.Clear();
				Managers.Cam.ZoomToOrigin(1.1f);
			}
			
			// Increments by one per one-second check, not by elapsed seconds.
			zoomTime ++;
		}
		
	}
	
	/// <summary>
	/// Mirrors OnTriggerEnter but has no win-sequence check. An exit only matters while slow motion
	/// is active.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (!_GameSaveLoad.isXMLLoaded) return;
		
		if (col && state == StarState.ACTIVE && Globals.gameMode == GameMode.MAIN)
		{
			if (col.gameObject.tag == "GravityCube"  && !isStarCollected && isInSlowMo)
			{
				numBlocksTriggered --;
				
				triggeredObjs.Remove(col.gameObject);
				
				// Zooming out here also sets isInSlowMo to false, so the CheckForZoomEnd loop
				// exits after its current one-second wait.
				if (numBlocksTriggered <= 0)
				{
					isInSlowMo = false;
					Managers.Cam.ZoomToOrigin(1.1f);
				}
			}
		}
		else if (col && state == StarState.ACTIVE_ROBOT && Globals.gameMode == GameMode.MAIN)
		{
			if (col.gameObject.tag == "Robot" && !isStarCollected && isInSlowMo)
			{
				numBlocksTriggered --;
						
				triggeredObjs.Remove(col.gameObject);
				
				if (numBlocksTriggered <= 0)
				{
					isInSlowMo = false;
					Managers.Cam.ZoomToOrigin(1.1f);
				}
			}
		}
	}
	
	/// <summary>
	/// Stops any iTween animation on the object before destroying it.
	/// </summary>
	void DestroyText(GameObject obj)
	{
		iTween.Stop(obj);
		Destroy(obj);
	}
	
	IEnumerator StartBounce()
	{	
		Go.killAllTweensWithTarget(modelAnim);
		
		// Staggers stars by ID. For example, StarID 2 waits 1.4 + 0.6 = 2.0 seconds.
		yield return new WaitForSeconds(1.4f + (StarID * 0.3f));
		
		// A star that received a mover during the wait gets no bob or spin.
		if (mover != null) yield break;
		
		// Bobs 0.1 units up and back every second forever, while spinning 180 degrees every 4
		// seconds.
		_TweenMove = Go.to (modelAnim,1.0f, 
					new GoTweenConfig()
					.position(new Vector3(0f, 0.1f, 0f), true)
					.setEaseType(GoEaseType.QuadInOut)
					.setIterations(-1, GoLoopType.PingPong) );

		_TweenRot = Go.to (modelAnim, 4f,
					new GoTweenConfig()
					.rotation(new Vector3(0, 180, 0), true)
					.setEaseType(GoEaseType.Linear)
					.setIterations(-1, GoLoopType.Restart) );
		

	}
	
	/// <summary>
	/// Only the root transform's tweens are killed. The model's bob tweens are left running.
	/// </summary>
	void SetMover(LEObjectMover leMover)
	{
		mover = leMover;
		
		// remove move and rotate programmatically
		// for movers/gravity field checks
		Go.killAllTweensWithTarget(gameObject.transform);
	}	
	
	/////////////////////////////////////////////////////////////
	// level pause
	/////////////////////////////////////////////////////////////
	
	
	public void PauseSection()
	{
		// A mover is stopped only when it is moving. Tweens are paused regardless of the mover.
		if (mover && mover.isMoving)
		{
			mover.DisableMove();
		}
		
		if (_TweenMove != null)
		{
			_TweenMove.pause();
			_TweenRot.pause();
		}
	}
	/////////////////////////////////////////////////////////////
	// unpause level
	/////////////////////////////////////////////////////////////
	
	public void UnPauseSection()
	{
		// A mover takes precedence on resume, so tweens restart only for stars without one.
		if (mover)
		{
			mover.EnableMove();
		}
		else
		{
			if (_TweenMove != null)
			{
				_TweenMove.play();
				_TweenRot.play();
			}
		}
	}
	
	
	/// <summary>
	/// Marks the star collected and parks the model at a fixed offset from the camera start
	/// position, the same offset CollectStar uses.
	/// </summary>
	public void CollectRedStar()
	{	
		isStarCollected = true;
		
		Go.killAllTweensWithTarget(modelAnim);
		
		Vector3 p = Managers.Cam.startPosition;
		p.y-=290;
		p.z-=40;
		modelAnim.position = p;
	}
	
	public void HideStar()
	{		
		Go.killAllTweensWithTarget(gameObject.transform);
		
		// Only NORMAL game types shrink and despawn the star. Other types leave it in place with
		// its root tweens killed.
		if (Managers.Level.IsActiveGameType(GameType.NORMAL))
		{
			Go.to (gameObject.transform, 0.5f,
				new GoTweenConfig()
				.scale(new Vector3(0f,0f,0f), false)
				.setEaseType(GoEaseType.BounceIn)
				.onComplete(c =>
				{	
					// despawn star when win-star sequence begins
					DespawnStar();
				} )
			);	
		}
	}
	
	
	// despawn star in level editor
	public void DespawnStar()
	{
		// Levels built in the editor also drop the star's parent from their section container
		// before it returns to the pool.
		if (container)
		{
			container.Remove(transform.parent.gameObject);
		}
		
		PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].Despawn(transform.parent);
	}
	
	// resets star after loss
	// in becoming robot
	public void ReSpawnStar()
	{
		// Reverses CollectRobotBlastStar: un-collects the star and lowers the green count. The
		// total is set from green stars alone, matching cannon-blast counting.
		isStarCollected = false;
		
		Globals.collectedGreenStars --;
		Globals.totalCollectedStars = Globals.collectedGreenStars;
		
		
		// Reactivates the parent object rather than spawning a new one, because
		// CollectRobotBlastStar only deactivated it.
		transform.parent.gameObject.SetActive(true);
		
		StartCoroutine("StartBounce");
		
		UnPauseSection();
	}
	
	// collect star when it has become a ghost  robot
	public void CollectRobotBlastStar()
	{
		isStarCollected = true;
		
		float p = 1f;
		
		Managers.Effects.SpawnEffect(Managers.Effects.starExplosion, transform.position, Quaternion.identity);
		Managers.Audio.Play(Managers.Audio.getStarSFX, p);
		
		
		// Recorded in CollectedRBStars, presumably so ReSpawnStar can restore it later.
		Globals.CollectedRBStars.Add(this);
		
		Globals.collectedGreenStars ++;
		Globals.totalCollectedStars = Globals.collectedGreenStars;
		
		// Pausing before deactivation halts the mover or tweens, and ReSpawnStar's UnPauseSection
		// resumes them.
		PauseSection();
		
		transform.parent.gameObject.SetActive(false);		
	}
	
	
	// called from target.cs
	public void CollectStar(int id)
	{	
		// Ignores calls whose ID does not match this star's StarID.
		if (id == StarID)
		{
			isStarCollected = true;
			
			
			Go.killAllTweensWithTarget(modelAnim);
			
			// Pitch rises 0.1 per star already collected. The first star plays at 0.6 and the
			// third at 0.8.
			float p = 0.6f + (Globals.totalCollectedStars * 0.1f);
			
			Managers.Effects.SpawnEffect(Managers.Effects.starExplosion, transform.position, Quaternion.identity);
			Managers.Audio.Play(Managers.Audio.getStarSFX, p);
			
			
			// ACTIVE_FAIL stars reach neither counter, so red stars never add to the total.
			if (state == StarState.ACTIVE)
				Globals.collectedStars ++;
			else if (state == StarState.ACTIVE_ROBOT)
				Globals.collectedGreenStars ++;
	
			
			Globals.CollectedStars.Add(transform.parent.gameObject);
			
			Globals.totalCollectedStars = Globals.collectedStars + Globals.collectedGreenStars;
			
			// Cannon-blast stars return to the pool at once and skip the win check below.
			if (Globals.gameMode == GameMode.CANNONBLAST)
			{
				PathologicalGames.PoolManager.Pools[_GameSaveLoad.poolName].Despawn(transform.parent);
				return;
			}
			
			
			Globals.ActiveStars.Remove(transform.parent.gameObject);
			
			
			//
			// this is bad. we should not be manipulating asset transforms via code.
			//
			Vector3 p2 = Managers.Cam.startPosition;
			p2.y-=290;
			p2.z-=40;
			modelAnim.position = p2;
			
			
			// An exact match is required. The global flag set afterwards blocks further
			// slow-motion triggers on every star.
			if (Globals.totalCollectedStars == Globals.numStarsToWin)
			{
				Managers.Audio.Play(Managers.Audio.getLastStarSFX);
				Managers.Game.State.BroadcastMessage("StartGameWinSequence", SendMessageOptions.DontRequireReceiver );	
				Globals.hasWinSequenceStarted = true;
			}
		}
	}
	
	
	public void SetParticle(float amnt)
	{
		if (baseParticleEmitter)
		{
			baseParticleEmitter.maxEmission = amnt;
			baseParticleEmitter.minEmission = amnt;
		}
	}
	
	/// <summary>
	/// Runs for collected stars, or for every star in CHALLENGE mode. Any other star has its Target
	/// collision turned off instead.
	/// </summary>
	IEnumerator DoStarSequence()
	{
		if (isStarCollected || Managers.Level.IsActiveGameType(GameType.CHALLENGE))
		{
			hasWinSequenceStarted = true;
			
			if (mover != null)
			{
				mover.KillAll();
			}
			isInSlowMo = false;
			// Clears slow motion so the win animation plays at normal speed.
			Time.timeScale = 1f;
			
			SetParticle(15f);
			
			Go.killAllTweensWithTarget(modelAnim);
			
			
			
			float outlineScale = 0.925f;
			starOutline.localScale = new Vector3(outlineScale, outlineScale, outlineScale);
		
			// Zeroing the yaw first means the 1080-degree relative spin of three full turns ends
			// back at zero yaw.
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, 0f, transform.localEulerAngles.z);
			modelAnim.localEulerAngles = new Vector3(modelAnim.localEulerAngles.x, 0f, modelAnim.localEulerAngles.z);
		
			yield return new WaitForSeconds(0.1f);
			
			if (Managers.Level.IsActiveGameType(GameType.CHALLENGE))
			{
				DoChallengeWin();
			}
			else
			{
				DoWin();
			}
			
			// StarID / 2 uses integer division: IDs 2 and 3 add 1 second and ID 4 adds 2. For
			// example, ID 3 waits 2.4 seconds, so the bob starts after the flight ends.
			yield return new WaitForSeconds(baseTime + (StarID/2) );
			
			Go.to(modelAnim, 1.0f, 
				new GoTweenConfig()
				.position(new Vector3(0f, 0.1f, 0f), true)
				.setEaseType(GoEaseType.QuadInOut)
				.setIterations(-1, GoLoopType.PingPong) );
		}
		else
		{
			target.DontAllowCollision();
		}
		
	}
	
	/// <summary>
	/// Puts the model below the last camera position, then flies it up into a row above the view.
	/// ID 2 goes right, ID 3 goes left, and IDs 1 and 4 go to the centre. Any other ID uses the
	/// centre path with the default delay.
	/// </summary>
	void DoWin()
	{
		Vector3 newPos;
		
		float yOffset = 12;
		float xOffset = 4f;
		
		// position for all initial sequences
		newPos = Managers.Cam.lastCameraPosition;       
		
		if (StarID == 2)
		{
			newPos.x += xOffset;
			newPos.y -= yOffset;
		}
		else if (StarID == 3)
		{
			newPos.x -= xOffset;
			newPos.y -= yOffset;
		}
		else if (StarID == 1 || StarID == 4)
		{
			newPos.y -= yOffset;
			// IDs 1 and 4 receive this z offset plus the common one below, starting 11 units
			// forward instead of 5.5.
			newPos.z += 5.5f;
		}	
		
		newPos.z += 5.5f;
		
		modelAnim.position = newPos;
		
		newPos = Managers.Cam.lastCameraPosition;
		
		newPos.z += 5.2f;
		newPos.y += 8.4f;
		
		float delay = 0.1f;
		float aniXOffset = 2.8f;
		
		if (StarID == 2)
		{
			newPos.x += aniXOffset;
		}
		else if (StarID == 3)
		{
			newPos.x -= aniXOffset;
		}	
		else if (StarID == 1 || StarID == 4)
		{
			// IDs 1 and 4 both take the centre slot 0.6 higher with no delay, so they land in the
			// same place.
			delay = 0.0f;
			
			newPos.y += 0.6f;
		}
		
		Go.to(modelAnim, baseTime, 
				new GoTweenConfig()
				.position(newPos, false)
				.rotation(new Vector3(0,1080f,0), true)
				.setEaseType(GoEaseType.BackOut)
				.setDelay(delay) );
	}

	/////////////
	// challenge win
	/////////////
	
	void DoChallengeWin()
	{
		Vector3 newPos;
		
		
		float yOffset = 12;
		float xOffset = 4.2f;
		
		float xScale = 0.35f;
		
	
		// position for all initial sequences
		newPos = Managers.Cam.lastCameraPosition;       
		
		if (StarID == 2)
		{
			newPos.x += xOffset;
			newPos.y -= yOffset;
		}
		else if (StarID == 3)
		{
			newPos.x -= xOffset;
			newPos.y -= yOffset;
		}
		else if (StarID == 1)
		{
			newPos.y -= yOffset;
			
			newPos.x += xOffset * xScale;
			
			newPos.z += 5.5f;
		}
		else if (StarID == 4)
		{
			newPos.y -= yOffset;
			
			newPos.x -= xOffset * xScale;
			
			newPos.z += 5.5f;
		}
		
		newPos.z += 6f;
		modelAnim.position = newPos;
		

		newPos = Managers.Cam.lastCameraPosition;
		
		newPos.z += 5.8f;
		newPos.y += 8.4f;
		
		float delay = 0.1f;
		float aniXOffset = 3f;
		
		if (StarID == 2)
		{
			newPos.x += aniXOffset;
		}
		else if (StarID == 3)
		{
			newPos.x -= aniXOffset;
		}	
		else if (StarID == 1)
		{
			delay = 0.00f;
			newPos.y += 0.6f;
			newPos.x += aniXOffset * xScale;
		}
		else if (StarID == 4)
		{
			delay = 0.0f;
			newPos.y += 0.6f;
			newPos.x -= aniXOffset * xScale;
		}
		
		
		Go.to(modelAnim, baseTime, 
				new GoTweenConfig()
				.position(newPos, false)
				.rotation(new Vector3(0,1080f,0), true)
				.setEaseType(GoEaseType.BackOut)
				.setDelay(delay) );
	}
	
	
	void StartWinSequence()
	{
		// A repeated message cannot restart the sequence once this star has qualified. A star that
		// did not qualify can run DoStarSequence again.
		if (hasWinSequenceStarted)
			return;   // we've started a win sequence...
		
		StartCoroutine("DoStarSequence");
	}
	
	
	// collected red star sequence
	void ExplodeCollectedStars()
	{
		// Only collected stars take part, each after a 0.6-second delay.
		if (isStarCollected)
			StartCoroutine(ExplodeStar(0.6f));
	}
	
	public void HitExplodeStar()
	{
		// Reset the scale before tweening so repeated hits grow from the same base size.
		Managers.Effects.SpawnEffect(Managers.Effects.starExplosion, modelAnim.position, Quaternion.identity);
			
		Go.killAllTweensWithTarget(modelAnim);
		
		modelAnim.localScale = Vector3.one;
		
		Go.to(modelAnim, 0.5f,	
					new GoTweenConfig()
					.scale(new Vector3(1.1f,1.1f,1.1f), true)
					.setEaseType(GoEaseType.ElasticOut) );
	}
	
	IEnumerator ExplodeStar(float dly)
	{
		yield return new WaitForSeconds(dly);
		
		// Uses the same pitch rule as CollectStar, based on the current collected total.
		float p = 0.6f + (Globals.totalCollectedStars * 0.1f);
		
		Managers.Audio.Play(Managers.Audio.getStarSFX, p);
		
		Managers.Effects.SpawnEffect(Managers.Effects.starExplosion, modelAnim.position, Quaternion.identity);
		
		yield return new WaitForSeconds(0.008f);
		
		Go.to(modelAnim, 0.5f,	
					new GoTweenConfig()
					.scale(new Vector3(1.1f,1.1f,1.1f), true)
					.setEaseType(GoEaseType.ElasticOut) );
		
	}
	
	/// <summary>
	/// Fetches the emitter again instead of using the cached baseParticleEmitter, and assumes one
	/// exists.
	/// </summary>
	void TurnOffParticles()
	{
		ParticleEmitter pe = gameObject.GetComponentInChildren<ParticleEmitter>();
		pe.emit = false;
	}

}
