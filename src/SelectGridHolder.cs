/*
 * Sets the GUI to newGUIState when the activated slot matches both stored coordinates, or when its
 * x equals alwaysActivateForX. The default of -1 matches no slot with a non-negative x.
 */
using UnityEngine;

public class SelectGridHolder : MonoBehaviour {

	public int activateSlot_X;
	public int activateSlot_Y;
	
	public float	alwaysActivateForX = -1.0f;
	
	public bool		followYSlot;
	
	public GUIState newGUIState;
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
		gameObject.active = true;
	}
	
	private void ActivateGridSlot(Vector2 slot){
		if(activateSlot_X == slot.x && activateSlot_Y == slot.y){
			Managers.GUIM.SetState(newGUIState);
		}
		else if(alwaysActivateForX == slot.x){
			Managers.GUIM.SetState(newGUIState);
		}
		
	}
	
	private void SetObjectsToCorrectYLevel(Vector3 newPos){
		
		// Only y follows the new position; x and z stay where they are.
		if(followYSlot){
			Vector3 tempPos = transform.position;
			tempPos.y = newPos.y;
			transform.position = tempPos;
		}
		
	}

}
