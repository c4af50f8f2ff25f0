/*
 * Plays a movie by loading the scene named "Movie" plus movieID asynchronously while a loading bar
 * tracks the load. Activation clears pooled objects, hides the robot and aim cursor, stops the
 * theme, then starts two coroutines. The first starts the load and stores the operation in async.
 * The second polls that operation every frame and, once it reports done, replaces the loading
 * screen with the movie GUI. EndMovie and EndMovieBonus re-enable the robot and choose which state
 * comes next.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class MovieSS : GameState 
{
	private AsyncOperation async;
    /// <summary>
    /// Static so that menus can choose the movie before switching here; for example, 2 loads the
    /// scene "Movie2".
    /// </summary>
    public static int movieID = 1;

	public override void OnActivate()
	{
        PoolManager.Pools[_GameSaveLoad.poolName].DespawnAll();

        Managers.Robot.gameObject.SetActive(false);

        Managers.Audio.StopThemeInstant();
		Globals.allowButtonInput = true;
		
		Managers.GUIM.aimCursor.gameObject.SetActive(false);
		
		// LoadMovie is started first so that async is normally set before the loading-bar loop
		// reads it.
		StartCoroutine("LoadMovie");	
		StartCoroutine("UpdateLoadingBar");	
	}
	
	IEnumerator LoadMovie()
	{
        async = Application.LoadLevelAsync("Movie" + movieID);
        yield return async;
	}
	
	IEnumerator UpdateLoadingBar()
	{
		Globals.percentLoadedXML = 0;
		Globals.percentLoadedScene = 0;
		
		bool loop=true;
		
		while (loop)
		{
			// Until async is set, the loop only refreshes the loading screen at 0 progress.
			if (async != null){
				loop = !async.isDone;
			
				// Both loading-screen percentages are fed the same scene-load progress value.
				Globals.percentLoadedXML = async.progress;
				Globals.percentLoadedScene = async.progress;
			}
			
			Managers.GUIM.UpdateLoadingScreen();
			
			// Wait a frame so everything has a chance to update
			yield return new WaitForEndOfFrame();
		}
		// Reached only after the load reports done; the movie GUI and back button appear at that
		// point.
		Managers.GUIM.SetLoadingScreen(false);
		Managers.GUIM.SetState(typeof(MovieGUIState));
		Managers.GUIM.SetBackButton(true);
	}
	
	public override void OnDeactivate()
	{
 
	}
	
	public override void OnUpdate()
	{
	}

    public void EndMovieBonus()
    {
        Managers.Robot.gameObject.SetActive(true);

        // Under the cannon-blast controller, this returns to it at once as a sub-state switch
        // instead of the delayed change to the main menu.
        if(Managers.Game.State.GetType() == typeof(CannonBlastControllerState))
        {
            Managers.GUIM.SetLoadingScreen(true);
            Managers.Game.SetSubState(typeof(CannonBlastControllerState));
            return;
        }

        Managers.GUIM.SetLoadingScreen(true);
        Managers.Game.DelayedStateChange(typeof(MainMenuControllerState), 0.3f);
    }
	
	public void EndMovie()
	{
		print("END MOVIE");
        Managers.Robot.gameObject.SetActive(true);
		
		// The first completed viewing marks the movie as shown and moves into gameplay; later
		// viewings go back to the main menu after the same 0.3 second delay.
		if(!Managers.Persistence.HasShownMovie1)
		{
			Managers.Persistence.HasShownMovie1 = true;
			Managers.GUIM.SetLoadingScreen(true);
			Managers.Game.DelayedStateChange(typeof(GameControllerState), 0.3f);
		}
		else
		{
			Managers.GUIM.SetLoadingScreen(true);
			Managers.Game.DelayedStateChange(typeof(MainMenuControllerState), 0.3f);
		}
	}
}
