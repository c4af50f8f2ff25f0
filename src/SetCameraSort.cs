using UnityEngine;



public class SetCameraSort : MonoBehaviour {
public Camera cam;


	// Use this for initialization
	void Start () {
	
		// Sorts transparent objects by distance along the view direction instead of from the
		// camera position.
		cam.transparencySortMode = TransparencySortMode.Orthographic;

	}
}
