using UnityEngine;

/// <summary>
/// Provides definiton of a GameState.
/// This should be used by all derived states
/// </summary>
public abstract class GameSubState : GameState
{
	
}
