using UnityEngine;

/// <summary>
/// Builds a flat ring segment from startAngle to endAngle into its mesh, as a timer dial.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
public class BuildCircleMesh : MonoBehaviour {
	
	public float startAngle = 0f;
	public float endAngle = 360f;
	public float radius = 1f;
	public int segments = 32;
	
	void Update() {
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = new Vector3[segments + 2];
		for (int i = 0; i <= segments; i++) {
			float a = Mathf.Lerp(startAngle, endAngle, (float)i / segments) * Mathf.Deg2Rad;
			vertices[i + 1] = new Vector3(Mathf.Sin(a), Mathf.Cos(a), 0) * radius;
		}
		mesh.vertices = vertices;
	}
}
