using UnityEngine;

/// <summary>
/// Routes the robot's trigger and collision events to the mini-game input and score.
/// </summary>
public class FlappyController : MonoBehaviour {
	int score = 0;
	public InputFlappyGrav input;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col) {
		// "LETrigger" zones score directly; any other trigger counts as a bounce.
		if (col.CompareTag("LETrigger")) {
			input.IncreaseScore();
		} else {
			//robot hit a bounce pad or the wall
			Bounced();
		}
		
	}
	
	/// <summary>
	/// Any solid collision, unlike a trigger, ends the run.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		ResetGame();
	}
	
	void Bounced() {
		score++;
		input.Bounce();
		
		print ("Score " + score);
	}
	
	void ResetGame() {
		score = 0;
		input.ResetGame();
	}
}
