// Shared by the tween replacements (GoKit, iTween, HOTween): ease curves by name and a tween of one
// named fld or property of a target. Written from the callers; not part of any library's API.
using System;
using System.Reflection;
using UnityEngine;

static class Easing
{
	/// <summary>Ease by name in any of the three libraries' spellings: "QuadInOut", "easeInOutQuad",
	/// "EaseOutExpo", "linear", "spring", "punch".</summary>
	public static float Evaluate(string name, float t)
	{
		string s = (name ?? "linear").ToLowerInvariant().Replace("ease", "");
		int mode = 0; // 1 in, 2 out, 3 in-out
		if (s.Contains("inout")) { mode = 3; s = s.Replace("inout", ""); }
		else if (s.StartsWith("in") || s.EndsWith("in")) { mode = 1; s = s.StartsWith("in") ? s.Substring(2) : s.Substring(0, s.Length - 2); }
		else if (s.StartsWith("out") || s.EndsWith("out")) { mode = 2; s = s.StartsWith("out") ? s.Substring(3) : s.Substring(0, s.Length - 3); }
		if (s == "linear" || s == "" || mode == 0 && s != "spring" && s != "punch") return t;
		if (s == "spring") return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		if (s == "punch") return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 4f) * (1f - t);
		switch (mode)
		{
			case 1: return In(s, t);
			case 2: return 1f - In(s, 1f - t);
			default: return t < 0.5f ? In(s, 2f * t) / 2f : 1f - In(s, 2f - 2f * t) / 2f;
		}
	}

	static float In(string family, float t)
	{
		switch (family)
		{
			case "quad": return t * t;
			case "cubic": return t * t * t;
			case "quart": return t * t * t * t;
			case "quint": return t * t * t * t * t;
			case "sine": return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case "expo": return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case "circ": return 1f - Mathf.Sqrt(Math.Max(0f, 1f - t * t));
			case "back": return t * t * (2.70158f * t - 1.70158f);
			case "elastic": return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
			case "bounce": return 1f - BounceOut(1f - t);
			default: return t;
		}
	}

	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
	}

	public static object Lerp(object a, object b, float k)
	{
		if (a is float) return (float)a + ((float)b - (float)a) * k;
		if (a is int) return (int)Math.Round((int)a + ((int)b - (int)a) * k);
		if (a is Vector3) { Vector3 x = (Vector3)a, y = (Vector3)b; return x + (y - x) * k; }
		if (a is Vector2) { Vector2 x = (Vector2)a, y = (Vector2)b; return x + (y - x) * k; }
		if (a is Color) { Color x = (Color)a, y = (Color)b; return x + (y - x) * k; }
		if (a is Quaternion) return Quaternion.Slerp((Quaternion)a, (Quaternion)b, Mathf.Clamp01(k));
		return k < 1f ? a : b;
	}

	public static object Add(object a, object b)
	{
		if (a is float) return (float)a + Convert.ToSingle(b);
		if (a is int) return (int)a + Convert.ToInt32(b);
		if (a is Vector3) return (Vector3)a + (Vector3)b;
		if (a is Vector2) return (Vector2)a + (Vector2)b;
		if (a is Color) return (Color)a + (Color)b;
		if (a is Quaternion) return (Quaternion)a * (Quaternion)b;
		return b;
	}
}

/// <summary>A tween of one named fld or property of a target, from its value at start to an end.</summary>
class PropTween
{
	readonly object target;
	readonly PropertyInfo prop;
	readonly FieldInfo fld;
	readonly object value;
	readonly bool relative;
	object start, end;

	public PropTween(object target, string name, object value, bool relative)
	{
		this.target = target;
		this.value = value;
		this.relative = relative;
		const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
		prop = target.GetType().GetProperty(name, f);
		if (prop == null) fld = target.GetType().GetField(name, f);
		if (prop == null && fld == null) Debug.LogWarning("Tween: " + target.GetType().Name + " has no property " + name);
	}

	System.Type Kind { get { return prop != null ? prop.PropertyType : fld.FieldType; } }
	public bool Valid { get { return prop != null || fld != null; } }
	object Get() { return prop != null ? prop.GetValue(target) : fld.GetValue(target); }
	void Set(object v) { if (prop != null) prop.SetValue(target, v); else fld.SetValue(target, v); }
	object Value { get { return Kind == typeof(float) || Kind == typeof(int) ? Convert.ChangeType(value, Kind) : value; } }

	/// <summary>Takes the current value as the start (or, reversed, jumps to the value and goes back).</summary>
	public void Begin(bool from)
	{
		if (!Valid) return;
		var cur = Get();
		var v = relative ? Easing.Add(cur, Value) : Value;
		if (from) { start = v; end = cur; Set(v); }
		else { start = cur; end = v; }
	}

	public void Apply(float k) { if (Valid && start != null) Set(Easing.Lerp(start, end, k)); }
}
