/*
 * Base for placeable level-editor objects. Awake looks up the editor controller and the prop
 * manager. A finger down makes this object the static selection and refreshes both properties
 * windows. DuplicateObject, which subclasses override, clones the object onto the drop surface.
 */
using UnityEngine;

public abstract class LEObject : MonoBehaviour 
{
	public LEObjectType LEType;
	public bool allowMove = false;
	public bool allowDelete = true;
	
	protected LevelEditorController controller;
    protected LEDynamicPropManager propManager;
	
	public Vector3 duplicateOffset = new Vector3(0, -4, 0);
	
	void Awake()
    {
		controller = (LevelEditorController)FindObjectOfType(typeof(LevelEditorController));
        propManager = (LEDynamicPropManager)FindObjectOfType(typeof(LEDynamicPropManager));
    }
    
    public void OnFingerDown()
    {
    	// The selection is set before the refresh so that both windows show this object.
    	LevelEditorController.selectedObject = this;
    	
    	// Looked up again in case Awake found no controller.
    	if(!controller)
    	{
    		controller = (LevelEditorController)FindObjectOfType(typeof(LevelEditorController));
    	}
    	
    	controller.UpdatePropertiesWindow();
    	
        LEDynamicPropManager.Instance.UpdatePropertiesWindow();
    }
    
    protected virtual void DuplicateObject()
    {
        GameObject newObject = Instantiate(gameObject) as GameObject;

        LEDragDropSurface dropSurface = FindObjectOfType(typeof(LEDragDropSurface)) as LEDragDropSurface;

        newObject.transform.parent = dropSurface.transform;
        // With the default offset the clone sits 4 units below the original, measured in its local
        // space.
        newObject.transform.Translate(duplicateOffset);
		
		newObject.name = LEType.ToString() + newObject.GetInstanceID();
    }
}
