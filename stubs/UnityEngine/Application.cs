// Stand-in for the Unity engine's application services: Application, Time, PlayerPrefs (kept in a
// file under persistentDataPath), Resources, WWW, Debug, Screen, Input (set by the host), Physics
// (contacts and raycasts given by the host, nothing simulated), QualitySettings, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Starts at 30 in this stub; Unity's default is -1, which means the platform's own rate.
		/// </summary>
		public static int targetFrameRate { get; set; } = 30;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; } = -1;
		/// <summary>
		/// This is the program's base folder without a trailing slash, whereas Unity gives the
		/// game's data folder; Resources and StreamingAssets are looked up under it.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static string persistentDataPath
		{
			get
			{
				var d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				// GAME_DATA_DIR, when set, chooses the folder; otherwise a folder in the user's
				// home is used, and it is created on each read, whereas Unity derives the path
				// from company and product name.
				if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".robot-game");
				Directory.CreateDirectory(d);
				return d;
			}
		}
		internal static void Reset() { loadedLevelName = ""; loadedLevel = -1; targetFrameRate = 30; }
		public static void LoadLevel(string name) { StandIn.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return StandIn.RequestLoadAsync(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>The renderer is not rebuilt: writes a blank PNG of the screen's size.</summary>
		public static void CaptureScreenshot(string file)
		{
			var path = Path.IsPathRooted(file) ? file : Path.Combine(persistentDataPath, file);
			File.WriteAllBytes(path, Texture2D.BlankPng(Screen.width, Screen.height));
		}
	}

	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		internal static float levelStart;
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
		internal static void Advance()
		{
			realtimeSinceStartup += StandIn.FrameTime;
			deltaTime = StandIn.FrameTime * scale;
			time += deltaTime;
		}
		internal static void Reset() { scale = 1f; time = 0; deltaTime = 0; realtimeSinceStartup = 0; levelStart = 0; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length < 3) continue;
						string key = Uri.UnescapeDataString(p[1]), val = Uri.UnescapeDataString(p[2]);
						if (p[0] == "i") prefs[key] = int.Parse(val, CultureInfo.InvariantCulture);
						else if (p[0] == "f") prefs[key] = float.Parse(val, CultureInfo.InvariantCulture);
						else prefs[key] = val;
					}
				return prefs;
			}
		}
		internal static void Reset() { prefs = null; }
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs)
			{
				// Each pref is one line: its kind (i, f or s), a tab, the escaped key, a tab, then
				// the escaped value; floats use the round-trip format so they read back unchanged.
				// Unity keeps prefs in a platform store instead.
				string kind = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append('\t').Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void SetInt(string key, int v) { Prefs[key] = v; }
		public static void SetFloat(string key, float v) { Prefs[key] = v; }
		public static void SetString(string key, string v) { Prefs[key] = v ?? ""; }
		public static int GetInt(string key, int d = 0) { object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : d; }
		public static float GetFloat(string key, float d = 0f) { object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : d; }
		public static string GetString(string key, string d = "") { object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : d; }
	}

	public class TextAsset : Object
	{
		internal byte[] data;
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	public static class Resources
	{
		/// <summary>A file of that name under the built game's Resources folder, as a TextAsset.</summary>
		public static Object Load(string path)
		{
			var dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			var exact = Path.Combine(dir, Path.GetFileName(path));
			// The exact name is tried first, then any file with that name plus an extension; the
			// result is always a TextAsset, whereas Unity loads packed assets of any type from a
			// path without extension.
			var file = File.Exists(exact) ? exact : Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
			if (file == null) return null;
			return new TextAsset { name = Path.GetFileName(path), data = File.ReadAllBytes(file) };
		}
		public static Object Load(string path, Type t) { var o = Load(path); return o != null && t.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	/// <summary>Reads file:// addresses from disk.</summary>
	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			try
			{
				if (url.Contains("://") && !url.StartsWith("file://")) error = "Could not resolve host";
				else bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { error = e.Message; }
		}
		public void Dispose() { }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; standard output unless the host or a test says otherwise.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static void Log(object m) { Output(m == null ? "Null" : m.ToString()); }
		public static void Log(object m, Object context) { Log(m); }
		public static void LogWarning(object m) { Output("Warning: " + m); }
		public static void LogWarning(object m, Object context) { LogWarning(m); }
		public static void LogError(object m) { Output("Error: " + m); }
		public static void LogError(object m, Object context) { LogError(m); }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	/// <summary>
	/// Members are numbered from 0 in order, unlike Unity's values (Backspace is 8 there), so a key
	/// stored as a number does not match.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Minus, Equals, Plus, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
		LeftShift, RightShift, LeftControl, RightControl, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0, Mouse1
	}

	/// <summary>The state the host sets for the current frame.</summary>
	public static class Input
	{
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int b) { return held[b]; }
		public static bool GetMouseButtonDown(int b) { return down[b]; }
		public static bool GetMouseButtonUp(int b) { return up[b]; }
		public static bool GetKeyDown(KeyCode k) { return keysDown.Contains(k); }
		/// <summary>The host moves no axis.</summary>
		public static float GetAxis(string name) { return 0f; }
		public static int touchCount { get { return 0; } }

		// Stand-in only: the host's part.
		public static void SetButton(int b, bool pressed)
		{
			if (pressed && !held[b]) down[b] = true;
			if (!pressed && held[b]) up[b] = true;
			held[b] = pressed;
		}
		public static void PressKey(KeyCode k) { keysDown.Add(k); }
		internal static void EndFrame()
		{
			Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
			keysDown.Clear();
		}
		internal static void Reset() { EndFrame(); Array.Clear(held, 0, 3); mousePosition = Vector3.zero; Physics.pointed = null; }
	}

	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	/// <summary>Nothing is simulated: a raycast hits the collider the host's pointer is on.</summary>
	public static class Physics
	{
		/// <summary>Stand-in only: the collider under the host's pointer.</summary>
		public static Collider pointed;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
		public const int DefaultRaycastLayers = ~4;

		/// <summary>
		/// The ray, origin, direction and distance are all ignored; the hit point is the collider's
		/// object position, not a point on its surface.
		/// </summary>
		static bool Hit(out RaycastHit hit, int mask)
		{
			hit = new RaycastHit();
			if (pointed == null || !pointed.gameObject.activeInHierarchy || !pointed.enabled || (mask & (1 << pointed.gameObject.layer)) == 0) return false;
			hit.collider = pointed;
			hit.point = pointed.transform.position;
			hit.normal = Vector3.back;
			return true;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Hit(out hit, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Hit(out hit, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int mask) { return Hit(out hit, mask); }
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance, int mask) { return Hit(out hit, mask); }
		public static bool Raycast(Vector3 origin, Vector3 dir, float distance, int mask) { return Hit(out _, mask); }
		public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float distance) { return Hit(out hit, DefaultRaycastLayers); }
		public static Collider[] OverlapSphere(Vector3 p, float radius)
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.Where(c => c.enabled && Vector3.Distance(c.transform.position, p) <= radius).ToArray();
		}
	}

	public static class QualitySettings
	{
		public static float shadowDistance { get; set; }
		public static void SetQualityLevel(int l, bool applyExpensiveChanges) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 b) { }
		public static void DrawSphere(Vector3 a, float r) { }
		public static void DrawWireSphere(Vector3 a, float r) { }
		public static void DrawWireCube(Vector3 a, Vector3 s) { }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
	}
}
