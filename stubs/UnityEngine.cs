// Stand-in for the Unity engine (UnityEngine), not Unity's code: only the members that the project's scripts call,
// enough for them to run as Unity runs them. Host, at the end, is the host's side (scenes, assets, input, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Objects exist only while they are listed in Host.objects, which Find, FindObjectOfType and
	/// every message loop read, and messages are found and called by reflection. Unlike Unity,
	/// coroutines resume at the start of a frame, before Start and Update, not after Update.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original)
		{
			List<MonoBehaviour> noi = new List<MonoBehaviour>();
			// Only a GameObject can be cloned here, while Unity also clones a component.
			// Components are copied with MemberwiseClone, so a list or array field stays shared
			// with the original, where Unity gives the clone its own copy of serialized fields.
			GameObject copie = Clone((GameObject)original, null, noi);
			copie.name += "(Clone)";
			foreach (MonoBehaviour b in noi) Host.Send(b, "Awake");
			return copie;
		}

		static GameObject Clone(GameObject original, Transform parent, List<MonoBehaviour> noi)
		{
			GameObject copie = new GameObject(original.name) { active = original.active };
			copie.transform.parent = parent;
			// Rotation is not copied, unlike Unity, which copies the whole transform.
			copie.transform.localPosition = original.transform.localPosition;
			copie.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copie;
				copie.components.Add(k);
				if (k is MonoBehaviour) noi.Add((MonoBehaviour)k);
			}
			foreach (Transform t in original.transform.children) Clone(t.gameObject, copie.transform, noi);
			return copie;
		}

		public static void Destroy(Object o)
		{
			if (!o) return;
			// Destruction takes effect at once here, while Unity destroys the object after the
			// current Update loop.
			o.destroyed = true;
			if (o is Component c) c.gameObject.components.Remove(c);
			if (o is GameObject g)
			{
				Host.objects.Remove(g);
				foreach (Component k in g.components) k.destroyed = true;
				foreach (Transform t in g.transform.children.ToArray()) Destroy(t.gameObject);
				if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
			}
		}

		/// <summary>
		/// A component passed here fails the cast, while Unity accepts it and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { ((GameObject)o).kept = true; }

		public static T FindObjectOfType<T>() where T : Object
		{
			// Inactive objects are searched too, while Unity's FindObjectOfType skips them.
			return Host.objects.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeInHierarchy { get { return active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour m) Host.Awake(m);
			return c;
		}

		public void SendMessage(string method)
		{
			// A message that no component has is dropped silently, while Unity's SendMessage logs
			// an error by default when there is no receiver.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Host.Send(b, method);
		}

		// An active object of the loaded scene with that name, children included.
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform tata;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return tata; }
			// Setting the parent keeps localPosition, so the world position moves, while Unity's
			// parent setter keeps the world position.
			set { if (tata) tata.children.Remove(this); tata = value; if (value) value.children.Add(this); }
		}
		public Vector3 position
		{
			// Parent rotation and scale are ignored here, so only positions add up, unlike Unity.
			get { return tata ? tata.position + localPosition : localPosition; }
			set { localPosition = tata ? value - tata.position : value; }
		}
		public Transform GetChild(int index) { return children[index]; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Material : Object { }
	public class AudioClip : Object { }
	public class Renderer : Component { public Material[] materials; }
	public class TextMesh : Component { public string text; }
	// Picking with no renderer: the host gives each collider its rectangle on the screen.
	public class Collider : Component { public Rect screenRect; }
	public class Camera : Component { public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; } }
	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }
	public struct Quaternion { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public float volume = 1;
		public void Play() { isPlaying = true; Debug.Log("sound: " + (clip ? clip.name : "none")); }
		public void Stop() { if (isPlaying) Debug.Log("sound stopped: " + (clip ? clip.name : "none")); isPlaying = false; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf { public static float Round(float f) { return (float)Math.Round(f); } }

	public static class Time { public static float timeScale = 1, deltaTime, unscaledDeltaTime; }

	public enum KeyCode { None, Escape, RightArrow, LeftArrow, Space }

	// Input is set by the host: keysDown and mouseDown last one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		public static bool mouseDown;
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		/// <summary>
		/// The button number is ignored, so every button reads the one mouseDown flag.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
	}

	public static class Screen { public static int width = 800, height = 480; public static bool showCursor = true; }

	// What was drawn this frame stays for the host to show.
	public static class GUI
	{
		public static List<(Rect, Texture)> drawn = new List<(Rect, Texture)>();
		public static void DrawTexture(Rect position, Texture image) { drawn.Add((position, image)); }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { collider = Host.Pick(ray.origin) };
			return hit.collider;
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { Object asset; Host.assets.TryGetValue(path, out asset); return asset; }
	}

	public static class Application { public static void LoadLevel(string name) { Host.nextScene = name; } }

	// Kept in memory for as long as the process runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> valori = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { valori[key] = value; }
		public static void SetFloat(string key, float value) { valori[key] = value; }
		public static int GetInt(string key) { object v; return valori.TryGetValue(key, out v) ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return valori.TryGetValue(key, out v) ? (float)v : 0; }
		public static void DeleteAll() { valori.Clear(); }
	}

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Handheld { public static void StartActivityIndicator() { Debug.Log("activity indicator started"); } }

	// The host's side, not Unity's API: scenes, assets, frames and the messages Unity sends.
	public static class Host
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene, nextScene;
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<MonoBehaviour> waiting = new List<MonoBehaviour>();
		static bool loading;
		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }
		static List<Routine> routines = new List<Routine>();
		static GameObject hovered;

		// Starts afresh: no objects, scenes, assets, input or routines (PlayerPrefs stay, as on a device).
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			scenes.Clear(); assets.Clear(); routines.Clear();
			scene = nextScene = null;
			Time.timeScale = 1;
			Input.keysDown.Clear(); Input.keysHeld.Clear(); Input.mouseDown = false;
			Input.mousePosition = new Vector3(-1, -1, 0);
			Screen.showCursor = true;
		}

		public static void Scene(string name, Action build) { scenes[name] = build; }

		// A prefab stays out of the scene until it is instantiated.
		public static void Asset(string name, Object asset)
		{
			asset.name = name;
			assets[name] = asset;
			if (asset is GameObject g) Hide(g);
		}
		static void Hide(GameObject g) { objects.Remove(g); foreach (Transform t in g.transform.children) Hide(t.gameObject); }

		// One frame: routines, mouse-over messages, Start, Update, OnGUI, then a pending scene load.
		public static void Frame(float seconds)
		{
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			// A routine keeps stepping while its object is inactive, while Unity stops a coroutine
			// when its object is deactivated.
			foreach (Routine r in routines.ToArray())
				if (!r.owner || ((r.wait -= Time.deltaTime) <= 0 && !Step(r))) routines.Remove(r);
			Collider sub = Pick(Input.mousePosition);
			GameObject acum = sub ? sub.gameObject : null;
			if (acum != hovered)
			{
				if (hovered) hovered.SendMessage("OnMouseExit");
				if (acum) acum.SendMessage("OnMouseEnter");
				hovered = acum;
			}
			Each("Start");
			Each("Update");
			GUI.drawn.Clear();
			Each("OnGUI");
			Input.keysDown.Clear();
			Input.mouseDown = false;
			if (nextScene != null) Load(nextScene);
		}

		public static void ApplicationPause(bool pause) { Each("OnApplicationPause", pause); }

		static void Load(string name)
		{
			nextScene = null;
			foreach (GameObject g in objects.ToArray())
			{
				Transform root = g.transform;
				while (root.parent) root = root.parent;
				if (!root.gameObject.kept) Object.Destroy(g);
			}
			scene = name;
			loading = true;
			scenes[name]();
			loading = false;
			foreach (MonoBehaviour b in waiting.ToArray()) Send(b, "Awake");
			waiting.Clear();
			Each("Start");
		}

		// Awake comes on creation; while a scene is built, all of its Awake come before any Start.
		internal static void Awake(MonoBehaviour b) { if (loading) waiting.Add(b); else Send(b, "Awake"); }

		static void Each(string message, params object[] args)
		{
			foreach (MonoBehaviour b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (b && b.gameObject.activeInHierarchy && b.started == (message != "Start"))
				{
					b.started = true;
					Send(b, message, args);
				}
		}

		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try
			{
				if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine r = new Routine { owner = owner, steps = steps };
			if (Step(r)) routines.Add(r);
		}

		// Runs a routine to its next yield; WaitForSeconds counts scaled time, anything else one frame.
		static bool Step(Routine r)
		{
			if (!r.steps.MoveNext()) return false;
			WaitForSeconds w = r.steps.Current as WaitForSeconds;
			r.wait = w != null ? w.seconds : 0;
			return true;
		}

		// The active collider under a screen point, the last made on top.
		internal static Collider Pick(Vector3 point)
		{
			return objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).LastOrDefault(c => c && c.screenRect.Contains(point));
		}
	}
}
