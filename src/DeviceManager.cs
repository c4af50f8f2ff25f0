/*
 * Applies platform settings once in Awake. Android and other non-iPhone platforms get quality
 * level 2 and a static section offset of 7 or 10, while iPhone changes neither.
 */
using UnityEngine;

public class DeviceManager : MonoBehaviour {
	private int deviceWidth, deviceHeight, deviceType;
	public bool scaleUp = false;
	public static string aspectRatio;
	private Vector2 baseScreenSize = new Vector2(960f, 640f);
	
	public bool allowFlares = true;
	public bool allowBloom = true;
	public static float sectionContainerDisMod = 0.0f;
   
	private void Awake() {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		else if(Application.platform == RuntimePlatform.Android) {		
			QualitySettings.SetQualityLevel(2, true);		
			sectionContainerDisMod = 7f;
		} else {						
			sectionContainerDisMod = 10f;
			QualitySettings.SetQualityLevel(2, true);
		}
	}
}
