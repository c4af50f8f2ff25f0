/*
 * Holds the end points of one aim-guide segment, plus its ray, its renderer and two flags.
 */
using UnityEngine;

public class LineSegment {
	public Vector3 startPos;
	public Vector3 endPos;
	public Ray ray;
	public LineRenderer line;
	public bool lastIndex;
	public bool isUsed;
	
	public void SetLineSegment(Vector3 start, Vector3 end, LineRenderer rLine){
		startPos = start;
		endPos = end;
		line = rLine;
	}
}
