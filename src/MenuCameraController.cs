/*
 * Each frame, places the menu camera at percentage (0 to 1) along movePath and aims it at the same
 * fraction of lookPath, so changing percentage moves the camera. SlideTo eases percentage to a
 * target over 1.1 s, and iTween calls SlidePercentage by name on each update.
 */
using UnityEngine;

public class MenuCameraController : MonoBehaviour {
	
	public Transform[]	movePath;
	public Transform[]	lookPath;
	public Transform	lookTarget;
	public float		percentage = 0.0f;
	public Transform	robotCustomizePos;

	void Update() {
		
		iTween.PutOnPath(gameObject, movePath, percentage);
		
		iTween.PutOnPath(lookTarget, lookPath, percentage);
		
		transform.LookAt(iTween.PointOnPath(lookPath, percentage));
		
	}
	
	void OnDrawGizmos() {
		iTween.DrawPath(movePath, Color.magenta);
		iTween.DrawPath(lookPath, Color.cyan);
		
		Gizmos.color = Color.black;
		// Needs lookTarget to be assigned, even in the editor.
		Gizmos.DrawLine(transform.position, lookTarget.position);
	}
	
	private void SlideTo(float position) {
		iTween.ValueTo(gameObject, iTween.Hash("from", percentage, "to", position, "time", 1.1, "easetype", iTween.EaseType.easeOutQuad, "onupdate", "SlidePercentage"));
	}
	
	private void SlidePercentage(float p) {
		percentage = p;
	}
	
	private void SetRobotCustomizePosition() {
		Managers.Robot.transform.position = robotCustomizePos.position;
	}
	
}
