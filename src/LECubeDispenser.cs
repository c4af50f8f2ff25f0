/*
 * Cube dispenser in the editor. Its DuplicateObject clones the dispenser under the drop surface,
 * shifted by duplicateOffset. It then copies each LEPropFloat value onto the clone's prop with the
 * same propName.
 */
using UnityEngine;

public class LECubeDispenser : LEObject 
{
	void Start () 
	{
	}
	
	protected override void DuplicateObject()
	{
		LECubeDispenser newObject = Instantiate(this) as LECubeDispenser;
        
        LEDragDropSurface dropSurface = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;
        
        newObject.transform.parent = dropSurface.transform;
        newObject.transform.Translate(duplicateOffset);
        
        // The instance ID keeps each clone's name distinct.
        newObject.name = "LECUBE_DISPENCER" + newObject.GetInstanceID();
		
		LEPropFloat[] oldProps = gameObject.GetComponents<LEPropFloat>();
        LEPropFloat[] newProps = newObject.GetComponents<LEPropFloat>();
		
		foreach(LEPropFloat oldProp in oldProps)
		{
			foreach(LEPropFloat newProp in newProps)
			{
				if(newProp.propName == oldProp.propName)
				{
					newProp.PropValue = oldProp.PropValue;
				}
			}
		}
	}
}
