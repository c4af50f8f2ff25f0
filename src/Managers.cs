/*
 * Caches references to the game's manager components in static fields on Awake and exposes them
 * through read-only static properties such as Managers.Game and Managers.Level. Other scripts,
 * LevelManager among them, reach each other only through these properties, so each property
 * returns null until this Awake has run. Most references come from this GameObject.
 * RequireComponent makes Unity add the GameManager, PersistenceManagerCS and AudioManager
 * components, and any other manager missing from the object leaves its property null.
 */
using UnityEngine;

[RequireComponent(typeof(GameManager))]
[RequireComponent(typeof(PersistenceManagerCS))]
[RequireComponent(typeof(AudioManager))]
public class Managers : MonoBehaviour
{
	private static GameManager				gameManager;
	private static AudioManager				audioManager;
	private static EffectsManager			effectsManager;
	private static LevelManager				levelManager;
	private static AchievementManager		achievementManager;
	private static GUIManager				guiManager;
    private static PersistenceManagerCS     persistenceManager;
    private static Globals                  globals;
    private static PrefabManager            prefabManager;
    private static AchievementTracker       achievementTracker;
    private static GLCameraManager          cameraManager;
    private static MonetizeManager          monetizeManager;
    private static ChallengeManager         challengeManager;
    private static DeviceManager            deviceManager;

    /// <summary>
    /// Unlike the other managers, this one is found anywhere in the scene rather than on this
    /// GameObject.
    /// </summary>
    private static RobotController robotController;

    public static GameManager		Game					{	get { return gameManager; }				}
	public static AudioManager		Audio					{	get { return audioManager; }				}
	public static EffectsManager	Effects					{	get { return effectsManager; }				}
	public static LevelManager		Level					{	get { return levelManager; }				}
	public static AchievementManager		Achievement		{	get { return achievementManager; }			}
	public static GUIManager		GUIM					{	get { return guiManager; }				}
	public static PersistenceManagerCS		Persistence		{	get { return persistenceManager; }		}
	public static Globals			Global					{	get { return globals; }					}	
	public static PrefabManager		PFM						{	get { return prefabManager; }			}
	public static AchievementTracker ATracker				{	get { return achievementTracker; }		}
	public static GLCameraManager	Cam						{	get { return cameraManager; }			}
    public static MonetizeManager	MM						{	get { return monetizeManager; }			}
    public static ChallengeManager CM                       {   get { return challengeManager; }        }
    public static DeviceManager DM                          {   get { return deviceManager; }           }
    public static RobotController Robot                     {   get { return robotController; }         }

	private GameCenterSingleton gcSingleton;
	
	private void Awake()
	{
		// FindObjectOfType returns only an active instance, so Robot stays null when no active
		// RobotController exists at this point.
		robotController = FindObjectOfType<RobotController>();
		gameManager = GetComponent<GameManager>();
		audioManager = GetComponent<AudioManager>();		
		guiManager = GetComponent<GUIManager>();		
		persistenceManager = GetComponent<PersistenceManagerCS>();		
		levelManager = GetComponent<LevelManager>();
        achievementManager = GetComponent<AchievementManager>();
        prefabManager = GetComponent<PrefabManager>();
        globals = GetComponent<Globals>();
		cameraManager = GetComponent<GLCameraManager>();
		monetizeManager = GetComponent<MonetizeManager>();
        challengeManager = GetComponent<ChallengeManager>();
		effectsManager = GetComponent<EffectsManager>();
        achievementTracker = GetComponent<AchievementTracker>();
        deviceManager = GetComponent<DeviceManager>();

        // Needs a GUIManager on this same GameObject; without one, GUIM is null and this call
        // throws.
        GUIM.SetLoadingScreen(true);

	}

	private void Start()
	{
		// Read in Start, which Unity runs after the Awake calls of objects already in the scene.
		gcSingleton = GameCenterSingleton.Instance;
	}
}
