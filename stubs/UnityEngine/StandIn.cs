// Stand-in only: what the engine itself would do and the host drives. The frame loop on virtual
// time, the registry of scene setups and scene loading, the lifecycle calls, coroutines, pending
// destroys, the input state of the current frame and contacts. Nothing here is Unity API; the game
// never calls it, its start code registers scenes and the host and tests drive frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class StandIn
	{
		public const float FrameTime = 1f / 30f;
		static List<GameObject> objects = new List<GameObject>();
		static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static string pendingLoad;
		static AsyncOperation pendingAsync;
		internal static int frame;
		internal static bool inEndOfFrame;
		/// <summary>Exceptions the game's code threw during calls the engine made.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Called after every scene load, for the host's view of it.</summary>
		public static event Action<string> SceneLoaded;

		/// <summary>Forgets every object, time, input, PlayerPrefs and the loaded scene (scene
		/// setups stay registered), so each test starts as a new run.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) { try { DestroyNow(go); } catch (Exception) { } }
			objects = new List<GameObject>();
			destroys = new List<(Object, float)>();
			Coroutines.running.Clear();
			pendingLoad = null; pendingAsync = null; frame = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Random.seed = 1;
			Exceptions.Clear();
			SceneLoaded = null;
		}

		public static void RegisterScene(string name, Action setup)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = setup;
		}
		internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

		/// <summary>Creates a prefab: an object kept outside the loaded scene, never woken or found,
		/// that Instantiate and the pools copy.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			var go = new GameObject(name, false) { isPrefab = true };
			foreach (var t in components) go.AddComponent(t);
			objects.Add(go);
			return go;
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed).ToArray(); }

		internal static Type FindType(string name)
		{
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
			{
				var t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Call(Behaviour b, string method)
		{
			var m = b as MonoBehaviour;
			if (m != null && Messages.Find(m.GetType(), method).Length > 0) Messages.Invoke(m, method, null, false);
		}

		// ---- lifecycle ----
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray()) Wake(c);
			foreach (var child in go.transform.Children())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void Wake(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.enableCalled && !b.destroyed && c.gameObject.activeInHierarchy) { b.enableCalled = true; Call(b, "OnEnable"); }
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null) continue;
				if (b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
				if (b is MonoBehaviour) Coroutines.Stop((MonoBehaviour)b, (string)null);
			}
			foreach (var child in go.transform.Children())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
		}

		internal static void EnableChanged(Behaviour b)
		{
			if (b.enabled && !b.enableCalled) { b.enableCalled = true; Call(b, "OnEnable"); }
			else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
		}

		internal static void DestroyLater(Object o, float t) { destroys.Add((o, Time.time + t)); }

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				go.transform.Unlink();
				return;
			}
			var c = o as Component;
			if (c != null)
			{
				var b = c as Behaviour;
				if (b != null && b.enableCalled) { b.enableCalled = false; Call(b, "OnDisable"); }
				if (b is MonoBehaviour) Coroutines.Stop((MonoBehaviour)b, (string)null);
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
				return;
			}
			o.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b is MonoBehaviour) Coroutines.Stop((MonoBehaviour)b, (string)null);
				if (b != null && b.awoken) Call(b, "OnDestroy");
				c.destroyed = true;
			}
			foreach (var child in go.transform.Children()) DestroyTree(child.gameObject);
			go.destroyed = true;
		}

		// ---- scenes ----
		/// <summary>Starts the engine on a scene, as a player starting the game (or the editor
		/// opening that scene) would.</summary>
		public static void Start(string scene)
		{
			Load(scene);
			RunStarts();
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }
		internal static AsyncOperation RequestLoadAsync(string name)
		{
			pendingAsync = new AsyncOperation { scene = name, startFrame = frame };
			return pendingAsync;
		}

		static void Load(string name)
		{
			Action setup;
			if (!scenes.TryGetValue(name, out setup))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in SceneObjects().ToArray())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			destroys.RemoveAll(d => d.obj.destroyed);
			Application.loadedLevelName = name;
			Application.loadedLevel = SceneIndex(name);
			Time.levelStart = Time.time;
			try { setup(); }
			catch (Exception e) { Report(e); }
			SceneLoaded?.Invoke(name);
			foreach (var go in SceneObjects().Where(g => g.activeInHierarchy).ToArray())
				if (go.activeInHierarchy) Messages.Send(go, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// ---- the frame loop ----
		public static void Frame()
		{
			frame++;
			Time.Advance();
			RunStarts();
			if (Time.timeScale > 0f)
			{
				ForEach("FixedUpdate");
				Coroutines.Step(Coroutines.Fixed);
			}
			ForEach("Update");
			Coroutines.Step(Coroutines.Normal);
			ForEach("LateUpdate");
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			objects.RemoveAll(g => g.destroyed);
			inEndOfFrame = true;
			Coroutines.Step(Coroutines.EndOfFrame);
			inEndOfFrame = false;
			if (pendingAsync != null && frame > pendingAsync.startFrame)
			{
				var a = pendingAsync;
				pendingAsync = null;
				Load(a.scene);
				a.done = true;
			}
			if (pendingLoad != null)
			{
				var n = pendingLoad;
				pendingLoad = null;
				Load(n);
			}
			Input.EndFrame();
		}

		/// <summary>The application quits: OnApplicationQuit is sent and PlayerPrefs saved.</summary>
		public static void Quit()
		{
			foreach (var go in SceneObjects().Where(g => g.activeInHierarchy).ToArray())
				Messages.Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>Runs frames for the given seconds of real time.</summary>
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < n; i++) Frame();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (var b in Behaviours())
				{
					if (b.started || !b.awoken || !b.enabled || b.destroyed || !b.gameObject.activeInHierarchy) continue;
					b.started = true;
					again = true;
					Call(b, "Start");
				}
			}
		}

		static void ForEach(string method)
		{
			foreach (var b in Behaviours())
				if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, method);
		}

		// ---- contacts given by the host ----
		/// <summary>A and B touch: each collider of one meets each collider of the other, and
		/// OnTriggerEnter (or OnCollisionEnter when neither is a trigger) goes to the colliders'
		/// objects and their bodies; with leave, OnTriggerExit.</summary>
		public static void Contact(GameObject a, GameObject b, bool leave)
		{
			foreach (var ca in Colliders(a))
				foreach (var cb in Colliders(b))
				{
					bool trigger = ca.isTrigger || cb.isTrigger;
					Touch(ca, cb, trigger, leave);
					Touch(cb, ca, trigger, leave);
				}
		}

		static IEnumerable<Collider> Colliders(GameObject go)
		{
			return go.GetComponentsInChildren<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy);
		}

		static void Touch(Collider self, Collider other, bool trigger, bool leave)
		{
			var receivers = new List<GameObject> { self.gameObject };
			var body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
			foreach (var go in receivers)
			{
				if (trigger || leave) go.SendMessage(leave ? "OnTriggerExit" : "OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
				else go.SendMessage("OnCollisionEnter", new Collision(other.gameObject, other), SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		internal int startFrame;
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// progress stays at 0.9 until the scene has loaded and then reads 1, whereas Unity's
		/// progress rises from 0 as the load goes on.
		/// </summary>
		public float progress { get { return done ? 1f : 0.9f; } }
		/// <summary>
		/// priority is stored but never read here, so it does not order pending loads as Unity's
		/// AsyncOperation.priority does.
		/// </summary>
		public int priority { get; set; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal int phase;
		internal Func<bool> ready;
	}

	static class Coroutines
	{
		internal const int Normal = 0, EndOfFrame = 1, Fixed = 2;
		internal static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			running.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { StandIn.Report(e); more = false; }
			if (!more || co.done) { co.done = true; running.Remove(co); return; }
			object y = co.routine.Current;
			int f = StandIn.frame;
			co.phase = Normal;
			if (y is WaitForSeconds)
			{
				float due = Time.time + ((WaitForSeconds)y).seconds;
				co.ready = () => Time.time >= due;
			}
			else if (y is WaitForEndOfFrame)
			{
				co.phase = EndOfFrame;
				int at = StandIn.inEndOfFrame ? f + 1 : f;
				co.ready = () => StandIn.frame >= at;
			}
			else if (y is WaitForFixedUpdate) { co.phase = Fixed; co.ready = () => StandIn.frame > f; }
			else if (y is AsyncOperation) { var a = (AsyncOperation)y; co.ready = () => a.isDone; }
			else if (y is WWW) { co.ready = () => StandIn.frame > f; }
			else if (y is Coroutine) { var c = (Coroutine)y; co.ready = () => c.done; }
			else if (y is IEnumerator)
			{
				var c = Start(co.owner, (IEnumerator)y, null);
				co.ready = () => (c == null || c.done) && StandIn.frame > f;
			}
			else co.ready = () => StandIn.frame > f;
		}

		internal static void Step(int phase)
		{
			foreach (var co in running.ToArray())
			{
				if (co.done || co.phase != phase || !running.Contains(co)) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; running.Remove(co); continue; }
				if (co.ready()) Advance(co);
			}
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (var co in running.ToArray())
				if (co.owner == (object)owner && (name == null || co.name == name)) { co.done = true; running.Remove(co); }
		}

		internal static void Stop(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var co in running.ToArray())
				if (co.owner == (object)owner && co.routine == routine) { co.done = true; running.Remove(co); }
		}
	}
}
