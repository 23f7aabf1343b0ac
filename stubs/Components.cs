// Stand-in for the Unity engine's components and services (UnityEngine, .UI, .AI): plain records of
// what the scripts set (no physics, animation, sound or navigation), PlayerPrefs, input and printing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Only None and Escape exist here, whereas Unity's KeyCode has a value for every key.
	/// </summary>
	public enum KeyCode { None, Escape }
	public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }
	public enum ForceMode { Force, Impulse }
	public enum HumanBodyBones { RightLowerArm }
	public enum AvatarIKGoal { RightHand }

	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	public class HideInInspector : Attribute { }

	public static class Debug {
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public static class Handheld {
		public static void Vibrate() => Engine.Print("[vibrate]");
	}

	public static class Screen {
		public static ScreenOrientation orientation;
	}

	public static class Input {
		/// <summary>True for the frame after the host pressed the key.</summary>
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	/// <summary>Ints in memory; where PLAYERPREFS names a file, it is read at first use and Save writes it (the host saves on quit).</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS");

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (!string.IsNullOrEmpty(FilePath) && System.IO.File.Exists(FilePath))
						foreach (string[] pair in System.IO.File.ReadAllLines(FilePath).Select(l => l.Split('=')).Where(p => p.Length == 2))
							values[pair[0].Trim()] = int.Parse(pair[1]);
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() => Values.Clear();
		public static void Save() {
			if (!string.IsNullOrEmpty(FilePath)) System.IO.File.WriteAllLines(FilePath, Entries);
		}
		/// <summary>Each pref as key=value, the file's lines.</summary>
		public static IEnumerable<string> Entries => Values.Select(p => p.Key + "=" + p.Value).ToList();
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<AvatarIKGoal, (float weight, Vector3 position)> goals = new Dictionary<AvatarIKGoal, (float, Vector3)>();

		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => goals[goal] = (value, GetIKPosition(goal));
		public float GetIKPositionWeight(AvatarIKGoal goal) => goals.TryGetValue(goal, out var g) ? g.weight : 0f;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) => goals[goal] = (GetIKPositionWeight(goal), goalPosition);
		public Vector3 GetIKPosition(AvatarIKGoal goal) => goals.TryGetValue(goal, out var g) ? g.position : Vector3.zero;
		/// <summary>The descendant named after the bone, else null.</summary>
		public Transform GetBoneTransform(HumanBodyBones humanBoneId) =>
			gameObject.Tree().FirstOrDefault(go => go.name == humanBoneId.ToString())?.transform;
	}

	public class AnimationState {
		public float speed = 1f;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		public bool Play(string animation) {
			playing = animation;
			return true;
		}
		public bool IsPlaying(string name) => playing == name;
	}

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z, ForceMode mode) {
			// ForceMode.Force is ignored here, while Unity applies it as a continuous force over
			// the physics step.
			if (mode == ForceMode.Impulse) velocity = velocity + new Vector3(x, y, z) / mass;
		}
		public void MoveRotation(Quaternion rot) => transform.rotation = rot;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class Collision {
		public GameObject gameObject { get; }
		public Collision(GameObject other) { gameObject = other; }
	}

	public class AudioClip : Object { }
	public class Material : Object { }
	public class Texture : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public AudioClip clip;
		public bool isPlaying;

		public void Play() => isPlaying = true;
		/// <summary>As Unity: a new object, "One shot audio", plays the clip there.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			// Unity destroys this object once the clip ends; here it stays.
			AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.Play();
		}
	}

	public class AudioListener : Behaviour {
		public static bool pause;
	}

	public class Light : Behaviour { }

	public class ParticleSystem : Component {
		public float emissionRate = 10f;
	}

	public class Mesh : Object {
		/// <summary>
		/// Unity's vertices and triangles getters return copies, and setting triangles checks the
		/// indices against the vertices; here both are plain arrays with no check.
		/// </summary>
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		Material[] shared = new Material[0];
		/// <summary>A copy on get and on set, as Unity's.</summary>
		public Material[] materials { get => (Material[])shared.Clone(); set => shared = (Material[])value.Clone(); }
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Behaviour {
		public bool isStopped;
		public Vector3 destination;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		/// <summary>
		/// Unity clamps value to minValue..maxValue (0 to 1 by default); here any value stays, such
		/// as the 100 given to healthBar.
		/// </summary>
		public float value;
	}
}
