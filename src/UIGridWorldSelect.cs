using UnityEngine;

/// <summary>
/// The main menu's pages: the robot hub (page 0), then one lab per world and the bonus lab. Moving
/// to a page moves the camera there and shows that page's interface.
/// </summary>
public class UIGridWorldSelect : MonoBehaviour {
	
	public float pageWidth = 20f;
	
	public void MoveToLab0() {
		MoveToPage(1);
	}
	
	public void MoveToPage(int page) {
		page = Mathf.Clamp(page, 0, Managers.Level.GetWorldLength(GameType.NORMAL) + 1);
		Managers.Level.MenuWorldIndex_X = page;
		if (page > 0)
			Managers.Level.WorldIndex = page - 1;
		
		UIDragCameraSnap.nextCameraPos = new Vector3(page * pageWidth, WorldSelectSS.cameraBasePos.y, WorldSelectSS.cameraBasePos.z);
		SpringPosition.Begin(Camera.main.gameObject, UIDragCameraSnap.nextCameraPos, 7).worldSpace = false;
		
		if (page == 0)
			Managers.GUIM.SetState(typeof(RobotHubGUIState));
		else if (Managers.GUIM.State is LabHubGUIState)
			((LabHubGUIState)Managers.GUIM.State).ActiveNewSlot();
		else
			Managers.GUIM.SetState(typeof(LabHubGUIState));
	}
}
