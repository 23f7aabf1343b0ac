// Stand-in for the Unity engine's core (UnityEngine): objects, components, messages, the frame loop
// and scenes. It runs the game's scripts as Unity calls them; nothing is rendered or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) && Dead(b) || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.destroys.Add((obj, Engine.clock + t));
		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		public static T FindObjectOfType<T>() where T : Object =>
			Engine.Live().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).FirstOrDefault();
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, keep;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			active = value;
			// No OnEnable or OnDisable is ever sent here, unlike Unity, which sends them when an
			// object or script turns on or off; only a first Awake follows activation.
			if (value && !Engine.building) Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour mb && !Engine.building && activeInHierarchy) Engine.Awake(mb);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() => Tree().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent)
				foreach (T c in t.gameObject.components.OfType<T>()) return c;
			return default;
		}

		internal IEnumerable<GameObject> Tree() {
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
		}

		/// <summary>Calls the method on every MonoBehaviour here that has it; a string value is converted to its parameter.</summary>
		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (MonoBehaviour mb in GetComponents<MonoBehaviour>())
				received |= Engine.Call(mb, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// Transforms here have no scale, so position, TransformPoint and the parent links use only
		/// position and rotation, whereas Unity's also apply each level's scale.
		/// </summary>
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>
		/// Every frame lasts exactly FrameTime here (0.02 s, scaled), while Unity measures real
		/// frame time.
		/// </summary>
		public static float deltaTime => (float)Engine.FrameTime * timeScale;
		public static float time => (float)Engine.clock;
	}

	public static class Application {
		public static int loadedLevel => Engine.sceneNames.IndexOf(Engine.activeScene);
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void LoadLevel(int index) => LoadLevel(Engine.sceneNames[index]);
		public static void OpenURL(string url) => Engine.Print("[url] " + url);
		/// <summary>
		/// Quit here only raises the flag that the host checks; Unity ends the player itself and
		/// sends OnApplicationQuit, which here Commands.Run does.
		/// </summary>
		public static void Quit() {
			Engine.quitting = true;
			Engine.Print("[quit]");
		}
	}

	public class AsyncOperation {
		public bool isDone;
		public float progress;
		public bool allowSceneActivation;
		internal string scene;
		internal int frame;
	}

	/// <summary>The loop that Unity runs: scenes, frames, messages. The host and the tests drive it.</summary>
	public static class Engine {
		public const double FrameTime = 0.02;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double due, int frame)> routines = new List<(MonoBehaviour, IEnumerator, double, int)>();
		internal static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static double clock;
		internal static bool building, inFrame, quitting;
		internal static string activeScene = "", pendingScene;
		internal static int frameCount;

		/// <summary>Every line printed: Debug.Log and the stand-ins' reports.</summary>
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested => quitting;

		public static void Print(string line) {
			Console.WriteLine(line);
			Log.Add(line);
		}

		public static void RegisterScene(string name, Action builder) {
			sceneNames.Add(name);
			if (builder != null) builders[name] = builder;
		}

		public static void PressKey(KeyCode key) => keysUp.Add(key);

		/// <summary>Sends a message (Awake, Start, OnCollisionEnter, a button's method…) by name, at any visibility, with or without its parameter.</summary>
		public static bool Call(MonoBehaviour mb, string name, object arg = null) {
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg is string s && ps[0].ParameterType != typeof(string)
				? Convert.ChangeType(s, ps[0].ParameterType, CultureInfo.InvariantCulture) : arg };
			Guard(mb, name, () => {
				if (m.Invoke(mb, args) is IEnumerator routine) Step(mb, routine);
			});
			return true;
		}

		/// <summary>As Unity: a script's exception is logged and the frame goes on.</summary>
		static void Guard(MonoBehaviour mb, string name, Action action) {
			try {
				action();
			} catch (Exception e) {
				Exception cause = e is TargetInvocationException t ? t.InnerException : e;
				Print("[exception] " + mb.GetType().Name + "." + name + ": " + cause.GetType().Name + ": " + cause.Message);
			}
		}

		static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		internal static void Awake(MonoBehaviour mb) {
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void Wake(GameObject root) {
			foreach (GameObject go in root.Tree().ToList())
				if (go.activeInHierarchy && !go.destroyed)
					foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
						if (!mb.awoken) Awake(mb);
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(go => !go.destroyed).ToList();

		static IEnumerable<MonoBehaviour> Running() => Live().Where(go => go.activeInHierarchy)
			.SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(mb => mb.enabled && mb.awoken).ToList();

		static void Each(string message) {
			foreach (MonoBehaviour mb in Running())
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine) => Guard(owner, "coroutine", () => {
			if (routine.MoveNext())
				routines.Add((owner, routine, routine.Current is WaitForSeconds w ? clock + w.seconds : clock, frameCount));
		});

		/// <summary>One frame: Starts, FixedUpdate, Update, due Invokes and coroutines, LateUpdate, OnAnimatorIK; then destroys and a scene load.</summary>
		public static void Frame() {
			inFrame = true;
			frameCount++;
			clock += FrameTime * Time.timeScale;
			// An async load here jumps to progress 0.9 one frame after it starts and loads at the
			// end of that frame, ignoring allowSceneActivation, whereas Unity holds at 0.9 while
			// allowSceneActivation is false.
			foreach (AsyncOperation op in asyncLoads.Where(op => op.frame < frameCount && op.progress < 0.9f)) {
				op.progress = 0.9f;
				pendingScene = op.scene;
			}
			foreach (MonoBehaviour mb in Running())
				if (!mb.started && !mb.destroyed) {
					mb.started = true;
					Call(mb, "Start");
				}
			// FixedUpdate runs once per frame here, not zero or more times per fixed step as in
			// Unity.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (var invoke in invokes.Where(i => i.due <= clock + 1e-6).ToList()) {
				invokes.Remove(invoke);
				if (!invoke.owner.destroyed) Call(invoke.owner, invoke.method);
			}
			// A coroutine resumes here only after WaitForSeconds or, for any other yielded value,
			// on the next frame; Unity also honours WaitForEndOfFrame, WaitUntil and yielded
			// Coroutine objects.
			foreach (var r in routines.Where(r => r.frame < frameCount && r.due <= clock + 1e-6).ToList()) {
				routines.Remove(r);
				if (!r.owner.destroyed) Step(r.owner, r.routine);
			}
			Each("LateUpdate");
			foreach (MonoBehaviour mb in Running())
				if (mb.started && mb.GetComponent<Animator>() != null) Call(mb, "OnAnimatorIK");
			keysUp.Clear();
			inFrame = false;
			foreach (var d in destroys.Where(d => d.due <= clock + 1e-6).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.target);
			}
			if (pendingScene != null) Load(pendingScene);
		}

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Wait(float seconds) {
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
		}

		/// <summary>
		/// Destroying here sends no OnDestroy or OnDisable, unlike Unity.
		/// </summary>
		static void DestroyNow(Object target) {
			if (target is GameObject go) {
				foreach (GameObject part in go.Tree().ToList()) {
					part.destroyed = true;
					part.components.ForEach(c => c.destroyed = true);
				}
				go.transform.parent?.children.Remove(go.transform);
				objects.RemoveAll(o => o.destroyed);
			} else if (target is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static void LoadScene(string name, AsyncOperation op = null) {
			if (op != null) asyncLoads.Add(op);
			else if (inFrame) pendingScene = name;
			else Load(name);
		}

		static void Load(string name) {
			pendingScene = null;
			foreach (GameObject go in Live().Where(go => go.transform.parent == null && !go.keep)) DestroyNow(go);
			foreach (AsyncOperation op in asyncLoads.Where(op => op.scene == name)) op.isDone = true;
			asyncLoads.RemoveAll(op => op.isDone);
			activeScene = name;
			Print("[scene] " + name);
			building = true;
			try {
				if (builders.TryGetValue(name, out Action build)) build();
			} finally {
				building = false;
			}
			foreach (GameObject go in Live().Where(go => go.transform.parent == null && go.activeInHierarchy)) Wake(go);
		}

		/// <summary>Back to an empty world at time 0, as at the program's start.</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) DestroyNow(go);
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			asyncLoads.Clear();
			keysUp.Clear();
			Log.Clear();
			clock = 0;
			Time.timeScale = 1f;
			AudioListener.pause = false;
			Advertisements.Advertisement.initialized = false;
			quitting = false;
			activeScene = "";
			pendingScene = null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		/// <summary>
		/// Objects kept by DontDestroyOnLoad count as roots of the active scene here; Unity moves
		/// them to a scene of their own.
		/// </summary>
		public GameObject[] GetRootGameObjects() => Engine.Live().Where(go => go.transform.parent == null).ToArray();
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
		public static AsyncOperation LoadSceneAsync(string sceneName) {
			AsyncOperation op = new AsyncOperation { scene = sceneName, frame = Engine.frameCount };
			Engine.LoadScene(sceneName, op);
			return op;
		}
		public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
	}
}
