/*
 * Pans and zooms an orthographic map camera with the mouse and keeps its view inside the area seen
 * at start. Start records the world corners of the first view as bounds. Each Update applies
 * left-drag panning and scroll zoom, then recomputes the corners and shifts the camera back by any
 * overshoot.
 */
using UnityEngine;

public class MapControl : MonoBehaviour {
	
	public float maxZoom = 0.0f;
	public float minZoom = 0.0f;
	
	private Vector3 bottomLeft;
	private Vector3 topRight;
	
	private float cameraMaxY;
	private float cameraMinY;
	
	private float cameraMaxX;
	private float cameraMinX;
	
	public float panSpeed = -1;
	
	
	void Start()
	{
		// A depth of -z reaches the z=0 plane when the camera sits at negative z, so the corners
		// are taken on that plane.
		topRight = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, -transform.position.z));
		bottomLeft = camera.ScreenToWorldPoint(new Vector3(0, 0, -transform.position.z));
		
		cameraMaxX = topRight.x;
		cameraMaxY = topRight.y;
		
		cameraMinX = bottomLeft.x;
		cameraMinY = bottomLeft.y;
	}
	
	
	void Update () {
		
		//Panning
		
		if (Input.GetMouseButton(0))
		{
			// With the default panSpeed of -1, the camera moves against the mouse, so the map
			// follows the drag.
			float mouseX = Input.GetAxis("Mouse X") * panSpeed;
			float mouseY = Input.GetAxis("Mouse Y") * panSpeed;
			transform.Translate(mouseX, mouseY, 0);
		}
			
		//Zooming
			
	    if (Input.GetAxis ("Mouse ScrollWheel") > 0f && Camera.main.orthographicSize > minZoom) {
			// Steps of 0.5, the last one stopping at minZoom.
			Camera.main.orthographicSize = Mathf.Max(minZoom, Camera.main.orthographicSize - 0.5f);
		}
		
		// Scrolling back zooms out in 0.5 steps, the last step stopping at maxZoom.
		if (Input.GetAxis ("Mouse ScrollWheel") < 0f && Camera.main.orthographicSize < maxZoom) {
			Camera.main.orthographicSize = Mathf.Min(maxZoom, Camera.main.orthographicSize + 0.5f);
		}
		
		//Bound Pan
		
		topRight = camera.ScreenToWorldPoint(new Vector3(camera.pixelWidth, camera.pixelHeight, -transform.position.z));
		bottomLeft = camera.ScreenToWorldPoint(new Vector3(0, 0, -transform.position.z));
		
		// The overshoot is subtracted: if topRight.x is 12 and cameraMaxX is 10, the camera moves
		// 2 units left.
		if (topRight.x > cameraMaxX) {	
			transform.position = new Vector3(transform.position.x-(topRight.x-cameraMaxX), transform.position.y, transform.position.z);
		}
		
		if (topRight.y > cameraMaxY) {
			transform.position = new Vector3(transform.position.x, transform.position.y-(topRight.y-cameraMaxY), transform.position.z);
		}
		
		if (bottomLeft.x < cameraMinX) {
			transform.position = new Vector3(transform.position.x+(cameraMinX-bottomLeft.x), transform.position.y, transform.position.z);
		}
		
		if (bottomLeft.y < cameraMinY) {
			transform.position = new Vector3(transform.position.x, transform.position.y+(cameraMinY-bottomLeft.y), transform.position.z);
		}
	}
}
