// Stand-in for the Unity 4 engine (UnityEngine): only the members the game's scripts call, behaving as Unity 4 does,
// plus the few members the host (example/) drives it with, each marked "host-facing". Unity cannot run here; this is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		// Removes the object at the end of the frame.
		public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool isDestroyed;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			(component as MonoBehaviour)?.Message("Awake");
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SendMessage(string methodName, object value) {
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Message(methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Animation animation => gameObject.GetComponent<Animation>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Runs the routine at once up to its first yield, then on the frames its yields ask for.
		public void StartCoroutine(IEnumerator routine) {
			var coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step()) Engine.coroutines.Add(coroutine);
		}
		// Calls the message by name, private ones too, with or without its argument.
		internal void Message(string name, params object[] args) {
			var key = (GetType(), name);
			if (!messages.TryGetValue(key, out var method))
				messages[key] = method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward => rotation * new Vector3(0, 0, 1);
	}

	public class Animation : Behaviour {
		// host-facing: the clip playing
		public string playingClip { get; private set; }
		public void Play(string animation) => playingClip = animation;
	}

	public class AudioClip : Object { }
	public class Texture : Object { }
	public class GUIStyle { public string name; }

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		// host-facing: the one-shot clips played
		public readonly List<string> oneShots = new List<string>();
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => oneShots.Add(clip.name);
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip.name);
	}

	public class Collider : Component { }

	public class Collision {
		public GameObject gameObject { get; }
		// host-facing: the physics the host plays delivers a collision with this object
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class Terrain : Behaviour {
		public static Terrain activeTerrain;
		// host-facing: the heightmap, the height at x, z
		public Func<float, float, float> heightAt;
		public float SampleHeight(Vector3 worldPosition) => heightAt(worldPosition.x, worldPosition.z);
	}

	public static class Time {
		public static float deltaTime;
		internal static float time;
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		// Runs to the next yield; false once the routine ends.
		internal bool Step() {
			if (!routine.MoveNext()) return false;
			resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
			return true;
		}
	}

	// The scene and the frame loop.
	static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyed = new List<Object>();

		static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		internal static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.BeginFrame();
			var started = coroutines.ToList();  // a coroutine started in this frame resumes in a later one
			foreach (var behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Message("Start");
			}
			foreach (var behaviour in Behaviours()) behaviour.Message("Update");
			foreach (var coroutine in started) {
				if (coroutine.owner.gameObject.isDestroyed) coroutines.Remove(coroutine);
				else if (Time.time >= coroutine.resumeAt && !coroutine.Step()) coroutines.Remove(coroutine);
			}
			GUI.buttons.Clear();
			GUI.textures.Clear();
			foreach (var behaviour in Behaviours()) behaviour.Message("OnGUI");
			foreach (var obj in destroyed) {
				if (obj is GameObject gameObject) { scene.Remove(gameObject); gameObject.isDestroyed = true; }
				else if (obj is Component component) component.gameObject.components.Remove(component);
			}
			destroyed.Clear();
		}

		internal static void Unload() {
			foreach (var gameObject in scene) gameObject.isDestroyed = true;
			scene.Clear();
			coroutines.Clear();
			destroyed.Clear();
		}
	}

	public static class Application {
		// host-facing: what the scripts asked for, taken by the host after each frame
		public static string levelAsked;
		public static bool quitAsked;
		public static readonly List<string> openedURLs = new List<string>();

		public static void LoadLevel(string name) => levelAsked = name;
		public static void OpenURL(string url) => openedURLs.Add(url);
		public static void Quit() => quitAsked = true;

		// host-facing: runs one frame, Start, Update, coroutines and OnGUI in Unity's order
		public static void RunFrame(float deltaTime) => Engine.RunFrame(deltaTime);
		// host-facing: destroys every object of the scene
		public static void UnloadScene() => Engine.Unload();
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		static List<object> pressed = new List<object>(), queued = new List<object>();
		static (float x, float y)? queuedTap;
		internal static (float x, float y)? tap;

		public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

		// host-facing: input for the next frame; a tap at a screen point, origin top left
		public static void Tap(float x, float y) => queuedTap = (x, y);
		public static void PressKey(KeyCode key) => queued.Add(key);
		public static void PressButton(string buttonName) => queued.Add(buttonName);

		internal static void BeginFrame() {
			(pressed, queued) = (queued, new List<object>());
			(tap, queuedTap) = (queuedTap, null);
		}
	}

	public static class Screen {
		// host-facing: set by the host
		public static int width, height;
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		// host-facing: what the last frame drew, name and on-screen rect
		public static readonly List<(string name, Rect rect)> buttons = new List<(string, Rect)>(), textures = new List<(string, Rect)>();

		public static void DrawTexture(Rect position, Texture image) => textures.Add((image.name, OnScreen(position)));

		// True on the frame of a tap inside the button; the button takes the tap.
		public static bool Button(Rect position, string text, GUIStyle style) {
			var rect = OnScreen(position);
			buttons.Add((style.name, rect));
			if (Input.tap is not (float x, float y) || !rect.Contains(x, y)) return false;
			Input.tap = null;
			return true;
		}

		static Rect OnScreen(Rect r) {
			var min = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0));
			var max = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0));
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();  // Unity's own; only the tests call it
	}

	public enum AndroidActivityIndicatorStyle { Large }

	// A device: does nothing here.
	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}
}
