/*
 * Gravity cube in the editor whose LEGravity value picks both a texture offset and a colour.
 * Tapping it clones the cube one step opposite the direction its gravity points. The static
 * prevGravity lets a WHITE_NONE cube repeat the last step taken by any cube.
 */
using UnityEngine;

public class LEGravityCube : LEObject 
{
	public LEGravity gravity;
	public bool isTNT = false;
	
	void Start () 
	{
		FindObjectColor();
	}
	
	public void SetStartGravity(LEGravity newGravity)
	{
		gravity = newGravity;
		FindObjectColor();
	}
	
	/// <summary>
	/// Shifts the main texture sideways in steps of 0.2: blue 0, red 0.2, green 0.4, yellow 0.6 and
	/// anything else 0.8. The returned colour matches the case taken.
	/// </summary>
	public Color FindObjectColor()
	{
		Renderer cubeRenderer = gameObject.GetComponentInChildren<Renderer>();
		
		Vector2 offset = Vector2.zero;
		float mod = 0.2f;
		
		Color retval;
		
		if(gravity == LEGravity.RED_UP)
		{
			offset.x = mod;
			retval = Color.red;
		}
		else if(gravity == LEGravity.GREEN_DOWN)
		{
			offset.x = mod*2;
			retval = Color.green;
		}
		else if(gravity == LEGravity.BLUE_LEFT)
		{
			offset.x = 0;
			retval = Color.blue;
		}
		else if(gravity == LEGravity.YELLOW_RIGHT)
		{
			offset.x = mod*3;
			retval = Color.yellow;
		}
		else
		{
			offset.x = mod*4;
			retval = Color.white;
		}
		
		// Reading materials gives this renderer its own material instances, so only this cube's
		// offset changes.
		cubeRenderer.materials[0].SetTextureOffset("_MainTex", offset);
		
		return retval;
	}
	
	/// <summary>
	/// Shared by every LEGravityCube; it holds the offset used by the latest tap.
	/// </summary>
	static Vector3 prevGravity;
	void OnTap()
	{
		GameObject newObject = Instantiate(gameObject) as GameObject;

        LEDragDropSurface dropSurface = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;

        newObject.transform.parent = dropSurface.transform;
		
		// Instantiate copies this cube's position, and the clone is then moved by mod below.
		newObject.name = gravity.ToString() + newObject.GetInstanceID();
		
		Vector3 mod = new Vector3();
		float moveDist = 1.21f;
		// The clone moves 1.21 units in its local space, opposite to the gravity; a BLUE_LEFT
		// cube, for example, gets a clone at +1.21 on x.
		switch(gravity)
		{
		case LEGravity.BLUE_LEFT:
			mod = new Vector3(moveDist, 0, 0);
			break;
		case LEGravity.GREEN_DOWN:
			mod = new Vector3(0, moveDist, 0);
			break;
		case LEGravity.RED_UP:
			mod = new Vector3(0, -moveDist, 0);
			break;
		case LEGravity.YELLOW_RIGHT:
			mod = new Vector3(-moveDist, 0, 0);
			break;
		case LEGravity.WHITE_NONE:
			// Reuses the last tap's offset. Before any tap it is zero, so the clone sits on top of
			// this cube.
			mod = prevGravity;
			break;
		}
		
		prevGravity = mod;
		newObject.transform.Translate(mod);
	}
}
