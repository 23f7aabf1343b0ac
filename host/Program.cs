// The start: does Unity's part for the game's scripts. It loads a scene (MainMenu, or the first
// argument) and reads commands, one a line, from standard input until quit or its end.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
	public static void Main(string[] args) {
		// Makes number text culture-neutral for the whole run, so floats print and parse with a
		// dot whatever the locale: show prints 0.5, never 0,5.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		if (Environment.GetEnvironmentVariable("PLAYERPREFS") == null)
			Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetFullPath("PlayerPrefs.txt"));
		// Builders must be registered before the first load, because a name with no builder loads
		// as an empty world.
		Scenes.Register();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Commands.Run(line);
		// End of input without quit still runs the quit steps, so OnApplicationQuit is sent and
		// PlayerPrefs is saved.
		if (!Engine.QuitRequested) Commands.Run("quit");
	}
}

/// <summary>The commands: each but wait and show runs one frame after.</summary>
public static class Commands {
	public static void Run(string line) {
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try {
			switch (w[0]) {
			// tap object method [argument]: an absent object is reported and skipped, yet the
			// frame below still runs.
			case "tap": Find(w[1])?.SendMessage(w[2], w.Length > 3 ? w[3] : null); break;
			case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
			case "hit": Contact("OnCollisionEnter", w[1], w[2]); break;
			case "stay": Contact("OnCollisionStay", w[1], w[2]); break;
			case "leave": Contact("OnCollisionExit", w[1], w[2]); break;
			case "enter": Contact("OnTriggerEnter", w[1], w[2]); break;
			case "break": Find(w[1])?.SendMessage("OnJointBreak", w[2]); break;
			// wait rounds seconds to whole frames and adds no frame of its own: wait 1 runs 50
			// frames, and wait 0.01 rounds to none.
			case "wait": Engine.Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
			case "load": SceneManager.LoadScene(w[1]); break;
			case "show": Show(); return;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("unknown command " + w[0] + ": tap, key, hit, stay, leave, enter, break, wait, load, show, quit"); return;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) {
			Console.WriteLine("cannot run '" + line + "': " + e.Message);
			return;
		}
		// Each state-changing command is followed by one frame; if a script quits during it, the
		// quit steps below follow.
		if (!Engine.QuitRequested) Engine.Frame();
		if (!Engine.QuitRequested) return;
		// Roots include inactive ones, but GetComponentsInChildren skips inactive objects, so only
		// active scripts get OnApplicationQuit.
		foreach (GameObject go in SceneManager.GetActiveScene().GetRootGameObjects())
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) Engine.Call(mb, "OnApplicationQuit");
		PlayerPrefs.Save();
	}

	static GameObject Find(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	/// <summary>A and B touch: each gets the message with the other (a Collision, or for a trigger the other's Collider).</summary>
	static void Contact(string message, string a, string b) {
		GameObject first = Find(a), second = Find(b);
		if (first == null || second == null) return;
		Touch(first, second, message);
		Touch(second, first, message);
	}

	static void Touch(GameObject go, GameObject other, string message) {
		object arg = message == "OnTriggerEnter" ? other.GetComponent<Collider>() : new Collision(other);
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) Engine.Call(mb, message, arg);
	}

	static void Show() {
		foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, "");
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.Entries));
	}

	static void Show(GameObject go, string indent) {
		if (!go.activeSelf) return;
		string value = go.GetComponent<Text>() is Text text ? " \"" + text.text + "\"" : go.GetComponent<Slider>() is Slider slider ? " " + slider.value : "";
		if (go.GetComponent<MeshFilter>() is MeshFilter filter && filter.mesh?.triangles.Length > 0) {
			// Each triangle index gives one corner's world y, with shared corners counted again;
			// the unit box at the origin prints 12 triangles, y -0.5 to 0.5.
			float[] ys = filter.mesh.triangles.Select(v => go.transform.TransformPoint(filter.mesh.vertices[v]).y).ToArray();
			value += " " + filter.mesh.triangles.Length / 3 + " triangles, y " + ys.Min() + " to " + ys.Max();
		}
		Console.WriteLine(indent + go.name + value);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
