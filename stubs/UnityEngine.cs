// Stand-in for the Unity engine: the members the scripts call, and Engine, a frame loop that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Like Unity's, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy (Object obj, float t)
		{
			Engine.doomed [obj] = Time.time + t;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			// This also searches components on inactive objects, whereas Unity's FindObjectOfType
			// skips them.
			return Engine.objects.Select (go => go.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public void SendMessage (string methodName)
		{
			foreach (Component component in components.ToArray ()) {
				Engine.Call (component, methodName);
			}
		}

		public static GameObject Find (string name)
		{
			// This matches inactive objects and children of inactive parents, by exact name only,
			// whereas Unity's Find returns active objects only and also accepts hierarchy paths.
			return Engine.objects.Find (go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.Find (go => go.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation;
		List<Transform> children = new List<Transform> ();

		public void SetParent (Transform parent)
		{
			// This only adds the child to the parent's list; the child records no parent, so the
			// parent's activity and destruction never reach it, unlike in Unity.
			parent.children.Add (this);
		}

		public Transform FindChild (string name)
		{
			return children.Find (child => child.gameObject.name == name);
		}
	}

	public class Camera : Component
	{
		public Rect rect = new Rect (0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		// An orthographic projection along z: the unrotated camera's position is the centre of its rect.
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float pixelsPerUnit = rect.height * Screen.height / (2 * orthographicSize);
			return new Vector3 ((rect.x + rect.width / 2) * Screen.width + (p.x - c.x) * pixelsPerUnit,
				(rect.y + rect.height / 2) * Screen.height + (p.y - c.y) * pixelsPerUnit, p.z - c.z);
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class Sprite : Object {}

	public class Material : Object {}

	public static class Screen
	{
		public static int width = 1000;
		public static int height = 1000;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public static bool operator == (Rect a, Rect b)
		{
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator != (Rect a, Rect b)
		{
			return !(a == b);
		}

		public override string ToString ()
		{
			return string.Format ("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	// Keeps the Euler angles it was made from.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler (Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public static class Mathf
	{
		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			object value;
			prefs.TryGetValue (key, out value);
			return value is int ? (int)value : 0;
		}

		public static void SetInt (string key, int value)
		{
			prefs [key] = value;
		}

		public static string GetString (string key)
		{
			object value;
			prefs.TryGetValue (key, out value);
			return value as string ?? "";
		}

		public static void SetString (string key, string value)
		{
			prefs [key] = value;
		}

		public static void DeleteAll ()
		{
			prefs.Clear ();
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ExecuteInEditMode : Attribute {}

	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent) {}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) {}
	}

	// The engine's part: the scene's objects and the frame loop, at a fixed frameTime.
	public static class Engine
	{
		public const float frameTime = 0.125f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static Dictionary<Object, float> doomed = new Dictionary<Object, float> ();
		static List<Routine> waiting = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
		}

		public static void Reset ()
		{
			objects.Clear ();
			doomed.Clear ();
			waiting.Clear ();
			Time.time = 0;
		}

		public static void Play (float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end) {
				Frame ();
			}
		}

		public static void Frame ()
		{
			List<MonoBehaviour> behaviours = objects.SelectMany (go => go.components).OfType<MonoBehaviour> ().ToList ();
			// Start and Update also run on behaviours of inactive objects, whereas Unity skips
			// them.
			foreach (MonoBehaviour b in behaviours.Where (b => b != null && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b != null)) {
				Call (b, "Update");
			}
			List<Routine> due = waiting.FindAll (w => w.until <= Time.time);
			waiting.RemoveAll (w => w.until <= Time.time);
			foreach (Routine w in due) {
				Resume (w.owner, w.steps);
			}
			foreach (MonoBehaviour b in behaviours.Where (b => b != null)) {
				Call (b, "LateUpdate");
			}
			foreach (Object obj in doomed.Keys.Where (obj => doomed [obj] <= Time.time).ToList ()) {
				doomed.Remove (obj);
				Kill (obj);
			}
			Time.time += frameTime;
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (owner != null && routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// A yield other than WaitForSeconds is due at the current time, so a routine
				// started before this frame's due check resumes in the same frame, whereas Unity
				// resumes it in the next frame.
				waiting.Add (new Routine { owner = owner, steps = routine, until = Time.time + (wait == null ? 0 : wait.seconds) });
			}
		}

		internal static void Call (object target, string method)
		{
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (target, null);
			}
		}

		static void Kill (Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				objects.Remove (go);
				// Only this object's own components are destroyed; unlike in Unity, its children
				// stay in the scene.
				go.components.ForEach (c => c.destroyed = true);
			}
			obj.destroyed = true;
		}
	}
}
