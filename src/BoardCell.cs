/*
 * A board cell holding one BoardObject parented under it. Swap and CollapseObject move objects
 * between cells by reparenting and exchanging mObject references, then have each moved object
 * recentre and recolour its cell's background. Swap then asks GameBoard to check both cells for
 * matches.
 */
using UnityEngine;

public class BoardCell : MonoBehaviour
{
	public BoardObject mObject;
	public GameObject mArt;
	public CellID mID;
	public Renderer mBgMat;
	public float cellSize = 1;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void Swap(BoardCell bc)
	{
		// Swap does nothing unless both cells hold an object.
		if(!bc.mObject || !mObject)
			return;
		
		mObject.transform.parent = bc.transform;
		bc.mObject.transform.parent = transform;
		BoardObject other = bc.mObject;
		bc.mObject = mObject;
		mObject = other;
		mObject.GoToCenter();
		bc.mObject.GoToCenter();
		
		mObject.BroadcastMessage("MatchColorToBG");
		bc.mObject.BroadcastMessage("MatchColorToBG");
		GameBoard.Instance.StartMatchCheck(this, bc);
	}
	
	public void CollapseObject(BoardCell oldCell, float time)
	{
		mObject = oldCell.mObject;
		mObject.transform.parent = transform;
		oldCell.mObject = null;
		mObject.BroadcastMessage("MatchColorToBG");
		mObject.GoToCenterCollapse(time);
	}
	
	public void Matched(int matchLength)
	{
		mObject.Matched(matchLength);
	}
	
	public void SetBGColor(Color clr)
	{
		mBgMat.material.color = clr;
	}

}
