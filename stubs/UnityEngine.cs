// Stand-in for the Unity engine, which cannot run here: only the members that src/ and the
// start call. Nothing is drawn or heard, and nothing turns: cameras face +z.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up = new Vector3(0, 1, 0), down = up * -1, forward = new Vector3(0, 0, 1), back = forward * -1;
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		internal static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal Vector3 normalized { get { return this * (1 / System.MathF.Sqrt(Dot(this, this))); } }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public static Quaternion identity;
	}

	public enum Space { World }

	public enum KeyCode { A, B, D, E, Q, R, S, V, W, X, Z }

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// The rotation argument is ignored, and components are copied member by member, so arrays
		/// and other reference fields stay shared with the original; Unity sets the clone's
		/// rotation and gives it its own copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject prefab = (GameObject)original;
			GameObject clone = new GameObject(prefab.name + "(Clone)");
			clone.components.Clear();
			foreach (Component component in prefab.components) {
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			return clone;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> scene = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public string tag = "";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			return scene.Find(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return scene.Find(g => g.tag == tag);
		}

		public void SendMessage(string methodName) {
			foreach (Component component in components) {
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null) {
					method.Invoke(component, null);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 forward = Vector3.forward;

		public void Translate(Vector3 translation, Space relativeTo) {
			position += translation;
		}

		/// <summary>
		/// Only forward changes, and worldUp is ignored; Unity turns the whole rotation.
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			forward = (worldPosition - position).normalized;
		}
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public static class Input {
		static List<KeyCode> held = new List<KeyCode>(), lastHeld = new List<KeyCode>();

		// The start feeds the keys held each frame.
		public static void Feed(List<KeyCode> keys) {
			lastHeld = held;
			held = keys;
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return lastHeld.Contains(key) && !held.Contains(key);
		}
	}

	public static class Screen {
		public static bool showCursor;
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, float> Read() {
			return File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1])) : new Dictionary<string, float>();
		}

		public static float GetFloat(string key, float defaultValue) {
			return Read().GetValueOrDefault(key, defaultValue);
		}

		public static void SetFloat(string key, float value) {
			Dictionary<string, float> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		/// <summary>
		/// Takes the first camera in the scene list whatever its tag, where Unity looks for the
		/// MainCamera tag.
		/// </summary>
		public static Camera main {
			get { return GameObject.scene.Select(g => g.GetComponent<Camera>()).First(c => c != null); }
		}

		public Ray ViewportPointToRay(Vector3 position) {
			// The same angle is used across and up, as if the view were square, and the camera's
			// turn is ignored; in Unity fieldOfView is vertical and the width follows the aspect.
			float tan = System.MathF.Tan(fieldOfView * System.MathF.PI / 360);
			Vector3 direction = new Vector3((position.x * 2 - 1) * tan, (position.y * 2 - 1) * tan, 1);
			return new Ray { origin = transform.position, direction = direction.normalized };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			foreach (GameObject g in GameObject.scene) {
				SphereCollider sphere = g.GetComponent<SphereCollider>();
				if (sphere == null) {
					continue;
				}
				Vector3 toCentre = g.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float inside = sphere.radius * sphere.radius - Vector3.Dot(toCentre, toCentre) + along * along;
				// A ray that starts inside a collider does not hit it.
				float distance = along - System.MathF.Sqrt(inside);
				if (inside >= 0 && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.transform = g.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	// A named blank placeholder: the game's art is not here.
	public class Material : Object {
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component {
		public Material material;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		float startTime;

		// The playhead moves on with Time while playing, as a playing sound does.
		public float time {
			// Counts on from Play with no clip, so it never ends and isPlaying never clears,
			// unlike Unity.
			get { return Time.time - startTime; }
		}

		public void Play() {
			isPlaying = true;
			startTime = Time.time;
		}
	}
}
