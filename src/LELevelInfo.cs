/*
 * Level settings edited in the editor: world background, game mode and end-of-game time modifier.
 * Start takes the world ID from the _GameSaveLoad object and the time modifier from Globals. The
 * SetWorld methods route through SetWorldID to change the background.
 */
using UnityEngine;

public class LELevelInfo : MonoBehaviour 
{
	public int worldID;
	public LEGameMode mode;
	public float levelTimeMod;
    private bool hasInitalized = false;
    private _GameSaveLoad gsl;

	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start() 
	{
        gsl = (_GameSaveLoad)FindObjectOfType(typeof(_GameSaveLoad));
        
	    worldID = gsl.worldBG_ID;
        levelTimeMod = Globals.endGameTimeMod;
	}
	
	void OnSelectionChange(string val) 
	{
        // The first call only sets the flag and leaves levelTimeMod unchanged. Later calls parse
        // val as an integer, which throws on non-numeric text.
        if (hasInitalized)
        {
            int feedbackTime = int.Parse(val);

            levelTimeMod = feedbackTime;
        }
        else
        {
            hasInitalized = true;
        }
	}
	
	void SetGameMode(LEGameMode gm)
	{
		mode = gm;
	}
	
	void SetWorldID(int id)
	{
		worldID = id;
        
       
        // gsl is assigned in Start, so this call needs Start to have run.
        gsl.SetBackground(worldID);
	}
	
	void SetWorld1()
	{
		SetWorldID(0);
	}
	
	void SetWorld2()
	{
		SetWorldID(1);
	}
	
	void SetWorld3()
	{
		SetWorldID(2);
	}
	
	void SetWorld4()
	{
		SetWorldID(3);
	}
}
