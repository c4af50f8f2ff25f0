/*
 * Returns a copy of a vector with only z replaced.
 */
using UnityEngine;
using MoreLinq;

static class PritavikUtils 
{

	public static Vector3 SetVectorZ(Vector3 baseVector,float newZ)
	{
		Vector3 _newVector = baseVector;
		_newVector.z = newZ;
		return _newVector;
	}
	
}
