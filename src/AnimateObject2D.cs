/*
 * Plays a sprite flip-book: each step names the sprite baseName plus animSeq[frameIndex] and holds
 * it for frameTime. It then starts a new coroutine for the next entry, and wraps frameIndex back
 * to 0 when loop is set.
 */
using UnityEngine;
using System.Collections;

public class AnimateObject2D : MonoBehaviour {
	
	public UISprite sprite;
	
	public string[] animSeq = { "1", "2", "1" };
	public string baseName = "robot_A_0";
	public float frameTime = 0.5f;
	public bool loop = true;
	int frameIndex = 0;
	
	// Use this for initialization
	void Start () {
		sprite = gameObject.GetComponent<UISprite>();

	}
	
	void Play(){
		SpriteAnimation();
	}
	
	void SpriteAnimation()
    {
        StartCoroutine(StartSpriteAnimation());
    }

    IEnumerator StartSpriteAnimation()
    {	
		sprite.spriteName = baseName + animSeq[frameIndex];
		sprite.MakePixelPerfect();

        // Timed on realtimeSinceStartup, so frames keep advancing even when Time.timeScale is 0.
        float pauseEndTime = Time.realtimeSinceStartup + frameTime;

        while (Time.realtimeSinceStartup < pauseEndTime)
        {

            yield return 0;

        }
		frameIndex ++;
		
        if (frameIndex < animSeq.Length)
        {
            StartCoroutine(StartSpriteAnimation());
        }else if(loop){
			frameIndex = 0;
			StartCoroutine(StartSpriteAnimation());
		}
		
    }
}
