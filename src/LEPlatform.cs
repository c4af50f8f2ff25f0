/// <summary>
/// Saves the object's name in OnInit; OnDespawned stops its Go and iTween tweens and restores that
/// name.
/// </summary>
public class LEPlatform : LEObject
{
    string startName;

    // Use this for initialization
    void OnInit ()
    {
        startName = gameObject.name;
    }

    public void OnDespawned ()
    {
        Go.killAllTweensWithTarget (gameObject.transform);
        iTween.Stop (gameObject);
        // Undoes any renaming made after OnInit.
        gameObject.name = startName;
    }
}
