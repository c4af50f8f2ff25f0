/*
 * Slides a two-part door open and shut with Go tweens. Start records each half's resting local
 * position. OpenDoor moves the top half 1.9 back on z and the bottom half 1.8 forward over 0.4
 * seconds, and CloseDoor tweens both halves back. isDoorOpen turns repeated calls into no-ops, and
 * each call first kills the running tweens so a half-finished move does not fight the new one.
 */
using UnityEngine;

public class MenuDoorController : MonoBehaviour {

	public Transform top;
	public Transform bottom;
	
	Vector3 topStart;
	Vector3 bottomStart;

	bool isDoorOpen = false;
	
	/// <summary>
	/// Must run before either door call, since both tween targets are built from topStart and
	/// bottomStart.
	/// </summary>
	void Start () 
	{
		topStart 		= top.localPosition;
		bottomStart 	= bottom.localPosition;
		isDoorOpen = false;
	}
	
	void OpenDoor()
	{
		if(isDoorOpen)
			return;

		isDoorOpen = true;

		Go.killAllTweensWithTarget(top);
		Go.killAllTweensWithTarget(bottom);

		print("OPEN DOOR");
		Managers.Audio.Play(Managers.Audio.labOpen);
		Vector3 goPos = topStart; goPos.z -= 1.9f;
		Go.to(top, 0.4f, new GoTweenConfig().localPosition(goPos).setEaseType(	GoEaseType.QuadIn ) );
		goPos = bottomStart; goPos.z += 1.8f;
		Go.to(bottom, 0.4f, new GoTweenConfig().localPosition(goPos).setEaseType(	GoEaseType.ExpoIn ) );
	}
	
	void CloseDoor()
	{
		if(!isDoorOpen)
			return;

		isDoorOpen = false;

		Go.killAllTweensWithTarget(top);
		Go.killAllTweensWithTarget(bottom);

		Managers.Audio.Play(Managers.Audio.labClose);
		Vector3 goPos = topStart;
		Go.to(top, 0.4f, new GoTweenConfig().localPosition(goPos).setEaseType(	GoEaseType.QuadInOut ) );
		goPos = bottomStart;
		Go.to(bottom, 0.4f, new GoTweenConfig().localPosition(goPos).setEaseType(	GoEaseType.QuadInOut ) );
	}
}
