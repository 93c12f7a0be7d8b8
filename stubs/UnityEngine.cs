// Plain stand-in for the Unity engine, not a rebuild of it: only the members the game's scripts call.
// Objects, components, messages, coroutines, time, input, triggers and scene loading are run by
// StandIn.Host (Host.cs), which the start and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static GameObject Instantiate(GameObject original) { return Engine.Copy(original); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			if (value) Engine.Wake(this); else Engine.StopInactiveCoroutines();
		}

		public T GetComponent<T>() {
			foreach (Component c in components) if (c is T found) return found;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			Attach(c);
			Engine.Wake(this);
			return c;
		}

		/// <summary>Calls the method of that name, public or private, on each behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				// A behaviour without the method is skipped silently, unlike Unity's SendMessage,
				// which by default logs an error when no receiver exists.
				if (c is MonoBehaviour b) Engine.Call(b, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		internal Vector3 forward = new Vector3(0f, 0f, 1f);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public int childCount { get { return children.Count; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}

		public void LookAt(Vector3 target) {
			Vector3 d = target - position;
			if (d.magnitude > 0f) forward = d * (1f / d.magnitude);
		}

		/// <summary>Moves in the object's own facing: z forward, x to its right, y up.</summary>
		public void Translate(Vector3 v) {
			// Movement on y always follows world up, unlike Unity, whose self-space Translate uses
			// the object's own up axis.
			Vector3 right = new Vector3(forward.z, 0f, -forward.x);
			position = position + right * v.x + new Vector3(0f, v.y, 0f) + forward * v.z;
		}
	}

	/// <summary>
	/// Here RectTransform is a separate component beside the Transform, holding only sizeDelta; in
	/// Unity it replaces the Transform.
	/// </summary>
	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		internal override Component Clone() {
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.awoken = b.started = false;
			return b;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal bool done;
		IEnumerator routine;
		int frame;
		float until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Due { get { return !done && Time.frameCount > frame && Time.time >= until; } }

		internal void Step() {
			if (!routine.MoveNext()) { done = true; return; }
			frame = Time.frameCount;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			until = wait == null ? 0f : Time.time + wait.seconds;
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static float realtime;
		internal static int frameCount;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		/// <summary>
		/// Buttons other than 0 always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// An unregistered name gives -1, so nothing loads and no error is logged, unlike Unity.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = Engine.sceneNames.IndexOf(name); }
		public static void Quit() { Engine.quit = true; Debug.Log("Application.Quit"); }
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static T Load<T>(string path) where T : Object {
			Object found;
			return assets.TryGetValue(path, out found) ? found as T : null;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Random {
		internal static System.Random generator = new System.Random();
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static void InitState(int seed) { generator = new System.Random(seed); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	/// <summary>Blank placeholder art and sound: a name, and for a clip its length in seconds.</summary>
	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class AudioClip : Object {
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class Material { public Texture mainTexture; }

	public class Renderer : Component {
		public Material material = new Material();
		internal override Component Clone() {
			Renderer r = (Renderer)base.Clone();
			r.material = new Material { mainTexture = material.mainTexture };
			return r;
		}
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class LineRenderer : Renderer {
		List<Vector3> points = new List<Vector3>();
		public int positionCount { get { return points.Count; } }
		public void SetVertexCount(int count) {
			while (points.Count > count) points.RemoveAt(points.Count - 1);
			while (points.Count < count) points.Add(Vector3.zero);
		}
		public void SetPosition(int index, Vector3 position) { points[index] = position; }
		internal override Component Clone() {
			LineRenderer l = (LineRenderer)base.Clone();
			l.points = new List<Vector3>(points);
			return l;
		}
	}

	public class AnimationState { public float speed = 1f, time, length = 1f; }

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		/// <summary>
		/// Play always returns true and the clip never ends, so IsPlaying stays true; Unity returns
		/// false for a missing clip and stops a clip at its end.
		/// </summary>
		public bool Play(string clip) { playing = clip; return true; }
		public void CrossFade(string clip) { playing = clip; }
		public bool IsPlaying(string clip) { return playing == clip; }
		public AnimationState this[string clip] {
			get {
				AnimationState s;
				// A state is made for any clip name, where Unity gives null for an unknown clip.
				if (!states.TryGetValue(clip, out s)) states[clip] = s = new AnimationState();
				return s;
			}
		}
		internal override Component Clone() {
			Animation a = (Animation)base.Clone();
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	/// <summary>Plays in real time, as sound does while the game is paused; isPlaying until the clip's length has played.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f, spatialBlend, minDistance, maxDistance;
		/// <summary>
		/// playOnAwake and loop are never read here, so nothing plays on its own, and a looping
		/// clip stops reporting isPlaying after one length, unlike Unity.
		/// </summary>
		public bool playOnAwake, loop;
		bool playing, paused;
		float startedAt, position;

		public bool isPlaying { get { return playing && clip != null && Time.realtime - startedAt < clip.length; } }
		public void Play() {
			if (!paused) position = 0f;
			paused = false;
			playing = true;
			startedAt = Time.realtime - position;
		}
		public void Pause() {
			if (!playing) return;
			position = Time.realtime - startedAt;
			playing = false;
			paused = true;
		}
		public void Stop() { playing = paused = false; }
	}

	public class Camera : Component {
		/// <summary>
		/// Gives the first live camera, with no MainCamera tag check as in Unity.
		/// </summary>
		public static Camera main { get { return Engine.Find<Camera>(); } }
		/// <summary>A plain mapping: 100 screen pixels to a world unit, depth kept.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x / 100f, p.y / 100f, p.z); }
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = Vector3.one;
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = string.Empty;
	}
}
