// A plain stand-in for the Unity engine, the game's host: not Unity, only the members that src/ calls
// and the engine's own part that runs them (objects, components, messages, the frame, level loads).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal static List<GameObject> destroyed = new List<GameObject>();

		// As in the engine, the object goes once the frame is over.
		public static void Destroy(Object obj) {
			destroyed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) {
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object {
		// The live objects of the loaded level, and those kept through its loads.
		public static List<GameObject> all = new List<GameObject>();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal bool kept;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Call(component, "Awake", null);
			return component;
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			return components.OfType<T>().ToArray();
		}

		internal IEnumerable<MonoBehaviour> behaviours => components.OfType<MonoBehaviour>();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		// Calls the named method on each behaviour of the object, with the value when it takes one.
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour behaviour in behaviours.ToList()) {
				Engine.Call(behaviour, methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return all.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindWithTag(tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Light light => GetComponent<Light>();
		public Renderer renderer => GetComponent<Renderer>();

		public Component GetComponent(string type) {
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public List<Transform> children = new List<Transform>();

		public void Translate(Vector3 translation) {
			position = position + translation;
		}

		public Transform Find(string childName) {
			return children.FirstOrDefault(c => c.gameObject.name == childName);
		}
	}

	public static class Application {
		public static string loadedLevelName = "";
		// The builder of each level, registered by the host.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static string pending;

		public static void LoadLevel(string name) {
			pending = name;
		}

		internal static void FinishLoad() {
			if (pending == null) return;
			GameObject.all.RemoveAll(g => !g.kept);
			loadedLevelName = pending;
			pending = null;
			levels[loadedLevelName]();
		}
	}

	public static class Engine {
		// One frame: Start, the host's input and messages, then Update, FixedUpdate and OnGUI for each
		// behaviour of each active object; last, what was destroyed goes and the level asked for loads.
		public static void RunFrame(Action host = null) {
			Time.time += Time.deltaTime;
			GUI.drawn.Clear();
			foreach (MonoBehaviour behaviour in Live().Where(b => !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			host?.Invoke();
			Each("Update");
			if (Time.timeScale != 0) Each("FixedUpdate");
			Each("OnGUI");
			GameObject.all.RemoveAll(Object.destroyed.Contains);
			Object.destroyed.Clear();
			Application.FinishLoad();
		}

		static List<MonoBehaviour> Live() {
			return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.behaviours).ToList();
		}

		static void Each(string message) {
			foreach (MonoBehaviour behaviour in Live()) Call(behaviour, message, null);
		}

		internal static void Call(Component component, string message, object value) {
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (component is MonoBehaviour && method != null) {
				object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
	}
}
