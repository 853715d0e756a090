// Stand-in for the Unity engine, which is not rebuilt here: only the types and members that the game's scripts call,
// run as Unity runs them (frames, Awake/Start/Update, Invoke, coroutines, time scale, scenes, prefs), and the few
// members the Player needs to play the engine's part. There is no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only GameObjects go, at once; Unity also destroys components and waits for the frame's
		/// end.
		/// </summary>
		public static void Destroy(Object obj){
			if(obj is GameObject g){
				foreach(Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
				g.transform.parent = null;
				GameObject.all.Remove(g);
			}
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static Object FindObjectOfType(Type type) =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(type.IsInstanceOfType);

		// The originals here are blank placeholders, so a copy is a new blank object.
		public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");
	}

	public class GameObject : Object {
		// The objects of the open scene, for the Player to build and look at.
		public static readonly List<GameObject> all = new List<GameObject>();
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new(){
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		Transform parentTransform;
		Vector3 localPosition;
		internal readonly List<Transform> children = new List<Transform>();
		public Quaternion rotation;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		// As in Unity, a new parent keeps the object where it stands.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 stands = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = stands;
			}
		}

		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		class Timer { public MonoBehaviour owner; public string method; public IEnumerator routine; public float due, repeat = -1; }
		static readonly List<Timer> timers = new List<Timer>();
		bool awoken, started;

		bool alive => GameObject.all.Contains(gameObject);
		bool runs => alive && enabled && gameObject.activeInHierarchy;

		public static void print(object message) => Console.WriteLine(message);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			timers.Add(new Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });

		public void StartCoroutine(IEnumerator routine){
			Timer timer = new Timer { owner = this, routine = routine };
			timers.Add(timer);
			Resume(timer);
		}

		static void Resume(Timer timer){
			bool more = false;
			try { more = timer.routine.MoveNext(); } catch(Exception e) { Report(e, timer.owner, "coroutine"); }
			if(!more) timers.Remove(timer);
			else timer.due = Time.time + ((timer.routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static void Report(Exception e, object target, string method) =>
			Console.WriteLine($"{e.GetType().Name} in {target.GetType().Name}.{method}: {e.Message}");

		// Calls a script's method by name, private ones too; what it throws is reported and the game goes on.
		public static void Send(object target, string method, params object[] args){
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(target, args); } catch(TargetInvocationException e) { Report(e.InnerException, target, method); }
		}

		static List<MonoBehaviour> Running() =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();

		// One frame of the given length: Awake, Start, then the input (touches, triggers), Update, Invokes and coroutines.
		public static void Frame(float seconds, Action input = null){
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> running = Running();
			foreach(MonoBehaviour b in running.Where(b => !b.awoken)){ b.awoken = true; Send(b, "Awake"); }
			foreach(MonoBehaviour b in running.Where(b => !b.started && b.runs)){ b.started = true; Send(b, "Start"); }
			input?.Invoke();
			foreach(MonoBehaviour b in Running().Where(b => b.started)){
				if(b.runs) Send(b, "Update");
			}
			// A coroutine on a hidden object waits here to resume; Unity stops it.
			foreach(Timer t in timers.ToList()){
				if(!t.owner.alive) timers.Remove(t);
				else if(t.due > Time.time || t.routine != null && !t.owner.gameObject.activeInHierarchy) continue;
				else if(t.routine != null) Resume(t);
				else {
					if(t.repeat < 0) timers.Remove(t); else t.due += t.repeat;
					Send(t.owner, t.method);
				}
			}
			Input.pressed = null;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion {}

	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component {}
	public class Sprite : Object {}
	public class RuntimeAnimatorController : Object {}
	public class LensFlare : Behaviour {}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public int timesPlayed { get; private set; }
		/// <summary>
		/// A disabled source plays here; Unity warns and stays silent.
		/// </summary>
		public void Play(){ isPlaying = true; timesPlayed++; }
		public void Stop() => isPlaying = false;
	}

	public class Animator : Behaviour {
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input {
		// Set by the Player when a key is pressed; it is down for the one frame that follows.
		public static KeyCode? pressed;
		public static bool GetKeyDown(KeyCode key) => pressed == key;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Memory only; Unity keeps prefs on disk.
		/// </summary>
		public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	/// <summary>
	/// Load never gives null here; Unity gives null for a path it cannot find.
	/// </summary>
	public static class Resources {
		// The prefabs' art is missing: each is a blank placeholder of that name.
		public static Object Load(string path) => new Object { name = path };
	}

	public static class Application {
		static readonly List<string> levels = new List<string>();
		public static string loadedLevelName;
		/// <summary>
		/// Index in order of first load, not Unity's build-settings index.
		/// </summary>
		public static int loadedLevel => levels.IndexOf(loadedLevelName);
		// The Player's part: what the scene shows before it goes, and the building of the next one.
		public static Action unloading;
		public static Action<string> building;
		public static event Action quitting;

		public static void LoadLevel(int index) => LoadLevel(levels[index]);

		/// <summary>
		/// Any name opens here; Unity logs an error for a scene not in the build.
		/// </summary>
		public static void LoadLevel(string name){
			unloading?.Invoke();
			GameObject.all.Clear();
			if(!levels.Contains(name)) levels.Add(name);
			loadedLevelName = name;
			building?.Invoke(name);
		}

		public static void OpenURL(string url) => Console.WriteLine("OpenURL: the device opens " + url);

		public static void Quit(){
			Console.WriteLine("Quit: the game closes");
			quitting?.Invoke();
		}
	}
}

namespace UnityEngine.UI {
	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Behaviour {
		public string text;
	}
}
