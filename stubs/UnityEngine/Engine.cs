// Stand-in for the Unity engine's player loop and services: a host builds scenes, presses keys and runs
// Frame(); devices report what they do as printed lines kept in Engine.reports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> reports = new List<string>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<Rect> drawn = new List<Rect>();
		public static List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3, Vector3, Color)>();
		public static bool quit;
		internal static string pending;
		static float clock;
		static int frame;
		static List<(float due, int frame, Action run)> timers = new List<(float, int, Action)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Report(string line)
		{
			Console.WriteLine(line);
			reports.Add(line);
		}

		/// <summary>Destroys the loaded scene with its coroutines and Invokes, then builds the named one.</summary>
		public static void Open(string scene)
		{
			foreach (var o in objects)
			{
				o.destroyed = true;
				o.comps.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			timers.Clear();
			pending = null;
			Application.loadedLevelName = scene;
			if (scenes.TryGetValue(scene, out var build))
				build();
			else
				Report("empty scene " + scene);
		}

		/// <summary>One frame of 0.02 s real time.</summary>
		public static void Frame()
		{
			frame++;
			foreach (var b in All<MonoBehaviour>())
			{
				if (b.started)
					continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				foreach (var body in All<Rigidbody>())
					body.transform.position += body.velocity * Time.deltaTime;
			}
			Each("Update");
			clock += Time.deltaTime;
			foreach (var t in timers.ToArray())
				if (t.frame < frame && clock >= t.due - 0.0001f && timers.Remove(t))
					t.run();
			foreach (var a in All<Animation>())
				a.Advance(Time.deltaTime);
			drawn.Clear();
			lines.Clear();
			Each("OnGUI");
			Each("OnDrawGizmos");
			keys.Clear();
			if (pending != null)
				Open(pending);
		}

		internal static void After(float seconds, Action run) => timers.Add((clock + seconds, frame, run));

		internal static T[] All<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.comps.OfType<T>()).ToArray();

		static void Each(string method)
		{
			foreach (var b in All<MonoBehaviour>())
				if (b.started)
					Call(b, method);
		}

		/// <summary>Calls a script method by name, public or not; an exception is printed and play goes on.</summary>
		internal static object Call(object target, string name, params object[] args)
		{
			var key = (target.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
			}
			catch (Exception e)
			{
				Print(e);
				return null;
			}
		}

		internal static void Print(Exception e) => Console.WriteLine("exception: " + (e.InnerException ?? e).Message);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// This is fixed at 0.02 s per frame times timeScale, unlike Unity, whose deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Application
	{
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			Engine.Report("load " + name);
			Engine.pending = name;
		}

		public static void Quit()
		{
			Engine.Report("quit");
			Engine.quit = true;
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public enum KeyCode { UpArrow, Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6 }

	public static class Input
	{
		/// <summary>
		/// Both key checks read Engine.keys, which Frame clears, so each is true for one frame per
		/// key command; in Unity GetKey stays true while the key is held, and GetKeyDown is true
		/// only in the frame the key goes down.
		/// </summary>
		public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory and are lost when the process ends, unlike Unity, which
		/// stores them between sessions.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) => Engine.lines.Add((start, end, color));
	}

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture2D image) => Engine.drawn.Add(position);
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider whose centre lies within its radius of the ray; as in Unity,
		/// a collider that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			var d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in Engine.All<Collider>())
			{
				var v = c.transform.position - origin;
				float t = Math.Clamp(Vector3.Dot(v, d), 0, maxDistance);
				if (v.magnitude > c.radius && (v - d * t).magnitude <= c.radius && t < best)
				{
					best = t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
