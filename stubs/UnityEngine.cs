// Stand-in for the Unity engine's object model and frame loop: a plain host that lets the
// scripts run, with no physics, rendering or sound. The host (example, tests) builds the
// objects a scene would hold and calls Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Object
	{
		public bool destroyed;

		public virtual string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		static bool Dead (Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator == (Object a, Object b)
		{
			return Dead (a) ? Dead (b) : !Dead (b) && (object)a == b;
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		// The scripts destroy whole objects only.
		public static void Destroy (Object obj)
		{
			GameObject go = (GameObject)obj;
			Engine.objects.Remove (go);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray ())
				Destroy (child.gameObject);
		}

		// The stand-in never unloads a scene, so every object is kept.
		public static void DontDestroyOnLoad (Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeSelf; }
			set { SetActive (value); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent<Rigidbody2D> (); }
		}

		// Adds the component and runs its Awake at once.
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Engine.Call (component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : class
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		// The object itself first, then its active children.
		public T GetComponentInChildren<T> () where T : class
		{
			T found = GetComponent<T> ();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.activeInHierarchy)
					found = child.gameObject.GetComponentInChildren<T> ();
			return found;
		}

		// Calls the named method on every script of this object: the host delivers physics
		// messages such as OnTriggerEnter2D this way.
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				Engine.Call (c, methodName, value);
		}

		// Active objects only; "A/B/C" is a path from a root object.
		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/');
			foreach (GameObject go in Engine.objects)
			{
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t != null && t.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (go.activeInHierarchy && i < 0 && (path.Length == 1 || t == null))
					return go;
			}
			return null;
		}

		public static GameObject FindWithTag (string tag)
		{
			return Engine.objects.Find (go => go.tag == tag && go.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindWithTag (tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Rigidbody2D rigidbody2D
		{
			get { return GetComponent<Rigidbody2D> (); }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D> (); }
		}

		public T GetComponent<T> () where T : class
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void Rotate (Vector3 eulerAngles)
		{
			Rotate (eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// Calls the named method at once; an IEnumerator it returns runs to its first yield now
		// and goes on in later frames. A method that returns nothing simply runs.
		public void StartCoroutine (string methodName)
		{
			if (Engine.Call (this, methodName) is IEnumerator routine)
				Engine.Resume (new Engine.Pending { owner = this, routine = routine });
		}

		// Runs once scaled time has moved the delay, before the next Update at the latest.
		public void Invoke (string methodName, float time)
		{
			Engine.pending.Add (new Engine.Pending { owner = this, method = methodName, frame = Engine.frame, time = Time.time + time });
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// The host's side of the stand-in: the scene's objects, the frame loop and what was shown.
	public static class Engine
	{
		public class Pending
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public int frame;
			public float time;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Pending> pending = new List<Pending> ();
		internal static int frame;

		// The build's scene names, in build-index order.
		public static string[] scenes = new string[0];

		// Every line the stand-in printed: loads, URLs, the activity indicator, logs.
		public static readonly List<string> seen = new List<string> ();

		public static void Show (string line)
		{
			seen.Add (line);
			Console.WriteLine (line);
		}

		// Empties the scene and resets time, input and what was shown, between runs.
		public static void Clear ()
		{
			foreach (GameObject go in objects.ToArray ())
				Object.Destroy (go);
			pending.Clear ();
			seen.Clear ();
			frame = 0;
			Time.time = Time.unscaledTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.held.Clear ();
			Input.acceleration = new Vector3 ();
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
		}

		// One frame of the given length: Start before a script's first Update, FixedUpdate,
		// Update, then the due coroutines and Invokes.
		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += seconds;
			foreach (string message in new[] { "Start", "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour script in Scripts ())
				{
					if (!script.enabled || script.destroyed || !script.gameObject.activeInHierarchy)
						continue;
					if (message == "Start" && !script.started)
					{
						script.started = true;
						Call (script, "Start");
					}
					else if (message != "Start" && script.started)
						Call (script, message);
				}
			}
			foreach (Pending p in pending.ToArray ())
			{
				if (p.frame > frame || p.time > Time.time)
					continue;
				pending.Remove (p);
				if (!p.owner.gameObject.activeInHierarchy || p.owner.gameObject.destroyed)
					continue;
				if (p.routine != null)
					Resume (p);
				else
					Call (p.owner, p.method);
			}
		}

		static List<MonoBehaviour> Scripts ()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components)
					if (c is MonoBehaviour script)
						scripts.Add (script);
			return scripts;
		}

		internal static void Resume (Pending p)
		{
			if (!p.routine.MoveNext ())
				return;
			p.frame = frame + 1;
			p.time = p.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
			pending.Add (p);
		}

		// Calls a script's method by name, private ones too; nothing when it has none.
		internal static object Call (Component target, string methodName, params object[] args)
		{
			if (target.destroyed)
				return null;
			foreach (MethodInfo m in target.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && m.GetParameters ().Length == args.Length)
				{
					try
					{
						return m.Invoke (target, args);
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
				}
			return null;
		}
	}
}
