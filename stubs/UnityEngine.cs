// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members the game's scripts call,
// and the lifecycle the engine runs them through. Engine is the host's part: it plays a frame and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Unity also overloads == so that a destroyed object equals null. This stub has no such
		/// overload, so == compares references and only this bool conversion treats a destroyed
		/// object as gone.
		/// </summary>
		public static implicit operator bool (Object obj)
		{
			return !ReferenceEquals (obj, null) && !obj.destroyed;
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Works only on a GameObject here, while Unity can also clone from a component,
			// copying its whole object.
			GameObject copy = ((GameObject)(Object)original).Copy ();
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake (copy);
			return (T)(Object)copy;
		}

		/// <summary>
		/// Takes effect at once and accepts only a GameObject, since a component fails the cast.
		/// Unity waits until after the current frame's updates and can also destroy a single
		/// component.
		/// </summary>
		public static void Destroy (Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.parent = null;
			Engine.roots.Remove (gameObject);
			gameObject.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// A RectTransform among the types becomes the object's transform, as for a UI object.
		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			Attach (transform);
			Engine.roots.Add (this);
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Engine.Wake (this);
			else
				Engine.Sleep (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			return (T)Attach (new T ());
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			// Searches inactive children too, unlike Unity's GetComponentInChildren, which by
			// default skips inactive objects.
			return GetComponent<T> () ?? transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Call (behaviour, methodName, value);
		}

		Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		internal GameObject Copy ()
		{
			GameObject copy = new GameObject (name) { active = active };
			copy.components.Clear ();
			foreach (Component component in components)
				copy.components.Add (component.CopyTo (copy));
			copy.transform = copy.GetComponent<Transform> ();
			foreach (Transform child in transform.children)
				child.gameObject.Copy ().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return gameObject.GetComponentInChildren<T> ();
		}

		public T GetComponentInParent<T> () where T : class
		{
			return GetComponent<T> () ?? (transform.parent == null ? null : transform.parent.GetComponentInParent<T> ());
		}

		internal virtual Component CopyTo (GameObject copy)
		{
			Component component = (Component)MemberwiseClone ();
			component.gameObject = copy;
			return component;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started;

		internal override Component CopyTo (GameObject copy)
		{
			MonoBehaviour behaviour = (MonoBehaviour)base.CopyTo (copy);
			behaviour.awoken = behaviour.enabledCalled = behaviour.started = false;
			return behaviour;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		Transform _parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null)
					_parent.children.Remove (this);
				else
					Engine.roots.Remove (gameObject);
				_parent = value;
				if (value != null)
					value.children.Add (this);
				else
					Engine.roots.Add (gameObject);
			}
		}

		// Turns by the given degrees about each axis, kept within 0 to 360.
		public void Rotate (Vector3 eulers)
		{
			Vector3 angles = rotation.eulerAngles + eulers;
			rotation.eulerAngles = new Vector3 (angles.x % 360.0f, angles.y % 360.0f, angles.z % 360.0f);
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}

		internal override Component CopyTo (GameObject copy)
		{
			Transform transform = (Transform)base.CopyTo (copy);
			transform.children = new List<Transform> ();
			transform._parent = null;
			return transform;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public struct Vector2
	{
		public float x, y;
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 up { get { return new Vector3 (0.0f, 1.0f, 0.0f); } }

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f)
		{
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	// Kept as Euler angles: enough for the turns the game makes.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1.0f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public static int Min (int a, int b)
		{
			return Math.Min (a, b);
		}

		public static int Clamp (int value, int min, int max)
		{
			return Math.Clamp (value, min, max);
		}

		public static float Clamp (float value, float min, float max)
		{
			return Math.Clamp (value, min, max);
		}
	}

	public static class Random
	{
		static readonly System.Random _random = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)_random.NextDouble () * (max - min);
		}

		// The upper bound is left out.
		public static int Range (int min, int max)
		{
			return _random.Next (min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1.0f;
	}

	// Kept in PlayerPrefs.txt in the working directory, one key=value a line, so it survives a restart.
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		public static int GetInt (string key, int defaultValue = 0)
		{
			int value;
			return Read ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, int> prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (FileName, prefs.Select (pref => pref.Key + "=" + pref.Value));
		}

		public static void DeleteAll ()
		{
			File.Delete (FileName);
		}

		static Dictionary<string, int> Read ()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int> ();
			if (File.Exists (FileName))
				foreach (string line in File.ReadAllLines (FileName))
				{
					int split = line.LastIndexOf ('=');
					if (split > 0)
						prefs[line.Substring (0, split)] = int.Parse (line.Substring (split + 1));
				}
			return prefs;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	// The host: plays the frames of the scene's objects as the engine would.
	public static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo> ();
		static bool _playing;

		public static IReadOnlyList<GameObject> Roots { get { return roots; } }

		// One frame of the given seconds: the scene's first Awakes, the Starts that are due, then the Updates.
		public static void Frame (float seconds)
		{
			_playing = true;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (GameObject root in roots.ToArray ())
				Wake (root);
			for (MonoBehaviour[] due; (due = Running ().Where (behaviour => !behaviour.started).ToArray ()).Length > 0; )
				foreach (MonoBehaviour behaviour in due)
					if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
					{
						behaviour.started = true;
						Call (behaviour, "Start");
					}
			foreach (MonoBehaviour behaviour in Running ().ToArray ())
				if (behaviour.started && behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed)
					Call (behaviour, "Update");
		}

		// Empties the scene, for a new one.
		public static void Clear ()
		{
			foreach (GameObject root in roots)
				root.destroyed = true;
			roots.Clear ();
			_playing = false;
			Time.timeScale = 1.0f;
		}

		internal static void Wake (GameObject gameObject)
		{
			if (!_playing || !gameObject.activeInHierarchy)
				return;
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour> ().ToArray ())
			{
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call (behaviour, "Awake");
				}
				if (!behaviour.enabledCalled)
				{
					behaviour.enabledCalled = true;
					Call (behaviour, "OnEnable");
				}
			}
			foreach (Transform child in gameObject.transform)
				Wake (child.gameObject);
		}

		/// <summary>
		/// Only marks the scripts for a fresh OnEnable; OnDisable is never called. Unity calls
		/// OnDisable on each enabled script when its object is deactivated.
		/// </summary>
		internal static void Sleep (GameObject gameObject)
		{
			foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour> ())
				behaviour.enabledCalled = false;
			foreach (Transform child in gameObject.transform)
				Sleep (child.gameObject);
		}

		internal static void Call (MonoBehaviour behaviour, string message, params object[] args)
		{
			(Type, string) key = (behaviour.GetType (), message);
			MethodInfo method;
			if (!_methods.TryGetValue (key, out method))
				_methods[key] = method = key.Item1.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static IEnumerable<MonoBehaviour> Running ()
		{
			return roots.ToArray ().SelectMany (Active).SelectMany (gameObject => gameObject.components.OfType<MonoBehaviour> ());
		}

		static IEnumerable<GameObject> Active (GameObject gameObject)
		{
			if (!gameObject.active)
				return Enumerable.Empty<GameObject> ();
			return gameObject.transform.children.SelectMany (child => Active (child.gameObject)).Prepend (gameObject);
		}
	}
}
