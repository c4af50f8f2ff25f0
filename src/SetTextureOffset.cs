/*
 * FindObjectColor slides the first material's main texture horizontally by gravity: up 0.2, down
 * 0.4, left 0, right 0.6, and zero 0.8. y is tested before x, so (1, 1) counts as up.
 */
using UnityEngine;

public class SetTextureOffset : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	
	private void FindObjectColor(Vector3 newGravity)
	{
		Renderer objectRenderer = renderer;
		Vector2 newMat = Vector2.zero;
		
		float matSize = 0.2f;
		

		if(newGravity.y > 0){
		//up
			newMat.x = matSize;

		}else if(newGravity.y < 0){
		//down
			newMat.x = matSize * 2;
		
		}else if(newGravity.x < 0){
		//left
			newMat.x = 0;
		
		}else if(newGravity.x > 0){
		//right
			newMat.x = matSize * 3;
		
		}else{
			newMat.x = matSize * 4;
		}
		
		objectRenderer.materials[0].SetTextureOffset("_MainTex", newMat);

	}
}
