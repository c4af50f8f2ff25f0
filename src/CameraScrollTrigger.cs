/*
 * A trigger volume that, the first time an object with triggerTag enters after save data is loaded
 * and while camera follow is allowed, asks the camera manager to scroll horizontally, vertically,
 * or both, as its flags choose. It then stays latched until ResetTrigger runs from Start, OnEnable
 * or the ResetTrigger broadcast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraScrollTrigger : MonoBehaviour {

	public string triggerTag = "Robot";
	public string triggerType = string.Empty;

	public bool hasBeenTriggered;
	
	private Vector3 cameraStartPos;
	
	private Transform[] CameraTransformPositions;

	public bool useScrollFollow;
	public bool verticleScroll, horizontalScroll;

	void Start () {

		ResetTrigger();
	}

	void OnEnable()
	{
		ResetTrigger();
	}

	void ResetTrigger()
	{
		hasBeenTriggered = false;
	}

	IEnumerator UpdateToPos()
	{
		yield return new WaitForFixedUpdate();
		
		CallUpdateToPos();
	}

	void CallUpdateToPos()
	{
		UpdateToPos();
	}

	void OnTriggerEnter(Collider col)
	{

		if(!_GameSaveLoad.isXMLLoaded) return;
		// After the first qualifying entry, hasBeenTriggered blocks every later one until a reset.
		if(hasBeenTriggered || !Globals.allowCameraFollow) return;
		


		if(col.gameObject.tag == triggerTag && !hasBeenTriggered)
		{

			if(useScrollFollow)
			{				
				if(horizontalScroll)
				{
					Managers.Cam.CameraScrollToHorizontal(true);
				}
				if(verticleScroll)
				{
					Managers.Cam.CameraScrollToVerticle(true);
				}
			}
			// It latches even when useScrollFollow is false.
			hasBeenTriggered = true;
		}
	}
}
