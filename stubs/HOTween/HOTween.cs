// Replacement for the HOTween library: only the members the game calls, written from its callers.
// Tweens named fields and properties (numbers, vectors, rotations given as euler angles) over
// scaled or unscaled time, with ease, loops and an update callback; Kill stops a target's tweens.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
	public static class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInSine, EaseOutSine, EaseInOutSine, EaseInExpo, EaseOutExpo, EaseInOutExpo, EaseInBack, EaseOutBack, EaseInOutBack, EaseInElastic, EaseOutElastic, EaseInOutElastic, EaseInBounce, EaseOutBounce, EaseInOutBounce }
	public enum LoopType { Restart, Yoyo, YoyoInverse, Incremental }
	public enum UpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }

	public class TweenParms
	{
		internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal int loops = 1;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal float timeScale = 1f;
		internal TweenDelegate.TweenCallback onUpdate;

		public TweenParms Prop(string name, object endValue) { return Prop(name, endValue, false); }
		public TweenParms Prop(string name, object endValue, bool isRelative) { props.Add((name, endValue, isRelative)); return this; }
		public TweenParms Ease(EaseType e) { ease = e; return this; }
		public TweenParms Loops(int n, LoopType t) { loops = n; loopType = t; return this; }
		public TweenParms OnUpdate(TweenDelegate.TweenCallback callback) { onUpdate = callback; return this; }
		public TweenParms UpdateType(UpdateType u) { updateType = u; return this; }
		public TweenParms TimeScale(float s) { timeScale = s; return this; }
	}

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		internal TweenParms p;
		internal readonly List<PropTween> tweens = new List<PropTween>();
		internal bool dead;
		public bool isComplete { get { return dead; } }
		public void Kill() { dead = true; }

		internal bool Step(float dt)
		{
			var o = target as UnityEngine.Object;
			if (dead || (!ReferenceEquals(o, null) && !o)) return true;
			elapsed += dt * p.timeScale;
			int loop = duration > 0 ? (int)(elapsed / duration) : int.MaxValue;
			bool done = p.loops >= 0 && loop >= p.loops;
			float t = done ? 1f : (elapsed - loop * duration) / duration;
			// Incremental acts as Restart here and YoyoInverse as Yoyo, unlike HOTween, which
			// carries each loop's change forward and inverts the ease on the way back.
			bool back = p.loopType != LoopType.Restart && p.loopType != LoopType.Incremental && (done ? p.loops % 2 == 0 && p.loops > 0 : loop % 2 == 1);
			if (done && back) t = 0f;
			else if (back) t = 1f - t;
			float k = Easing.Evaluate(p.ease.ToString(), t);
			foreach (var pt in tweens) pt.Apply(k);
			p.onUpdate?.Invoke();
			dead = done;
			return done;
		}
	}

	public static class HOTween
	{
		class Runner : MonoBehaviour
		{
			internal readonly List<Tweener> tweens = new List<Tweener>();
			void Update()
			{
				// LateUpdate and FixedUpdate tweens are stepped in Update with scaled time here,
				// whereas HOTween steps them in their own loops.
				foreach (var t in tweens.ToArray())
					if (t.Step(t.p.updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate ? StandIn.FrameTime : Time.deltaTime)) tweens.Remove(t);
			}
		}
		static Runner runner;
		static Runner Instance
		{
			get
			{
				if (!runner)
				{
					var go = new GameObject("HOTween");
					UnityEngine.Object.DontDestroyOnLoad(go);
					runner = go.AddComponent<Runner>();
				}
				return runner;
			}
		}

		/// <summary>
		/// Ignores every argument here; in HOTween it sets up the engine with these options, while
		/// this runner is made on the first tween.
		/// </summary>
		public static void Init(bool permanentInstance, bool renameInstance, bool allowEditorWatches) { }

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var t = new Tweener { target = target, duration = duration, p = parms };
			foreach (var pr in parms.props)
			{
				string name = pr.name;
				if (pr.value is Vector3 && (name == "rotation" || name == "localRotation")) name = name == "rotation" ? "eulerAngles" : "localEulerAngles";
				var pt = new PropTween(target, name, pr.value, pr.relative);
				pt.Begin(false);
				t.tweens.Add(pt);
			}
			Instance.tweens.Add(t);
			return t;
		}

		public static int Kill(object target)
		{
			int n = 0;
			foreach (var t in Instance.tweens.ToArray())
				if (ReferenceEquals(t.target, target)) { t.dead = true; Instance.tweens.Remove(t); n++; }
			return n;
		}
	}
}
