// Stand-in for the Unity engine, not the real thing: only the members that src/ and the example
// call. The host (the example) builds the scene, sets the input and runs the frames through Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}

		/// <summary>
		/// Copies a GameObject with its components and children; fields and single-target
		/// delegates that point into the original point to the copy. The copy wakes at once.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy((GameObject)original, null, map);
			var components = map.Values.OfType<Component>().ToList();
			foreach (Component component in components)
			{
				Engine.Remap(component, map);
			}
			foreach (Component component in components)
			{
				Engine.Wake(component);
			}
			return copy;
		}

		/// <summary>
		/// Destroys at once and calls no OnDisable or OnDestroy, whereas Unity destroys at the end
		/// of the current frame and calls both.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else if (obj is GameObject gameObject)
			{
				gameObject.transform.parent = null;
				gameObject.Kill();
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public Transform transform { get; private set; }

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		/// <summary>
		/// In the scene: not destroyed, and not under an object put into Resources.
		/// </summary>
		internal bool live
		{
			get
			{
				Transform root = transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				return !destroyed && !root.gameObject.asset;
			}
		}

		public T AddComponent<T>() where T : Component
		{
			// Awake and OnEnable run here only once the first frame has started and the object is
			// in the scene; before that they wait for Engine.Frame, whereas Unity calls Awake
			// during AddComponent on an active object.
			var component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			if (Engine.running && live)
			{
				Engine.Wake(component);
			}
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		internal void Kill()
		{
			destroyed = true;
			components.ForEach(component => component.destroyed = true);
			transform.children.ForEach(child => child.gameObject.Kill());
		}

		internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component clone = (Component)component.Clone();
				map[component] = clone;
				copy.Attach(clone);
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		/// <summary>
		/// Matches the name of a direct child only, whereas Unity's Transform.Find also takes paths
		/// through the hierarchy.
		/// </summary>
		public Transform FindChild(string name)
		{
			return children.Find(child => child.name == name);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		public Material[] materials
		{
			get { return sharedMaterials; }
		}

		public Material sharedMaterial
		{
			get { return sharedMaterials.FirstOrDefault(); }
			set { sharedMaterials = new[] { value }; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
	}

	public class Camera : Behaviour
	{
	}

	/// <summary>
	/// There is no clip length or wrap mode, so time keeps growing while the state plays; in Unity
	/// the wrap mode decides what happens at the clip's end.
	/// </summary>
	public class AnimationState
	{
		internal bool playing;
		public float speed = 1;
		public float time;
	}

	/// <summary>
	/// Named states that the host adds; a playing state's time advances each frame.
	/// </summary>
	public class Animation : Behaviour
	{
		internal readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out AnimationState state) ? state : null; }
		}

		public void AddState(string name)
		{
			states[name] = new AnimationState();
		}

		public int GetClipCount()
		{
			return states.Count;
		}

		public void Play(string name)
		{
			foreach (KeyValuePair<string, AnimationState> state in states)
			{
				state.Value.playing = state.Key == name;
			}
		}

		public bool IsPlaying(string name)
		{
			return this[name].playing;
		}
	}

	/// <summary>
	/// The speaker: prints a line when a clip starts and when it stops.
	/// </summary>
	public class AudioSource : Behaviour
	{
		bool playing;
		public string clip;

		public void Play()
		{
			playing = true;
			Console.WriteLine("speaker: plays " + clip);
		}

		public void Stop()
		{
			if (playing)
			{
				Console.WriteLine("speaker: stops " + clip);
			}
			playing = false;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	/// <summary>
	/// Ignores its type, whereas Unity adds the required component when the script is added.
	/// </summary>
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	/// <summary>
	/// What the host put under a path; an object put here is an asset, out of the scene.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, GameObject asset)
		{
			asset.asset = true;
			assets[path] = asset;
		}

		public static Object Load(string path)
		{
			return assets.TryGetValue(path, out Object asset) ? asset : null;
		}
	}

	public enum KeyCode
	{
		Escape,
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>
	/// The touches and held keys that the host sets for the frame.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly List<KeyCode> heldKeys = new List<KeyCode>();

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetKey(KeyCode key)
		{
			return heldKeys.Contains(key);
		}
	}

	public static class Screen
	{
		public static int width;
		public static int height;
		public static float dpi;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum RuntimePlatform
	{
		Android,
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static bool isQuitting { get; private set; }

		/// <summary>
		/// Only sets isQuitting for the host to check, whereas Unity quits the player.
		/// </summary>
		public static void Quit()
		{
			isQuitting = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("warning: " + message);
		}
	}

	public enum TextAnchor
	{
		LowerLeft,
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public struct Rect
	{
		/// <summary>
		/// Ignores all four arguments, whereas Unity's Rect keeps them.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	/// <summary>
	/// The renderer's part: keeps the text of the box drawn this frame.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static string boxText { get; internal set; }

		/// <summary>
		/// Draws nothing and keeps only the text of the latest Box call, whereas Unity draws each
		/// box.
		/// </summary>
		public static void Box(Rect position, string text)
		{
			boxText = text;
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		/// <summary>
		/// The unsigned angle between the two in degrees; 0 where one has no length.
		/// </summary>
		public static float Angle(Vector2 from, Vector2 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths == 0)
			{
				return 0;
			}
			double cos = Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1);
			return (float)(Math.Acos(cos) * 180 / Math.PI);
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (a - b).magnitude;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override bool Equals(object other) => other is Vector2 v && this == v;
		public override int GetHashCode() => (x, y).GetHashCode();
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => (r, g, b, a).GetHashCode();
	}

	/// <summary>
	/// The host's loop: wakes the components and runs one frame at a time.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<Component> components = new List<Component>();
		internal static bool running;

		static List<Component> Live()
		{
			return components.FindAll(c => !c.destroyed && c.gameObject.live);
		}

		static bool Enabled(Component component)
		{
			return component is Behaviour behaviour && behaviour.enabled && !component.destroyed;
		}

		/// <summary>
		/// Components made before the first frame wake in it; then Start, Update and OnGUI on
		/// the enabled ones, and the playing animation states advance.
		/// </summary>
		public static void Frame()
		{
			running = true;
			GUI.boxText = null;
			Live().ForEach(Wake);
			foreach (Component component in Live().Where(c => Enabled(c) && !c.started))
			{
				component.started = true;
				Call(component, "Start");
			}
			foreach (string method in new[] { "Update", "OnGUI" })
			{
				Live().Where(c => Enabled(c) && c.started).ToList().ForEach(component => Call(component, method));
			}
			foreach (Animation animation in Live().OfType<Animation>())
			{
				foreach (AnimationState state in animation.states.Values.Where(s => s.playing))
				{
					state.time += Time.deltaTime * state.speed;
				}
			}
		}

		internal static void Wake(Component component)
		{
			if (component.awake)
			{
				return;
			}
			component.awake = true;
			Call(component, "Awake");
			if (Enabled(component))
			{
				Call(component, "OnEnable");
			}
		}

		static void Call(Component component, string method)
		{
			MethodInfo info = component.GetType().GetMethod(method,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			info?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
					BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if (value is Object target && map.TryGetValue(target, out Object copy))
					{
						field.SetValue(component, copy);
					}
					else if (value is Delegate handler && handler.Target is Object owner && map.TryGetValue(owner, out copy))
					{
						field.SetValue(component, Delegate.CreateDelegate(handler.GetType(), copy, handler.Method));
					}
				}
			}
		}
	}
}
