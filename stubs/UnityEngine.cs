// Stand-in for the Unity engine: only the types and members that the game's scripts, its start
// (example/) and its tests call, doing that work on a plain frame loop that the host runs. Nothing
// is rendered and no sound is heard: what would be played or loaded is reported through Debug.Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine: the live objects, the frame loop and the scene builder.
	/// </summary>
	public static class Engine {

		public static List<GameObject> objects = new List<GameObject>();
		public static Action<string> sceneBuilder;
		public static bool quit;
		internal static string levelToLoad;

		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = Behaviours();
			// Start, Update and OnGUI go to every live behaviour, enabled or not; Unity sends none
			// of them to a behaviour whose enabled is false.
			foreach(MonoBehaviour b in live) {
				if(!b.started) {
					b.started = true;
					b.Send("Start");
				}
			}
			foreach(MonoBehaviour b in live) b.Send("Update");
			foreach(MonoBehaviour b in Behaviours()) b.StepCoroutines();
			foreach(MonoBehaviour b in Behaviours()) b.Send("OnGUI");
			Input.keysDown.Clear();
			Remove(go => go.doomed);
			if(levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Remove(go => !go.kept);
				Application.loadedLevelName = level;
				sceneBuilder(level);
			}
		}

		/// <summary>
		/// Holds the key down for the next frame only.
		/// </summary>
		public static void Press(KeyCode key) {
			Input.keysDown.Add(key);
		}

		/// <summary>
		/// Destroys every object, kept ones too, for a fresh start.
		/// </summary>
		public static void Clear() {
			Remove(go => true);
			levelToLoad = null;
			quit = false;
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(go => go.GetComponents<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		static void Remove(Predicate<GameObject> match) {
			foreach(GameObject go in objects.Where(go => match(go))) {
				go.destroyed = true;
				foreach(Component c in go.components) c.destroyed = true;
			}
			objects.RemoveAll(go => go.destroyed);
		}
	}

	public class Object {

		public string name;
		internal bool destroyed;

		/// <summary>
		/// Clones the component's game object with every component on it and returns the clone's
		/// component of that type. The clone starts in the next frame.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Component {
			// Unlike Unity, which copies the child objects along and calls Awake on the clone at
			// once, the clone here gets no children and no Awake.
			GameObject clone = new GameObject(original.gameObject.name + "(Clone)");
			clone.components.Clear();
			foreach(Component c in original.gameObject.components) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
				if(copy is Transform t) {
					t.parent = null;
					t.children = new List<Transform>();
					t.localPosition = ((Transform)c).position;
					clone.transform = t;
				}
				if(copy is MonoBehaviour b) {
					b.started = false;
					b.routines = new List<MonoBehaviour.Routine>();
				}
			}
			return clone.GetComponent<T>();
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy(GameObject obj) {
			obj.doomed = true;
		}

		public static void DontDestroyOnLoad(GameObject target) {
			target.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Component {
			return Engine.objects.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
		}

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) {
			bool aGone = (object)a == null || a.destroyed;
			bool bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return base.Equals(other);
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public class GameObject : Object {

		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool doomed;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// A Transform subclass (RectTransform) takes the place of the object's Transform.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			c.name = name;
			if(c is Transform t) {
				components.Remove(transform);
				transform = t;
			}
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : class {
			return components.OfType<T>().ToArray();
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponentInChildren<T>() where T : class {
			return GetComponent<T>() ?? transform.children.Select(child => child.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : class {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		internal class Routine {
			public IEnumerator body;
			public float wait;
		}

		internal bool started;
		internal List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Runs the routine up to its first yield now; it goes on after each frame's Updates and
		/// ends with its object.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Routine r = new Routine { body = routine };
			if(Advance(r)) routines.Add(r);
		}

		internal void StepCoroutines() {
			foreach(Routine r in routines.ToList()) {
				r.wait -= Time.deltaTime;
				if(r.wait <= 0 && !Advance(r)) routines.Remove(r);
			}
		}

		static bool Advance(Routine r) {
			if(!r.body.MoveNext()) return false;
			r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			return true;
		}

		internal void Send(string message) {
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; internal set; }

		public Vector3 position {
			// A parent's localScale is ignored here and positions only add up; Unity's position
			// also applies the parents' scale and rotation.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform parent, bool worldPositionStays) {
			Vector3 world = position;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if(worldPositionStays) position = world;
		}
	}

	public class RectTransform : Transform {

		public enum Axis { Horizontal, Vertical }

		float width = 100;
		float height = 100;

		/// <summary>
		/// Centred on the pivot: xMin is minus half the width.
		/// </summary>
		public Rect rect {
			get { return new Rect(-width / 2, -height / 2, width, height); }
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size) {
			if(axis == Axis.Horizontal) width = size;
			else height = size;
		}
	}

	public class Camera : Behaviour {

		public static Camera main {
			// Any Camera counts here, the first in creation order; Unity's Camera.main is the
			// first enabled camera tagged MainCamera.
			get { return Object.FindObjectOfType<Camera>(); }
		}
	}

	public class CanvasGroup : Behaviour {
		public float alpha = 1;
	}

	public class SpriteRenderer : Behaviour {
	}

	public class Animator : Behaviour {

		public float speed = 1;
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool(string name) {
			return bools.TryGetValue(name, out bool value) && value;
		}

		public void SetFloat(string name, float value) {
			floats[name] = value;
		}
	}

	public class ParticleSystem : Component {

		public void Play() {
			Debug.Log("ParticleSystem.Play: " + gameObject.name);
		}
	}

	public class AudioClip : Object {

		public float length;

		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour {

		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;
		public bool loop;

		public void PlayOneShot(AudioClip clip) {
			Debug.Log("PlayOneShot: " + clip.name + Settings());
		}

		public void Play() {
			Debug.Log("Play: " + clip.name + (loop ? " looped" : "") + Settings());
		}

		string Settings() {
			return string.Format(CultureInfo.InvariantCulture, " (volume {0}, pitch {1})", volume, pitch);
		}
	}

	public static class Application {

		public static string persistentDataPath;
		public static string loadedLevelName;

		/// <summary>
		/// The level loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name) {
			Debug.Log("Application.LoadLevel: " + name);
			Engine.levelToLoad = name;
		}

		public static void LoadLevel(int index) {
			// The index becomes a level name, so LoadLevel(2) asks the scene builder for a scene
			// named 2; Unity loads the scene at that build index.
			LoadLevel(index.ToString());
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Kept in a file in persistentDataPath, one key and value a line. An unset key reads 0, or the
	/// default that GetFloat is given.
	/// </summary>
	public static class PlayerPrefs {

		static string FilePath {
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		static Dictionary<string, string> Read() {
			if(!File.Exists(FilePath)) return new Dictionary<string, string>();
			return File.ReadAllLines(FilePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		static void Write(string key, IFormattable value) {
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}

		static string Get(string key) {
			return Read().TryGetValue(key, out string value) ? value : "0";
		}

		public static int GetInt(string key) {
			return int.Parse(Get(key), CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return Read().TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Write(key, value);
		}

		public static void SetFloat(string key, float value) {
			Write(key, value);
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum KeyCode { Escape }

	public static class Input {

		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	public static class Screen {
		public static int width;
		public static int height;
	}

	public static class Mathf {

		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp01(float value) {
			return Math.Clamp(value, 0f, 1f);
		}
	}

	public static class Random {

		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			// The result never equals max here, since NextDouble stays below 1; Unity's float
			// Range can return max.
			return min + (float)random.NextDouble() * (max - min);
		}

		public static float value {
			// Always below 1 here; Unity's Random.value can return 1.
			get { return (float)random.NextDouble(); }
		}
	}

	public struct Vector3 {

		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public void Set(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color {

		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// Equal when they differ by no more than rounding, as in the engine.
		public static bool operator ==(Color x, Color y) {
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 1e-10f;
		}

		public static bool operator !=(Color x, Color y) {
			return !(x == y);
		}

		public override bool Equals(object other) {
			return other is Color c && this == c;
		}

		public override int GetHashCode() {
			return HashCode.Combine(r, g, b, a);
		}

		public override string ToString() {
			// Trailing zeros are dropped here, so white prints RGBA(1, 1, 1, 1); Unity's
			// Color.ToString prints three decimals, RGBA(1.000, 1.000, 1.000, 1.000).
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public struct Rect {

		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float xMax { get { return x + width; } }
	}

	public class Texture2D : Object {
		public static Texture2D whiteTexture = new Texture2D();
	}

	/// <summary>
	/// Nothing is drawn: there is no renderer.
	/// </summary>
	public static class GUI {

		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture2D image) {
		}
	}
}

namespace UnityEngine.UI {

	public class Graphic : Behaviour {

		public Color color = Color.white;

		public RectTransform rectTransform {
			get { return transform as RectTransform; }
		}
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	/// <summary>
	/// The value stays within minValue to maxValue and moves handleRect across the slider's own width.
	/// </summary>
	public class Slider : Behaviour {

		public float minValue;
		public float maxValue = 1;
		public RectTransform handleRect;
		float current;

		public float value {
			get { return current; }
			set {
				current = Math.Clamp(value, minValue, maxValue);
				if(handleRect != null) {
					float x = ((current - minValue) / (maxValue - minValue) - 0.5f) * ((RectTransform)transform).rect.width;
					handleRect.localPosition = new Vector3(x, handleRect.localPosition.y, handleRect.localPosition.z);
				}
			}
		}
	}
}

namespace UnityStandardAssets.ImageEffects {

	public class MotionBlur : UnityEngine.MonoBehaviour {
		public float blurAmount;
	}
}
