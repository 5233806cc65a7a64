// A plain stand-in for the Unity engine, which does not run here: only the members that the scripts
// and the host call. The host loads a scene and runs it a frame at a time through Engine.Frame.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> scene = new();
		public static readonly Dictionary<string, Action> levels = new();
		public static string missingLevel;
		internal static string pending;
		static readonly List<(IEnumerator routine, int due)> waiting = new();

		public static void Load(string level)
		{
			pending = null;
			if (!levels.TryGetValue(level, out var build))
			{
				Debug.Log("level " + level + " is not in this build");
				missingLevel = level;
				return;
			}
			scene.Clear();
			waiting.Clear();
			Application.loadedLevelName = level;
			build();
		}

		public static void Frame()
		{
			Time.frameCount++;
			var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			behaviours.ForEach(b => Call(b, "Update"));
			foreach (var w in waiting.Where(w => w.due <= Time.frameCount).ToList())
			{
				waiting.Remove(w);
				Resume(w.routine);
			}
			GUI.drawn.Clear();
			behaviours.ForEach(b => Call(b, "OnGUI"));
			Input.touches = [];
			Input.keyUp = KeyCode.None;
			GUI.click = null;
			if (pending != null) Load(pending);
		}

		internal static void Resume(IEnumerator routine)
		{
			// The wait is counted in frames of the fixed deltaTime and ignores Time.timeScale,
			// whereas Unity's WaitForSeconds runs on scaled time; yielding null here fails on
			// .seconds, while Unity waits one frame.
			if (routine.MoveNext())
				waiting.Add((routine, Time.frameCount + (int)MathF.Round(((WaitForSeconds)routine.Current).seconds / Time.deltaTime)));
		}

		internal static bool Call(object target, string method, object value = null)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return m != null;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// True for any non-null reference; Unity also gives false for a destroyed object.
		/// </summary>
		public static implicit operator bool(Object o) => o != null;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject may be passed; any other Object fails this cast, whereas Unity
			// also clones components and assets.
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag };
			copy.components.Clear();
			copy.components.AddRange(prefab.components.Select(c => c.CopyTo(copy)));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.components.ForEach(c => Engine.Call(c, "Awake"));
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly List<Component> components = new();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform => GetComponent<Transform>();
		public AudioSource audio => GetComponent<AudioSource>();

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!components.Aggregate(false, (found, c) => Engine.Call(c, methodName, value) | found))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// An undefined tag just finds nothing here, unlike Unity, which throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => gameObject.audio;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component CopyTo(GameObject copy)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = copy;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 position, localEulerAngles;

		public Quaternion rotation
		{
			get => new Quaternion { eulerAngles = localEulerAngles };
			set => localEulerAngles = value.eulerAngles;
		}

		public void Rotate(float x, float y, float z) => localEulerAngles += new Vector3(x, y, z);

		// Turns v by z, then x, then y, as Unity does.
		public Vector3 TransformDirection(Vector3 v)
		{
			var a = localEulerAngles * (MathF.PI / 180);
			v = new Vector3(v.x * MathF.Cos(a.z) - v.y * MathF.Sin(a.z), v.x * MathF.Sin(a.z) + v.y * MathF.Cos(a.z), v.z);
			v = new Vector3(v.x, v.y * MathF.Cos(a.x) - v.z * MathF.Sin(a.x), v.y * MathF.Sin(a.x) + v.z * MathF.Cos(a.x));
			return new Vector3(v.x * MathF.Cos(a.y) + v.z * MathF.Sin(a.y), v.y, v.z * MathF.Cos(a.y) - v.x * MathF.Sin(a.y));
		}
	}

	// A collider stands in as a sphere of this radius around its object.
	public class Collider : Component
	{
		public float radius = 1;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>
		/// The direction is used as given, so hit distances are in units of its length, whereas
		/// Unity normalizes it.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			foreach (var c in Engine.scene.Select(o => o.GetComponent<Collider>()).Where(c => c))
			{
				var to = c.transform.position - origin;
				var along = Vector3.Dot(to, direction);
				var distance = along - MathF.Sqrt(c.radius * c.radius - (Vector3.Dot(to, to) - along * along));
				if (distance >= 0 && distance <= maxDistance)
				{
					hit.collider = c;
					maxDistance = distance;
				}
			}
			return hit.collider;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 zero => default;
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => $"({x + 0:0.##}, {y + 0:0.##}, {z + 0:0.##})"; // + 0 prints -0 as 0
	}

	// Holds the angles alone.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => default;
	}

	// Holds the scale alone: the GUI's hit test needs no more.
	public struct Matrix4x4
	{
		public Vector3 scale;
		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) => new() { scale = scale };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	// Holds the alpha alone: there is no renderer.
	public struct Color
	{
		public float a;
		public static Color green => new() { a = 1 };
	}

	public class GUIStyle
	{
		public string name;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class AudioClip : Object
	{
	}

	// There is no sound device: playing prints the clip's name.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public void Play() => Debug.Log("play " + clip.name);
	}

	// What OnGUI drew in the last frame is noted in drawn, for the host's screen line.
	public static class GUI
	{
		public static Color color = new() { a = 1 };
		/// <summary>
		/// Starts at zero scale, unlike Unity's identity matrix, so until a script sets it a click
		/// divides by zero and hits no button.
		/// </summary>
		public static Matrix4x4 matrix;
		public static Vector2? click; // the host's click of this frame, in pixels from the top left
		public static readonly List<string> drawn = new();
		static readonly Stack<Rect> groups = new();

		// As Unity's events, a click is used up by the first button that it hits.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(style.name);
			var hit = click is Vector2 c && position.Contains(new Vector2(c.x / matrix.scale.x - groups.Sum(g => g.x), c.y / matrix.scale.y - groups.Sum(g => g.y)));
			if (hit) click = null;
			return hit;
		}

		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(text);

		public static void DrawTexture(Rect position, Texture image)
		{
			if (color.a > 0) drawn.Add(color.a < 1 ? $"{image.name}@{color.a:0.##}" : image.name);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(position);
			drawn.Add($"group {position.width:0.#}");
		}

		public static void EndGroup() => groups.Pop();
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition; // pixels from the bottom left
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = [];
		public static KeyCode keyUp;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyUp(KeyCode key) => key == keyUp;
	}

	public static class Screen
	{
		public static int width = 1280, height = 800;
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime stays 0.02 whatever timeScale is, whereas in Unity deltaTime is scaled by
		/// timeScale.
		/// </summary>
		public static float deltaTime = 0.02f, timeScale = 1;
		public static int frameCount;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	// Kept in a plain key=value text file, so that cash and guns outlive a run.
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(path)
			? File.ReadLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new();

		public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetInt(string key, int value)
		{
			var prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	// A level is loaded at the end of the frame that asks for it.
	public static class Application
	{
		public static string loadedLevelName;
		public static void LoadLevel(string name) => Engine.pending = name;
		public static void LoadLevelAsync(string name) => Engine.pending = name;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("error: " + message);
		/// <summary>
		/// Draws nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class HideInInspector : Attribute
	{
	}
}
