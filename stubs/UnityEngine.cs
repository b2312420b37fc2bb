// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the game
// calls, plus Engine, the frame loop that the host drives in Unity's place. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

#pragma warning disable CS0660, CS0661
	public class Object {
		public string name;
		internal virtual bool alive => true;

		// Unity's rule: a component on no GameObject (made with new, or destroyed) equals null.
		public static bool operator ==(Object a, Object b) {
			bool aGone = a is null || !a.alive, bGone = b is null || !b.alive;
			return aGone || bGone ? aGone == bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) {
			if (obj is Component c && c.gameObject is not null) {
				c.gameObject.components.Remove(c);
				c.gameObject = null;
				if (c is MonoBehaviour behaviour) Engine.Removed(behaviour);
			}
		}
	}
#pragma warning restore CS0660, CS0661

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool alive => gameObject is not null;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new();
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		// Kept apart from localEulerAngles: nothing here turns one into the other.
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		// World position: the parents' offsets added up (nothing is rotated or scaled).
		public Vector3 position {
			get => parent is null ? localPosition : parent.position + localPosition;
			set => localPosition = parent is null ? value : value - parent.position;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new();
		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public void SetActive(bool value) {
			activeSelf = value;
			Engine.Refresh();
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>() =>
			GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Engine.Added(behaviour);
			return component;
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (var behaviour in GetComponents<MonoBehaviour>()) behaviour.Call(methodName, value);
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		public bool enabled { get => isEnabled; set { isEnabled = value; Engine.Refresh(); } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started, live;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		// Unity's messages reach private methods too; a method the class lacks is skipped.
		internal void Call(string methodName, object value = null) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method?.GetParameters().Length == 1 ? new[] { value } : null;
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host's side of the engine, not a Unity class: Frame runs one frame as Unity would. The
	/// first frame wakes every behaviour, then OnEnable, Start before a behaviour's first Update,
	/// Update for enabled behaviours on active objects, then the coroutines that are due.
	/// </summary>
	public static class Engine {
		static readonly List<MonoBehaviour> behaviours = new();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines = new();
		static bool running;
		public static bool quit;

		/// <summary>Destroys the scene, for a host that builds a new one; the loaded assets go with it.</summary>
		public static void Reset() {
			foreach (var behaviour in behaviours) behaviour.gameObject = null;
			behaviours.Clear();
			Resources.loaded.Clear();
			coroutines.Clear();
			running = quit = false;
			Time.time = 0f;
		}

		internal static void Added(MonoBehaviour behaviour) {
			behaviours.Add(behaviour);
			if (running) Wake(behaviour);
		}

		static void Wake(MonoBehaviour behaviour) {
			behaviour.awoken = true;
			behaviour.Call("Awake");
			Sync(behaviour);
		}

		internal static void Refresh() {
			if (running) foreach (var behaviour in behaviours.ToArray()) Sync(behaviour);
		}

		// OnEnable when a behaviour comes live; its coroutines go when its object is deactivated.
		static void Sync(MonoBehaviour behaviour) {
			if (!behaviour.awoken) return;
			bool active = behaviour.gameObject.activeInHierarchy;
			if (!active) Stop(behaviour);
			bool wasLive = behaviour.live;
			behaviour.live = active && behaviour.enabled;
			if (behaviour.live && !wasLive) behaviour.Call("OnEnable");
		}

		static void Stop(MonoBehaviour behaviour) => coroutines.RemoveAll(c => ReferenceEquals(c.owner, behaviour));

		internal static void Removed(MonoBehaviour behaviour) {
			behaviours.Remove(behaviour);
			Stop(behaviour);
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f)));
		}

		public static void Frame(float deltaTime) {
			if (!running) {
				running = true;
				foreach (var behaviour in behaviours.ToArray()) if (!behaviour.awoken) Wake(behaviour);
			}
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var behaviour in behaviours.ToArray())
				if (behaviour.live && !behaviour.started) { behaviour.started = true; behaviour.Call("Start"); }
			foreach (var behaviour in behaviours.ToArray())
				if (behaviour.live && behaviour.started) behaviour.Call("Update");
			foreach (var coroutine in coroutines.ToArray())
				if (coroutine.wake <= Time.time && coroutines.Remove(coroutine)) Resume(coroutine.owner, coroutine.routine);
			Input.keysUp.Clear();
		}

		/// <summary>Sends a message such as OnApplicationPause to every behaviour.</summary>
		public static void Send(string message, object value = null) {
			foreach (var behaviour in behaviours.ToArray()) behaviour.Call(message, value);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new(0f, 0f, 0f);
		public static Vector3 one => new(1f, 1f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new(0f, 0f, 0f, 1f);
	}

	public static class Mathf {
		public static float Floor(float f) => (float)Math.Floor(f);
	}

	public static class Random {
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool multiTouchEnabled = true;
		internal static readonly HashSet<KeyCode> keysUp = new();
		public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
		/// <summary>The host's side: the key counts as released during the next frame.</summary>
		public static void ReleaseKey(KeyCode key) => keysUp.Add(key);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Loads from the Resources folder beside the program; a path with no file gives null.</summary>
	public static class Resources {
		internal static readonly Dictionary<string, Object> loaded = new();

		public static Object Load(string path, Type type) {
			if (loaded.TryGetValue(path, out var asset)) return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
			return loaded[path] = new GameObject(path).AddComponent(type);
		}
	}

	/// <summary>Kept in a text file, one key=value a line; a host or test may point path elsewhere.</summary>
	public static class PlayerPrefs {
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		public static string path { get => file; set { file = value; values = null; } }

		static Dictionary<string, int> Values() {
			if (values is null) {
				values = new();
				if (File.Exists(file))
					foreach (var pair in File.ReadAllLines(file).Select(line => line.Split('=')))
						values[pair[0]] = int.Parse(pair[1]);
			}
			return values;
		}

		public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values()[key] = value;
		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, Values().Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	/// <summary>No device: playing a sound says its object's name on the console.</summary>
	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Debug.Log("(sound) " + gameObject.name); }
		public void Stop() => isPlaying = false;
	}

	public static class Application {
		/// <summary>Sends OnApplicationQuit to every behaviour and tells the host to stop.</summary>
		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.Send("OnApplicationQuit");
			Engine.quit = true;
		}
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	/// <summary>
	/// Unity's Social API as a plain sign-in and leaderboard service: signing in succeeds, every
	/// score is accepted, and each call is kept and said on the console.
	/// </summary>
	public static class Social {
		public class LocalUser {
			public bool authenticated;
			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				Debug.Log("Social: signed in");
				callback(true);
			}
		}

		public static LocalUser localUser = new();
		public static int leaderboardsShown;
		public static long reportedScore = -1;

		public static void ShowLeaderboardUI() {
			leaderboardsShown++;
			Debug.Log("Social: leaderboard shown");
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			reportedScore = score;
			Debug.Log("Social: score " + score + " reported to " + board);
			callback(true);
		}
	}
}
