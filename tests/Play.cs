using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and empty prefs, and plays through the host's scenes and commands.</summary>
public abstract class Play {
	static Play() {
		Scenes.Register();
	}

	protected Play() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>Loads the scene and runs its first frame, as the host's start does.</summary>
	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>Loads GamePlay at that level.</summary>
	protected static GamePlayManager Level(int level) {
		GameConstants.activeLevel = level;
		Load("GamePlay");
		return Get<GamePlayManager>("GamePlayManager");
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) Commands.Run(command);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
	protected static bool Active(string name) => GameObject.Find(name) != null;
	protected static bool Printed(string line) => Engine.Log.Contains(line);
	protected static string Scene => SceneManager.GetActiveScene().name;
}
