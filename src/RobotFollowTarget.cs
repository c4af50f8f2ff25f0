/*
 * Each frame eases the object toward followTarget. It skips while the robot is in its hack state,
 * when there is no target, or while the robot is in RobotReverseState.
 */
using UnityEngine;

public class RobotFollowTarget : MonoBehaviour {
	public Transform followTarget;
	float followSpeed = 2f;
	
	// Update is called once per frame
	void Update () {
		if (Managers.Robot.inHackState || !followTarget || 
			Managers.Robot.TheState.GetType() == typeof(RobotReverseState)){
			return;
		}
		Vector3 nPos = followTarget.position;

		transform.position = Vector3.Lerp(transform.position, nPos, followSpeed * Time.deltaTime);
	}
	
	void SetFollowStat(FollowStats followStat){
		followSpeed = followStat.speed;
	}
}
