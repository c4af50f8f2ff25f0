/*
 * On the first robot contact with its trigger, plays hit sounds, hides or shows the assigned
 * objects, and explodes an optional fracture at the robot's position. It then spins the robot out
 * and spawns an optional effect.
 */
using UnityEngine;

public class BreakObjectTrigger : MonoBehaviour {
	
	bool hasBeenTriggered;
	
	public GameObject removeObject;
	public GameObject replaceObject;
	public FracturedObject fracture;
	public ParticleSystem effect;
	public AudioClip sfx;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		hasBeenTriggered = false;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(!hasBeenTriggered && col.CompareTag("Robot"))
		{
			// The flag is set before any effects, so later trigger entries are ignored.
			hasBeenTriggered = true;
			Managers.Robot.robotSFX.PlayHit();
			if(sfx)
				Managers.Audio.Play(sfx, 1);
			if(removeObject)
				removeObject.SetActive(false);
			if(replaceObject)
				replaceObject.SetActive(true);
			if(fracture)
				fracture.Explode(col.transform.position, 70);
			
			Managers.Robot.RobotSpinOut();
			
			if(effect)
				Managers.Effects.SpawnEffect(effect, 
				                                transform.position, 
				                                Quaternion.identity);
			
		}
	}
}
