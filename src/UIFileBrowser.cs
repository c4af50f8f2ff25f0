using UnityEngine;

/// <summary>
/// Lists level files: one FileButton per name under the table, replacing the previous list.
/// </summary>
public class UIFileBrowser : MonoBehaviour {
	
	public UITable table;
	public GameObject fileButtonPrefab;
	
	public void GenerateList(string[] fileNames) {
		foreach (FileButton old in table.GetComponentsInChildren<FileButton>(true))
			DestroyImmediate(old.gameObject);
		
		foreach (string fileName in fileNames) {
			GameObject button = NGUITools.AddChild(table.gameObject, fileButtonPrefab);
			button.name = fileName;
			button.GetComponent<FileButton>().SetText(fileName);
		}
		table.repositionNow = true;
	}
}
