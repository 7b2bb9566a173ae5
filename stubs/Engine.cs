// Stand-in for the Unity engine's own side, not Unity API: the player loop, physics' trigger messages, pointer
// events and scene loading, which the start and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The length of one frame, in seconds.</summary>
		public const float Step = 0.02f;

		/// <summary>The start says here how each named scene is built.</summary>
		public static Action<string> BuildScene;

		public static string SceneName { get; private set; }
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)> ();
		internal static string pendingScene;
		internal static double now;

		internal static List<GameObject> Active () { return Objects.Where (g => g.activeInHierarchy).ToList (); }

		/// <summary>Removes the active scene's objects, builds the named scene and runs its first frame.</summary>
		public static void Load (string name) {
			Objects.ToList ().ForEach (Remove);
			coroutines.Clear ();
			destroys.Clear ();
			pendingScene = null;
			SceneName = name;
			BuildScene (name);
			Frame ();
		}

		/// <summary>Runs the game for that many seconds, in frames of Step.</summary>
		public static void Run (float seconds) {
			for (int i = (int)Math.Round (seconds / Step); i > 0; i--)
				Frame ();
		}

		static void Frame () {
			Time.deltaTime = Step * Time.timeScale;
			now += Time.deltaTime;
			foreach (var b in Behaviours ().Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in Behaviours ().Where (b => b.started))
				Call (b, "Update");
			foreach (var c in coroutines.ToList ()) {
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove (c);
				else if (c.until <= now + 1e-6 && !c.Step ())
					coroutines.Remove (c);
			}
			EndOfFrame ();
		}

		/// <summary>Destroys what is due and loads a pending scene.</summary>
		public static void EndOfFrame () {
			foreach (var d in destroys.Where (d => d.at <= now + 1e-6).ToList ()) {
				destroys.Remove (d);
				Remove (d.obj);
			}
			if (pendingScene != null)
				Load (pendingScene);
		}

		static void Remove (Object o) {
			if (o.destroyed)
				return;
			o.destroyed = true;
			if (o is GameObject g) {
				Objects.Remove (g);
				g.transform.parent?.children.Remove (g.transform);
				g.transform.children.ToList ().ForEach (t => Remove (t.gameObject));
				g.components.ForEach (c => c.destroyed = true);
			} else if (o is Component c)
				c.gameObject.components.Remove (c);
		}

		/// <summary>Sends OnTriggerEnter to each object's scripts with the other's Collider, as physics does.</summary>
		public static void Touch (GameObject a, GameObject b) {
			Collider ca = a.GetComponent<Collider> (), cb = b.GetComponent<Collider> ();
			if (ca && cb) {
				a.GetComponents<MonoBehaviour> ().ToList ().ForEach (s => Call (s, "OnTriggerEnter", cb));
				b.GetComponents<MonoBehaviour> ().ToList ().ForEach (s => Call (s, "OnTriggerEnter", ca));
			}
			EndOfFrame ();
		}

		/// <summary>A finger down on the object, or up from it when down is false.</summary>
		public static void Pointer (GameObject g, bool down) {
			foreach (var c in g.GetComponents<Component> ()) {
				if (down && c is IPointerDownHandler d)
					d.OnPointerDown (new PointerEventData ());
				if (!down && c is IPointerUpHandler u)
					u.OnPointerUp (new PointerEventData ());
			}
			EndOfFrame ();
		}

		static List<MonoBehaviour> Behaviours () {
			return Active ().SelectMany (g => g.GetComponents<MonoBehaviour> ()).Where (b => b.enabled && !b.destroyed).ToList ();
		}

		static void Call (MonoBehaviour b, string method, params object[] args) {
			b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke (b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
