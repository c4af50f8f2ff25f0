/*
 * Bounce pad in the editor that can pause and resume an attached LEObjectMover. It puts back the
 * object name captured in OnInit whenever it is spawned or despawned.
 */
using UnityEngine;
using Holoville.HOTween;

public class LEBouncePad : LEObject 
{
	public LESize size;
	public LEObjectMover mover;
	
	/// <summary>
	/// The object's name as it was in OnInit; OnSpawned and OnDespawned both reset the name to this
	/// value.
	/// </summary>
	private string startName;
	
	void OnInit()
	{
		startName = gameObject.name;
	}
	
	void SetMover(LEObjectMover leMover)
	{
		mover = leMover;
	}
	
	public void PauseSection()
	{
		// Only a mover that is currently moving gets disabled; with no mover assigned nothing
		// happens.
		if(mover && mover.isMoving)
		{
			mover.DisableMove();
		}
	}
	
	public void UnPauseSection()
	{
		if(mover)
		{
			mover.EnableMove();
		}
	}
	
	public void OnSpawned()
	{
		gameObject.name = startName;
	}
	
	public void OnDespawned()
	{
		// Stops any tweens still running on this transform before the name is restored.
		Go.killAllTweensWithTarget(gameObject.transform);
		gameObject.name = startName;
	}
}
