/*
 * Spawns bonus-level pieces ahead of the robot and leapfrogs two background pieces. Each
 * SpawnLevelObject call schedules the removal of the previous piece, raises the difficulty cap as
 * distance grows, and places a random large or small piece 110 units ahead of the robot at a
 * random height. UpdateBG moves one background behind the other, keeping the spacing measured in
 * Start.
 */
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    public BonusLevelPrefab[] LevelPieces;
    public BonusLevelPrefab[] LevelPieces_Bits;
    public Transform BG_1;
    public Transform BG_2;
    public Transform BG_3;
    public Transform StarBit;
    public Transform LPSpawner;

    Vector2 spawnRange;

    private static int INDEX_BG_1 = 0;
    private static int INDEX_BG_2 = 1;
    private static int INDEX_BG_3 = 2;
    private static int INDEX_GSTACK = 6;

    public static int numGeneratedObs = 0;

    private static float currentBGIndex;
    private static float currentBGDistanceX;

    private GameObject robot;
    private float timePassed;
    private bool updateTime;

    float objectSpawnDistance = 110;

    BonusLevelPrefab prevLevelPiece;

    private Vector3[] path;
    Vector3 rootPosition;

    Difficulty currentMaxDifficulty;
    /// <summary>
    /// The first ramp happens after 250 units of distance, and each later ramp comes 200 units
    /// after the one before.
    /// </summary>
    int nextDifficultyRamp = 250;

    int pointCount = 8;
    float pathLength = 40;
    float pointDeviation = 2;

    // Use this for initialization
    void Start()
    {
        timePassed = 0;
        currentBGIndex = 0;

        currentBGDistanceX = BG_1.position.x - BG_2.position.x;
        robot = Managers.Robot.gameObject;
        updateTime = false;

        QualitySettings.shadowDistance = 80;
        currentMaxDifficulty = Difficulty.BASIC;
    }

    public void SpawnLevelObject()
    {
        print("OBJs:" + numGeneratedObs);
        int obsType = Random.Range(0, 100);

        //destroy the previouly spawned version of this object (far away)

        if (prevLevelPiece)
            prevLevelPiece.StartDelayedRemove();

        // For example, once distance passes 250, the next threshold becomes 450 and the cap rises
        // by one step; the cap has no upper bound.
        if (Globals.distanceTraveled > nextDifficultyRamp)
        {
            nextDifficultyRamp += 200;
            currentMaxDifficulty = (Difficulty)(currentMaxDifficulty + 1);
        }

        float distanceFromRobot = objectSpawnDistance;

        // obsType is 0 to 99, so values 31 to 99 (69 in 100) pick a large piece.
        if (obsType > 30)
        {
            // large one
            int rand = 0;
            bool foundPiece = true;

            // Draws repeatedly until a piece at or below the cap is found, so at least one piece
            // must meet the current cap.
            while (foundPiece)
            {
                rand = Random.Range(0, LevelPieces.Length);
                if (LevelPieces[rand].difficulty <= currentMaxDifficulty) foundPiece = false;
            }

            BonusLevelPrefab obj = LevelPieces[rand];

            Vector3 randPos = LevelPieces[rand].transform.position;
            // The height is random within plus or minus the prefab's spawnVarianceY; x is fixed
            // 110 units ahead of the robot.
            randPos.y = Random.Range(-obj.spawnVarianceY, obj.spawnVarianceY);
            randPos.x = robot.transform.position.x + distanceFromRobot;
            randPos.z = 0;

            prevLevelPiece = (BonusLevelPrefab)Instantiate(LevelPieces[rand],
                randPos, LevelPieces[rand].transform.rotation);
        }
        else
        {
            //small one
            int rand = Random.Range(0, LevelPieces_Bits.Length);

            BonusLevelPrefab obj = LevelPieces_Bits[rand];

            Vector3 randPos = LevelPieces_Bits[rand].transform.position;
            randPos.y = Random.Range(-obj.spawnVarianceY, obj.spawnVarianceY);
            randPos.x = robot.transform.position.x + distanceFromRobot;
            randPos.z = 0;

            prevLevelPiece = (BonusLevelPrefab)Instantiate(LevelPieces_Bits[rand],
                randPos, LevelPieces_Bits[rand].transform.rotation);
        }
    }

    /// <summary>
    /// id 0 puts BG_2 one spacing behind BG_1, and id 1 puts BG_1 one spacing behind BG_2; id 2
    /// changes nothing.
    /// </summary>
    public void UpdateBG(int id)
    {
        updateTime = true;

        if (id == INDEX_BG_1)
        {
            BG_2.position = new Vector3(BG_1.position.x - currentBGDistanceX,
                BG_2.position.y, BG_2.position.z);
        }
        else if (id == INDEX_BG_2)
        {
            BG_1.position = new Vector3(BG_2.position.x - currentBGDistanceX,
                BG_1.position.y, BG_1.position.z);
        }
        else if (id == INDEX_BG_3)
        {
        }

    }


    /// <summary>
    /// Builds pointCount + 2 points: for example, 8 points over 40 units gives a 5-unit interval,
    /// so star bits sit at +5 to +40 within ±2 of the root's y. The end point is at +45, and a
    /// spawner is placed at the sixth point.
    /// </summary>
    void GenerateRandomPath(Vector3 pos)
    {
        rootPosition = pos;

        path = new Vector3[pointCount + 2];
        float pointInterval = pathLength / pointCount;

        path[0] = rootPosition;
        path[pointCount + 1] = new Vector3(rootPosition.x + pathLength + pointInterval, rootPosition.y, rootPosition.z);

        for (int i = 1; i < pointCount + 1; i++)
        {
            float randYOffset = rootPosition.y + Random.Range(-pointDeviation, pointDeviation);
            float randXOffset = rootPosition.x + (pointInterval * i);
            path[i] = new Vector3(randXOffset, randYOffset, 0);
            Instantiate(StarBit, path[i], StarBit.rotation);
        }

        Vector3 spawnPos = path[pointCount];
        spawnPos.y = LPSpawner.position.y;

        Instantiate(LPSpawner, path[pointCount - 2], LPSpawner.rotation);
    }

}
