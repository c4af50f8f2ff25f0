/*
 * On start, picks the android sprite name on Android and the ios name on every other platform,
 * then resizes the sprite to its pixel size.
 */
using UnityEngine;

public class SetIconForPlatform : MonoBehaviour {

	public string android;
	public string ios;
	public UISprite sprite;

	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.Android){
			sprite.spriteName = android;
			sprite.MakePixelPerfect();
		}else{		
			sprite.spriteName = ios;
			sprite.MakePixelPerfect();
		}
	}
}
