using UnityEngine;
[AddComponentMenu("NGUI/Examples/LE Drag & Drop Item")]

public class LEDragDropItem : MonoBehaviour
{
	// The prefab we will be dropping into the surface
	public GameObject prefab;
	
	public int generateCount;
	public Vector3 rot;
	
	Transform mTrans;
	bool mIsDragging = false;
	Transform mParent;

	void UpdateTable ()
	{
		UITable table = NGUITools.FindInParents<UITable>(gameObject);
		if (table != null) table.repositionNow = true;
	}

	/// <summary>
	/// Drop the object.
	/// </summary>

	void Drop ()
	{
		// The item's own collider is off while pressed, so lastHit is what lies beneath it.
		Collider col = UICamera.lastHit.collider;
		DragDropContainer container = (col != null) ? col.gameObject.GetComponent<DragDropContainer>() : null;

		// If the object should stay within the panel, we need to constrain it first
		if (container != null) mTrans.parent = container.transform;
		else mTrans.parent = mParent;

		// Update the grid and table, and reposition the item
		UpdateTable();

		// Notify the widgets that the parent has changed
		BroadcastMessage("CheckParent", SendMessageOptions.DontRequireReceiver);
	}

	void Awake () { mTrans = transform; }

	/// <summary>
	/// Drag the object along the specified delta.
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		// Accepts touches and the left mouse button (-1); the right and middle buttons (-2, -3)
		// are ignored.
		if (UICamera.currentTouchID > -2)
		{
			// Prior to changing the depth, keep track of what it was
			if (!mIsDragging)
			{
				mIsDragging = true;
				mParent = mTrans.parent;
				mTrans.parent = DragDropRoot.root;

				// Notify the widgets that the parent has changed
				BroadcastMessage("CheckParent", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				Vector3 v = (Vector3)delta;
				// On screens taller than 768 px the delta is halved, so a 10 px drag moves 5 local
				// units.
				if (Screen.height > 768) v *= 0.5f;
				mTrans.localPosition += v;
			}
		}
	}
	
	/// <summary>
	/// Place the item back in its original position.
	/// </summary>
	
	void OnPress (bool isPressed)
	{
		// Pressing an item drops a selected drag surface from the editor selection.
		if(LevelEditorController.selectedObject && LevelEditorController.selectedObject.LEType == LEObjectType.DRAG_SURFACE){
			
			LevelEditorController.selectedObject = null;
		}
		
		mIsDragging = false;

		// Enable or disable collision so that the object can nnd cannot be dropped on top of itself.
		Collider col = collider;
		// Turns the collider off while held, so the item cannot be dropped on itself.
		if (col != null) col.enabled = !isPressed;

		// Fee to drop it on whatever is beneath it now
		if (!isPressed) Drop();
	}
}
