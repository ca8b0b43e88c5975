// Stand-in for the Unity engine, which can't run here: only the members that src/ and the host's
// part in example/ call. EngineLoop does what the engine does by itself: it loads scenes, sends
// Awake, OnEnable, OnDisable, Start and Update, and runs coroutines, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	/// <summary>
	/// No == is overloaded here, so a destroyed object still tests non-null, unlike Unity, where it
	/// compares equal to null.
	/// </summary>
	public class Object {
		public string name;

		/// <summary>Copies the object, its components' field values and its children; fields that
		/// point into the copied hierarchy point into the copy.</summary>
		public static GameObject Instantiate(GameObject original) {
			var map = new Dictionary<object, object>();
			var clone = original.Copy(map);
			foreach (var c in map.Values.OfType<Component>()) {
				for (var t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(c);
						if (v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
				}
			}
			EngineLoop.Wake(clone);
			return clone;
		}

		public static void Destroy(Object obj) {
			// A component passed here is left in place, and a GameObject goes at once with no
			// OnDisable or OnDestroy; Unity removes either kind after the frame's updates and
			// sends both.
			var go = obj as GameObject;
			if (go != null) {
				go.transform.Detach();
				go.destroyed = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return EngineLoop.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			EngineLoop.roots.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; }

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			if (value) {
				EngineLoop.Wake(this);
				return;
			}
			foreach (var b in transform.Tree().SelectMany(g => g.components).OfType<MonoBehaviour>()) b.Disable();
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component {
			return (T) AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			var c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			var b = c as MonoBehaviour;
			if (b != null && activeInHierarchy) b.Enable();
			return c;
		}

		internal GameObject Copy(Dictionary<object, object> map) {
			var copy = new GameObject(name);
			copy.activeSelf = activeSelf;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (var c in components.Where(c => c != transform)) {
				var k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (var child in transform.children) child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return transform.Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		internal Component Clone() {
			// MemberwiseClone copies every field, private and unserialized ones too, and shares
			// list fields with the original; Unity's Instantiate copies only serialized fields and
			// gives the copy its own lists.
			var c = (Component) MemberwiseClone();
			var b = c as MonoBehaviour;
			if (b != null) b.awoken = b.enabled = b.started = false;
			return c;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		/// <summary>
		/// worldPositionStays is ignored and position is a plain field, so parenting never moves an
		/// object; Unity keeps either the world or the local position by this flag.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			Detach();
			parent = p;
			if (p != null) p.children.Add(this);
			else EngineLoop.roots.Add(gameObject);
		}

		internal void Detach() {
			if (parent != null) parent.children.Remove(this);
			else EngineLoop.roots.Remove(gameObject);
			parent = null;
		}

		/// <summary>This object and all below it, depth first.</summary>
		internal List<GameObject> Tree() {
			var list = new List<GameObject> { gameObject };
			foreach (var child in children.ToList()) list.AddRange(child.Tree());
			return list;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, enabled, started;

		internal bool Live { get { return enabled && gameObject.activeInHierarchy; } }

		public void StartCoroutine(IEnumerator routine) {
			var r = new EngineLoop.Routine { owner = this, body = routine };
			EngineLoop.routines.Add(r);
			EngineLoop.Step(r);
		}

		public void StopAllCoroutines() {
			foreach (var r in EngineLoop.routines.Where(r => r.owner == this)) r.stopped = true;
			EngineLoop.routines.RemoveAll(r => r.owner == this);
		}

		/// <summary>Held while a scene loads, until its builder has set every field.</summary>
		internal void Enable() {
			if (enabled || EngineLoop.loading) return;
			enabled = true;
			if (!awoken) {
				awoken = true;
				Send("Awake");
			}
			Send("OnEnable");
		}

		internal void Disable() {
			if (!enabled || gameObject.activeInHierarchy) return;
			enabled = false;
			Send("OnDisable");
		}

		/// <summary>Calls the message by name, public or private; an exception is logged, as Unity does.</summary>
		internal void Send(string message) {
			var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			try {
				if (m != null) m.Invoke(this, null);
			}
			catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}
	}

	/// <summary>The engine's own part: scenes in build order, the frame loop and coroutines.</summary>
	public static class EngineLoop {
		internal class Routine {
			public IEnumerator body;
			public int frame;
			public MonoBehaviour owner;
			public bool stopped;
			public float wakeTime;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static AsyncOperation pending;
		internal static Scene active;
		internal static bool loading;
		private static int frameCount;

		public static void AddScene(string name, Action builder) {
			scenes.Add(new KeyValuePair<string, Action>(name, builder));
		}

		public static void Frame(float seconds) {
			frameCount++;
			Time.time += seconds * Time.timeScale;
			var behaviours = All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started)) {
				if (!b.Live) continue;
				b.started = true;
				b.Send("Start");
			}
			foreach (var b in behaviours.Where(b => b.started)) {
				if (b.Live) b.Send("Update");
			}
			foreach (var r in routines.ToList()) {
				if (r.stopped || r.frame == frameCount || Time.time < r.wakeTime) continue;
				if (r.owner.Live) Step(r);
				else r.owner.StopAllCoroutines();
			}
			if (pending != null && pending.allowSceneActivation) Load(pending.sceneName);
		}

		/// <summary>Runs a coroutine to its next yield: a WaitForSeconds waits in Time.time, null a frame.</summary>
		internal static void Step(Routine r) {
			try {
				if (r.body.MoveNext() && !r.stopped) {
					var wait = r.body.Current as WaitForSeconds;
					r.wakeTime = Time.time + (wait != null ? wait.seconds : 0);
					r.frame = frameCount;
					return;
				}
			}
			catch (Exception e) {
				Debug.LogError(e);
			}
			r.stopped = true;
			routines.Remove(r);
		}

		internal static void Load(string name) {
			var index = scenes.FindIndex(s => s.Key == name);
			if (index < 0) Debug.LogError("Scene '" + name + "' is not in the build");
			else Load(index);
		}

		/// <summary>Destroys the current scene and builds the new one, holding Awake and OnEnable
		/// until the builder has set every field, as loading a scene file does.</summary>
		internal static void Load(int index) {
			// The old scene's objects are only marked destroyed, with no OnDisable or OnDestroy,
			// which Unity sends on unload.
			foreach (var g in All()) g.destroyed = true;
			roots.Clear();
			routines.Clear();
			pending = null;
			active = new Scene(scenes[index].Key, index);
			loading = true;
			try {
				scenes[index].Value();
			}
			finally {
				loading = false;
			}
			foreach (var root in roots.ToList()) Wake(root);
		}

		internal static void Wake(GameObject go) {
			foreach (var g in go.transform.Tree()) {
				foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) {
					if (g.activeInHierarchy) b.Enable();
				}
			}
		}

		internal static List<GameObject> All() {
			return roots.ToList().SelectMany(r => r.transform.Tree()).ToList();
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Quaternion {
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return Math.Max(min, Math.Min(max, value));
		}

		public static float Clamp01(float value) {
			return Clamp(value, 0, 1);
		}

		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}
	}

	public static class Random {
		private static readonly System.Random random = new System.Random();

		public static float value { get { return (float) random.NextDouble(); } }

		/// <summary>max is excluded.</summary>
		public static int Range(int min, int max) {
			return max > min ? random.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			// value stays below 1, so max is never returned, while Unity's float Range includes
			// max.
			return min + value * (max - min);
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public class AudioSource : Component {
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() {
			// Only the flag is set, and it stays set; no clip plays, unlike Unity.
			isPlaying = true;
		}
	}

	public class AsyncOperation {
		internal string sceneName;
		public bool allowSceneActivation = true;
		/// <summary>
		/// Progress is 0.9 or 1 at once, with no loading between; Unity's rises from 0.
		/// </summary>
		public float progress { get { return allowSceneActivation ? 1 : 0.9f; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public static class Application {
		/// <summary>The host ends its input loop on this.</summary>
		public static event Action quitting;

		public static void Quit() {
			Debug.Log("Application.Quit");
			if (quitting != null) quitting();
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public float fillAmount;
	}

	public class Slider : Component {
		public float value;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public Scene(string name, int buildIndex) {
			this.name = name;
			this.buildIndex = buildIndex;
		}

		public string name { get; private set; }
		public int buildIndex { get; private set; }

		public GameObject[] GetRootGameObjects() {
			return EngineLoop.roots.ToArray();
		}
	}

	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			// The scene is rebuilt inside this call; Unity's LoadScene finishes in the next frame.
			EngineLoop.Load(sceneName);
		}

		public static void LoadScene(int sceneBuildIndex) {
			EngineLoop.Load(sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			EngineLoop.pending = new AsyncOperation { sceneName = sceneName };
			return EngineLoop.pending;
		}

		public static Scene GetActiveScene() {
			return EngineLoop.active;
		}
	}
}

namespace UnityEngine.AI {
	public struct NavMeshHit {
		public Vector3 position;
	}

	/// <summary>A flat NavMesh that covers the whole map: every point asked for is on it.</summary>
	public static class NavMesh {
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
			hit = new NavMeshHit { position = sourcePosition };
			return true;
		}
	}
}
