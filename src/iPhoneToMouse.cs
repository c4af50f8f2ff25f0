using UnityEngine;

/// <summary>
/// Reports mouse input in the shape of touches so touch code can run in the editor.
/// </summary>
public class iPhoneToMouse
{
	public struct MouseTouch
	{
		public Vector2 position;
		public iPhoneTouchPhase phase;
	}

	public int touchCount
	{
		
		get
		{
			// Returns 1 on the frame the button is released, so code reading touches still sees an
			// Ended phase.
			if(Input.GetMouseButton(0) || Input.GetMouseButton(1) ||
			   Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
				return 1;
			else
				return 0;
		}
	}
	
	public MouseTouch GetTouch(int ID)
	{
		MouseTouch p = new MouseTouch();
		p.position = Input.mousePosition;
		// touchCount counts either button as the one touch, so touch 0 is the right button when
		// the left one is not in use.
		if(ID == 0 && !Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0))
			ID = 1;

		if(Input.GetMouseButtonDown(ID))
		{
			p.phase = iPhoneTouchPhase.Began;
		}
		
		else if(Input.GetMouseButton(ID))
		{
			p.phase = iPhoneTouchPhase.Moved;
		}

		// Checked last so a press and release in the same frame reports Ended.
		if(Input.GetMouseButtonUp(ID))
		{
			p.phase = iPhoneTouchPhase.Ended;
		}

		return p;
	}
	
	
}
