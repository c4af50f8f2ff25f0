// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with Unity's lifecycle calls, messages by name and Instantiate as a
// deep copy. Part of the engine stand-in (see StandIn.cs); it runs the game's code, draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Models Unity's scene objects as plain managed objects. An Object compares equal to null once
	/// destroyed, and a GameObject holds a component list whose first entry is its Transform.
	/// Transforms are linked by parent and child lists and get world position, rotation and scale
	/// by walking up their parents. Activation, destruction, registration and lifecycle calls go to
	/// StandIn, and coroutines go to Coroutines. Messages finds methods by name through cached
	/// reflection. Cloner first builds every copied object while recording original-to-copy pairs,
	/// then copies serialized fields with references remapped through that map.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	/// <summary>
	/// HideFlags here has plain sequential values and no Flags attribute, unlike Unity's HideFlags,
	/// a bit-flag enum whose combined members such as HideAndDontSave are unions of the others, so
	/// values combined with | do not carry Unity's meanings.
	/// </summary>
	public enum HideFlags { None, HideInHierarchy, HideInInspector, DontSave, NotEditable, HideAndDontSave }

	public class Object
	{
		static int nextId;
		[NonSerialized] string objName = "";
		[NonSerialized] internal bool destroyed;
		[NonSerialized] readonly int id = ++nextId;
		[NonSerialized] public HideFlags hideFlags;

		public string name
		{
			get { var c = this as Component; return c != null && c.gameObject != null ? c.gameObject.name : objName; }
			set { var c = this as Component; if (c != null && c.gameObject != null) c.gameObject.name = value; else objName = value; }
		}
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) StandIn.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) StandIn.DestroyNow(obj); }
		/// <summary>
		/// allowAssets is ignored in this stub, whereas in Unity passing false makes
		/// DestroyImmediate refuse to destroy an asset.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowAssets) { DestroyImmediate(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			var go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var list = new List<Object>();
			foreach (var go in StandIn.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) list.Add(go);
				foreach (var c in go.components) if (t.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
			}
			// An array of the asked type, as Unity returns, so "as T[]" works.
			var result = (Object[])Array.CreateInstance(t, list.Count);
			list.CopyTo(result);
			return result;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool self = true, keepOnLoad, isPrefab;
		[NonSerialized] Transform tr;
		/// <summary>
		/// Any string is accepted as a tag in this stub, and CompareTag and FindGameObjectsWithTag
		/// only compare strings, whereas Unity reports an error when a tag that is not defined in
		/// the project's tag list is set or searched for.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is accepted as a layer in this stub, whereas Unity only accepts layers 0 to 31
		/// and logs an error for other values.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] types) : this(name, true)
		{
			foreach (var t in types) AddComponent(t);
		}
		internal GameObject(string name, bool register)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			if (register) StandIn.Register(this);
		}
		internal void Attach(Component c) { c.go = this; components.Add(c); }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (var t = tr; t != null; t = t.parent) if (!t.gameObject.self || t.gameObject.isPrefab) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			bool now = activeInHierarchy;
			if (!was && now) StandIn.Activate(this);
			else if (was && !now) StandIn.Deactivate(this);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform c in tr.Children()) c.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string typeName) { return AddComponent(StandIn.FindType(typeName)); }
		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			Attach(c);
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			if (activeInHierarchy) StandIn.Wake(c);
			return c;
		}

		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((Component)(object)c).destroyed); }
		public Component GetComponent(string typeName) { return components.FirstOrDefault(c => c.GetType().Name == typeName && !c.destroyed); }
		public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
		public T[] GetComponents<T>() { return components.OfType<T>().Where(c => !((Component)(object)c).destroyed).ToArray(); }
		public Component GetComponentInChildren(Type t) { return GetComponentsInChildren(t, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren(t, false); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(t, includeInactive, list, true);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type t, bool inactive, List<Component> list, bool top)
		{
			if (!top && !self && !inactive) return;
			list.AddRange(GetComponents(t));
			foreach (var c in tr.Children()) c.gameObject.Collect(t, inactive, list, false);
		}
		public Component GetComponentInParent(Type t)
		{
			for (var p = tr; p != null; p = p.parent) { var c = p.gameObject.GetComponent(t); if (c != null) return c; }
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string m) { SendMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, object v) { SendMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string m, SendMessageOptions o) { SendMessage(m, null, o); }
		public void SendMessage(string m, object v, SendMessageOptions o)
		{
			if (!activeInHierarchy) return;
			if (!Messages.Send(this, m, v) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + m + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string m) { BroadcastMessage(m, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string m, object v) { BroadcastMessage(m, v, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string m, SendMessageOptions o) { BroadcastMessage(m, null, o); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o)
		{
			if (!activeInHierarchy) return;
			if (!Broadcast(m, v) && o == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + m + " has no receiver! (" + name + ")");
		}
		bool Broadcast(string m, object v)
		{
			if (!activeInHierarchy) return false;
			bool got = Messages.Send(this, m, v);
			foreach (var c in tr.Children()) got |= c.gameObject.Broadcast(m, v);
			return got;
		}
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool got = false;
			for (var p = tr; p != null; p = p.parent) got |= Messages.Send(p.gameObject, m, v);
			if (!got && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessageUpwards " + m + " has no receiver! (" + name + ")");
		}
		public void SendMessageUpwards(string m, SendMessageOptions o) { SendMessageUpwards(m, null, o); }

		public static GameObject Find(string path)
		{
			foreach (var go in StandIn.SceneObjects())
				if (go.activeInHierarchy && (go.name == path || (path.Contains("/") && go.PathMatches(path)))) return go;
			return null;
		}
		bool PathMatches(string path)
		{
			var parts = path.TrimStart('/').Split('/');
			var t = tr;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return !path.StartsWith("/") || t == null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return StandIn.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }
		public Animation animation { get { return go.animation; } }
		public ParticleSystem particleSystem { get { return go.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public bool CompareTag(string t) { return go.tag == t; }
		public Component GetComponent(Type t) { return go.GetComponent(t); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public Component[] GetComponents(Type t) { return go.GetComponents(t); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool inactive) { return go.GetComponentsInChildren(t, inactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool inactive) { return go.GetComponentsInChildren<T>(inactive); }
		public Component GetComponentInParent(Type t) { return go.GetComponentInParent(t); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, object v) { go.SendMessage(m, v); }
		public void SendMessage(string m, SendMessageOptions o) { go.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o) { go.SendMessage(m, v, o); }
		public void BroadcastMessage(string m) { go.BroadcastMessage(m); }
		public void BroadcastMessage(string m, object v) { go.BroadcastMessage(m, v); }
		public void BroadcastMessage(string m, SendMessageOptions o) { go.BroadcastMessage(m, o); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o) { go.BroadcastMessage(m, v, o); }
		public void SendMessageUpwards(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) { go.SendMessageUpwards(m, v, o); }
		public void SendMessageUpwards(string m, SendMessageOptions o) { go.SendMessageUpwards(m, o); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		[NonSerialized] internal bool awoken, started, enableCalled;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (go != null && go.activeInHierarchy && awoken) StandIn.EnableChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var r = Messages.Invoke(this, methodName, value, true) as IEnumerator;
			if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Coroutines.Start(this, r, methodName);
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
		public void StopAllCoroutines() { Coroutines.Stop(this, (string)null); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform par;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> Children() { return children.ToArray(); }
		public IEnumerator GetEnumerator() { return Children().GetEnumerator(); }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub,
		/// whereas Unity throws a UnityException for a child index out of bounds.
		/// </summary>
		public Transform GetChild(int i) { return children[i]; }
		public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
		public Transform parent
		{
			get { return par; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == par) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool was = go.activeInHierarchy;
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (!was && now) StandIn.Activate(go);
			else if (was && !now) StandIn.Deactivate(go);
		}
		static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? a : a / b; }
		internal void Unlink() { if (par != null) par.children.Remove(this); par = null; }
		internal void SetParentRaw(Transform p) { Unlink(); par = p; if (p != null) p.children.Add(this); }

		public Vector3 lossyScale { get { return par == null ? localScale : Vector3.Scale(par.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return par == null ? localPosition : par.TransformPoint(localPosition); }
			set { localPosition = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? localRotation : par.rotation * localRotation; }
			set { localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, lossyScale); } }
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.Inverse(); } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space s) { position += s == Space.Self ? TransformDirection(v) : v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z, Space s) { Translate(new Vector3(x, y, z), s); }
		public void Rotate(Vector3 e) { Rotate(e, Space.Self); }
		public void Rotate(Vector3 e, Space s)
		{
			var q = Quaternion.Euler(e);
			if (s == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target) { LookAt(target, Vector3.up); }
		public void LookAt(Vector3 target, Vector3 up) { if (target != position) rotation = Quaternion.LookRotation(target - position, up); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public void DetachChildren() { foreach (var c in Children()) c.parent = null; }
		public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.par) if (t == p) return true; return false; }
	}

	/// <summary>Messages by name through reflection, public or not, zero or one argument.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo[] Find(Type t, string name)
		{
			MethodInfo[] ms;
			if (cache.TryGetValue((t, name), out ms)) return ms;
			var list = new List<MethodInfo>();
			for (var b = t; b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				list.AddRange(b.GetMethods(All | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod));
			return cache[(t, name)] = list.ToArray();
		}

		static MethodInfo Pick(MethodInfo[] ms, object v)
		{
			foreach (var m in ms)
			{
				var ps = m.GetParameters();
				if (ps.Length == 1 && (v == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(v))) return m;
			}
			foreach (var m in ms) if (m.GetParameters().Length == 0) return m;
			return null;
		}

		/// <summary>Calls the method on one behaviour; a coroutine method's enumerator is returned (or started).</summary>
		internal static object Invoke(MonoBehaviour b, string name, object v, bool returnEnumerator)
		{
			var m = Pick(Find(b.GetType(), name), v);
			if (m == null) return null;
			object r;
			try { r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { v } : null); }
			catch (TargetInvocationException e) { StandIn.Report(e.InnerException); return null; }
			if (!returnEnumerator && r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			return r ?? true;
		}

		internal static bool Send(GameObject go, string name, object v)
		{
			bool got = false;
			foreach (var c in go.components.ToArray())
			{
				var b = c as MonoBehaviour;
				if (b == null || b.destroyed || Pick(Find(b.GetType(), name), v) == null) continue;
				got = true;
				Invoke(b, name, v, false);
			}
			return got;
		}
	}

	/// <summary>Instantiate: a deep copy of the hierarchy and its components' serialized fields,
	/// references inside the copy pointed at the copies.</summary>
	static class Cloner
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return CloneAsset(original);
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			var t = copy.transform;
			t.localPosition = pos ?? srcGo.transform.position;
			t.localRotation = rot ?? srcGo.transform.rotation;
			t.localScale = srcGo.transform.localScale;
			if (copy.activeInHierarchy) StandIn.Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			StandIn.Register(dst);
			dst.self = src.self;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (var c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				dst.Attach(n);
				map[c] = n;
			}
			foreach (var child in src.transform.Children())
			{
				CopyTree(child.gameObject, map).transform.SetParentRaw(dst.transform);
			}
			return dst;
		}

		static Object CloneAsset(Object a)
		{
			var n = (Object)Activator.CreateInstance(a.GetType(), true);
			CopyFields(a, n, new Dictionary<Object, Object>());
			n.name = a.name + "(Clone)";
			return n;
		}

		static bool Serialized(FieldInfo f, bool stubType)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) return false;
			return stubType || f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				bool stubType = t.Assembly == typeof(Object).Assembly;
				foreach (var f in t.GetFields(All))
				{
					if (!Serialized(f, stubType)) continue;
					object v;
					if (Copy(f.GetValue(src), f.FieldType, map, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool Copy(object v, Type declared, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			// A null field of a plain serializable class type stays null in the copy in this stub,
			// whereas Unity's serializer gives such a field a new default instance.
			if (v == null)
			{
				// A deserialized array or list is never null in Unity: it comes back empty.
				if (declared.IsArray) result = Array.CreateInstance(declared.GetElementType(), 0);
				else if (declared.IsGenericType && declared.GetGenericTypeDefinition() == typeof(List<>)) result = Activator.CreateInstance(declared);
				return !declared.IsValueType;
			}
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return true;
			if (v is Object)
			{
				Object o;
				if (map.TryGetValue((Object)v, out o)) result = o;
				return true;
			}
			if (v is Delegate || v is IDictionary) return false;
			if (t.IsArray)
			{
				var a = (Array)v;
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e; if (Copy(a.GetValue(i), t.GetElementType(), map, out e)) n.SetValue(e, i); }
				result = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)v;
				var n = (IList)Activator.CreateInstance(t);
				var et = t.GetGenericArguments()[0];
				foreach (var item in l) { object e; n.Add(Copy(item, et, map, out e) ? e : null); }
				result = n;
				return true;
			}
			if (t.IsValueType) { result = v; return true; }
			if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null || t.Assembly == typeof(Object).Assembly && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map);
				result = n;
				return true;
			}
			return false;
		}
	}
}
