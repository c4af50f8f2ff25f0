/*
 * Win sub-state for Robot Blast. Activation stops coroutines, records the camera position, starts
 * the GUI outro, zeroes robot health, flushes analytics and mutes the game bus while
 * StartWinTransition plays. Leaving stops the theme and restores the bus.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class CannonWinSS : GameState
{
	public CannonWinSS()
	{
	}
	
	public override void OnActivate()
	{
		StopAllCoroutines();
		
		Managers.Cam.lastCameraPosition = Camera.main.transform.position;

		Managers.GUIM.State.SendMessage ("StartGUIOutro");
		Managers.Robot.Health = 0;
		GA_Queue.ForceSubmit();
		
		// Started by name, so it can be stopped with the string form of StopCoroutine.
		StartCoroutine("StartWinTransition");
		MasterAudio.SetBusVolumeByName("BusGame", 0);
	}
	
	IEnumerator StartWinTransition()
	{
		// The WaitForSeconds calls below use scaled time, so normal speed is restored first to
		// make the 0.5 s and 1 s waits real.
		Time.timeScale = 1f;
		Globals.CollectCoinsStars();
		Managers.Robot.RemoveTrailEffect();
		
		Managers.Cam.lastCameraPosition = Camera.main.transform.position;
		
		Managers.Robot.transform.parent = null;
		
		Go.killAllTweensWithTarget(Camera.main.transform);
		// Levels the camera's rotation over 0.4 s, independent of the time scale.
		Go.to(Camera.main.transform, 0.4f, new GoTweenConfig()
			.rotation(Vector3.zero, false)
			.setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
			.setEaseType(GoEaseType.QuadInOut)
		);
		
		yield return new WaitForSeconds(0.5f);
		Managers.Robot.robotAnimation.SetTransition(Transition.TO_WIN_CANNON);
		yield return new WaitForSeconds(1.0f);
		
		Managers.GUIM.SetState(typeof(BonusWinGUIState));
		Managers.GUIM.UpdateHeaderStats();
	}
	
	IEnumerator SetWinStarTransition()
	{
		yield return new WaitForSeconds(0.5f);
		
		Managers.GUIM.UpdateHeaderStats();
	}
	
	string FindWinText()
	{
		return string.Empty;
	}
	
	public override void OnUpdate()
	{
	}
	
	public override void OnDeactivate()
	{
		Managers.Audio.StopThemeInstant();
		MasterAudio.SetBusVolumeByName("BusGame", 1);
	}
}
