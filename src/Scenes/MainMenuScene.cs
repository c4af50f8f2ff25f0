using UnityEngine;

/// <summary>
/// The main menu: the paged world grid the camera snaps across, and the logo.
/// </summary>
public static class MainMenuScene
{
	public static void Build()
	{
		GameObject grid = Setup.Obj("WorldSelectGrid", null, typeof(UIGridWorldSelect), typeof(UIDragCameraSnap), typeof(BoxCollider));
		grid.GetComponent<UIDragCameraSnap>().grid = grid.GetComponent<UIGridWorldSelect>();
		
		GameObject logo = Setup.Obj("Logo", null, typeof(UIAnimateObject));
		logo.tag = "PritaVikLogo";
		
		grid.SetActive(true);
		logo.SetActive(true);
	}
	
	/// <summary>
	/// A cut-scene: its sequence, started by PlayMovie.
	/// </summary>
	public static void Movie()
	{
		GameObject movie = Setup.Obj(Application.loadedLevelName, null, typeof(USSequencer), typeof(PlayMovie));
		movie.GetComponent<PlayMovie>().seq = movie.GetComponent<USSequencer>();
		movie.SetActive(true);
	}
}
