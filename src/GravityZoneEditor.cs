/*
 * Stretches a gravity zone from one slider value. The top and bottom pieces move apart
 * symmetrically, the center model and trigger collider grow in y, and up to two arrow objects
 * rescale along x, y or both depending on the flags. SetZoneScale also sends the value as a
 * start-scale message and asks the arrows to refresh their texture scale. Each change ends with a
 * DoUpdate broadcast to the children.
 */
using UnityEngine;

public class GravityZoneEditor : MonoBehaviour {

	public GameObject top;
	public GameObject center;
	public GameObject bottom;
	public GameObject arrows;
	public GameObject arrows2;
	
	public float sliderScale;
	
	public float maxScale = 10;
	public float modelScaleMod = 14.74f;
	public float textureScaleMod = 8;
	
	public bool scaleInY;
	public bool scaleInBoth;
	
	BoxCollider col;
	float startColY;
	
	// Use this for initialization
	void Start () {

		col = GetComponent<BoxCollider>();
		// The collider's original height is kept so later sizes are computed from it and do not
		// compound.
		if(col)
			startColY = col.size.y;
	}
	void SetZoneScale(float val)
	{
		gameObject.SendMessage("SetStartScale", val, SendMessageOptions.DontRequireReceiver);
		OnSliderChange(val);
		if(arrows)
			arrows.SendMessage("UpdateTextureScale", SendMessageOptions.DontRequireReceiver);
	}
	void OnSliderChange(float val)
	{
		sliderScale = val;
		Vector3 tempVec = top.transform.localPosition;
		// With maxScale 10 and val 0.5, top sits at y 5 and bottom at y -5.
		tempVec.y = val*maxScale;
		top.transform.localPosition = tempVec;
		
		tempVec = bottom.transform.localPosition;
		tempVec.y = val*-maxScale;
		bottom.transform.localPosition = tempVec;
		
		tempVec = center.transform.localScale;
		tempVec.y = 1 + val*modelScaleMod;
		center.transform.localScale = tempVec;
		
		if(col)
		{
			Vector3 temp = col.size;
			// With startColY 2, textureScaleMod 8 and val 0.5, the collider height becomes 2 + 0.5
			// * 18 = 11.
			temp.y = startColY + val*(textureScaleMod + 10);
			col.size = temp;
		}
		
		if(arrows)
		{
			// scaleInY picks the main axis and scaleInBoth adds the other one. With val 0.5 and
			// textureScaleMod 8, each scaled axis becomes 5.
			if(scaleInY)
			{
				tempVec = arrows.transform.localScale;
				tempVec.y = 1 + val*textureScaleMod;
				arrows.transform.localScale = tempVec;
				
				if(scaleInBoth)
				{
					tempVec = arrows.transform.localScale;
					tempVec.x = 1 + val*textureScaleMod;
					arrows.transform.localScale = tempVec;
				}
			}
			else
			{
				tempVec = arrows.transform.localScale;
				tempVec.x = 1 + val*textureScaleMod;
				arrows.transform.localScale = tempVec;
				
				if(scaleInBoth)
				{
					tempVec = arrows.transform.localScale;
					tempVec.y = 1 + val*textureScaleMod;
					arrows.transform.localScale = tempVec;
				}
			}
		}
		
		if(arrows2)
		{
			if(scaleInY)
			{
				tempVec = arrows2.transform.localScale;
				tempVec.y = 1 + val*textureScaleMod;
				arrows2.transform.localScale = tempVec;
				
				if(scaleInBoth)
				{
					tempVec = arrows2.transform.localScale;
					tempVec.x = 1 + val*textureScaleMod;
					arrows2.transform.localScale = tempVec;
				}
			}
			else
			{
				tempVec = arrows2.transform.localScale;
				tempVec.x = 1 + val*textureScaleMod;
				arrows2.transform.localScale = tempVec;
				
				if(scaleInBoth)
				{
					tempVec = arrows2.transform.localScale;
					tempVec.y = 1 + val*textureScaleMod;
					arrows2.transform.localScale = tempVec;
				}
			}
		}
		
		transform.BroadcastMessage("DoUpdate", SendMessageOptions.DontRequireReceiver);
	}
}
