using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Wakes or sleeps the objects it holds by distance from the robot.
/// </summary>
public class LESectionContainer : LEObject {
	
	public string functionName = "TriggerRobot";
	public float functionValue;
	bool hasBeenTriggered;
	public bool isDisabled = false;
	
	public List<GameObject> heldObjects = new List<GameObject>();
	
	Transform target;
	
	public float maxDis = 55;
	bool isActive = true;
	float timeSinceActive = 0;
	// Use this for initialization
	IEnumerator Start () {	
		target = Managers.Robot.transform;
		//Delay so that all sectionContainers are marked before we can disable them. Additionally, the xml needs to be loaded to get the watchPopup...welp
		while(!_GameSaveLoad.isXMLLoaded) {
			yield return new WaitForSeconds(0.01f);
		}
		yield return new WaitForSeconds(0.1f);
		Init();
		timeSinceActive = Time.realtimeSinceStartup;
		// Distance-based sleeping only runs in levels whose name contains RobotBlast.
		if(Application.loadedLevelName.Contains("RobotBlast"))
			StartCoroutine("CheckForDisable");
		
		//Disable the section box collider, we only need it when editing
		gameObject.GetComponentInChildren<BoxCollider>().enabled = false;
		// The rigidbody is removed after setup.
		Destroy(rigidbody);
	}
	public void Remove(GameObject go)
	{
		heldObjects.Remove(go);
	}
	public void SetMaxDis(float dis)
	{
		maxDis = dis;
	}
	public void Init()
	{
		Vector3 disVec = target.position - transform.position;
		disVec.z = 0;
		// Compared squared, on the xy plane only, so no square root is needed; only wakes, never
		// sleeps.
		if(disVec.sqrMagnitude < maxDis*maxDis)
		{
			isActive = true;
			foreach(GameObject go in heldObjects)
			{
				if(go != null)
				{
					go.SetActive(true);
					go.SendMessage("UnPauseSection", SendMessageOptions.DontRequireReceiver);
					//Don't set renderers active here, the valueContainer controls that
				}
			}
		}
	}
	public IEnumerator CheckForDisable()
	{	
		timeSinceActive = Time.realtimeSinceStartup;
		while(true)
		{	
			float dis = Mathf.Abs(Vector3.Distance(target.position, transform.position));
			float wait = 3;
			// Far sections wait longer before sleeping; at 200 units the wait is 3 + 4 = 7
			// seconds.
			if(dis > 100)
				wait = 3 + dis*0.02f;
			// Sleeps only after staying out of range longer than the wait since last in range.
			if(isActive && dis > maxDis + DeviceManager.sectionContainerDisMod && (Time.realtimeSinceStartup - timeSinceActive) > wait)
			{	
				isActive = false;
				foreach(GameObject go in heldObjects)
				{
					if(go != null)
					{
						go.BroadcastMessage("PauseSection",SendMessageOptions.DontRequireReceiver);
						//Don't set renderers false here, the valueContainer controls that
						go.SetActive(false);

					}
				}
			}
			else if(dis < maxDis + DeviceManager.sectionContainerDisMod)
			{
				timeSinceActive = Time.realtimeSinceStartup;
				if(!isActive)
				{
					isActive = true;
					foreach(GameObject go in heldObjects)
					{
						if(go != null)
						{
							
							//Don't set renderers active here, the valueContainer controls that
							go.SetActive(true);
							go.BroadcastMessage("UnPauseSection",SendMessageOptions.DontRequireReceiver);
							
						}
					}
				}
			}
			// Poll interval grows with distance: 100 units gives 0.201 s, capped at 2 s from 1000
			// units on.
			float rnd = 0.001f + dis*0.002f;
			if(rnd > 2) rnd = 2;
			yield return new WaitForSeconds(rnd);
		}
	}
	public void UnPauseAll()
	{	
		StopCoroutine("CheckForDisable");
		foreach(GameObject go in heldObjects)
		{
			if(go != null)
			{
				go.SetActive(true);
				go.SendMessage("UnPauseSection", SendMessageOptions.DontRequireReceiver);
				//Don't set renderers active here, the valueContainer controls that
			}
		}
		// After waking everything the list is emptied, so this container stops managing them.
		heldObjects.Clear();
	}
	public void SetVisible(bool vis)
	{
		gameObject.GetComponent<BoxCollider>().enabled = vis;
		gameObject.GetComponentInChildren<Renderer>().enabled = vis;
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag("CannonBack") || col.CompareTag("Wall") || col.CompareTag("Robot")
			|| heldObjects.Contains(col.gameObject))
		{
			//do nothing
		}
		else
		{
			ParentController pc = col.gameObject.GetComponent<ParentController>();
			if(!pc)
			{
				heldObjects.Add(col.gameObject);
				// Only objects without a ParentController are added directly; otherwise their
				// parent object is held once.
				col.BroadcastMessage("SetSectionContainer", this,  SendMessageOptions.DontRequireReceiver);
			}
			else if(!heldObjects.Contains(pc.parentObj))
			{
				heldObjects.Add(pc.parentObj);
				pc.parentObj.BroadcastMessage("SetSectionContainer", this,  SendMessageOptions.DontRequireReceiver);
			}

		}
	}
}
