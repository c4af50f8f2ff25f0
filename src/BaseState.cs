using UnityEngine;

/// <summary>
/// Provides definition of a GameState
/// This can be must be extended and used for all game states
/// </summary>
public abstract class BaseState : MonoBehaviour {
	
	/// <summary>
	/// Performs any operations when the state is activated.
	/// Every state must implement this method
	/// </summary>
	public abstract void OnActivate();
	
	/// <summary>
	/// Performs any operations when the state is deactivated.
	/// Every state must implement this method
	/// </summary>
	public abstract void OnDeactivate();
	
	/// <summary>
	/// Performs all updates necessary for each state.
	/// Every state must implement this method
	/// </summary>
	public abstract void OnUpdate();
}
