/*
 * Slide-in and slide-out tween: Start records the laid-out position as the target and moves the
 * object to startPosition. ActivateObjectAnimation eases back to the recorded spot over 0.4 s.
 * DeactivateObjectAnimation returns to startPosition over deactivateTime after deactivateDelay.
 */
using UnityEngine;

public class SetMoveFrom : MonoBehaviour {

	public float delay = 0;
	public float deactivateDelay = 0;
	public Vector3 startPosition;
	Vector3 endPosition;
	AbstractGoTween _tweenIn;
	AbstractGoTween _tweenOut;
	
	public float time = 0.5f;
	public float deactivateTime = 0.5f;
	public string easeType = "easeInOutQuad";

	// Use this for initialization
	void Start () {
		endPosition = transform.localPosition;
		transform.localPosition = startPosition;
	}
	
	void ActivateObjectAnimation(){
	
		_tweenIn =  Go.to(gameObject.transform, 0.4f, 
			new GoTweenConfig()
			.localPosition(endPosition, false)
			.setEaseType(GoEaseType.BackOut)
			.setDelay(0));
	}
	
	void DeactivateObjectAnimation()
	{
		_tweenOut = Go.to(gameObject.transform, deactivateTime, 
			new GoTweenConfig()
			.localPosition(startPosition, false)
			.setEaseType(GoEaseType.BackOut)
			.setDelay(deactivateDelay));
		
	}
}
