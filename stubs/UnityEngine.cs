// Stand-in for the Unity engine (UnityEngine): only the members the game's scripts call, working for
// real on the object tree, transforms, components, message methods, coroutines, the orthographic
// camera and raycasts against box colliders. It renders nothing; Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: it runs frames (Awake, Start, Update, coroutines, OnGUI in
	/// Unity's order), quits (OnDestroy) and passes on what the stand-ins report.
	/// </summary>
	public static class Engine
	{
		public static event Action<string> Reported;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<MonoBehaviour, IEnumerator>> routines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();

		public static void Report(string line)
		{
			if (Reported != null)
			{
				Reported(line);
			}
		}

		/// <summary>Empties the scene and the engine's state, for a new scene.</summary>
		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			Resources.assets.Clear();
			Camera.main = null;
			GUI.drawn.Clear();
			GUI.color = Color.white;
			GUI.skin = null;
			Input.Reset();
			Application.targetFrameRate = -1;
			Application.internetReachability = Application.Probe();
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				Awaken(b);
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.awoken && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					Invoke(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.isActiveAndEnabled)
				{
					Invoke(b, "Update");
				}
			}
			// yield return null resumes a coroutine once a frame, after Update.
			foreach (KeyValuePair<MonoBehaviour, IEnumerator> r in routines.ToArray())
			{
				// Whatever a coroutine yields, it resumes next frame, so a WaitForSeconds here
				// does not delay as it does in Unity; a paused routine is kept while its behaviour
				// is inactive, whereas Unity stops coroutines when the GameObject is deactivated.
				if (r.Key.isActiveAndEnabled && !r.Value.MoveNext())
				{
					routines.Remove(r);
				}
			}
			// OnGUI runs once a frame here, while Unity calls it several times a frame (layout and
			// repaint events), so drawn holds exactly one frame's drawing.
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started && b.isActiveAndEnabled)
				{
					Invoke(b, "OnGUI");
				}
			}
		}

		/// <summary>Ends the program as Unity does: OnDestroy on every awoken behaviour.</summary>
		public static void Quit()
		{
			// Only OnDestroy is called here; Unity also calls OnApplicationQuit and OnDisable on
			// quit.
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.awoken)
				{
					Invoke(b, "OnDestroy");
				}
			}
		}

		/// <summary>What the Android side's UnitySendMessage does: a message to a named object.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.name == objectName)
				{
					go.SendMessage(methodName, message);
					return;
				}
			}
		}

		internal static void Awaken(MonoBehaviour b)
		{
			// Awake waits until the object is active.
			if (!b.awoken && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Invoke(b, "Awake");
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			// The first step runs at once, as in Unity.
			if (routine.MoveNext())
			{
				routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
			}
		}

		internal static bool Invoke(object target, string name, params object[] args)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == args.Length)
					{
						try
						{
							m.Invoke(target, args);
						}
						catch (TargetInvocationException e)
						{
							// A script's exception leaves Frame and stops the host, while Unity
							// logs it and keeps running the frame.
							throw e.InnerException;
						}
						return true;
					}
				}
			}
			return false;
		}
	}

	public class Object
	{
		public string name;

		public static Object Instantiate(Object original)
		{
			// A deep copy of the object tree; the copies' Awake runs once the tree is complete.
			List<MonoBehaviour> created = new List<MonoBehaviour>();
			GameObject copy = Copy((GameObject)original, null, created);
			foreach (MonoBehaviour b in created)
			{
				Engine.Awaken(b);
			}
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, List<MonoBehaviour> created)
		{
			// The copy keeps the source's name, whereas Unity's Instantiate appends "(Clone)".
			GameObject copy = new GameObject(source.name);
			copy.active = source.active;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					copy.Add((Component)c.MemberwiseClone());
					if (c is MonoBehaviour)
					{
						created.Add((MonoBehaviour)copy.components[copy.components.Count - 1]);
					}
				}
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, copy.transform, created);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Add(transform);
			Engine.objects.Add(this);
		}

		internal void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				Engine.behaviours.Add((MonoBehaviour)c);
			}
			if (c is Camera && Camera.main == null)
			{
				Camera.main = (Camera)c;
			}
		}

		/// <summary>As a scene holds it: Awake runs with the first frame, after the fields are set.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return c as T;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
				{
					Engine.Invoke(c, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal new object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public bool isActiveAndEnabled
		{
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
			return new Coroutine();
		}
	}

	public class Coroutine
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Mat3 localRotation = Mat3.identity;

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Mat3 r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform p)
		{
			if (_parent != null)
			{
				_parent.children.Remove(this);
			}
			_parent = p;
			if (p != null)
			{
				p.children.Add(this);
			}
		}

		internal Mat3 rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : _parent.rotation.Transposed() * value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : _parent.rotation.Transposed() * (value - _parent.position); }
		}

		/// <summary>Degrees in Unity's order (z, then x, then y), each read back in 0..360.</summary>
		public Vector3 localEulerAngles
		{
			get { return localRotation.ToEuler(); }
			set { localRotation = Mat3.FromEuler(value); }
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Mat3 r = Mat3.AngleAxis(angle, axis);
			position = point + r * (position - point);
			rotation = r * rotation;
		}

		public Transform FindChild(string name)
		{
			foreach (Transform child in children)
			{
				if (child.gameObject.name == name)
				{
					return child;
				}
			}
			return null;
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class AudioSource : Behaviour
	{
		public void Play()
		{
			// Only reports "sound" and plays nothing.
			Engine.Report("sound");
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;

		public Texture(string name, int width, int height)
		{
			this.name = name;
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		public Color color;

		public Material(string name, Color color)
		{
			this.name = name;
			this.color = color;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>The host registers an asset; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Add(string path, Object asset)
		{
			if (asset is GameObject)
			{
				Remove(((GameObject)asset).transform);
			}
			assets[path] = asset;
		}

		static void Remove(Transform t)
		{
			Engine.objects.Remove(t.gameObject);
			foreach (Component c in t.gameObject.components)
			{
				if (c is MonoBehaviour)
				{
					Engine.behaviours.Remove((MonoBehaviour)c);
				}
			}
			foreach (Transform child in t.children)
			{
				Remove(child);
			}
		}

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		/// <summary>Orthographic: the ray starts on the near plane under the point and looks ahead.</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Mat3 r = transform.rotation;
			// The camera is always treated as orthographic, and Unity's orthographic flag does not
			// exist here.
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			Vector3 offset = new Vector3((pos.x / Screen.width * 2 - 1) * halfWidth, (pos.y / Screen.height * 2 - 1) * orthographicSize, nearClipPlane);
			return new Ray(transform.position + r * offset, r * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.rotation.Transposed() * (p - transform.position);
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3((local.x / halfWidth + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box collider of an active object that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.objects)
			{
				// Only BoxCollider is tested, and only the first one on each object; Unity's
				// raycast hits every collider type and accepts a layer mask.
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy)
				{
					continue;
				}
				Mat3 inverse = go.transform.rotation.Transposed();
				Vector3 o = inverse * (ray.origin - go.transform.position) - box.center;
				Vector3 d = inverse * ray.direction;
				float near = float.NegativeInfinity;
				float far = float.PositiveInfinity;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float half = box.size[axis] / 2;
					if (Math.Abs(d[axis]) < 1e-9f)
					{
						miss = Math.Abs(o[axis]) > half;
						continue;
					}
					float t1 = (-half - o[axis]) / d[axis];
					float t2 = (half - o[axis]) / d[axis];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!miss && near <= far && near >= 0 && near <= maxDistance && (!found || near < hitInfo.distance))
				{
					hitInfo.collider = box;
					hitInfo.distance = near;
					hitInfo.point = ray.origin + ray.direction * near;
					found = true;
				}
			}
			return found;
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

		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public Vector3 normalized
		{
			get
			{
				float length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length > 0 ? this * (1 / length) : this;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	/// <summary>A rotation as a 3x3 matrix (the engine's inside, not a Unity type).</summary>
	internal struct Mat3
	{
		double[] m;

		public static Mat3 identity { get { return new Mat3 { m = new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 } }; } }

		public static Mat3 AngleAxis(float degrees, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double a = degrees * Math.PI / 180, c = Math.Cos(a), s = Math.Sin(a), t = 1 - c;
			return new Mat3 { m = new double[] {
				t * n.x * n.x + c, t * n.x * n.y - s * n.z, t * n.x * n.z + s * n.y,
				t * n.x * n.y + s * n.z, t * n.y * n.y + c, t * n.y * n.z - s * n.x,
				t * n.x * n.z - s * n.y, t * n.y * n.z + s * n.x, t * n.z * n.z + c } };
		}

		public static Mat3 FromEuler(Vector3 e)
		{
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		}

		public Vector3 ToEuler()
		{
			double x = Math.Asin(Math.Max(-1, Math.Min(1, -m[5]))), y, z;
			if (Math.Cos(x) > 1e-6)
			{
				y = Math.Atan2(m[2], m[8]);
				z = Math.Atan2(m[3], m[4]);
			}
			else
			{	// looking straight up or down: z folds into y.
				y = Math.Atan2(-m[6], m[0]);
				z = 0;
			}
			return new Vector3(Degrees(x), Degrees(y), Degrees(z));
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians * 180 / Math.PI);
			d = d < 0 ? d + 360 : d;
			return d >= 360 ? d - 360 : d;
		}

		public Mat3 Transposed()
		{
			return new Mat3 { m = new double[] { m[0], m[3], m[6], m[1], m[4], m[7], m[2], m[5], m[8] } };
		}

		public static Mat3 operator *(Mat3 a, Mat3 b)
		{
			double[] r = new double[9];
			for (int i = 0; i < 3; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					r[i * 3 + j] = a.m[i * 3] * b.m[j] + a.m[i * 3 + 1] * b.m[3 + j] + a.m[i * 3 + 2] * b.m[6 + j];
				}
			}
			return new Mat3 { m = r };
		}

		public static Vector3 operator *(Mat3 a, Vector3 v)
		{
			return new Vector3((float)(a.m[0] * v.x + a.m[1] * v.y + a.m[2] * v.z), (float)(a.m[3] * v.x + a.m[4] * v.y + a.m[5] * v.z), (float)(a.m[6] * v.x + a.m[7] * v.y + a.m[8] * v.z));
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b) : this(r, g, b, 1f)
		{
		}

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }

		/// <summary>
		/// Colours are compared exactly here, whereas Unity's Color equality allows a small
		/// tolerance.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object o) { return o is Color && (Color)o == this; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}
}
