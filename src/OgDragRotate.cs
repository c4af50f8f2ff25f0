using UnityEngine;

/// <summary>
/// Spins theObject around the vertical axis while dragged. Each unit of horizontal mouse movement
/// gives 6 degrees.
/// </summary>
public class OgDragRotate : MonoBehaviour {
    public Transform theObject;
    bool isActive;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive){
		}
	}
	
	void OnFingerDown(){
		isActive = true;
	}
	
    void OnDragMove()
    {
        theObject.Rotate(Vector3.up * -Input.GetAxis("Mouse X") * 6);
    }
	
	void OnFingerUp(){
		isActive = false;
	}
}
