/*
 * A board piece tied to one gravity direction; on start it sets its texture offset and tint from
 * that direction and sends the tint to its parent cell's background. When matched it scores and
 * dims, and after 0.2 s it adds the score, spawns a loose GravityCube pushed toward negative z,
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class BoardGCube : BoardObject
{

	public LEGravity gravity;
	public GravityCube cubePF;

	Color theColor;
	

	// Use this for initialization
	void Start ()
	{

		FindObjectColor();
		MatchColorToBG();
	}
	
	/// <summary>
	/// Maps gravity to a horizontal texture offset in steps of matSize (left 0, up 0.2, down 0.4,
	/// right 0.6, any other value 0.8) and to a colour that is then halved and given alpha 0.8.
	/// </summary>
	public Color FindObjectColor()
	{
		Renderer objectRenderer = gameObject.GetComponentInChildren<Renderer>();
		Vector2 newMat = Vector2.zero;
		
		float matSize = 0.2f;
		

		if(gravity == LEGravity.RED_UP)
        {
		//up
			newMat.x = matSize;
			theColor = Managers.Global.colorGravityUp;

        }
        else if (gravity == LEGravity.GREEN_DOWN)
        {
		//down
			newMat.x = matSize * 2;
			theColor = Managers.Global.colorGravityDown;
		
		}
        else if (gravity == LEGravity.BLUE_LEFT)
        {
		//left
			newMat.x = 0;
			theColor = Managers.Global.colorGravityLeft;
		
		}
        else if (gravity == LEGravity.YELLOW_RIGHT)
        {
		//right
			newMat.x = matSize * 3;
			theColor = Managers.Global.colorGravityRight;
		
		}else{
			newMat.x = matSize * 4;
			theColor = Color.white;
		}
		
		theColor = theColor / 2;
		theColor.a = 0.8f;
		
		objectRenderer.materials[0].SetTextureOffset("_MainTex", newMat);
		
		return theColor;

	}
	
	public void MatchColorToBG(){
		transform.parent.BroadcastMessage("SetBGColor", theColor);
	}
	
	public override void Matched(int matchLength)
	{
		// For example, chain loops 1, match length 3 and base score 10 give (1 + 3) * 10 = 40.
		multipliedScore = (GameBoard.Instance.mChainLoops + matchLength) * mBaseScore;
		
		// The flag keeps a repeat match from starting a second exit.
		if(!isAnimatingOut)StartCoroutine(AnimateOut());
		

	}
	
	public IEnumerator AnimateOut(){
		
		isAnimatingOut = true;
		
		Renderer r = gameObject.GetComponentInChildren<Renderer>();
		r.material.color = r.material.color / 2;
		
		yield return new WaitForSeconds(0.2f);
		
		GameScore.Instance.IncreaseScore(multipliedScore);
		
		GravityCube gc = Instantiate(cubePF, transform.position, transform.rotation) as GravityCube;
		gc.rigidbody.constraints = RigidbodyConstraints.None;
		gc.rigidbody.AddForce(new Vector3(0, 0, -2.5f), ForceMode.VelocityChange);
		
		if(destroyEffect)
		{
		    Instantiate(destroyEffect, transform.position, Quaternion.identity);
		}
		
		if(gameObject)
		{
		    Destroy(gameObject);
		}
	}
}
