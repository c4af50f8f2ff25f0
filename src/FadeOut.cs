/*
 * Fades this object out over 0.3 s of unscaled time by tweening a value from 1 to 0 into the alpha
 * of its sprite, or of its renderer's material when there is no sprite. The tween calls UpdateFade
 * and Deactivate by name, and the object is deactivated at the end.
 */
using UnityEngine;
using System.Collections;

public class FadeOut : MonoBehaviour {
	
	private UISlicedSprite fadeBG;
	private float startFade;
	private UISprite fadeSprite;
	
	// Use this for initialization
	void Start () {
		fadeSprite = GetComponent<UISprite>();
	}
	
	public void StartFadeOut(){
		Hashtable hash = iTween.Hash("from", 1f , "to", 0f, "time", 0.3f, "onupdate", "UpdateFade", "oncomplete", "Deactivate", 
			"ignoretimescale", true);
		iTween.ValueTo(gameObject, hash);
	}
	
	void UpdateFade(float newValue){
		if(fadeSprite){
			Color temp = fadeSprite.color;
			temp.a = newValue;
			fadeSprite.color = temp;
		}else{
			Color temp = gameObject.renderer.material.color;
			temp.a = newValue;
			gameObject.renderer.material.color = temp;
		}
	}
	
	void Deactivate(){
		gameObject.SetActive (false);
	}
	
	void SetColor(){
		if(fadeSprite){
			fadeSprite.color = Color.gray;
		}
	}
}
