// A plain stand-in for the Unity engine, which can't run here: the objects, components and
// values that the scripts in src/ use, with only the members they call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// In this stub a component passed here throws an invalid cast, where Unity destroys just
		/// that component.
		/// </summary>
		public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

		// Clones a prefab, given as its GameObject or one of its components, into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.components.Clear();
			foreach (var c in from.components) {
				// This stub copies components shallowly and leaves child objects behind, while
				// Unity clones the whole hierarchy.
				copy.Add((Component)c.MemberwiseClone());
			}
			copy.transform.position = position;
			return original == from ? copy : copy.components[from.components.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		// Makes an object in the scene; the host takes a prefab out of Host.scene.
		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			Host.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>
		/// This stub never sends OnDisable, which Unity calls when an active object is deactivated.
		/// </summary>
		public void SetActive(bool value) {
			bool wakes = value && !activeSelf;
			activeSelf = value;
			if (wakes) {
				foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.started)) {
					b.Call("OnEnable");
				}
			}
		}

		public void SendMessage(string methodName) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) {
				b.Call(methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Calls the script's own method of that name, if any, while its object is active.
		internal void Call(string method) {
			if (gameObject.activeInHierarchy) {
				GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent;

		public void Translate(float x, float y, float z) {
			position = new Vector3(position.x + x, position.y + y, position.z + z);
		}

		public void Rotate(float x, float y, float z) {
			eulerAngles = new Vector3(Wrap(eulerAngles.x + x), Wrap(eulerAngles.y + y), Wrap(eulerAngles.z + z));
		}

		static float Wrap(float angle) => (angle % 360 + 360) % 360;
	}

	public class Collider : Component { public bool enabled = true; }

	public class Renderer : Component { public Material material = new Material(); }

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class TextMesh : Component { public string text; }

	public class AudioSource : Component {
		public AudioClip clip;
		double end;

		public bool isPlaying => Host.time < end;

		public void Play() {
			end = Host.time + clip.length;
			PlayClipAtPoint(clip, transform.position);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			if (AudioListener.volume > 0) {
				System.Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public class Material { public Color color = new Color(1, 1, 1, 1); }

	public class Sprite : Object { }

	public class Texture : Object { }

	public class AudioClip : Object { public float length; }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct Quaternion { public static Quaternion identity => default; }
}
