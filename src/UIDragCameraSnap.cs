using UnityEngine;

/// <summary>
/// Dragging the menu swipes the camera to the next or previous page, where it snaps.
/// </summary>
public class UIDragCameraSnap : MonoBehaviour {
	
	public static Vector3 nextCameraPos = Vector3.zero;
	
	public UIGridWorldSelect grid;
	
	void OnDrag(Vector2 delta) {
		if (!Globals.allowCameraInput || delta.x == 0)
			return;
		grid.MoveToPage(Managers.Level.MenuWorldIndex_X + (delta.x < 0 ? 1 : -1));
	}
}
