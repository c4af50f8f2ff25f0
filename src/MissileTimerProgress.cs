/*
 * Sweeps a BuildCircleMesh arc from 0 to 360 degrees over five seconds, driving its start angle,
 * its end angle or both according to the two flags.
 */
using UnityEngine;

public class MissileTimerProgress : MonoBehaviour {

	public BuildCircleMesh circle;
	float prog = 0f;
	public bool startAngleInsteadOfEndAngle;
	public bool bothAngles;
	float prevTime;
	float timePassed = 0f;
	float time = 5f;

	void Reset()
	{
		prog = 0f;
		prevTime = Time.realtimeSinceStartup;
		timePassed = 0f;
	}

	void OnEnable()
	{
		prevTime = Time.realtimeSinceStartup;
		prog = 0f;
		timePassed = 0f;
	}

	void Update()
	{
		// Uses real time rather than Time.deltaTime, so a change of timeScale does not slow the
		// sweep. For example, 2.5 s passed gives 360 × 2.5 / 5 = 180 degrees. Past 360 the circle
		// keeps its last angle.
		float delta = Time.realtimeSinceStartup - prevTime;
		timePassed += delta;
		prevTime = Time.realtimeSinceStartup;
		float angDelta = 360f * (timePassed / time);
		prog = angDelta;
		if(prog > 360f)
			return;

		if(startAngleInsteadOfEndAngle || bothAngles)
			circle.startAngle = prog;
		if(!startAngleInsteadOfEndAngle || bothAngles)
			circle.endAngle = prog;
	}
}
