/*
 * On the first robot entry, sends functionName with functionValue to the game's current sub-state,
 * then ignores later entries.
 */
using UnityEngine;

public class LETrigger : LEObject {
	
	public string functionName = "TriggerRobot";
	public float functionValue;
	bool hasBeenTriggered;
	void Start () {
	
	}
	void OnTriggerEnter(Collider col)
	{
		print ("COLLIS" + col.gameObject);
		if(!hasBeenTriggered && col.CompareTag("Robot"))
		{
			Managers.Game.SubState.SendMessage(functionName, functionValue, SendMessageOptions.DontRequireReceiver);
			hasBeenTriggered = true;
		}
	}
}
