// Replacement for the iTween library: only the members the game calls, written from its callers.
// A tween is a component on the moved object that moves, rotates or scales it (or runs a value)
// over time with an ease and loop type, and sends its onupdate and oncomplete messages.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart,
		easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo,
		easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
		easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	string kind;
	float time = 1f, delay, elapsed;
	string ease = "easeOutExpo";
	LoopType loop;
	bool local, realTime, begun, reverse;
	object from, to;
	Func<object> getter;
	Action<object> setter;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return h;
	}

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		var t = target.AddComponent<iTween>();
		t.args = args;
		t.kind = kind;
		t.Configure();
	}
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "moveto"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotateto"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotateby"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scaleto"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "valueto"); }
	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) Destroy(t);
	}

	float F(string key, float d) { return args.Contains(key) ? Convert.ToSingle(args[key]) : d; }

	void Configure()
	{
		time = F("time", 1f);
		delay = F("delay", 0f);
		local = args.Contains("islocal") && (bool)args["islocal"];
		realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		if (args.Contains("easetype")) ease = args["easetype"].ToString();
		if (args.Contains("looptype")) loop = (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
	}

	Vector3 Axes(Vector3 v)
	{
		if (args.Contains("x")) v.x = F("x", 0); if (args.Contains("y")) v.y = F("y", 0); if (args.Contains("z")) v.z = F("z", 0);
		return v;
	}

	void Begin()
	{
		begun = true;
		var tr = transform;
		switch (kind)
		{
			case "moveto":
			case "moveby":
				getter = () => local ? tr.localPosition : tr.position;
				setter = v => { if (local) tr.localPosition = (Vector3)v; else tr.position = (Vector3)v; };
				from = getter();
				if (kind == "moveto") to = args.Contains("position") ? (Vector3)args["position"] : Axes((Vector3)from);
				else to = (Vector3)from + (args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero));
				break;
			case "rotateto":
			case "rotateby":
				getter = () => local ? tr.localEulerAngles : tr.eulerAngles;
				setter = v => { if (local) tr.localEulerAngles = (Vector3)v; else tr.eulerAngles = (Vector3)v; };
				from = getter();
				if (kind == "rotateto")
				{
					Vector3 f = (Vector3)from, e = args.Contains("rotation") ? (Vector3)args["rotation"] : Axes(f);
					to = new Vector3(f.x + Mathf.DeltaAngle(f.x, e.x), f.y + Mathf.DeltaAngle(f.y, e.y), f.z + Mathf.DeltaAngle(f.z, e.z));
				}
				else to = (Vector3)from + (args.Contains("amount") ? (Vector3)args["amount"] : Axes(Vector3.zero)) * 360f;
				break;
			case "scaleto":
				getter = () => tr.localScale;
				setter = v => tr.localScale = (Vector3)v;
				from = getter();
				to = args.Contains("scale") ? (Vector3)args["scale"] : Axes((Vector3)from);
				break;
			default:
				from = Num(args["from"]);
				to = Num(args["to"]);
				setter = v => Send("onupdate", v);
				break;
		}
		Send("onstart", null);
	}
	static object Num(object v) { return v is double || v is int ? Convert.ToSingle(v) : v; }

	void Send(string key, object value)
	{
		if (!args.Contains(key)) return;
		var target = args[key + "target"] as GameObject ?? gameObject;
		if (args.Contains(key + "params")) value = args[key + "params"];
		target.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (args == null || (begun && setter == null)) { Destroy(this); return; }
		// With ignoretimescale the tween advances by the fixed FrameTime on each Update, where
		// iTween measures the real time that has passed.
		elapsed += realTime ? StandIn.FrameTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
		float k = Easing.Evaluate(ease, reverse ? 1f - t : t);
		setter(Easing.Lerp(from, to, k));
		if (kind != "valueto") Send("onupdate", null);
		if (t < 1f) return;
		switch (loop)
		{
			case LoopType.loop: elapsed = delay; break;
			case LoopType.pingPong: elapsed = delay; reverse = !reverse; break;
			default: Send("oncomplete", null); Destroy(this); break;
		}
	}

	// ---- paths: a Catmull-Rom curve through the nodes ----
	public static Vector3 PointOnPath(Transform[] path, float percent)
	{
		return Interp(path.Select(p => p.position).ToArray(), percent);
	}
	public static Vector3 PointOnPath(Vector3[] path, float percent) { return Interp(path, percent); }
	public static void PutOnPath(GameObject target, Transform[] path, float percent) { target.transform.position = PointOnPath(path, percent); }
	public static void PutOnPath(Transform target, Transform[] path, float percent) { target.position = PointOnPath(path, percent); }
	/// <summary>
	/// Draws nothing in this stub, unlike iTween, which draws the path as gizmo lines.
	/// </summary>
	public static void DrawPath(Transform[] path, Color color) { }

	static Vector3 Interp(Vector3[] nodes, float t)
	{
		if (nodes.Length == 1) return nodes[0];
		var pts = new Vector3[nodes.Length + 2];
		Array.Copy(nodes, 0, pts, 1, nodes.Length);
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[pts.Length - 1] = pts[pts.Length - 2] + (pts[pts.Length - 2] - pts[pts.Length - 3]);
		int sections = pts.Length - 3;
		t = Mathf.Clamp01(t);
		int cur = Math.Min((int)Math.Floor(t * sections), sections - 1);
		float u = t * sections - cur;
		Vector3 a = pts[cur], b = pts[cur + 1], c = pts[cur + 2], d = pts[cur + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
}
