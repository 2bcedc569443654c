// Stand-in for Unity's objects and components: game objects in the loaded scene, behaviours with their
// coroutines and Invokes, transforms, and the devices, which report instead of playing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// This only sets the flag and calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			comps.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => Engine.All<T>().Where(c => (c as Component).gameObject.Under(this)).ToArray();

		bool Under(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.Under(root);

		/// <summary>
		/// Every behaviour with the method is called, and nothing happens when none has it; Unity
		/// by default logs an error when no receiver is found.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (var b in comps.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, method, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Engine.Print(e);
				return;
			}
			Engine.After(routine.Current is WaitForSeconds w ? w.seconds : 0, () => StartCoroutine(routine));
		}

		public void StartCoroutine(string method) => StartCoroutine((IEnumerator)Engine.Call(this, method));

		public void Invoke(string method, float seconds) => Engine.After(seconds, () => Engine.Call(this, method));
	}

	public class Transform : Component
	{
		/// <summary>
		/// This is a world position kept apart from the parent: moving a parent does not move its
		/// children here, unlike Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void RotateAroundLocal(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle * 180 / MathF.PI, axis);
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>Pinhole projection with a vertical field of view of 60 degrees, origin bottom-left.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Screen.height / 2f / MathF.Tan(MathF.PI / 6);
			return new Vector3(Screen.width / 2f + v.x * f / v.z, Screen.height / 2f + v.y * f / v.z, v.z);
		}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public float speed = 1, time;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states[name];
		public void AddClip(AnimationClip clip, string name) => states[name] = new AnimationState { clip = clip };
		public AnimationClip GetClip(string name) => states[name].clip;
		public bool IsPlaying(string name) => playing == name;

		public void Play(string name)
		{
			playing = name;
			states[name].time = 0;
		}

		/// <summary>
		/// The switch happens at once with no blend, unlike Unity, which fades from the playing
		/// clip over a fade time.
		/// </summary>
		public void CrossFade(string name)
		{
			if (playing != name)
				Play(name);
		}

		internal void Advance(float deltaTime)
		{
			if (playing == null)
				return;
			var s = states[playing];
			s.time += deltaTime * s.speed;
			if (s.clip.wrapMode == WrapMode.Once && s.time >= s.clip.length)
				playing = null;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Engine.Report("sound " + clip.name);
		public void Play() => Engine.Report("music on");
		public void Stop() => Engine.Report("music off");
	}

	public class ParticleSystem : Component
	{
		public void Play() => Engine.Report("particles " + gameObject.name);
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 1;
	}

	public class CharacterController : Collider
	{
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class GUIText : Component
	{
		public Vector2 pixelOffset;
		public int fontSize;
	}
}
