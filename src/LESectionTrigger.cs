/*
 * Asks the level generator for one new random section the first time a collider carrying a
 * RobotController and tagged Robot enters this trigger; later entries are ignored.
 */
using UnityEngine;

public class LESectionTrigger : MonoBehaviour
{

    bool triggered = false;
    LELevelGenerator generator;

    // Use this for initialization
    void Start()
    {
        generator = FindObjectOfType(typeof(LELevelGenerator)) as LELevelGenerator;

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<RobotController>() && col.transform.tag == "Robot" && !triggered)
        {
            triggered = true;
            generator.GenerateRandomSection();
            print("TRIGGERED");
        }

    }
}
