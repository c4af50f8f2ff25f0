/*
 * Tints a star goal's child renderer by state: dark grey when disabled, red on fail, green for the
 * robot, and its original color otherwise. The original color is captured on the first state
 * change, so ResetStarStates brings it back.
 */
using UnityEngine;

public class LEStarGoal : LEObject {
	
	public StarGoal goalID;
	public StarState starState;

	Color startColor;
	bool hasInitialized;


	void Awake()
	{
	}
	void Start () 
	{
	}
	void ResetStarStates()
	{
		SetStarState(StarState.ACTIVE);
	}
	void SetStarState(StarState newState)
	{
		// The color is captured once, before any tint is applied, so later calls can return to the
		// starting color.
		if(!hasInitialized)
		{
			startColor = gameObject.GetComponentInChildren<Renderer>().material.color;
			hasInitialized = true;
		}
		
		starState = newState;
		if(starState == StarState.DISABLED)
		{
			gameObject.GetComponentInChildren<Renderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
		}
		else if(starState == StarState.ACTIVE_FAIL)
		{
			gameObject.GetComponentInChildren<Renderer>().material.color = new Color(0.5f, 0.1f, 0.1f);
		}
		else if(starState == StarState.ACTIVE_ROBOT)
		{
			gameObject.GetComponentInChildren<Renderer>().material.color = new Color(0.3f, 0.8f, 0.3f);
		}
		else
		{
			gameObject.GetComponentInChildren<Renderer>().material.color = startColor;
		}
	}
	
	public void PauseSection()
	{
	}
	
	public void UnPauseSection()
	{
	}
}
