/*
 * Picks a texture column from the gravity setting by shifting the first child renderer's main
 * texture offset in steps of 0.2, and returns the matching colour.
 */
using UnityEngine;

public class SetMaterialOffset : MonoBehaviour {
public LEGravity gravity;
	
	void Start () {
		FindObjectColor();
	}	
	
	public Color FindObjectColor(){
		
		Renderer rend = gameObject.GetComponentInChildren< Renderer>();
		Vector2 offset = Vector2.zero;
		float texSize = 0.2f;
		Color color;
		
		// Blue uses offset 0, red 0.2, green 0.4 and yellow 0.6; any other value uses 0.8 with
		// white.
		if(gravity == LEGravity.RED_UP){
			offset.x = texSize;
			color = Color.red;
		}else if(gravity == LEGravity.GREEN_DOWN){
			offset.x = texSize * 2;
			color = Color.green;
		}else if(gravity == LEGravity.BLUE_LEFT){
			offset.x = 0f;
			color = Color.blue;
		}else if(gravity == LEGravity.YELLOW_RIGHT){
			offset.x = texSize * 3;
			color = Color.yellow;
		}else{
			offset.x = texSize * 4;
			color = Color.white;
		}
		
		rend.materials[0].SetTextureOffset("_MainTex",offset);
	    return color;
	}
}
