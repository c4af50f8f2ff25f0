/*
 * Sets one material's texture offset on this renderer to x 0.5, both at Start and whenever
 * SetUvRed is called, but only while the renderer is enabled.
 */
using UnityEngine;

public class ModUvs : MonoBehaviour
{
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	Vector3 uvOffset = Vector3.zero;
	
	void Start()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		
		uvOffset.x = .5f;

		if(renderer.enabled)
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
	}
	
	void SetUvRed()
	{
		uvOffset.x = .5f;
		if(renderer.enabled)
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
	}
}
