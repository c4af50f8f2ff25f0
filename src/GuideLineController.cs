/*
 * Draws an aiming line from the robot toward the pointer, with an end sprite, coloured by speed
 * from a gradient. StartLine arms it, and the first UpdateSpeed call then shows the line and
 * sprite. Each UpdateSpeed call redraws from the current mouse position. EndGuideLine shows the
 * aim cursor at the last touch, hides the power bar and starts Retract, which shortens the line
 * one unit per frame.
 */
using UnityEngine;
using System.Collections;

public class GuideLineController : MonoBehaviour {
	
	public LineRenderer line;
	public GameObject endSprite;
	
	public TestProgress powerBar;
	
	
	
	public Color startColor;
	private Color baseColor;
	private Color newColor;
	
	public GameObject Aimer;
	
	private Vector3 end = new Vector3();
	private Vector3 lastTouch;
	
	private Animation anim;
	private AnimationState animState;
	
	
	
	private bool hasStarted;
	
	public Gradient gradient;
	
	void Awake()
	{
		line.gameObject.SetActive(false);
		endSprite.SetActive(false);
		
		newColor = baseColor = startColor;
	}
	
	public void StartLine()
	{
		hasStarted = false;
		
	}
	
	public void UpdateSpeed (float spd)
	{
	
		if(!hasStarted)
		{
			hasStarted = true;
			line.gameObject.SetActive(true);
			endSprite.SetActive(true);
		}
		
		Vector3 robotPos = Managers.Robot.transform.position;

		
		
		// Distance from the camera to the robot's plane, so ScreenToWorldPoint places the touch at
		// the robot's depth.
		float dist = robotPos.z - Managers.Cam.Cam3d.transform.position.z;
		end = Managers.Cam.Cam3d.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, dist));
		end.z = robotPos.z;
		lastTouch = end;
		

		
		end.z = robotPos.z;
		Vector3 testNorm = robotPos - end;
		// The end moves 2 units farther from the robot and the start moves 1.1 units toward the
		// touch, so the line begins just clear of the robot and reaches past the pointer.
		end -= testNorm.normalized * 2.0f;
		
		robotPos -= testNorm.normalized * 1.1f;
		
		// Vector2.Distance ignores z. The texture repeats 0.42 times per unit, so a 10 unit line
		// tiles 4.2 times and the pattern keeps its size.
		float vec = Vector2.Distance(robotPos, end);
		
		line.SetPosition(1, end);
		line.SetPosition(0, robotPos);
		
		endSprite.transform.LookAt(robotPos, Vector3.back);
		
		endSprite.transform.position = end;

		
		baseColor = startColor;
		
		line.renderer.material.SetTextureScale("_MainTex", new Vector2(vec * 0.42f, 1));
		
		newColor = baseColor;
		newColor.g = baseColor.g - (spd * 0.017f);
		
		
		// Maps speed 12 to 0 and speed 42 to 1, so a speed of 27 picks the gradient's middle; this
		// gradient colour is the one applied.
		float gradientTime = (spd - 12f) / 30f; // SPEED / MAX SPEED
		
		
		newColor = gradient.Evaluate(gradientTime);
		
		line.SetColors(newColor, newColor);
		
		endSprite.GetComponentInChildren<Renderer>().material.color = newColor;
		
	}
	
	public void EndGuideLine()
	{
	

		Managers.GUIM.aimCursor.gameObject.SetActive(true);
		Managers.GUIM.UpdateCursorPosition(lastTouch);
		
		//turn off powerbar
		powerBar.gameObject.SetActive(false);

		StartCoroutine(Retract());
	}
	
	
	private IEnumerator Retract()
	{
		// Uses this object's position as the robot end of the line.
		Vector3 robotPos = transform.position;
		robotPos.z = end.z;		
		
		Vector3 testNorm = robotPos - end;
		// Moves the end one unit toward the robot each frame. A 5.2 unit line goes 4.2, 3.2, 2.2,
		// 1.2, 0.2, and then stops.
		end += testNorm.normalized;
		
		line.SetPosition(1, end);
		line.SetPosition(0, robotPos);
		endSprite.transform.position = end;
		
		float vec = Vector2.Distance(robotPos, end);
		line.renderer.material.SetTextureScale("_MainTex", new Vector2(vec * 0.42f, 1));
		
		yield return new WaitForEndOfFrame();
		
		if(vec > 0.5)
		{
			StartCoroutine(Retract());
		}
		else
		{
			// Only the end sprite is hidden; the line object stays active.
			endSprite.SetActive(false);
		}

	}
	
}
