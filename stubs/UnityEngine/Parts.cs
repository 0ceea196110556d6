// A plain stand-in for the Unity engine, the game's host: its values, components, input, time and GUI,
// with only the members that src/ calls. No physics, sound or drawing: those values are kept as set.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public static Vector3 right => new Vector3(1, 0, 0);

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Texture2D : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying;
		float level = 1;
		public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Collision {
		public Collider collider;
		public Transform transform;

		public Collision(GameObject other) {
			collider = other.GetComponent<Collider>();
			transform = other.transform;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Light : Component {
		public Color color = Color.white;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Camera : Component {
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Component {
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();

		public void SetInteger(string name, int value) {
			integers[name] = value;
		}

		public int GetInteger(string name) {
			return integers.GetValueOrDefault(name);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float time;
		/// <summary>
		/// Each frame lasts a fixed sixtieth of a second times timeScale in this stub, unlike
		/// Unity, where deltaTime is the measured time of the last frame scaled by timeScale; so a
		/// frame at timeScale 1 is 1/60 and a paused one is 0.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	// The host sets, each frame, the keys that went down, the buttons held and the axes.
	public static class Input {
		public static HashSet<string> keysDown = new HashSet<string>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 600 in this stub, unlike Unity, which gives the current screen or window
		/// size.
		/// </summary>
		public static int width => 800;
		public static int height => 600;
	}

	public static class GUI {
		// What this frame drew: each box's rect on the screen, clipped to its groups, and its texture.
		public static List<(Rect rect, Texture2D image)> drawn = new List<(Rect, Texture2D)>();
		static readonly Stack<Rect> groups = new Stack<Rect>();

		public static void BeginGroup(Rect position) {
			groups.Push(Clip(position));
		}

		public static void EndGroup() {
			groups.Pop();
		}

		public static void Box(Rect position, Texture2D image) {
			drawn.Add((Clip(position), image));
		}

		static Rect Clip(Rect r) {
			if (groups.Count == 0) return r;
			Rect g = groups.Peek();
			float left = Math.Max(g.x, g.x + r.x), top = Math.Max(g.y, g.y + r.y);
			float right = Math.Min(g.x + g.width, g.x + r.x + r.width), bottom = Math.Min(g.y + g.height, g.y + r.y + r.height);
			return new Rect(left, top, Math.Max(0, right - left), Math.Max(0, bottom - top));
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}
}
