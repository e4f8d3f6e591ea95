// Stand-in for the Unity engine (a host, not rebuilt): the members that the game, the example and the
// tests call, and Engine, the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Numerics = System.Numerics;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject g in Engine.objects)
				foreach (Component c in g.components)
					if (c is T) found.Add(c as T);
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		// Fills public fields as a scene load does.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			c.name = name;
			foreach (FieldInfo f in typeof(T).GetFields()) {
				Type t = f.FieldType;
				if (f.GetValue(c) == null)
					f.SetValue(c, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t.IsDefined(typeof(SerializableAttribute), false) ? Activator.CreateInstance(t) : null);
			}
			components.Add(c);
			if (c is MonoBehaviour) Engine.starting.Add(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.Find(delegate(Component c) { return c is T; }) as T; }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(routine); }
	}

	// World position and rotation only: a parent doesn't move its children, so local is world.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void SetParent(Transform parent) { parent.children.Add(this); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return this * (1 / magnitude); } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	// Rotation maths by System.Numerics; Euler angles turn about z, then x, then y, as in Unity.
	public struct Quaternion {
		Numerics.Quaternion q;
		Quaternion(Numerics.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }
		static float Radians(float degrees) { return degrees * (float)Math.PI / 180; }
		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
		public static Quaternion AngleAxis(float angle, Vector3 axis) { return new Quaternion(Numerics.Quaternion.CreateFromAxisAngle(new Numerics.Vector3(axis.x, axis.y, axis.z) / axis.magnitude, Radians(angle))); }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(Radians(y), Radians(x), Radians(z))); }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return new Quaternion(Numerics.Quaternion.Lerp(a.q, b.q, Mathf.Clamp(t, 0, 1))); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
		public static bool operator ==(Quaternion a, Quaternion b) { return Numerics.Quaternion.Dot(a.q, b.q) > 0.999999f; }
		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

		public Vector3 eulerAngles {
			get {
				return new Vector3(Degrees(Math.Asin(Math.Max(-1, Math.Min(1, 2 * (q.W * q.X - q.Y * q.Z))))),
					Degrees(Math.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y))),
					Degrees(Math.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z))));
			}
		}
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t);
		}
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static float value { get { return (float)random.NextDouble(); } }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
		/// <summary>
		/// Normalizing a random point in a cube doesn't spread evenly over the sphere, as Unity's
		/// onUnitSphere does.
		/// </summary>
		public static Vector3 onUnitSphere { get { return new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)).normalized; } }
	}

	public static class Time { public static float deltaTime, time; }

	public static class Input {
		public static Vector3 mousePosition;
		/// <summary>
		/// An axis that was never set reads as 0 here, whereas Unity throws for an axis name
		/// missing from its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float value; Engine.axes.TryGetValue(axisName, out value); return value; }
		public static bool GetKey(string name) { return Engine.held.Contains(name); }
		public static bool GetKeyDown(string name) { return GetKey(name) && !Engine.heldBefore.Contains(name); }
		public static bool GetMouseButton(int button) { return GetKey("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown("mouse " + button); }
	}

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public struct Ray { public Vector3 origin, direction; }

	// A perspective camera at its position, looking along z; the first is the main camera.
	public class Camera : Behaviour {
		public Color backgroundColor;
		/// <summary>
		/// The screen size is fixed here; in Unity, pixelWidth and pixelHeight are read-only and
		/// come from the camera's real viewport.
		/// </summary>
		public float fieldOfView = 60, pixelWidth = 640, pixelHeight = 480;
		/// <summary>
		/// The first camera found counts as main here, whatever its tag; in Unity the main camera
		/// is the first enabled one tagged MainCamera.
		/// </summary>
		public static Camera main { get { Camera[] cameras = FindObjectsOfType<Camera>(); return cameras.Length > 0 ? cameras[0] : null; } }

		public Ray ScreenPointToRay(Vector3 position) {
			float h = (float)Math.Tan(fieldOfView * Math.PI / 360);
			Ray ray;
			// The ray starts at the camera itself here; Unity's starts on the near clip plane.
			ray.origin = transform.position;
			ray.direction = new Vector3((2 * position.x / pixelWidth - 1) * h * pixelWidth / pixelHeight, (2 * position.y / pixelHeight - 1) * h, 1).normalized;
			return ray;
		}
	}

	public class SphereCollider : Component { public float radius = 0.5f; }

	public struct RaycastHit { public Vector3 point, normal; public SphereCollider collider; }

	public struct LayerMask { public int value; }

	public static class Physics {
		// Hits the nearest sphere on a layer in the mask; direction is of length 1.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) {
			hit = new RaycastHit();
			foreach (SphereCollider s in Object.FindObjectsOfType<SphereCollider>()) {
				Vector3 o = origin - s.transform.position;
				float b = Vector3.Dot(o, direction), disc = b * b - Vector3.Dot(o, o) + s.radius * s.radius;
				float distance = -b - (float)Math.Sqrt(disc);
				if ((layerMask & (1 << s.gameObject.layer)) == 0 || disc < 0 || distance < 0 || distance > maxDistance) continue;
				maxDistance = distance;
				hit.point = origin + direction * distance;
				hit.normal = (hit.point - s.transform.position).normalized;
				hit.collider = s;
			}
			return hit.collider != null;
		}
	}

	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float end;
		public bool isPlaying { get { return Time.time < end; } }
		public void PlayOneShot(AudioClip clip) { Debug.Log("[sound] " + name + " plays " + clip.name + " once"); }

		public void Play() {
			end = Time.time + clip.length;
			Debug.Log("[sound] " + name + " plays " + clip.name);
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		/// <summary>
		/// A name that was never set throws here; Unity returns false and logs a warning for a
		/// parameter the controller doesn't have.
		/// </summary>
		public bool GetBool(string name) { return (bool)values[name]; }
		public float GetFloat(string name) { return (float)values[name]; }
	}

	public class Sprite : Object { }

	public class Material : Object {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
		public Vector2 GetTextureOffset(string name) { return offsets[name]; }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Straight between its keys, flat beyond them.
	public class AnimationCurve {
		Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time) {
			for (int i = 1; i < keys.Length; i++)
				if (time < keys[i].time)
					return keys[i-1].value + (keys[i].value - keys[i-1].value) * Mathf.Clamp((time - keys[i-1].time) / (keys[i].time - keys[i-1].time), 0, 1);
			return keys.Length == 0 ? 0 : keys[keys.Length-1].value;
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
	public class HideInInspector : Attribute { }

	// The host's side: scenes in build order, held keys ("mouse 0" for buttons), axes, and the frame loop.
	public static class Engine {
		public static string[] scenes;
		public static HashSet<string> held = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static HashSet<string> heldBefore = new HashSet<string>(), heldNow = new HashSet<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> starting = new List<MonoBehaviour>();
		static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
		internal static int loading = -1, active;
		static GameObject hovered;

		public static void Frame(float deltaTime) {
			if (loading >= 0) {
				objects.Clear();
				starting.Clear();
				routines.Clear();
				active = loading;
				loading = -1;
				if (SceneManager.sceneLoaded != null) SceneManager.sceneLoaded(SceneManager.GetActiveScene());
			}
			// A routine resumes from the frame after it yielded, once its wait is over.
			List<IEnumerator> waiting = new List<IEnumerator>(routines.Keys);
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			heldBefore = heldNow;
			heldNow = new HashSet<string>(held);
			// A behaviour that is still disabled when its Start comes due loses that call for good
			// here, while Unity runs Start on the frame it is first enabled.
			while (starting.Count > 0) {
				MonoBehaviour b = starting[0];
				starting.RemoveAt(0);
				Send(b, "Start");
			}
			RaycastHit hit;
			GameObject over = null;
			if (Camera.main != null && Physics.Raycast(Camera.main.transform.position, Camera.main.ScreenPointToRay(Input.mousePosition).direction, out hit, Mathf.Infinity, -1))
				over = hit.collider.gameObject;
			if (over != hovered && over != null) Send(over, "OnMouseEnter");
			hovered = over;
			foreach (GameObject g in objects.ToArray()) Send(g, "Update");
			foreach (IEnumerator routine in waiting)
				if (Time.time >= routines[routine] && routines.Remove(routine)) Resume(routine);
		}

		internal static void Resume(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			routines[routine] = wait == null ? 0 : Time.time + wait.seconds;
		}

		static void Send(GameObject g, string message) {
			foreach (Component c in g.components.ToArray()) Send(c as MonoBehaviour, message);
		}

		// Messages are found by name, whatever their access, on enabled behaviours.
		static void Send(MonoBehaviour b, string message) {
			MethodInfo m = b == null || !b.enabled ? null : b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public string name; public int buildIndex; }

	// A load happens at the start of the next frame.
	public static class SceneManager {
		/// <summary>
		/// Handlers take just the scene here; Unity's sceneLoaded also passes a LoadSceneMode.
		/// </summary>
		public static Action<Scene> sceneLoaded;
		public static Scene GetActiveScene() { return new Scene { name = Engine.scenes[Engine.active], buildIndex = Engine.active }; }
		public static void LoadScene(int sceneBuildIndex) { Engine.loading = sceneBuildIndex; }
		public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(Engine.scenes, sceneName)); }
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		/// <summary>
		/// Only logs here; Unity's CustomEvent sends the event and returns an AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("[analytics] " + customEventName + " " + string.Join(" ", eventData));
		}
	}
}
