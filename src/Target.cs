/*
 * Handles a star's collision sphere and decides what a contact does. For an uncollected star, a
 * GravityCube collects a yellow star through Star.CollectStar, restarts or re-tests the level on a
 * red star, and is told to destroy itself on a green star. A Robot collects a green star, and
 * ShatterObject tags are destroyed. Collection only succeeds when targetID matches the star's own
 * ID.
 */
using UnityEngine;

public class Target : MonoBehaviour 
{
	public Star star = null;
		
	/// <summary>
	/// Set only through this class's SetStarState. Star.SetStarState forwards the ID but not the
	/// state.
	/// </summary>
	private StarState state = StarState.ACTIVE;
	
	private bool isCollidingWithObject = false;
	private bool isCollected = false;
	private int targetID = 0;
	
	private Color activeColor = Color.yellow;
	private Color startColor;
	private Collider prevCollider = null;
	
	private bool allowCollision = true;
	
	private AudioClip activateSFX;
	
	private LevelController levelController;
	
	private SphereCollider cc;
	
	void OnSpawned()
	{
		Init();
	}
	
	void OnDespawned()
	{
		
	}
	
	/// <summary>
	/// Re-arms the target for a pooled reuse by clearing the collected flag and re-enabling the
	/// sphere collider.
	/// </summary>
	public void Init()
	{
		isCollected = false;
		allowCollision = true;
		
		cc = gameObject.GetComponent<SphereCollider>();
		
		if (cc)
			cc.enabled = true;
	}

	public void SetStarID(int id)
	{
		targetID = id;
	}
	
	public void SetStarState(StarState newState)
	{
		state = newState;
	}
	
	public void DontAllowCollision()
	{
		allowCollision = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		// can't do anything until setup is complete
		if (!allowCollision  && _GameSaveLoad.isXMLLoaded) return;
		
		if(col)
		{
			if (col.gameObject.tag == "GravityCube")
			{				
				if (!isCollected)
				{					
					if (state == StarState.ACTIVE_FAIL)
					{
						// Outside the main game controller state, the level goes back to the
						// editor test substate. During play it restarts the level. Either way the
						// star stays uncollected.
						if (Managers.Game.State.GetType() != typeof(GameControllerState))
							Managers.Game.SetSubState( typeof(LevelEditorTestSS) );
						else if (Managers.Game.SubState.GetType() == typeof(GameSS))
							Managers.Game.State.SendMessage("RestartLevel");
						return;
					}
					else if (state == StarState.ACTIVE_ROBOT)
					{
						col.SendMessage("DestroyCube");	
						return;
					}
					
					star.CollectStar(targetID);
					
					// In cannon blast the target is never marked collected, and its collider stays
					// on.
					if (Globals.gameMode == GameMode.CANNONBLAST) return;
					
					col.SendMessage("AddTrailEffect");
				
					Managers.Game.SubState.SendMessage("ReduceEndGameTime", SendMessageOptions.DontRequireReceiver );
				
					isCollected = true;
				
					if (cc)
						cc.enabled = false;
							
				}
			}
			else if (col.gameObject.tag == "ShatterObject")
			{
				Destroy(col.gameObject);
			}
			else if (col.gameObject.tag == "Robot" && state == StarState.ACTIVE_ROBOT)
			{
				isCollected = true;
				
				Globals.ActiveStars.Remove(star.transform.parent.gameObject);
				
				Managers.Robot.AddTrailEffect();
				Managers.Robot.robotSFX.PlayWin();
				
				Managers.Game.SubState.SendMessage("ReduceEndGameTime", SendMessageOptions.DontRequireReceiver );
						
				// Cannon blast keeps the star for a possible respawn. Other modes collect it and
				// turn off the collider.
				if (Globals.gameMode == GameMode.CANNONBLAST)
				{
					star.CollectRobotBlastStar();
				}
				else
				{
					star.CollectStar(targetID);
					cc.enabled = false;	
				}
			}
		}
	}
}
