// A plain stand-in of the Unity engine, not the engine: written from what the game's scripts, the
// start and the tests call, it keeps a scene of objects and really runs the scripts (frames, Start
// and Update, coroutines, scene loads). Nothing is drawn and no sound plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public override string ToString () { return name + " (" + GetType ().FullName + ")"; }
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		/// <summary>
		/// Destruction happens at once here: the object leaves the scene and its components go
		/// false right away. Unity instead waits until the end of the current frame.
		/// </summary>
		public static void Destroy (Object o) {
			if (!o) return;
			o.destroyed = true;
			var go = o as GameObject;
			if (go == null) return;
			GameObject.scene.Remove (go);
			foreach (var c in go.components) c.destroyed = true;
		}

		public static Object FindObjectOfType (Type type) {
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.GetComponents<Component> ()).FirstOrDefault (type.IsInstanceOfType);
		}
	}

	public class GameObject : Object {
		/// <summary>The objects of the loaded scene.</summary>
		public static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			scene.Add (this);
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value) { activeSelf = value; }
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { name = name, gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		/// <summary>
		/// Any string works as a tag here, and a tag nobody uses gives null. Unity throws for a tag
		/// that is not defined in its tag list.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (g => g.activeSelf && g.tag == tag).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Engine.Run (new Engine.Routine { owner = this, steps = routine }); }
		public void StartCoroutine (string methodName) {
			StartCoroutine ((IEnumerator) Engine.Method (this, methodName).Invoke (this, null));
		}
		public void StopAllCoroutines () { Engine.routines.RemoveAll (r => r.owner == this); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion localRotation;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static float Distance (Vector3 a, Vector3 b) {
			return (float) Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Quaternion {
		public float x, y, z;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { x = x, y = y, z = z }; }
	}

	public struct Color { public float r, g, b, a; }

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side: scene builders and the frame loop.</summary>
	public static class Engine {
		public const float FrameLength = 1 / 60f;
		internal class Routine { public MonoBehaviour owner; public IEnumerator steps; public double at; }
		internal static List<Routine> routines = new List<Routine> ();
		static double now;
		internal static Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		internal static Dictionary<string, int> indexes = new Dictionary<string, int> ();
		internal static int pending = -1;

		public static void Register (int index, string name, Action build) {
			builders[index] = build;
			indexes[name] = index;
		}

		internal static MethodInfo Method (object target, string name) {
			return target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		internal static void Run (Routine r) {
			if (!r.steps.MoveNext ()) { routines.Remove (r); return; }
			var wait = r.steps.Current as WaitForSeconds;
			r.at = now + (wait == null ? 0 : wait.seconds) - 1e-6;
			if (!routines.Contains (r)) routines.Add (r);
		}

		/// <summary>One frame: a scene load asked for in the frame before, Start once and Update on
		/// every enabled script of every active object, then the coroutines that are due.</summary>
		public static void Frame () {
			Time.deltaTime = FrameLength * Time.timeScale;
			now += Time.deltaTime;
			if (pending >= 0) {
				foreach (var g in GameObject.scene.ToArray ()) Object.Destroy (g);
				Application.loadedLevel = pending;
				pending = -1;
				builders[Application.loadedLevel] ();
			}
			var scripts = GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToArray ();
			foreach (var b in scripts.Where (b => !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in scripts.Where (b => b)) Call (b, "Update");
			foreach (var r in routines.ToArray ()) {
				if (!r.owner) routines.Remove (r);
				else if (now >= r.at) Run (r);
			}
		}

		static void Call (MonoBehaviour b, string name) {
			var m = Method (b, name);
			if (m != null) m.Invoke (b, null);
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static string openedURL;
		public static bool quit;
		/// <summary>
		/// Only records the address and logs it, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) { openedURL = url; Debug.Log ("Application.OpenURL: opens " + url); }
		/// <summary>
		/// Only sets a flag that ends Program's loop, whereas Unity closes the player.
		/// </summary>
		public static void Quit () { quit = true; Debug.Log ("Application.Quit: the game quits"); }
	}

	public static class PlayerPrefs {
		/// <summary>
		/// The values live only in memory for the life of the process, unlike Unity, which saves
		/// them to disk.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		public static int GetInt (string key) { object v; return values.TryGetValue (key, out v) && v is int ? (int) v : 0; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static string GetString (string key) { object v; values.TryGetValue (key, out v); return v as string ?? ""; }
		public static void SetString (string key, string value) { values[key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class Resources {
		/// <summary>The asset of that name in the Resources folder beside the program, or null.</summary>
		public static T Load<T> (string path) where T : Object, new() {
			var folder = Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "Resources");
			if (!Directory.Exists (folder) || Directory.GetFiles (folder, path + ".*").Length == 0) return null;
			return new T { name = path };
		}
	}

	public class Animation : Behaviour {
		public string playing;
		public void Play (string animation) { playing = animation; }
		public void CrossFade (string animation) { playing = animation; }
		public bool IsPlaying (string animation) { return playing == animation; }
	}

	public class AnimationClip : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = clip; }
		public void Stop () { isPlaying = false; }
	}

	public static class AudioListener { public static float volume = 1; }
	public static class Screen { public static bool lockCursor; }
	public class Rigidbody : Component { public bool useGravity; }
	public class Renderer : Component { public Material material = new Material (); }
	public class Material : Object { public Texture mainTexture; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class SpaceAttribute : Attribute { public SpaceAttribute (float height) { } }
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		float fill;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Math.Max (0, Math.Min (1, value)); } }
	}

	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene (int sceneBuildIndex) { Engine.pending = sceneBuildIndex; }
		public static void LoadScene (string sceneName) { LoadScene (Engine.indexes[sceneName]); }
	}
}

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	/// <summary>The ad service: a video is ready and watched to the end unless a test sets otherwise.</summary>
	public static class Advertisement {
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;
		public static bool IsReady (string placementId) { return ready; }
		/// <summary>
		/// The callback runs at once, inside Show, with the fixed result.
		/// </summary>
		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Advertisement: video " + placementId + " " + result);
			options.resultCallback (result);
		}
	}
}
