// Stand-in for the Unity engine's API, which cannot run here: only the members that the game, the start and the
// tests call, in Unity's namespaces. Engine.cs beside it runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>Removes the object at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy (Object obj, float t = 0f) { if (obj) Engine.destroys.Add ((obj, Engine.now + t)); }

		public static T FindObjectOfType<T> () where T : Object { return Engine.Active ().SelectMany (g => g.components).OfType<T> ().FirstOrDefault (); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public GameObject (string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.Objects.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		/// <summary>Adds first what the class's [RequireComponent] names and the object lacks, as Unity does.</summary>
		public Component AddComponent (Type type) {
			foreach (RequireComponentAttribute r in type.GetCustomAttributes (typeof (RequireComponentAttribute), true))
				if (!components.Any (r.type.IsInstanceOfType))
					AddComponent (r.type);
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		public static GameObject FindGameObjectWithTag (string tag) { return Engine.Active ().FirstOrDefault (g => g.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Starts the named method, private ones too, and runs it at once to its first yield.</summary>
		public Coroutine StartCoroutine (string methodName) {
			return StartCoroutine ((IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null));
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine { owner = this, routine = routine };
			if (c.Step ())
				Engine.coroutines.Add (c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double until;

		/// <summary>Runs to the next yield; false when the routine has ended.</summary>
		internal bool Step () {
			if (!routine.MoveNext ())
				return false;
			until = Engine.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
			return true;
		}
	}

	/// <summary>Counts game time, scaled by Time.timeScale.</summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>World position follows the parent's; rotation and scale are not composed.</summary>
	public class Transform : Component
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion rotation;

		public Vector3 position {
			get => parentT ? parentT.position + localPosition : localPosition;
			set => localPosition = parentT ? value - parentT.position : value;
		}

		public Transform parent { get => parentT; set => SetParent (value); }

		/// <summary>Keeps the world position.</summary>
		public void SetParent (Transform p) {
			var world = position;
			parentT?.children.Remove (this);
			parentT = p;
			p?.children.Add (this);
			position = world;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static float Distance (Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion { public float x, y, z, w; }

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Kept in PlayerPrefs.txt in the current folder, so that a second run finds the saved game.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs => prefs ??= File.Exists (FileName)
			? File.ReadAllLines (FileName).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1]))
			: new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) { return Prefs.TryGetValue (key, out var v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { Prefs[key] = value; Save (); }
		public static void DeleteAll () { Prefs.Clear (); Save (); }
		static void Save () { File.WriteAllLines (FileName, Prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public class AudioSource : Behaviour
	{
		public float minDistance = 1f, volume = 1f, spatialBlend;
		public AudioClip clip;
		public bool loop;
		double end = double.MinValue;

		public void Play () { if (clip) end = loop ? double.MaxValue : Engine.now + clip.length; }
		public bool isPlaying => Engine.now < end;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain => FindObjectOfType<Terrain> ();
		public TerrainData terrainData;
	}

	/// <summary>Splat weights by [z cell, x cell, texture layer].</summary>
	public class TerrainData : Object
	{
		float[,,] maps = new float[0, 0, 0];
		public Vector3 size;
		public int alphamapWidth => maps.GetLength (1);
		public int alphamapHeight => maps.GetLength (0);

		/// <summary>The stand-in keeps the last map set, whole, from cell (0, 0); x and y are not used.</summary>
		public void SetAlphamaps (int x, int y, float[,,] map) { maps = map; }

		public float[,,] GetAlphamaps (int x, int y, int width, int height) {
			var part = new float[height, width, maps.GetLength (2)];
			for (int j = 0; j < height; j++)
				for (int i = 0; i < width; i++)
					for (int l = 0; l < maps.GetLength (2); l++)
						part[j, i, l] = maps[y + j, x + i, l];
			return part;
		}
	}

	public class Rigidbody : Component { public bool isKinematic; }

	public class ConfigurableJoint : Component { public Rigidbody connectedBody; }

	public class Collider : Component { }

	/// <summary>With no navigation mesh here, the remaining distance is the straight one.</summary>
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float remainingDistance => Vector3.Distance (transform.position, destination);
	}

	public class Animation : Behaviour
	{
		public bool Play (string animation) { Debug.Log (name + " plays " + animation); return true; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public readonly Type type;
		public RequireComponentAttribute (Type type) { this.type = type; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour { public float fillAmount = 1f; }

	public class CanvasScaler : Behaviour { public Vector2 referenceResolution; }
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown (PointerEventData eventData); }

	public interface IPointerUpHandler { void OnPointerUp (PointerEventData eventData); }

	public class PointerEventData { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name { get; internal set; } }

	public static class SceneManager
	{
		/// <summary>At the end of the frame the active scene's objects are gone and the named scene is built.</summary>
		public static void LoadScene (string sceneName) { Engine.pendingScene = sceneName; }
		public static Scene GetActiveScene () { return new Scene { name = Engine.SceneName }; }
	}
}
