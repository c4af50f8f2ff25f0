/*
 * Acts as a list entry for a save file. SetText stores the name it shows, SelectFile sends that
 * name to the save/load object as OnSubmit, and LoadSelected starts loading and clears the
 * editor's selected object.
 */
using UnityEngine;

public class FileButton : MonoBehaviour {
	
	public UILabel lbl;
	string fileName;
	// Use this for initialization
	void Start () {
	
	}
	public void SetText(string txt)
	{
		lbl.text = txt;
		fileName = txt;
	}
	public void SelectFile()
	{
		_GameSaveLoad sl = FindObjectOfType(typeof(_GameSaveLoad)) as _GameSaveLoad;
		sl.SendMessage("OnSubmit", fileName);
		
	}
	public void LoadSelected()
	{
		_GameSaveLoad sl = FindObjectOfType(typeof(_GameSaveLoad)) as _GameSaveLoad;
		sl.StartLoadLevel();
		LevelEditorController.selectedObject = null;
	}
}
