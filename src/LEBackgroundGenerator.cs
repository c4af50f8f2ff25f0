/*
 * Keeps two background transforms leapfrogging downward as trigger IDs arrive: ID 0 puts BG_2 one
 * gap below BG_1, and ID 1 puts BG_1 one gap below BG_2. GenerateRandomPath lays out a jittered
 * line of star pickups and places a portal spawner at its last interior point.
 */
using UnityEngine;
using System;

public class LEBackgroundGenerator : MonoBehaviour {
    
    public Transform BG_1;
    public Transform BG_2;
    public Transform StarBit;
    public Transform LPSpawner;

	private Vector2 spawnRange;

    // Level generation vars
    private static int INDEX_BG_1 = 0;
    private static int INDEX_BG_2 = 1;
    private static int INDEX_BG_3 = 2;
	private static int INDEX_GSTACK = 6;

    // Preload distance
    private float objectSpawnDistance = 110f;

    private static float currentBGIndex = 0;
    private static float currentBGDistanceX = 0;

    private GameObject robot;
    private float timePassed = 0;
    private bool updateTime = false;

    // LEvel peice holders
    private BonusLevelPrefab prevLevelPiece;

    int nextDifficultyRamp = 250;
    Difficulty currentMaxDifficulty;
    public static int numGeneratedObs;

	#region Level Path Gen
	// Random Level Path Vars
	Vector3[] path;
	Vector3 rootPosition;
	int pointCount = 8;
	float pathLength = 40f;
	float pointDeviation = 2f;
	#endregion

    // Use this for initialization
    void Start()
    {
        timePassed = 0;
        currentBGIndex = 0;
        // The gap comes from the y positions at start. For example, BG_1 at y 0 and BG_2 at y -50
        // give 50, so ID 1 then moves BG_1 to -100 and a later ID 0 moves BG_2 to -150.
        currentBGDistanceX = (BG_1.position.y - BG_2.position.y);
        robot = Managers.Robot.gameObject;
        updateTime = false;

		QualitySettings.shadowDistance = 80f;
    }

    public void UpdateBG(int id)
    {
        updateTime = true;

        if (id == INDEX_BG_1)
        {
            BG_2.position = new Vector3(BG_2.position.x, BG_1.position.y - currentBGDistanceX, BG_2.position.z);
        }
        else if (id == INDEX_BG_2)
        {
            BG_1.position = new Vector3(BG_1.position.x, BG_2.position.y - currentBGDistanceX, BG_1.position.z);
        }
        else if (id == INDEX_BG_3)
        {

        }
    }

    void GenerateRandomPath(Vector3 pos)
    {

		rootPosition = pos;
		
		// Holds the root, pointCount interior points and an end point. With 8 points over 40 units
		// the step is 5, so interior x runs from root+5 to root+40 with y within ±2 of the root
		// and z 0, and the end point sits at root+45.
		path = new Vector3[pointCount + 2];
		
		//initalize the game object values
		float increment = pathLength / pointCount;
		
		// Set root point
		path[0] = rootPosition;
		
		// End portal position
		path[pointCount + 1] = new Vector3(rootPosition.x + (pathLength + increment), rootPosition.y, rootPosition.z);
		
		for(int i = 1; i < pointCount + 1; i++)
		{
			// Random path point
			var targetY = rootPosition.y + UnityEngine.Random.Range(-pointDeviation, pointDeviation);
			var targetX = (rootPosition.x + increment * i);
			
			path[i] = new Vector3(targetX, targetY, 0);
			
			// Place a star
            Instantiate(StarBit, path[i], StarBit.rotation);
		}

        // Sync up the portal Y
        var newPos = path[pointCount];
        newPos.y = LPSpawner.position.y;

        Instantiate(LPSpawner,
        	newPos,
                LPSpawner.rotation);
    }


}
