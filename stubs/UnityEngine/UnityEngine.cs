// A stand-in for the Unity engine, not Unity itself: the members that the scripts in src/ call, and
// the engine's part that a host drives (objects, frames, input, audio time, level loads, quitting).
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
	}

	public enum KeyCode { Space, Keypad0 }

	/// <summary>Blank placeholder art: a clip is only a name and a length in seconds.</summary>
	public class AudioClip {
		public string name;
		public float length;
	}

	/// <summary>Blank placeholder art: a sprite is only a name.</summary>
	public class Sprite {
		public string name;
	}

	public class WaitForSeconds {
		public WaitForSeconds(float seconds) { }
	}

	public class Transform {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>The summed angles of every Rotate.</summary>
		public Vector3 rotation;

		public void Rotate(Vector3 eulers) {
			rotation = new Vector3(rotation.x + eulers.x, rotation.y + eulers.y, rotation.z + eulers.z);
		}
	}

	public class GameObject {
		/// <summary>The objects of the loaded level.</summary>
		public static readonly List<GameObject> all = new List<GameObject>();

		public string name;
		public string tag = "Untagged";
		internal bool activeSelf = true;
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>Activating an object sends OnEnable to its scripts.</summary>
		public void SetActive(bool value) {
			bool wasActive = activeSelf;
			activeSelf = value;
			if (value && !wasActive) {
				SendMessage("OnEnable");
			}
		}

		/// <summary>Calls the method of that name, private ones too, on each script of the object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (Component component in components.ToList()) {
				component.Call(methodName, value);
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		internal void Call(string methodName, object value) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) => Console.Error.WriteLine(message);
	}

	public class Collider2D : Component { }

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class Animator : Component {
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		float time;
		public bool isPlaying { get; private set; }

		public void Play() {
			time = 0;
			isPlaying = clip != null;
		}

		/// <summary>A clip that does not loop stops after its length.</summary>
		internal void Advance(float deltaTime) {
			if (!isPlaying) {
				return;
			}
			time += deltaTime;
			if (time >= clip.length) {
				if (loop) {
					time %= clip.length;
				} else {
					isPlaying = false;
				}
			}
		}
	}

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }

		/// <summary>
		/// Runs one frame of the active objects: Start once on each script before its first Update,
		/// then the physics' trigger calls, then Update; then the audio advances. Returns the level
		/// that was asked for in it, or null.
		/// </summary>
		public static string Frame(float length, Action physics = null) {
			deltaTime = length;
			time += length;
			List<GameObject> active = GameObject.all.Where(o => o.activeSelf).ToList();
			foreach (MonoBehaviour script in active.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => !s.started).ToList()) {
				script.started = true;
				script.Call("Start", null);
			}
			physics?.Invoke();
			foreach (GameObject o in active) {
				o.SendMessage("Update");
			}
			foreach (AudioSource source in active.SelectMany(o => o.components).OfType<AudioSource>()) {
				source.Advance(length);
			}
			Input.keysDown.Clear();
			string asked = Application.levelAsked;
			Application.levelAsked = null;
			return asked;
		}
	}

	public static class Input {
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static void SetAxis(string axisName, float value) => axes[axisName] = value;
		/// <summary>The key is down for the next frame only.</summary>
		public static void PressKey(KeyCode key) => keysDown.Add(key);
	}

	public static class Application {
		internal static string levelAsked;
		static bool quitCancelled;

		/// <summary>The level loads after the frame, as Unity loads a scene.</summary>
		public static void LoadLevel(string name) {
			levelAsked = name;
		}

		public static void CancelQuit() => quitCancelled = true;

		/// <summary>Sends OnApplicationQuit to every script; returns whether the quit goes ahead.</summary>
		public static bool Quit() {
			quitCancelled = false;
			foreach (GameObject o in GameObject.all.ToList()) {
				o.SendMessage("OnApplicationQuit");
			}
			return !quitCancelled;
		}
	}
}
