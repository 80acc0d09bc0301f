// Stand-in for the game engine's objects and components (not the engine): only what the scripts call, each
// doing its plain work, with no physics simulation, rendering or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object tests false and equal to null.
		public static implicit operator bool(Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return (object)a == (object)b || !a && !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float seconds)
		{
			Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
		}

		// A copy of the object with its scripts and children; its scripts wake at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = GameObject.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake();
			return copy;
		}

		/// <summary>
		/// Only a GameObject is accepted here, and a component throws InvalidCastException, unlike
		/// Unity, which keeps the component's whole object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		internal virtual void Kill()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.live.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Wake();
			return c;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public static GameObject Find(string name)
		{
			return Engine.live.Find(g => g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.live.Find(g => g.tag == tag);
		}

		// Newest first.
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.live.Where(g => g.tag == tag).Reverse().ToArray();
		}

		internal static GameObject Copy(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.components.Clear();
			foreach (Component c in original.components)
				copy.components.Add(c.Clone(copy));
			return copy;
		}

		internal override void Kill()
		{
			base.Kill();
			Engine.live.Remove(this);
			foreach (Component c in components)
				c.Kill();
			foreach (Transform child in transform.children)
				child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone(GameObject to)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = to;
			return c;
		}
	}

	// What StartCoroutine returns: a coroutine that yields it waits until it has finished.
	public class Coroutine
	{
		internal bool done;
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine);
		}

		internal override Component Clone(GameObject to)
		{
			MonoBehaviour m = (MonoBehaviour)base.Clone(to);
			m.awoken = m.started = false;
			return m;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// A world position that does not follow the parent, unlike Unity, where moving a parent
		/// moves its children.
		/// </summary>
		public Vector3 position;
		public Vector3 eulerAngles;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			// Null throws here, and the old parent keeps the child in its list, unlike Unity,
			// which detaches the object on null and moves it from one parent to the other.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 up
		{
			get
			{
				Quaternion q = rotation;
				return new Vector3(2 * (q.x * q.y - q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z), 2 * (q.y * q.z + q.w * q.x));
			}
		}

		public void Rotate(float x, float y, float z)
		{
			// Adds the angles to the stored Euler angles, unlike Unity, which applies the turn in
			// the object's local space.
			eulerAngles = eulerAngles + new Vector3(x, y, z);
			rotation = Quaternion.Euler(eulerAngles);
		}

		public Transform Find(string name)
		{
			return children.Find(c => c.name == name && c);
		}

		internal override Component Clone(GameObject to)
		{
			Transform t = (Transform)base.Clone(to);
			t.children = new List<Transform>();
			foreach (Transform child in children)
				GameObject.Copy(child.gameObject).transform.parent = t;
			return t;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;

		// The force acts for one step.
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (Time.deltaTime / mass);
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}
	}

	public class Collider : Component
	{
		// How far along the ray it is first met, or -1.
		internal virtual float Hit(Ray ray)
		{
			return -1;
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal override float Hit(Ray ray)
		{
			Vector3 o = ray.origin - transform.position;
			float b = Vector3.Dot(o, ray.direction), c = Vector3.Dot(o, o) - radius * radius, d = b * b - c;
			if (d < 0 || -b + Math.Sqrt(d) < 0)
				return -1;
			return Math.Max(0, -b - (float)Math.Sqrt(d));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override float Hit(Ray ray)
		{
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i] - transform.position[i], d = ray.direction[i], half = size[i] / 2;
				if (d == 0)
				{
					if (Math.Abs(o) > half)
						return -1;
					continue;
				}
				float a = (-half - o) / d, b = (half - o) / d;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			return near <= far ? near : -1;
		}
	}

	/// <summary>
	/// Carries no contacts, other collider or velocity, unlike Unity's Collision.
	/// </summary>
	public class Collision
	{
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest collider that the ray passes through within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider c in Engine.live.SelectMany(g => g.components.OfType<Collider>()))
			{
				float at = c.Hit(ray);
				if (at >= 0 && at <= distance)
				{
					distance = at;
					hit.collider = c;
				}
			}
			return hit.collider;
		}
	}

	// An orthographic camera looking along +z; screen pixels have their origin at the bottom left.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		/// <summary>
		/// Takes the first live object with a Camera whatever its tag, unlike Unity, which takes an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.live.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); } }
		public static Camera mainCamera { get { return main; } }

		float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		public Ray ScreenPointToRay(Vector3 point)
		{
			float x = (point.x - Screen.width / 2f) / PixelsPerUnit, y = (point.y - Screen.height / 2f) / PixelsPerUnit;
			return new Ray(transform.position + new Vector3(x, y, 0), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = point - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		float playsUntil = -1;

		public bool isPlaying { get { return Time.time < playsUntil; } }

		public void Play()
		{
			playsUntil = Time.time + (clip ? clip.length : 0);
			Engine.Log.WriteLine("sound " + (clip ? clip.name : "none") + " on " + name);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= points.Length)
				Array.Resize(ref points, index + 1);
			points[index] = position;
		}
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class Material : Object
	{
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}
}
