// Replacement for the GoKit tween library: only the members the game calls, written from its
// callers. Tweens move position, rotation, scale and named float and colour properties over scaled
// or unscaled time, with delay, ease, iterations and loop type, and fire their completion handler.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType
{
	Linear, SineIn, SineOut, SineInOut, QuadIn, QuadOut, QuadInOut, CubicIn, CubicOut, CubicInOut,
	QuartIn, QuartOut, QuartInOut, QuintIn, QuintOut, QuintInOut, ExpoIn, ExpoOut, ExpoInOut,
	CircIn, CircOut, CircInOut, ElasticIn, ElasticOut, ElasticInOut, BackIn, BackOut, BackInOut,
	BounceIn, BounceOut, BounceInOut, Punch, SpringIn
}
public enum GoLoopType { RestartFromBeginning, PingPong, Restart = RestartFromBeginning }
public enum GoUpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }

public class GoTweenConfig
{
	internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
	internal float delay;
	internal int iterations = 1;
	internal GoLoopType loopType;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal GoUpdateType updateType;
	internal Action<AbstractGoTween> onCompleteHandler;

	GoTweenConfig Prop(string name, object value, bool relative) { props.Add((name, value, relative)); return this; }
	public GoTweenConfig position(Vector3 v, bool isRelative = false) { return Prop("position", v, isRelative); }
	public GoTweenConfig localPosition(Vector3 v, bool isRelative = false) { return Prop("localPosition", v, isRelative); }
	public GoTweenConfig rotation(Vector3 v, bool isRelative = false) { return Prop("eulerAngles", v, isRelative); }
	public GoTweenConfig rotation(Quaternion q, bool isRelative = false) { return Prop("rotation", q, isRelative); }
	public GoTweenConfig localRotation(Vector3 v, bool isRelative = false) { return Prop("localEulerAngles", v, isRelative); }
	public GoTweenConfig scale(Vector3 v, bool isRelative = false) { return Prop("localScale", v, isRelative); }
	public GoTweenConfig floatProp(string name, float v, bool isRelative = false) { return Prop(name, v, isRelative); }
	public GoTweenConfig colorProp(string name, Color c, bool isRelative = false) { return Prop(name, c, isRelative); }
	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig setEaseType(GoEaseType e) { easeType = e; return this; }
	public GoTweenConfig setIterations(int n) { iterations = n; return this; }
	public GoTweenConfig setIterations(int n, GoLoopType l) { iterations = n; loopType = l; return this; }
	public GoTweenConfig setUpdateType(GoUpdateType u) { updateType = u; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> handler) { onCompleteHandler = handler; return this; }
}

public class AbstractGoTween
{
	internal object target;
	internal float duration, elapsed;
	internal bool paused, started, isFrom, dead;
	internal GoTweenConfig config;
	internal List<PropTween> tweens = new List<PropTween>();
	Action<AbstractGoTween> completeHandler;

	public void play() { paused = false; }
	public void pause() { paused = true; }
	public void destroy() { dead = true; }
	public void setOnCompleteHandler(Action<AbstractGoTween> handler) { completeHandler = handler; }

	/// <summary>Advances by dt; true once finished.</summary>
	internal bool Step(float dt)
	{
		if (dead) return true;
		var o = target as UnityEngine.Object;
		if (!ReferenceEquals(o, null) && !o) return true;
		if (paused) return false;
		elapsed += dt;
		if (elapsed < config.delay) return false;
		if (!started)
		{
			started = true;
			foreach (var p in config.props) { var pt = new PropTween(target, p.name, p.value, p.relative); pt.Begin(isFrom); tweens.Add(pt); }
		}
		float run = elapsed - config.delay;
		int iteration = duration > 0 ? (int)(run / duration) : int.MaxValue;
		bool done = config.iterations >= 0 && iteration >= config.iterations;
		float t = done ? 1f : duration > 0 ? (run - iteration * duration) / duration : 1f;
		if (!done && config.loopType == GoLoopType.PingPong && iteration % 2 == 1) t = 1f - t;
		if (done && config.loopType == GoLoopType.PingPong && config.iterations % 2 == 0) t = 0f;
		float k = Easing.Evaluate(config.easeType.ToString(), t);
		foreach (var pt in tweens) pt.Apply(k);
		if (!done) return false;
		dead = true;
		config.onCompleteHandler?.Invoke(this);
		completeHandler?.Invoke(this);
		return true;
	}
}

public class GoTween : AbstractGoTween { }

public static class Go
{
	class Runner : MonoBehaviour
	{
		internal readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();
		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				// Tweens set to LateUpdate or FixedUpdate are stepped here in Update with the
				// scaled frame time, unlike GoKit, which runs each of those in its own loop.
				float dt = t.config.updateType == GoUpdateType.TimeScaleIndependentUpdate ? StandIn.FrameTime : Time.deltaTime;
				if (t.Step(dt)) tweens.Remove(t);
			}
		}
	}
	static Runner runner;

	static Runner Instance
	{
		get
		{
			if (!runner)
			{
				var go = new GameObject("GoKit");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			return runner;
		}
	}

	static GoTween Add(object target, float duration, GoTweenConfig config, bool from)
	{
		var t = new GoTween { target = target, duration = duration, config = config, isFrom = from };
		Instance.tweens.Add(t);
		return t;
	}
	public static GoTween to(object target, float duration, GoTweenConfig config) { return Add(target, duration, config, false); }
	public static GoTween from(object target, float duration, GoTweenConfig config) { return Add(target, duration, config, true); }
	public static void killAllTweensWithTarget(object target)
	{
		foreach (var t in Instance.tweens.ToArray())
			if (ReferenceEquals(t.target, target)) { t.dead = true; Instance.tweens.Remove(t); }
	}
}

public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().position(endValue, isRelative));
	}
	public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}
}
