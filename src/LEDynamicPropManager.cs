/*
 * Builds the editor properties window for the selected object. Rebuilding destroys the old rows,
 * creates a prefab row for each LEProp on the selection, links each row and property both ways,
 * and stacks the rows downward. ActivateProperty tracks one active property and unselects and
 * deactivates the previous one. Hide and ToggleHide clear the rows and hide the buttons; showing
 * again rebuilds.
 */
using UnityEngine;

public sealed class LEDynamicPropManager : MonoBehaviour
{
	static LEDynamicPropManager instance;

	public LEDPropPanel numberPanel;
	public LEDPropPanel boolPanel;
	public LEDPropPanel listPanel;

	public LEDPanelGroup groupPanel;

	LEProp[] currentProps;
	LEDPropPanel[] currentPanels;
	
	private LEDynamicPropManager()
	{}
		
	public static LEDynamicPropManager Instance
	{
		get	
		{	
			if (instance == null)
			{
				// Finds the first active instance in the scene once and caches it; returns null if
				// there is none.
				instance = FindObjectOfType(typeof(LEDynamicPropManager)) as LEDynamicPropManager;
			}
			return instance;
		}
	}

   	LEProp activeProperty;

	// Use this for initialization
	void Awake () 
	{
   	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so destroyed rows stay in the hierarchy until
	/// then.
	/// </summary>
	public void DestroyWindow()
	{
		LEDPropPanel[] panels = gameObject.GetComponentsInChildren<LEDPropPanel>();
		
		foreach(LEDPropPanel p in panels)
		{
			Destroy(p.gameObject);
		}

		LEDPanelGroup[] groupPanels = gameObject.GetComponentsInChildren<LEDPanelGroup>();
		
		foreach(LEDPanelGroup gp in groupPanels)
		{
			Destroy(gp.gameObject);
		}
	}

	public LEObject previousObject;
	public void UpdatePropertiesWindow()
	{
		// Nothing is rebuilt while hidden, or while the selection equals previousObject.
		if(isHidden || previousObject == LevelEditorController.selectedObject)
			return;

		DestroyWindow();

		//for now destory everything
		//turn off all the active prop panels
		//properties come from whichever object is either hover or selected
		//turn off previous - load new ones

		if(!LevelEditorController.selectedObject)
			return;

		// Reads properties from the selected object only, not its children.
		currentProps = LevelEditorController.selectedObject.GetComponents<LEProp>();

		int i = 0;
		LEDPropPanel tempPanel = null;
		Vector3 tempPos = Vector3.zero;

		foreach(LEProp p in currentProps)
		{
			// FLOAT, TOGGLE and SELECT_LIST share numberPanel.
			if(p.pType == LEPropType.FLOAT)
				tempPanel = (LEDPropPanel)Instantiate(numberPanel);

			else if(p.pType == LEPropType.BOOL)
				tempPanel = (LEDPropPanel)Instantiate(boolPanel);

			else if(p.pType == LEPropType.ROTATION_LIST)
				tempPanel = (LEDPropPanel)Instantiate(listPanel);

			else if(p.pType == LEPropType.TOGGLE)
				tempPanel = (LEDPropPanel)Instantiate(numberPanel);

			else if(p.pType == LEPropType.SELECT_LIST)
				tempPanel = (LEDPropPanel)Instantiate(numberPanel);


			tempPanel.SetPanelValue(p.stringValue);
			tempPanel.SetPanelName(p.propName);

			tempPanel.SetPanelProp(p);
			
			// The back link lets ActivateProperty unselect the row through prop.Panel.
			p.Panel = tempPanel;
			
			LevelEditorController.selectedObject.BroadcastMessage("UpdateProp");
			
			tempPanel.transform.parent = this.transform;
			
			// Setting the parent keeps the world scale, so the local scale is reset to one.
			tempPanel.transform.localScale = Vector3.one;		

			//position panel actors
			tempPos = Vector3.zero;
			// With a height of 1, the third property (i = 2) sits at y = -2.
			tempPos.y = -i*tempPanel.height;
			tempPanel.transform.localPosition = tempPos;
			i++;
		}
	}

	public void UpdateGroups()
	{
	}
	
	bool isHidden = false;
	public GameObject buttons;

	public void ToggleHide()
	{
		isHidden = !isHidden;
		
		LEDPropPanel[] panels = gameObject.GetComponentsInChildren<LEDPropPanel>();

		if(isHidden)
		{
			foreach(LEDPropPanel p in panels)
			{
				Destroy(p.gameObject);
			}
			buttons.SetActive(false);
		}
		else
		{
			UpdatePropertiesWindow();
			buttons.SetActive(true);
		}
	}

	public void Hide()
	{
		isHidden = true;		
		LEDPropPanel[] panels = gameObject.GetComponentsInChildren<LEDPropPanel>();
		
		
			if(isHidden)
			{
				foreach(LEDPropPanel p in panels)
				{
					Destroy(p.gameObject);
				}
				buttons.SetActive(false);
			}
		

	}

	public void ActivateProperty(LEProp prop)
	{
		// Properties match by name, so two properties sharing a name do not deactivate each other.
		if(activeProperty != null && activeProperty.propName != prop.propName)
		{
			if(activeProperty.Panel)
				activeProperty.Panel.UnSelect();

			activeProperty.DeactivateProp();
		}
		activeProperty = prop;
	}
}
