// Stand-in only: the host's part (frame loop, input, screen, contacts) as commands, one method a
// command. The host program only reads lines and prints; the tests call these too.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class HostCommands
{
	public bool Quit { get; private set; }

	/// <summary>Runs one command line and says what it did, or why it could not.</summary>
	public string Run(string line)
	{
		var p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (p[0])
			{
				case "wait": return Wait(Num(p[1]));
				case "click": return Click(p[1]);
				case "tap": return Tap(p[1]);
				case "drag": return Drag(p[1], Num(p[2]), Num(p[3]));
				case "key": return Key(p[1]);
				case "type": return Type(p[1], string.Join(" ", p.Skip(2)));
				case "contact": return Contact(p[1], p[2], false);
				case "leave": return Contact(p[1], p[2], true);
				case "screen": return Screen();
				case "quit": End(); Quit = true; return "quit";
				default: return "unknown command " + p[0];
			}
		}
		catch (IndexOutOfRangeException) { return "missing argument: " + line; }
		catch (FormatException) { return "not a number: " + line; }
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public string Wait(float seconds)
	{
		StandIn.Run(seconds);
		return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
	}

	/// <summary>NGUI's camera: press, release and click on the active object.</summary>
	public string Click(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) return "no active object " + name;
		PointAt(go);
		UICamera.Click(go);
		StandIn.Frame();
		return "clicked " + name;
	}

	/// <summary>The finger: down, up and tap on the object, the pointer on it.</summary>
	public string Tap(string name)
	{
		var go = GameObject.Find(name);
		if (go == null) return "no active object " + name;
		PointAt(go);
		Input.SetButton(0, true);
		StandIn.Frame();
		Input.SetButton(0, false);
		StandIn.Frame();
		return "tapped " + name;
	}

	/// <summary>The finger pressed on the object, dragged by dx, dy screen pixels, and released;
	/// NGUI's drag and drop go to the object too.</summary>
	public string Drag(string name, float dx, float dy)
	{
		var go = GameObject.Find(name);
		if (go == null) return "no active object " + name;
		PointAt(go);
		var delta = new Vector2(dx, dy);
		Input.SetButton(0, true);
		StandIn.Frame();
		const int steps = 5;
		for (int i = 0; i < steps; i++)
		{
			Input.mousePosition += (Vector3)(delta / steps);
			StandIn.Frame();
		}
		Vector3 dropPoint;
		UICamera.Drag(go, delta, PickAt(Input.mousePosition, go, out dropPoint), dropPoint);
		Input.SetButton(0, false);
		StandIn.Frame();
		return "dragged " + name + " by " + dx + ", " + dy;
	}

	public string Key(string key)
	{
		KeyCode k;
		if (!Enum.TryParse(key, out k)) return "unknown key " + key;
		Input.PressKey(k);
		StandIn.Frame();
		return "pressed " + key;
	}

	/// <summary>An NGUI input field gets the text and submits it.</summary>
	public string Type(string name, string text)
	{
		var go = GameObject.Find(name);
		var input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null) return "no active input field " + name;
		input.Submit(text);
		StandIn.Frame();
		return "typed \"" + text + "\" into " + name;
	}

	public string Contact(string a, string b, bool leave)
	{
		var ga = GameObject.Find(a);
		var gb = GameObject.Find(b);
		if (ga == null || gb == null) return "no active object " + (ga == null ? a : b);
		StandIn.Contact(ga, gb, leave);
		StandIn.Frame();
		return (leave ? "parted " : "contact ") + a + " " + b;
	}

	/// <summary>What lies under a screen point: the smallest collider of the 3D world whose extent
	/// holds the point's world position (the dragged object left out).</summary>
	static GameObject PickAt(Vector3 screen, GameObject dragged, out Vector3 world)
	{
		var cam = Camera.main;
		world = cam != null ? cam.ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0)) : Vector3.zero;
		world.z = 0;
		GameObject best = null;
		float bestArea = float.MaxValue;
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
		{
			if (!c.enabled || c.gameObject.layer >= 8 || c.transform.IsChildOf(dragged.transform)) continue;
			Vector3 size = Vector3.Scale(c is BoxCollider ? ((BoxCollider)c).size : Vector3.one, c.transform.lossyScale);
			Vector3 d = world - c.transform.position;
			if (Mathf.Abs(d.x) > size.x / 2 || Mathf.Abs(d.y) > size.y / 2) continue;
			if (size.x * size.y < bestArea) { bestArea = size.x * size.y; best = c.gameObject; }
		}
		return best;
	}

	/// <summary>The pointer (mouse and raycast) on the object, at its place on the screen.</summary>
	static void PointAt(GameObject go)
	{
		Physics.pointed = go.GetComponentInChildren<Collider>();
		var cam = go.layer >= 8 ? null : Camera.main;
		Input.mousePosition = cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
	}

	/// <summary>The display: loaded scene, the game's states, and every active widget under the
	/// interface root with its text or sprite.</summary>
	public string Screen()
	{
		var sb = new StringBuilder();
		sb.Append("scene: ").Append(Application.loadedLevelName).Append('\n');
		var manager = GameObject.FindWithTag("Manager");
		if (manager != null)
		{
			sb.Append("state: ").Append(StateName(manager.GetComponent("GameManager"), "State")).Append('\n');
			sb.Append("sub-state: ").Append(StateName(manager.GetComponent("GameManager"), "SubState")).Append('\n');
			sb.Append("interface: ").Append(StateName(manager.GetComponent("GUIManager"), "State")).Append('\n');
		}
		foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "UI Root").Select(t => t.gameObject))
		{
			foreach (var w in root.GetComponentsInChildren<UIWidget>())
			{
				string value = w is UILabel ? "\"" + ((UILabel)w).text + "\"" : w is UISprite ? "[" + ((UISprite)w).spriteName + "]" : "";
				sb.Append("  ").Append(Path(w.transform)).Append(' ').Append(value).Append('\n');
			}
			foreach (var r in root.GetComponentsInChildren<SpriteRenderer>())
				sb.Append("  ").Append(Path(r.transform)).Append(" [").Append(r.sprite ? r.sprite.name : "").Append("]\n");
		}
		return sb.ToString().TrimEnd('\n');
	}

	static string StateName(Component c, string property)
	{
		var s = c?.GetType().GetProperty(property, BindingFlags.Public | BindingFlags.Instance)?.GetValue(c) as UnityEngine.Object;
		return s ? s.GetType().Name : "none";
	}

	static string Path(Transform t)
	{
		string p = t.name;
		for (var q = t.parent; q != null && q.name != "UI Root"; q = q.parent) p = q.name + "/" + p;
		return p;
	}

	/// <summary>End of input: the application quits (OnApplicationQuit, PlayerPrefs saved).</summary>
	public void End()
	{
		StandIn.Quit();
	}
}
