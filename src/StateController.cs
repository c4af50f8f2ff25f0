using System;
using System.Collections;

using UnityEngine;

/// <summary>
/// Provides definition of a StateMachine.
/// A StateController can manage states that are defined to use BaseState
/// </summary>
public class StateController : MonoBehaviour {
	BaseState currentState;
	BaseState prevState;

	/// <summary>
	/// Gets the state.
	/// </summary>
	/// <value>The state.</value>
	public BaseState State {
		get {
			return currentState;
		}
	}

	/// <summary>
	/// Gets the previous state.
	/// </summary>
	/// <value>The previous state.</value>
	public BaseState PrevState{
		get{
			return prevState;
		}
	}
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="newState">New state.</param>
	public void SetState(BaseState newState) {
		// currentState already holds the new state when the old one's OnDeactivate runs, so that
		// hook sees itself as not current.
		prevState = currentState;
		currentState = newState;
        
		//call exit state for the previous state
        if (prevState != null){
            prevState.OnDeactivate();
		}
         
        //set the current state to the new state 
        currentState = newState;
        //entry logic for the new state
        if (currentState != null){
            currentState.OnActivate();
		}      
    }
	
	/// <summary>
	/// Sets the state.
	/// </summary>
	/// <param name="newStateType">New state type.</param>
	public void SetState(System.Type newStateType){

		prevState = currentState;
		// Searches all loaded active objects for the first of that type; with none found the state
		// becomes null and only deactivation runs.
		currentState = FindObjectOfType(newStateType) as BaseState;

		//call exit state for the previous state
		if (prevState != null){
			prevState.OnDeactivate();
		}

		Debug.Log("-SetState " + currentState);
		//entry logic for the new state
		if (currentState != null){
			currentState.OnActivate();
		}      
	}
	
	/// <summary>
	/// Waits 0.32 s of real time, then picks the state from this object's children instead of the
	/// whole scene.
	/// </summary>
	IEnumerator SetStateWithDelay(System.Type newStateType) {
		float pauseEndTime = Time.realtimeSinceStartup + 0.32f;
		while (Time.realtimeSinceStartup < pauseEndTime) {
        	yield return 0;
    	}
		
		prevState = currentState;
		currentState = GetComponentInChildren(newStateType) as GameState;
		
		//call exit state for the previous state
        if (prevState != null){
            prevState.OnDeactivate();
		}
        
        //entry logic for the new state
        if (currentState != null){
            currentState.OnActivate();
		}   
	}
}
