// Stand-in for the Unity engine (UnityEngine): objects, components, math types and the text and sprite
// renderers, with only the members that the game's scripts and the example call. World units are screen
// pixels, y up. Not Unity's code; the frame loop, GUI, input and PlayerPrefs are in Engine.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
	// The game imports this namespace and calls nothing in it.
	public interface ILeaderboard { }
}

namespace UnityEngine
{
	/// <summary>
	/// Keeps the objects and components that Engine steps and prints. GameObject registers itself
	/// in Engine.objects and each MonoBehaviour in Engine.behaviours. Transform parent links give
	/// world positions and active state, which Physics.Raycast and FindObjectsOfType test, so only
	/// active, enabled boxes can be tapped.
	/// </summary>
	public class Object
	{
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Components of the given type on active objects.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.behaviours.Add(component as MonoBehaviour);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>This object's and its active descendants' components, as Unity gives them.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			// Inactive objects are returned too, unlike Unity, which finds only active
			// GameObjects.
			return Engine.objects.FirstOrDefault(o => o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Vector3 position
		{
			// Only parent offsets are added here; Unity also applies the parent's rotation and
			// scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>A direct child by name, active or not.</summary>
		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public Color color = Color.white;
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Font : Object { }
	public class Sprite : Object { }
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		/// <summary>
		/// Both do nothing here; Unity stores the pixel and uploads the texture.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r; this.g = g; this.b = b; this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public override string ToString()
		{
			return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x; this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x; this.y = y; this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		/// <summary>t is clamped to 0..1.</summary>
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Camera
	{
		public static Camera main = new Camera();

		/// <summary>Screen and world share pixel units, so the ray starts at the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = position };
		}
	}

	public static class Physics
	{
		/// <summary>Hits the enabled box collider of an active object whose box holds the ray's point.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			BoxCollider box = Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().FirstOrDefault(b => b.enabled
				&& Math.Abs(ray.origin.x - b.transform.position.x) <= b.size.x / 2
				&& Math.Abs(ray.origin.y - b.transform.position.y) <= b.size.y / 2);
			hit = new RaycastHit { collider = box };
			return box != null;
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static void Quit() { Engine.quit = true; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 320 by 480 here; Unity reports the actual window size.
		/// </summary>
		public static int width { get { return 320; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout;
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
