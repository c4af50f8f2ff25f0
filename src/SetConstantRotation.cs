/*
 * Tweens local rotation by startPosition, relative when relative is set, over time seconds with
 * linear easing, restarting forever. Start begins it when startActive is set, and
 * DeactivateObjectAnimation kills every tween on the transform.
 */
using UnityEngine;

public class SetConstantRotation : MonoBehaviour {

	public float delay = 0;
	public Vector3 startPosition;
	Vector3 endPosition;
	public bool startActive = false;
	public float time = 0.5f;
	public string easeType = "easeInOutQuad";
	
	public bool relative = true;

	// Use this for initialization
	void Start () {
	
	if(startActive) ActivateObjectAnimation();
	}
	
	void ActivateObjectAnimation(){

		Go.to(gameObject.transform, time, 
			new GoTweenConfig()
			.localRotation(startPosition, relative)
			.setIterations(-1, GoLoopType.RestartFromBeginning)
			.setEaseType(GoEaseType.Linear));


	
	}
	
	
	void DeactivateObjectAnimation()
	{
		Go.killAllTweensWithTarget(gameObject.transform);
	}
}
