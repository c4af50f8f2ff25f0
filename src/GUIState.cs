/*
 * Base for GUI states that own one GUIStateController panel, taken from the manager's UIObjects2d
 * by GUI_ID when unassigned. Intro activates and animates it; outro broadcasts and disables it one
 * second later unless an intro intervened or the panel forbids it.
 */
using UnityEngine;
using System.Collections;

public abstract class GUIState : BaseState
{
 public string headerText;
 public GUIStateController GUISC;
 private bool allowDisable;
 public int GUI_ID=-1;
												   
	void Awake()
	{
		if (!GUISC && GUI_ID != -1)
			this.GUISC = Managers.GUIM.UIObjects2d[GUI_ID];
	}
	
	protected void StartGUIIntro()
	{
		if (GUISC)
		{
			// Cancels a hide pending from an earlier outro so the reopened panel stays active.
			StopCoroutine("HideGUISC");
			allowDisable = false;

			GUISC.gameObject.SetActive(true);
			GUISC.ActivateAllAnimObjects();
			
			GUISC.gameObject.active = true;
			GUISC.gameObject.BroadcastMessage("StartGUIIntro",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Debug.LogWarning("GUIStateController Null! "+this.gameObject);
		}
	}
	protected void StartGUIOutro()
	{
		if (GUISC)
		{
			allowDisable = true;
			StartCoroutine("HideGUISC");
			GUISC.gameObject.BroadcastMessage("StartGUIOutro",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	IEnumerator HideGUISC()
	{
		yield return new WaitForSeconds(1);
		if (allowDisable && GUISC && GUISC.allowDisable)
			GUISC.gameObject.SetActive(false);
	}
	
	
	
	public override void OnUpdate() {}
	
	
}
