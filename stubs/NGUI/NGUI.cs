// Replacement for the NGUI 2.x interface library: only the members the game calls, written from its
// callers. Widgets keep their text, sprite name, colour, alpha and value (nothing is drawn);
// UICamera delivers the host's press, click, drag, drop and submit to the object under the pointer;
// a button message binding sends its function name to its target; NGUITools, UITable,
// UICenterOnChild, SpringPosition and the drag helpers do what their callers rely on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color mColor = Color.white;
	public int depth;
	public virtual Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
	public string mSpriteName = "";
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite { public float fillAmount = 1f; }

public class UIPanel : MonoBehaviour
{
	public float mAlpha = 1f;
	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour
{
	public float rawValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	/// <summary>The slider's length in screen pixels: a drag along it moves the value by its share of it.</summary>
	public Vector2 fullSize = new Vector2(200f, 20f);
	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, rawValue, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnDrag(Vector2 delta) { sliderValue = rawValue + delta.x / fullSize.x; }
}

/// <summary>A list of choices: clicked, it shows an entry per item; the entry clicked becomes the
/// selection, which is sent to the receiver.</summary>
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			mSelectedItem = value;
			var target = eventReceiver != null ? eventReceiver : gameObject;
			target.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick()
	{
		foreach (string item in items)
		{
			var entry = new GameObject(item, typeof(BoxCollider), typeof(UILabel), typeof(UIButtonMessage));
			entry.layer = gameObject.layer;
			entry.transform.SetParent(transform, false);
			entry.GetComponent<UILabel>().text = item;
			entry.GetComponent<UIButtonMessage>().target = gameObject;
			entry.GetComponent<UIButtonMessage>().functionName = "Pick";
		}
	}

	void Pick(GameObject entry)
	{
		foreach (Transform child in transform) Object.Destroy(child.gameObject);
		selection = entry.name;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	public string mText = "";
	public string text { get { return mText; } set { mText = value ?? ""; if (label != null) label.text = mText; } }

	/// <summary>The text typed and submitted: sent to the receiver as NGUI does.</summary>
	public void Submit(string value)
	{
		text = value;
		var target = eventReceiver != null ? eventReceiver : gameObject;
		target.SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}
}

public class UITable : MonoBehaviour
{
	public bool repositionNow;
	public float padding;
	void LateUpdate() { if (repositionNow) { repositionNow = false; Reposition(); } }
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) child.localPosition = new Vector3(0f, -i++ * (40f + padding), 0f);
	}
}

public class UIGrid : UITable { }

/// <summary>Sends its function name to its target (or its own object) when its trigger happens.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	protected virtual void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	protected virtual void OnPress(bool isPressed)
	{
		if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
	}
	protected void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		var t = target != null ? target : gameObject;
		if (includeChildren) t.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		else t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>The interface camera: delivers the host's pointer events to the object under it.</summary>
public class UICamera : MonoBehaviour
{
	public static RaycastHit lastHit;
	public static int currentTouchID = -100;
	public static GameObject hoveredObject, selectedObject;

	static void Point(GameObject go)
	{
		var col = go.GetComponent<Collider>();
		lastHit = new RaycastHit { collider = col, point = go.transform.position, normal = Vector3.back };
		hoveredObject = go;
		Physics.pointed = col;
	}

	/// <summary>Press, release and click on go, as NGUI does for a mouse click.</summary>
	public static void Click(GameObject go)
	{
		Point(go);
		currentTouchID = -1;
		Notify(go, "OnPress", true);
		selectedObject = go;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		currentTouchID = -100;
	}

	/// <summary>Press on go, drag it by delta, then drop it on what lies under the pointer, at the
	/// given point.</summary>
	public static void Drag(GameObject go, Vector2 delta, GameObject dropTarget, Vector3 dropPoint)
	{
		Point(go);
		currentTouchID = -1;
		Notify(go, "OnPress", true);
		Notify(go, "OnDrag", delta);
		if (dropTarget != null)
		{
			Point(dropTarget);
			lastHit.point = dropPoint;
			Notify(dropTarget, "OnDrop", go);
		}
		Notify(go, "OnPress", false);
		currentTouchID = -100;
	}

	public static void Notify(GameObject go, string message, object arg)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public static GameObject staticCenterObject;
	public GameObject centeredObject;
	public void SetCenterObject(GameObject go) { centeredObject = go; staticCenterObject = go; }
	public void Recenter()
	{
		if (centeredObject == null) return;
		staticCenterObject = centeredObject;
		var panel = GetComponentInParent<UIDraggablePanel>();
		if (panel != null) panel.MoveAbsolute(-centeredObject.transform.localPosition);
	}

	/// <summary>Once a drag of the panel ends: centres the child nearest the panel's centre and
	/// tells it (CenterItemSelected).</summary>
	public void CenterOnNearest()
	{
		Vector3 centre = GetComponentInParent<UIDraggablePanel>().transform.parent.position;
		Transform nearest = null;
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf && (nearest == null || Vector3.Distance(child.position, centre) < Vector3.Distance(nearest.position, centre)))
				nearest = child;
		if (nearest == null) return;
		SetCenterObject(nearest.gameObject);
		Recenter();
		nearest.SendMessage("CenterItemSelected", SendMessageOptions.DontRequireReceiver);
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 start;
	void Awake() { start = transform.localPosition; }
	public void MoveAbsolute(Vector3 absolute) { transform.localPosition = absolute; }
	/// <summary>The panel goes back to where it started.</summary>
	public void ResetPosition() { transform.localPosition = start; }
}

/// <summary>Contents that drag their panel; released after a drag, the panel recentres.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
	bool dragged;

	UIDraggablePanel Panel { get { return draggablePanel != null ? draggablePanel : GetComponentInParent<UIDraggablePanel>(); } }

	void OnDrag(Vector2 delta)
	{
		Panel.transform.localPosition += (Vector3)delta;
		dragged = true;
	}

	void OnPress(bool pressed)
	{
		if (pressed || !dragged) return;
		dragged = false;
		var center = Panel.GetComponentInChildren<UICenterOnChild>();
		if (center != null) center.CenterOnNearest();
	}
}

public class UIDragObject : MonoBehaviour
{
	public Transform target;
	void OnDrag(Vector2 delta) { if (target != null) target.localPosition += (Vector3)delta; }
}

/// <summary>Moves its object to the target over time, as a critically damped spring.</summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;
	public bool worldSpace;
	public bool ignoreTimeScale;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void Update()
	{
		float dt = ignoreTimeScale ? StandIn.FrameTime : Time.deltaTime;
		float k = 1f - Mathf.Exp(-strength * dt);
		Vector3 cur = worldSpace ? transform.position : transform.localPosition;
		Vector3 next = Vector3.Lerp(cur, target, k);
		if ((next - target).magnitude < 0.001f)
		{
			next = target;
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		if (worldSpace) transform.position = next; else transform.localPosition = next;
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		var sp = go.GetComponent<SpringPosition>() ?? go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		if (!sp.enabled) sp.enabled = true;
		return sp;
	}
}

public class DragDropRoot : MonoBehaviour
{
	public static Transform root;
	void Awake() { root = transform; }
}

public class DragDropContainer : MonoBehaviour { public Transform reparentTarget; }

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, on the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		var go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			var t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = prefab.transform.localScale;
			go.layer = parent.layer;
		}
		return go;
	}
	public static GameObject AddChild(GameObject parent)
	{
		var go = new GameObject("GameObject");
		if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.layer = parent.layer; }
		return go;
	}
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (var t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			var c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => (c.cullingMask & mask) != 0);
	}
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }
}
