// A plain stand-in for the Unity engine, which can't run here: the engine's static services
// that the scripts in src/ call, and Host, which runs the scene's frames in Unity's order.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum Press { None, Down, Up, Leave, Escape }

	public static class Host {
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static bool quit;
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static string level;
		static int frames, steps;
		static GameObject pressed;

		internal static double time => frames / 60.0;

		// Starts a run afresh: empty PlayerPrefs, full volume, and the level built by its method.
		public static void Boot(string name) {
			PlayerPrefs.ints.Clear();
			AudioListener.volume = 1;
			quit = false;
			frames = steps = 0;
			Load(name);
		}

		static void Load(string name) {
			scene.Clear();
			doomed.Clear();
			pressed = null;
			level = null;
			levels[name]();
		}

		// Runs one frame; a mouse press goes over the object given, or over empty space.
		public static void Frame(Press input = Press.None, GameObject over = null) {
			frames++;
			Input.mouseDown = input == Press.Down;
			Input.escape = input == Press.Escape;
			var fresh = Behaviours().Where(b => !b.started && b.gameObject.activeInHierarchy).ToList();
			foreach (var b in fresh) {
				b.started = true;
				b.Call("OnEnable");
			}
			foreach (var b in fresh) {
				b.Call("Start");
			}
			for (; 6 * (steps + 1) <= 5 * frames; steps++) {
				Send("FixedUpdate");
			}
			if (input == Press.Down) {
				pressed = over?.GetComponent<Collider>()?.enabled == true && over.activeInHierarchy ? over : null;
				pressed?.SendMessage("OnMouseDown");
			} else if (input == Press.Up || input == Press.Leave) {
				// This stub never sends OnMouseUp or OnMouseEnter, and an Up release always counts
				// as over the pressed object, where Unity sends OnMouseUp on any release and
				// OnMouseUpAsButton only over the same collider.
				pressed?.SendMessage(input == Press.Up ? "OnMouseUpAsButton" : "OnMouseExit");
				pressed = null;
			}
			Send("Update");
			scene.RemoveAll(doomed.Contains);
			doomed.Clear();
			if (level != null) {
				Load(level);
			}
		}

		static List<MonoBehaviour> Behaviours() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void Send(string method) {
			foreach (var b in Behaviours().Where(b => b.started)) {
				b.Call(method);
			}
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Console.WriteLine("load " + name);
			Host.level = name;
		}

		public static void Quit() {
			Console.WriteLine("quit");
			Host.quit = true;
		}

		/// <summary>
		/// Only prints the address in this stub; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static bool mouseDown, escape;
		public static bool GetMouseButtonDown(int button) => mouseDown && button == 0;
		public static bool GetKeyDown(KeyCode key) => escape && key == KeyCode.Escape;
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 second in this stub; Unity measures each frame's real duration.
		/// </summary>
		public static readonly float deltaTime = 1 / 60f;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}
}
