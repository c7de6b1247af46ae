// Stand-in for the Unity engine's value types, services and components: plain holders of the
// state that the scripts set and read. What a person would see is printed through Engine.Show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Mouse0 }
	public enum WrapMode { Default, Once, Loop }
	public enum QueueMode { CompleteOthers, PlayNow }
	public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0 }

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up
		{
			get { return new Vector3 (0, 1, 0); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		// As in the engine, equal when closer than 1e-5.
		public static bool operator == (Vector3 a, Vector3 b)
		{
			return Distance (a, b) < 1e-5f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01 (t);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion (0, 0, 0, 1); }
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		static Quaternion AngleAxis (float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin (half);
			return new Quaternion (ax * s, ay * s, az * s, (float)Math.Cos (half));
		}

		// Rotates about z, then x, then y, as the engine does.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, 0, 1, 0) * AngleAxis (x, 1, 0, 0) * AngleAxis (z, 0, 0, 1);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				double theta = Math.Acos (dot);
				wa = (float)(Math.Sin (wa * theta) / Math.Sin (theta));
				wb = (float)(Math.Sin (wb * theta) / Math.Sin (theta));
			}
			return new Quaternion (wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp (Color c, Color d, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (c.r + (d.r - c.r) * t, c.g + (d.g - c.g) * t, c.b + (d.b - c.b) * t, c.a + (d.a - c.a) * t);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c)
		{
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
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
	}

	public static class Mathf
	{
		public static float Clamp01 (float value)
		{
			return Math.Clamp (value, 0, 1);
		}

		public static float PingPong (float t, float length)
		{
			float repeat = t - (float)Math.Floor (t / (length * 2)) * length * 2;
			return length - Math.Abs (repeat - length);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
		public static float unscaledTime;
		public static float timeScale = 1;
	}

	// Set by the host.
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode> ();
		public static Vector3 acceleration;

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}
	}

	// Set by the host.
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	// Set by the host.
	public static class SystemInfo
	{
		public static string deviceModel = "";
	}

	// The stand-in has no scenes: a load is recorded and printed.
	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";

		/// <summary>
		/// Unity destroys the old scene's objects on a load; here only loadedLevel and
		/// loadedLevelName change, and every object stays.
		/// </summary>
		public static void LoadLevel (int index)
		{
			loadedLevel = index;
			loadedLevelName = index < Engine.scenes.Length ? Engine.scenes[index] : "";
			Engine.Show ("LoadLevel " + index + " " + loadedLevelName);
		}

		public static void LoadLevel (string name)
		{
			// A name missing from Engine.scenes sets loadedLevel to -1 here.
			loadedLevel = Array.IndexOf (Engine.scenes, name);
			loadedLevelName = name;
			Engine.Show ("LoadLevel " + name);
		}

		public static void OpenURL (string url)
		{
			// Only printed; Unity opens the URL on the device.
			Engine.Show ("OpenURL " + url);
		}
	}

	public static class Handheld
	{
		/// <summary>
		/// The style is dropped here; on Android, Unity keeps it for the next
		/// StartActivityIndicator.
		/// </summary>
		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator ()
		{
			Engine.Show ("Activity indicator on");
		}

		public static void StopActivityIndicator ()
		{
			Engine.Show ("Activity indicator off");
		}

		public static void Vibrate ()
		{
			Engine.Show ("Vibrate");
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Show ("" + message);
		}
	}

	// Kept in a file in the working folder, written on Save and when the program quits, so a
	// later run sees what an earlier one set.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new Dictionary<string, int> ();
					AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save ();
				}
				return values;
			}
		}

		public static int GetInt (string key)
		{
			return Values.TryGetValue (key, out int value) ? value : 0;
		}

		public static void SetInt (string key, int value)
		{
			Values[key] = value;
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
		}

		public static void Save ()
		{
			File.WriteAllLines (file, Values.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class AnimationClip : Object
	{
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly HashSet<string> triggers = new HashSet<string> ();

		/// <summary>
		/// Triggers stay in the set here; Unity's Animator resets a trigger once a transition
		/// consumes it.
		/// </summary>
		public void SetTrigger (string name)
		{
			triggers.Add (name);
		}
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public string playing;

		public void Play (string animation)
		{
			playing = animation;
		}

		/// <summary>
		/// The queue mode is ignored and the new name replaces the current one at once; Unity, with
		/// CompleteOthers, starts it after the others finish.
		/// </summary>
		public void PlayQueued (string animation, QueueMode queue)
		{
			playing = animation;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop, since no clip runs out here, where in Unity it turns
		/// false at the clip's end; mute changes nothing heard.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Material
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public void SetColor (string name, Color color)
		{
			colors[name] = color;
		}

		public Color GetColor (string name)
		{
			return colors.TryGetValue (name, out Color color) ? color : new Color ();
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Rigidbody2D : Component
	{
		public float angularVelocity;
		public bool isKinematic;

		public void AddTorque (float torque)
		{
			// The torque goes straight into angularVelocity and nothing turns; Unity scales it by
			// the body's inertia in the physics step and rotates the body.
			if (!isKinematic)
				angularVelocity += torque;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect (0, 0, 1, 1);
	}

	public class Canvas : Behaviour
	{
	}

	public class RectTransform : Component
	{
	}

	public class GUIText : Behaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
