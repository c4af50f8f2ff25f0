/*
 * Handles an item dropped onto this surface. It spawns the item's prefab as a child at the UI
 * camera's last hit point and copies the prefab's rotation and scale. It refuses a portal whose
 * portalID matches one already in the scene, and a generateCount above one adds a second copy 3.5
 * units along negative x.
 */
using UnityEngine;
[AddComponentMenu("NGUI/Examples/LE Drag & Drop Surface")]

public class LEDragDropSurface : LEObject
{
	void OnDrop (GameObject go)
	{
		
		LEDragDropItem item = go.GetComponent<LEDragDropItem>();

		if (item != null)
		{
			bool allowAdd = true;
			
			if(item.prefab.GetComponent<LEPortal>()){
			// Any existing LEPortal with the same portalID ends the drop at once through the
			// return.
			Component[] portals = FindObjectsOfType(typeof(LEPortal)) as Component[];
				foreach(LEPortal lep in portals){
					if(lep.portalID == item.prefab.GetComponent<LEPortal>().portalID){
						allowAdd = false;
					return;
					}
				}
			}
			
			if(!allowAdd)
			return;
			
			GameObject newGO = NGUITools.AddChild(gameObject, item.prefab);
			Transform T = newGO.transform;
			// Position is set in world space after parenting, so the surface's own transform does
			// not shift the drop point.
			T.position = UICamera.lastHit.point;
			newGO.transform.eulerAngles = item.prefab.transform.eulerAngles;
			newGO.transform.localScale = item.prefab.transform.localScale;
			// Appending the instance ID keeps names distinct across repeated drops of the same
			// prefab.
			newGO.name = item.prefab.name + '_' + newGO.GetInstanceID();

			if(item.generateCount > 1){
				GameObject secondGO = NGUITools.AddChild(gameObject, item.prefab);
				Transform T2 = secondGO.transform;
				T2.position = UICamera.lastHit.point + new Vector3(-3.5f,0,0);
				secondGO.transform.eulerAngles = item.prefab.transform.eulerAngles;
				secondGO.transform.localScale = item.prefab.transform.localScale;
			}
		}
	}
}
