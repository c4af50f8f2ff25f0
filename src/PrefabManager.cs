/*
 * Holds inspector references to effect prefabs, particle emitters and helper objects for other
 * code to reach, and finds the robot on request.
 */
using UnityEngine;


public class PrefabManager : MonoBehaviour {

	public UILabel spriteText;
	public Transform gainMoneyExplosion;
	public Transform starExplosion;
	public Transform ObjectExplosion;
	public Transform flickObject;
	public Transform crosshair;
	public Transform shootArrows;
	public Transform startExplotion;

	public Transform greenExplode;
	public Transform redExplode;
	public Transform blueExplode;
	public Transform yellowExplode;
	public Transform goldTrail;

	public Transform robotBomb;
	public Transform bulletGravity;

	public Transform rocketArrow;

	public Transform Manager;

	public ParticleEmitter psGravityUp;
	public ParticleEmitter psGravityDown;

	public Transform cannonFirePE;

	public ParticleEmitter psStarWarp;

	public GameObject levelConverter;
	public GuideLineController guideLineArrows;

	public RobotController theRobot;
	
	public void Awake()
	{
	}

	public RobotController GetRobot()
	{
		// Searches by the "Robot" tag on every call and caches the result in theRobot. With no
		// object tagged Robot, FindGameObjectWithTag returns null and the GetComponent call
		// throws.
		theRobot = GameObject.FindGameObjectWithTag("Robot").GetComponent<RobotController>();
		return theRobot;
	}

}
