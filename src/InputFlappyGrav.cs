/*
 * Drives a one-button gravity-flip minigame: each mouse click reverses the robot's gravity, and
 * the first click also launches it sideways. Bounce, which FlappyController calls on pad or wall
 * hits, raises the score, moves the two bounce pads and the center platform to random heights, and
 * shrinks the pads. ResetGame restores the robot, score, pad size and pad positions.
 */
using UnityEngine;

public class InputFlappyGrav : MonoBehaviour {
	public Transform robot;
	Gravity gravity;
	public Rigidbody robotRigid;
	bool isGravityDown = true;
	bool hasStarted = false;
	float gravityVel = 80f;
	float xVel = 14f;
	Vector3 startPos;
	
	public Rigidbody bouncePadLeft;
	public Rigidbody bouncePadRight;
	public Rigidbody centerPlatform;
	
	float bouncePadStartSize = 1.3f;
	float bpMoveRange = 8.0f;
	
	float bpSizeMod;
	float minBPSize = 0.9f;
	
	int score;
	public TextMesh scoreText;
	
	// Use this for initialization
	void Start () {
		gravity = robot.GetComponent<Gravity>();
		robotRigid = robot.GetComponent<Rigidbody>();	
		startPos = robot.position;
		
		SetBouncePadSize(bouncePadStartSize);
	}
	
	public void ResetGame() {
		robotRigid.velocity = Vector3.zero;
		robot.position = startPos;
		
		// Gravity is set to the zero vector, so the robot stays at its start position until the
		// next click.
		gravity.SetGravity(Vector3.zero, false);
		
		hasStarted = false;
		isGravityDown = true;
		
		bpSizeMod = 0f;
		
		score = 0;
		scoreText.text = score.ToString("n0");
		
		SetBouncePadSize(bouncePadStartSize);
		ResetBouncePads();
	}
	
	public void IncreaseScore() {
		score++;
		scoreText.text = score.ToString("n0");
	}
	
	public void Bounce() {
		
		UpdateBouncePadPositions();
		
		IncreaseScore();
		// Pads start at size 1.3 and shrink by 0.05 per bounce; the shrink is capped at 0.9 in
		// total, so the size never drops below 0.4.
		bpSizeMod += 0.05f;
		if (bpSizeMod > minBPSize) {
			bpSizeMod = minBPSize;
		}
		
		SetBouncePadSize(bouncePadStartSize - bpSizeMod);
	}
	
	public void SetBouncePadSize(float size) {
		bouncePadLeft.SendMessage("SetZoneScale", size);
		bouncePadRight.SendMessage("SetZoneScale", size);
	}
	
	public void ResetBouncePads() {
		// Running tweens are killed first so they cannot keep moving the pads once the reset
		// tweens start.
		Go.killAllTweensWithTarget(bouncePadLeft.transform);
		Go.killAllTweensWithTarget(bouncePadRight.transform);
		Go.killAllTweensWithTarget(centerPlatform.transform);
		
		Vector3 bouncePadPosition = bouncePadLeft.position;
		bouncePadPosition.y = 0f;
		
		bouncePadLeft.transform.positionTo(0.5f, bouncePadPosition, false);
		
		bouncePadPosition = bouncePadRight.position;
		bouncePadPosition.y = 0f;
		bouncePadRight.transform.positionTo(0.5f, bouncePadPosition, false);
		
		bouncePadPosition = centerPlatform.position;
		bouncePadPosition.y = 0f;
		centerPlatform.transform.positionTo(0.2f, bouncePadPosition, false);
	}
	
	public void UpdateBouncePadPositions() {
		// Each pad gets its own random height within ±8; the center platform's range is skewed,
		// from -5.6 to 4.8.
		float nextPos = Random.Range(-bpMoveRange, bpMoveRange);
		
		Vector3 bouncePadPosition = bouncePadLeft.position;
		bouncePadPosition.y = nextPos;
		
		bouncePadLeft.transform.positionTo(0.5f, bouncePadPosition, false);
		
		nextPos = Random.Range(-bpMoveRange, bpMoveRange);
		
		bouncePadPosition = bouncePadRight.position;
		bouncePadPosition.y = nextPos;
		bouncePadRight.transform.positionTo(0.5f, bouncePadPosition, false);
		
		nextPos = Random.Range(-bpMoveRange * 0.7f, bpMoveRange * 0.6f);
		
		bouncePadPosition = centerPlatform.position;
		bouncePadPosition.y = nextPos;
		centerPlatform.transform.positionTo(0.3f, bouncePadPosition, false);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			
			if (!hasStarted) {
				robotRigid.velocity = new Vector3(-xVel, 0f, 0f);
				hasStarted = true;
			}
			
			// The flag flips before it is read, so the first click, which starts from true, sets
			// gravity along -y.
			isGravityDown = !isGravityDown;
			
			if (isGravityDown) {
				gravity.SetGravity(new Vector3(0f, gravityVel, 0f), true);
			} else {
				gravity.SetGravity(new Vector3(0f, -gravityVel, 0f), true);
			}
		}
	}
}
