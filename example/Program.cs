// The start: does the host's part that Unity does for the game. It builds the scenes with plain objects and no
// art, wires the scripts' fields as a scene file would, runs the frames and turns typed commands into clicks,
// touches and time. README.md lists the commands.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main () {
		Open ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	/// <summary>Tells the engine how each scene is built and opens the menu.</summary>
	public static void Open () {
		Engine.BuildScene = name => { if (name == "menu") Menu (); else Level (); };
		Engine.Load ("menu");
	}

	static void Menu () {
		var canvas = new GameObject ("Canvas");
		canvas.AddComponent<CanvasScaler> ().referenceResolution = new Vector2 (800, 480);
		var menu = canvas.AddComponent<MenuAyarlar> ();
		Wire (menu, null);
		menu.BuyEkran.SetActive (false);
		menu.kumSaati.SetActive (false);
		new GameObject ("Satinalma").AddComponent<Satinalma> ();
		Wire (new GameObject ("ReklamIsleri").AddComponent<ReklamIsleri> (), null);
	}

	static void Level () {
		var truck = Obj ("Truck", null, "Truck_tag");
		truck.AddComponent<Rigidbody> ();
		truck.AddComponent<Collider> ();
		var plate = Obj ("Plate", truck.transform, "plate");
		plate.transform.localPosition = new Vector3 (0, 0, -4);
		plate.AddComponent<Collider> ();
		plate.AddComponent<MesafeCollider> ();

		var trailer = Obj ("Trailer", null);
		trailer.transform.position = new Vector3 (0, 0, -30);
		trailer.AddComponent<Rigidbody> ();
		trailer.AddComponent<ConfigurableJoint> ();
		var hitch = Obj ("Hitch", trailer.transform);
		hitch.AddComponent<Collider> ();
		hitch.AddComponent<AudioSource> ().clip = AudioClip.Create ("coupling", 44100, 1, 44100, false);
		var coupling = hitch.AddComponent<TrailerBagla> ();
		coupling._RCCTruckTrailer = trailer.AddComponent<RCCTruckTrailer> ();
		coupling._RCCTruckTrailer.enabled = false;
		coupling._WheelColliders = Obj ("WheelColliders", trailer.transform).transform;
		coupling._WheelColliders.gameObject.SetActive (false);
		coupling._RCCWheelCamera = Obj ("WheelCamera", trailer.transform).AddComponent<RCCWheelCamera> ();

		Obj ("TrailerOk", null, "TrailerOk");
		Obj ("VarisOk", null, "VarisOk").transform.position = new Vector3 (0, 0, 300);
		Obj ("Main Camera", null, "MainCamera").AddComponent<RCCCamManager> ();

		var manager = Obj ("Yonetici", null, "Yonetici");
		var game = manager.AddComponent<OyunYoneticisi> ();
		game._MessageBox = manager.AddComponent<MessageBox> ();
		game._MessageBox._popUp = game.kayipPanel = Obj ("KayipPanel", manager.transform);
		game.kayipPanel.AddComponent<Animation> ();
		Wire (game._MessageBox, game.kayipPanel.transform);
		game.kayipPanel.SetActive (false);

		var dashboard = Obj ("Dashboard", null);
		Wire (dashboard.AddComponent<RCCUIDashboardDisplay> (), dashboard.transform);
		var ground = Obj ("Yer", null);
		ground.AddComponent<Collider> ();
		ground.AddComponent<YerCollider> ();
		var buttons = Obj ("MobileButtons", null);
		foreach (var button in Wire (buttons.AddComponent<RCCMobileButtons> (), buttons.transform))
			button.AddComponent<RCCUIController> ();
	}

	static GameObject Obj (string name, Transform parent, string tag = "Untagged") {
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Gives each public field of the script that is not set yet an object of its own, named after the field:
	/// a GameObject, a component, an image for each slot of an image array, or the field's name for a string.
	/// Returns all of the script's GameObject fields, those set before included.
	/// </summary>
	static GameObject[] Wire (Component script, Transform parent) {
		foreach (var f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			var value = f.GetValue (script);
			if (value is Image[] slots)
				for (int i = 0; i < slots.Length; i++)
					slots[i] = Obj (f.Name + i, parent).AddComponent<Image> ();
			else if (value != null) continue;
			else if (f.FieldType == typeof (string))
				f.SetValue (script, f.Name);
			else if (f.FieldType == typeof (GameObject))
				f.SetValue (script, Obj (f.Name, parent));
			else if (typeof (Component).IsAssignableFrom (f.FieldType))
				f.SetValue (script, Obj (f.Name, parent).AddComponent (f.FieldType));
		}
		return script.GetType ().GetFields ().Select (f => f.GetValue (script)).OfType<GameObject> ().ToArray ();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Command (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		GameObject O (int i) { return Engine.Objects.FirstOrDefault (g => i < w.Length && g.name == w[i]); }
		float F (int i) { return float.Parse (w[i]); }
		switch (w[0]) {
		case "wait": Engine.Run (F (1)); return;
		case "touch" when O (1) && O (2): Engine.Touch (O (1), O (2)); return;
		case "press" when O (1): Engine.Pointer (O (1), true); return;
		case "release" when O (1): Engine.Pointer (O (1), false); return;
		case "move" when O (1): O (1).transform.position = new Vector3 (F (2), F (3), F (4)); return;
		case "show": Show (); return;
		}
		var part = w[0].Split ('.');
		var script = Engine.Objects.Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Component> ())
			.FirstOrDefault (c => part.Length == 2 && c.GetType ().Name == part[0]);
		var method = script?.GetType ().GetMethod (part[1]);
		var field = script?.GetType ().GetField (part[1]);
		if (method != null) {
			var args = method.GetParameters ().Select (p => Convert.ChangeType (w[1], p.ParameterType)).ToArray ();
			method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
			Engine.EndOfFrame ();
		} else if (field != null && w.Length > 1)
			field.SetValue (script, Convert.ChangeType (w[1], field.FieldType));
		else if (field != null)
			Console.WriteLine (field.GetValue (script));
		else
			Console.WriteLine ("unknown: " + line);
	}

	/// <summary>The active scene's name, then each object: on or off, its text, its image's state and fill.</summary>
	static void Show () {
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		foreach (var g in Engine.Objects) {
			var s = g.name + (g.activeInHierarchy ? " on" : " off");
			foreach (var t in g.GetComponents<Text> ())
				s += " text \"" + t.text + "\"";
			foreach (var i in g.GetComponents<Image> ())
				s += " image " + (i.enabled ? "on" : "off") + " fill " + i.fillAmount.ToString ("0.##");
			Console.WriteLine (s);
		}
	}
}
