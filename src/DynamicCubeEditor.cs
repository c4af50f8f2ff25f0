/*
 * Resizes editor arrow objects from slider values. SetValueX and SetValueY forward the value as a
 * start-scale message to other components on the same object, then stretch the arrows and match an
 * optional box collider to the first arrow's scale. Awake records each arrow's starting x scale,
 * so every later scale is a base plus an offset and repeated calls do not compound.
 */
using UnityEngine;

public class DynamicCubeEditor : MonoBehaviour {

	public GameObject top;
	public GameObject bottom;
	public GameObject left;
	public GameObject right;
	public GameObject center;
	public GameObject topLeft;
	public GameObject topRight;
	public GameObject botLeft;
	public GameObject botRight;
	public GameObject arrows;
	public GameObject arrows2;
	public GameObject arrows3;
	public float sliderScaleX;
	public float sliderScaleY;
	
	public GameObject[] sideWalls;
	public GameObject[] topWalls;
	
	public float maxScale = 10;
	public float modelScaleMod = 14.74f;
	public float textureScaleMod = 8;
	public float textureScaleMod2 = 8;

	public bool scaleInY;
	BoxCollider col;
	float startColY;
	public BoxCollider boxCollider;
	public float xMod;

	public float arrow1BaseScale = 2.5f;
	public float arrow2BaseScale = 1;
	public float arrow3BaseScale = 1;
	
	void Awake()
	{
		if(arrows)
			arrow1BaseScale = arrows.transform.localScale.x;
		if(arrows2)
			arrow2BaseScale = arrows2.transform.localScale.x;
		if(arrows3)
			arrow3BaseScale = arrows3.transform.localScale.x;
	}
	// Use this for initialization
	void Start () {
	
		col = GetComponent<BoxCollider>();
		if(col)
			startColY = col.size.y;
		// The arrows take the tag of their grandparent, so arrows must have a parent that itself
		// has a parent.
		arrows.tag = arrows.transform.parent.parent.tag;
	}
	void SetValueY(float val)
	{
		gameObject.SendMessage("SetStartScaleY", val, SendMessageOptions.DontRequireReceiver);
		OnScaleY(val);
	}
	void SetValueX(float val)
	{
		gameObject.SendMessage("SetStartScaleX", val, SendMessageOptions.DontRequireReceiver);
		OnScaleX(val);
	}
	/// <summary>
	/// With maxScale 10, val 0.5 and dir -1, y becomes -5; x and z are kept.
	/// </summary>
	Vector3 ModifyPositionY(float val, Vector3 curPos, int dir)
	{
		Vector3 temp = curPos;
		temp.y = val*(maxScale*dir);
		return temp;
	}
	Vector3 ModifyPositionX(float val, Vector3 curPos, int dir)
	{
		Vector3 temp = curPos;
		temp.x = val*(maxScale*dir);
		return temp;
	}
	void OnScaleY(float val)
	{
		sliderScaleY = val;
		Vector3 tempVec = arrows.transform.localScale;
		// The base here is the x scale that Awake read. With a base of 2.5 and val 1, the y scale
		// becomes 3.5.
		tempVec.y = arrow1BaseScale + val;
		arrows.transform.localScale = tempVec;
		if(boxCollider)
		{
			boxCollider.size = arrows.transform.localScale;
		}
	}

	
	void OnScaleX(float val)
	{
		sliderScaleX = val;
		Vector3 tempVec = Vector3.zero;
		if(arrows)
		{
			tempVec = arrows.transform.localScale;
			tempVec.x = arrow1BaseScale + val;
			arrows.transform.localScale = tempVec;
		}
		
		
		if(arrows2)
		{
			tempVec = arrows2.transform.localScale;
			// The second and third arrows grow faster than the first: with textureScaleMod2 8 and
			// val 0.5 they gain 4, while the first gains 0.5.
			tempVec.x = arrow2BaseScale + val*textureScaleMod2;
			arrows2.transform.localScale = tempVec;
		}
		
		if(arrows3)
		{
			tempVec = arrows3.transform.localScale;
			tempVec.x = arrow3BaseScale + val*textureScaleMod2;
			arrows3.transform.localScale = tempVec;
		}
		if(boxCollider)
		{
			// The collider follows only the first arrow's scale.
			boxCollider.size = arrows.transform.localScale;
		}
	}
}
