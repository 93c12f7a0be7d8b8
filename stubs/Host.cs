// Plain stand-in for the engine's player loop, not a rebuild of it: Engine runs the messages,
// coroutines, triggers and scene loads; Host is the side the start and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using GooglePlayGames;
using UnityEngine;

namespace UnityEngine {

	internal static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<string> sceneNames = new List<string>();
		internal static List<Action> builders = new List<Action>();
		internal static int pendingLevel = -1;
		internal static bool quit, loading;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Call(MonoBehaviour b, string name, object value) {
			MethodInfo m;
			if (!methods.TryGetValue((b.GetType(), name), out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) m = t.GetMethod(name, Members);
				methods[(b.GetType(), name)] = m;
			}
			if (m == null) return;
			// A script's exception leaves the frame here, unlike Unity, which logs it and goes on
			// calling the other scripts.
			try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		/// <summary>Awake, once, for each behaviour of an object that is active in the loaded scene.</summary>
		internal static void Wake(GameObject g) {
			if (loading || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) {
				if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			}
			foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
		}

		internal static void StopInactiveCoroutines() {
			foreach (Coroutine c in coroutines) if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		internal static bool Live(GameObject g) { return !g.destroyed && g.activeInHierarchy; }

		internal static T Find<T>() {
			foreach (GameObject g in objects) if (Live(g) && g.GetComponent<T>() != null) return g.GetComponent<T>();
			return default(T);
		}

		/// <summary>A deep copy: fields that point into the original's hierarchy point into the copy's.</summary>
		internal static GameObject Copy(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			foreach (Object o in map.Values) {
				if (!(o is MonoBehaviour)) continue;
				for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(Members)) {
						object v = f.GetValue(o);
						Object target;
						if (v is Object r && map.TryGetValue(r, out target)) f.SetValue(o, target);
						else if (v is Object[] a) {
							Array na = (Array)a.Clone();
							for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out target)) na.SetValue(target, i);
							f.SetValue(o, na);
						}
					}
				}
			}
			Wake(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map) {
			// A copy keeps the original's name, unlike Unity's Instantiate, which appends
			// "(Clone)".
			GameObject c = new GameObject(g.name) { tag = g.tag };
			if (!g.activeSelf) c.SetActive(false);
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.position = g.transform.position;
			c.transform.localScale = g.transform.localScale;
			c.transform.forward = g.transform.forward;
			c.transform.parent = parent;
			foreach (Component k in g.components) {
				if (k is Transform) continue;
				Component n = k.Clone();
				c.Attach(n);
				map[k] = n;
			}
			foreach (Transform child in g.transform.children) CopyTree(child.gameObject, c.transform, map);
			return c;
		}

		internal static void Frame(float dt) {
			Time.frameCount++;
			Time.realtime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Triggers();
			StartAll();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject g in objects.ToArray()) if (Live(g)) behaviours.AddRange(g.components.OfType<MonoBehaviour>());
			foreach (MonoBehaviour b in behaviours) {
				// Only Update runs each frame, never FixedUpdate or LateUpdate as in Unity.
				if (b.started && !b.destroyed && Live(b.gameObject)) Call(b, "Update", null);
			}
			foreach (Coroutine c in coroutines.ToArray()) if (c.Due) c.Step();
			coroutines.RemoveAll(c => c.done);
			Input.mouseDown = Input.mouseUp = false;
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		/// <summary>Start, once, for each behaviour that is active, again while Start activates more.</summary>
		static void StartAll() {
			for (bool starting = true; starting; ) {
				starting = false;
				foreach (GameObject g in objects.ToArray()) {
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) {
						if (b.started || b.destroyed || !Live(g)) continue;
						b.started = starting = true;
						Call(b, "Start", null);
					}
				}
			}
		}

		/// <summary>A collider that starts to overlap a trigger sends OnTriggerEnter to both objects.</summary>
		static void Triggers() {
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject g in objects) if (Live(g) && g.GetComponent<Collider>() != null) colliders.Add(g.GetComponent<Collider>());
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only OnTriggerEnter is sent here, with no stay or exit message and no
					// rigidbody needed, unlike Unity.
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				}
			}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b) {
			Vector3 d = a.transform.position - b.transform.position;
			// Boxes are compared axis-aligned and ignore facing and localScale, unlike Unity's
			// colliders.
			return Math.Abs(d.x) * 2f < a.size.x + b.size.x && Math.Abs(d.y) * 2f < a.size.y + b.size.y
				&& Math.Abs(d.z) * 2f < a.size.z + b.size.z;
		}

		internal static void Load(int level) {
			pendingLevel = -1;
			// The old scene's objects are marked destroyed without the OnDisable or OnDestroy
			// messages that Unity sends.
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear();
			coroutines.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			loading = true;
			builders[level]();
			loading = false;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Wake(g);
			StartAll();
		}
	}
}

namespace StandIn {

	/// <summary>The host's part: scenes in build order, prefabs, input and frames.</summary>
	public static class Host {
		public const float FrameLength = 1f / 30f;

		public static bool Quit { get { return Engine.quit; } }
		public static string Scene { get { return Engine.sceneNames[Application.loadedLevel]; } }
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(Engine.Live).ToList(); } }

		/// <summary>A fresh engine: no scenes, objects, prefabs or saved values; random numbers from the seed.</summary>
		public static void Reset(int seed) {
			Engine.objects.Clear();
			Engine.coroutines.Clear();
			Engine.sceneNames.Clear();
			Engine.builders.Clear();
			Engine.pendingLevel = -1;
			Engine.quit = false;
			Resources.assets.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.realtime = 0f;
			Time.timeScale = 1f;
			UnityEngine.Random.InitState(seed);
			Social.Active = null;
			PlayGamesPlatform.Instance = new PlayGamesPlatform();
			PlayGamesPlatform.failCalls = 0;
		}

		public static void AddScene(string name, Action build) {
			Engine.sceneNames.Add(name);
			Engine.builders.Add(build);
		}

		public static void Load(int level) { Engine.Load(level); }

		/// <summary>Takes the object and its children out of the scene, as an asset to copy.</summary>
		public static GameObject Prefab(GameObject g) {
			Engine.objects.Remove(g);
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
			return g;
		}

		public static void Resource(string path, GameObject prefab) { Resources.assets[path] = Prefab(prefab); }

		public static GameObject Find(string name) { return Objects.FirstOrDefault(g => g.name == name); }

		public static void Frame() { Engine.Frame(FrameLength); }

		public static void Wait(float seconds) {
			for (int i = 0; i < Math.Round(seconds / FrameLength) && !Quit; i++) Frame();
		}

		public static void PressKey(KeyCode key) {
			Input.keysDown.Add(key);
			Frame();
			Input.keysUp.Add(key);
			Frame();
		}

		/// <summary>A stroke in screen pixels: pressed at the first point, one point a frame, released after the last.</summary>
		public static void Draw(IList<Vector2> points) {
			for (int i = 0; i < points.Count; i++) {
				Input.mousePosition = points[i];
				Input.mouseDown = i == 0;
				Input.mouseHeld = true;
				Frame();
			}
			Input.mouseHeld = false;
			Input.mouseUp = true;
			Frame();
		}
	}
}
