/*
 * Once at start, turns this object's flare layer and bloom components on or off from the
 * Managers.DM settings, skipping any component that is absent.
 */
using UnityEngine;

public class DeviceController : MonoBehaviour {

	public Behaviour flareLayer;
	public Behaviour fastBloom;
	public Behaviour mobileBloom;

	void Start () 
	{
		// With no device manager, every component keeps its inspector state.
		if(!Managers.DM)
			return;

		flareLayer = (Behaviour)GetComponent("FlareLayer");
		if(flareLayer)
		{
			flareLayer.enabled = Managers.DM.allowFlares;
		}
		
		fastBloom = (Behaviour)GetComponent("FastBloom");
		mobileBloom = (Behaviour)GetComponent("MobileBloom");

		if(fastBloom)
		{
			fastBloom.enabled = Managers.DM.allowBloom;

		}
		
		if(mobileBloom)
		{
			mobileBloom.enabled = Managers.DM.allowBloom;

		}
	}
}
