using UnityEngine;

/// <summary>
/// Mover piece: moves its target between the target's start and the mover's own position over
/// time with an iTween ease, back and forth, and turns it when a circle rotation is set.
/// </summary>
public class LEObjectMover : LEObject {
	
	public GameObject moveObject;
	public string moveObjectName;
	public float time = 2f;
	public string easeType = "linear";
	public bool startFromCenter = false;
	public float circleRotation = 0f;
	public bool isMoving = false;
	
	private bool startActive = true;
	
	void Start() {
		if (!moveObject && !string.IsNullOrEmpty(moveObjectName))
			moveObject = GameObject.Find(moveObjectName);
		
		// In the editor the mover only marks its target.
		if (moveObject) {
			SetMoveObject(moveObject);
			if (startActive && !controller)
				StartMoving();
		}
	}
	
	public void SetEaseType(string ease) {
		if (!string.IsNullOrEmpty(ease))
			easeType = ease;
	}
	
	public void SetStartActive(bool active) {
		startActive = active;
	}
	
	public bool GetStartActive() {
		return startActive;
	}
	
	/// <summary>
	/// The target learns of its mover, so it can pause and stop it.
	/// </summary>
	public void SetMoveObject(GameObject target) {
		moveObject = target;
		moveObjectName = target.name;
		// In the editor the mover belongs to its target's level, so clearing the level removes it too.
		if (controller)
			transform.parent = target.transform.parent;
		target.BroadcastMessage("SetMover", this, SendMessageOptions.DontRequireReceiver);
	}
	
	public void StartMoving() {
		if (!moveObject || isMoving)
			return;
		isMoving = true;
		
		if (startFromCenter)
			moveObject.transform.position = (moveObject.transform.position + transform.position) * 0.5f;
		
		iTween.MoveTo(moveObject, iTween.Hash("position", transform.position, "time", time, "easetype", easeType, "looptype", "pingPong"));
		if (circleRotation != 0)
			iTween.RotateBy(moveObject, iTween.Hash("z", circleRotation / 360f, "time", time, "easetype", "linear", "looptype", "loop"));
	}
	
	public void StopMoving() {
		if (moveObject)
			iTween.Stop(moveObject);
		isMoving = false;
	}
	
	/// <summary>
	/// Pauses the move where it is; EnableMove resumes it.
	/// </summary>
	public void DisableMove() {
		SetTweensEnabled(false);
	}
	
	public void EnableMove() {
		SetTweensEnabled(true);
	}
	
	void SetTweensEnabled(bool enable) {
		if (moveObject) {
			foreach (iTween tween in moveObject.GetComponents<iTween>())
				tween.enabled = enable;
		}
	}
	
	public void KillAll() {
		StopMoving();
		iTween.Stop(gameObject);
		StopAllCoroutines();
	}
}
