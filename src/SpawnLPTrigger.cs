/*
 * Calls SpawnLevelObject on the LevelGenerator tagged LevelGen when the robot enters this trigger,
 * and the triggered flag then blocks any repeat call.
 */
using UnityEngine;
using System.Collections;

public class SpawnLPTrigger : MonoBehaviour {

    private bool triggered;

    private LevelGenerator generator;
	// Use this for initialization
	void Start () {
        // Requires a scene object tagged LevelGen that has a LevelGenerator component.
        generator = GameObject.FindWithTag("LevelGen").GetComponent<LevelGenerator>();
	}

    void OnTriggerEnter(Collider col)
    {
		if(col.gameObject.GetComponent<RobotController>() && col.transform.tag == "Robot" && !triggered){
			triggered = true;
            generator.SpawnLevelObject();
        }
    }

    IEnumerator DelayReset()
    {

        yield return new WaitForSeconds(1.1f);
        triggered = false;
    }
}
