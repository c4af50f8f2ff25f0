using UnityEngine;

public abstract class GameState : BaseState{

    protected int ID;
	public GUIState guiState;
	
    private void Awake()
    {
        // ID holds the Unity instance ID, which is unique per object for the session, assigned in
        // Awake before any activation.
        ID = gameObject.GetInstanceID();
    }

    public override void OnActivate()
    {
        Debug.Log("OnActivate " + gameObject);
        if(guiState != null)
        {
            // Only the type is passed; with no guiState, the GUI state stays unchanged.
            Managers.GUIM.SetState(guiState.GetType());
        }
        
    }

    /// <summary>
    /// Empty defaults, so subclasses override only the hooks they need.
    /// </summary>
    public virtual void OnFixedUpdate() { }
    public virtual void DoOnLevelWasLoaded() { }
    public virtual void DoOnApplicationPause(bool paused) { }

    public override void OnUpdate()
    { 

    }

}
