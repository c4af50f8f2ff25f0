// Stand-in for the Unity engine's built-in components and assets: bodies and colliders keep what
// is set on them (nothing is simulated), the camera maps screen and world orthographically, and
// art (meshes, materials, textures, clips, particles, animators) is a blank placeholder that keeps
// the names and numbers the code reads and writes.
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Values set on these components are stored and read back. The few reactions are a rigidbody's
	/// velocity changing inside AddForce, a renderer cloning its shared material the first time
	/// material is read, and the camera converting points from its own position and Screen's size
	/// alone.
	/// </summary>
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum TransparencySortMode { Default, Perspective, Orthographic }
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		/// <summary>
		/// Velocity changes at once here, scaled by Time.fixedDeltaTime for Force and Acceleration,
		/// while Unity applies added forces during the next physics step.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mode == ForceMode.Force || mode == ForceMode.Impulse ? Math.Max(mass, 1e-4f) : 1f;
			float dt = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
			velocity += f / m * dt;
		}
		public void AddTorque(float x, float y, float z) { angularVelocity += new Vector3(x, y, z) * Time.fixedDeltaTime / Math.Max(mass, 1e-4f); }
		/// <summary>
		/// The up argument is ignored here; Unity uses it to lift the explosion's apparent origin.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 pos, float radius, float up)
		{
			Vector3 d = position - pos;
			if (d.magnitude <= radius) AddForce(d.normalized * force * (1f - d.magnitude / Math.Max(radius, 1e-4f)), ForceMode.Impulse);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
		/// <summary>
		/// A box from the transform's position and lossy scale, not from the collider's shape as in
		/// Unity; Renderer.bounds is built the same way.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
	public class SphereCollider : Collider { public float radius { get; set; } = 0.5f; public Vector3 center { get; set; } }
	public class MeshCollider : Collider { }

	public class Collision
	{
		readonly GameObject other;
		readonly Collider col;
		public Collision(GameObject other, Collider col) { this.other = other; this.col = col; }
		public GameObject gameObject { get { return other; } }
		public Transform transform { get { return other.transform; } }
		public Collider collider { get { return col; } }
		public Rigidbody rigidbody { get { return other.GetComponent<Rigidbody>(); } }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }
		bool instanced;
		public Material material
		{
			get
			{
				if (!instanced) { sharedMaterial = sharedMaterial != null ? (Material)Object.Instantiate(sharedMaterial) : new Material(); instanced = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
		/// <summary>
		/// Reads and writes only the first material, where Unity returns and replaces the whole
		/// array.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } public Color color { get; set; } = Color.white; }
	public class TrailRenderer : Renderer { public float time { get; set; } }
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor, endColor;
		public bool useWorldSpace { get; set; } = true;
		public void SetPosition(int i, Vector3 p) { if (i >= positions.Length) Array.Resize(ref positions, i + 1); positions[i] = p; }
		public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh()); } set { sharedMesh = value; } }
	}
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		/// <summary>
		/// Only vertices are combined; Unity also merges triangles, uv and colors.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices.Select(v => c.transform.MultiplyPoint(v))).ToArray();
		}
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
	}
	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name yields a new shader; Unity returns null when none is found.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Shader shader { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Material() { }
		public Material(Shader s) { shader = s; }
		/// <summary>
		/// Copies only colour, main texture and shader, where Unity copies every property; the
		/// setters below ignore the property name, and SetFloat stores nothing.
		/// </summary>
		public Material(Material m) { color = m.color; mainTexture = m.mainTexture; shader = m.shader; }
		public void SetTextureOffset(string prop, Vector2 o) { mainTextureOffset = o; }
		public void SetTextureScale(string prop, Vector2 s) { mainTextureScale = s; }
		public void SetColor(string prop, Color c) { color = c; }
		public void SetFloat(string prop, float f) { }
	}
	public class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { width = w; height = h; }
		public Texture2D(int w, int h, int format, bool mipmap) : this(w, h) { }
		public void ReadPixels(Rect r, int x, int y) { }
		public void Apply() { }

		/// <summary>A blank (black) PNG image of the given size.</summary>
		public static byte[] BlankPng(int w, int h)
		{
			var ms = new MemoryStream();
			ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			var ihdr = new byte[13];
			BE(ihdr, 0, (uint)w); BE(ihdr, 4, (uint)h); ihdr[8] = 8; ihdr[9] = 2;
			Chunk(ms, "IHDR", ihdr);
			var raw = new byte[(w * 3 + 1) * h];
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
			Chunk(ms, "IDAT", z.ToArray());
			Chunk(ms, "IEND", new byte[0]);
			return ms.ToArray();
		}
		static void BE(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			var len = new byte[4]; BE(len, 0, (uint)data.Length); s.Write(len, 0, 4);
			var td = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
			Array.Copy(data, 0, td, 4, data.Length);
			s.Write(td, 0, td.Length);
			uint c = 0xffffffff;
			foreach (var b in td) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; }
			var crc = new byte[4]; BE(crc, 0, ~c); s.Write(crc, 0, 4);
		}
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int w, int h, int depth) { width = w; height = h; }
		public static RenderTexture active { get; set; }
	}
	public class Sprite : Object { }
	public class AudioClip : Object { public float length { get; set; } = 1f; }
	public class Font : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop because nothing plays, whereas Unity clears it when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float v) { }
	}
	public class AudioHighPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; public float highpassResonaceQ { get; set; } = 1f; }
	public class AudioLowPassFilter : Behaviour { public float cutoffFrequency { get; set; } = 5000f; }
	public class AudioListener : Behaviour { public static float volume { get; set; } = 1f; }
	public class Light : Behaviour { public Color color { get; set; } = Color.white; public float intensity { get; set; } = 1f; }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		/// <summary>
		/// New Unity cameras are perspective; here the conversions below are orthographic whatever
		/// this flag or the camera's rotation.
		/// </summary>
		public bool orthographic { get; set; } = true;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public TransparencySortMode transparencySortMode { get; set; }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get { return (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled && ((Camera)c).CompareTag("MainCamera")); }
		}
		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			var p = transform.position;
			return new Vector3(p.x + (s.x - Screen.width / 2f) * UnitsPerPixel, p.y + (s.y - Screen.height / 2f) * UnitsPerPixel, p.z + s.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var p = transform.position;
			return new Vector3((w.x - p.x) / UnitsPerPixel + Screen.width / 2f, (w.y - p.y) / UnitsPerPixel + Screen.height / 2f, w.z - p.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var s = WorldToScreenPoint(w);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Ray ScreenPointToRay(Vector3 s) { return new Ray(ScreenToWorldPoint(new Vector3(s.x, s.y, 0)), transform.forward); }
		public void Render() { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }
		public bool loop { get; set; }
		public Color startColor { get; set; } = Color.white;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int n) { }
	}
	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public bool useWorldSpace { get; set; }
		public bool enabled { get; set; } = true;
		public void ClearParticles() { }
		public void Emit() { }
	}

	public class Animator : Behaviour
	{
		public string current;
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public int lastTrigger;
		public float speed { get; set; } = 1f;
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
		public void Play(string state) { current = state; }
		public void Play(int hash) { current = hash.ToString(); }
		public void SetFloat(string name, float v) { floats[name] = v; }
		public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetTrigger(int hash) { lastTrigger = hash; }
		public void SetTrigger(string name) { lastTrigger = StringToHash(name); }
		/// <summary>
		/// Bools go into the float table, so GetFloat returns 1 or 0 for them; Unity keeps
		/// parameter types apart.
		/// </summary>
		public void SetBool(string name, bool v) { floats[name] = v ? 1 : 0; }
	}
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string name) { isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component { public string text { get; set; } = ""; public Color color { get; set; } = Color.white; }
	public class GUIText : Behaviour { public string text { get; set; } = ""; }

	public class Gradient
	{
		public Color a = Color.white, b = Color.white;
		public Color Evaluate(float t) { return Color.Lerp(a, b, t); }
	}

	public class GUIContent
	{
		public string text;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}
	public class GUIStyle
	{
		public RectOffset border { get; set; } = new RectOffset();
		public Vector2 CalcSize(GUIContent c) { return new Vector2((c.text ?? "").Length * 8f, 16f); }
	}
	public class GUISkin : Object
	{
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle label { get; set; } = new GUIStyle();
	}
	public class Event
	{
		public static Event current { get; internal set; } = new Event();
		public EventType type { get; set; } = EventType.Repaint;
	}
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static void Label(Rect r, string text) { }
		public static void Label(Rect r, string text, GUIStyle s) { }
		public static void Box(Rect r, string text) { }
		public static void Box(Rect r, GUIContent c, GUIStyle s) { }
		public static void Label(Rect r, GUIContent c, GUIStyle s) { }
		public static bool Button(Rect r, string text) { return false; }
	}
}
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;
		public Plane(Vector3 normal, Vector3 point) { this.normal = normal.normalized; distance = -Vector3.Dot(this.normal, point); }
	}
	public class AnimationState { public float speed = 1f, time, normalizedTime; }
}
