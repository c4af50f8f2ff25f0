using UnityEngine;

/// <summary>
/// A dragged list cell that snaps back to its slot in the grid.
/// </summary>
public class UIDragObjectSnap : UIDragObject {
	
	public int slot;
	public float slotX;
	public float slotWidth;
	public int lastSlot;
	
	public void SetSlotX(int index, float x, float width, int last) {
		slot = index;
		slotX = x;
		slotWidth = width;
		lastSlot = last;
	}
	
	void OnPress(bool isPressed) {
		if (!isPressed)
			transform.localPosition = new Vector3(slotX, transform.localPosition.y, transform.localPosition.z);
	}
}
