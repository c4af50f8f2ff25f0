using UnityEngine;

/// <summary>
/// A body that portals can transport; the flag stops the exit portal sending it straight back.
/// </summary>
public class LEPortalReceiver : MonoBehaviour {
	
	public bool isInPortal = false;
	
	public void SetInPortal(bool inPortal) {
		isInPortal = inPortal;
		GravityCube cube = GetComponent<GravityCube>();
		if (cube)
			cube.isInPortal = inPortal;
	}
	
	public bool IsInPortal() {
		return isInPortal;
	}
}
