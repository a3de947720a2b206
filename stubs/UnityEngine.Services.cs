// Stand-in for the Unity engine (UnityEngine), continued: the immediate GUI (it records what each
// frame draws instead of rendering), input, screen, time, application, random numbers, WWW and the
// Android bridge, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
	public enum ScaleMode
	{
		StretchToFill,
		ScaleAndCrop,
		ScaleToFit
	}

	public class GUIStyle
	{
		public int fontSize;
		public bool wordWrap;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public class Font : Object
	{
	}

	public static class GUI
	{
		/// <summary>One texture or label drawn this frame, with the GUI.color it was drawn in.</summary>
		public class Record
		{
			public string texture;
			public string text;
			public Rect rect;
			public Color color;
		}

		public static List<Record> drawn = new List<Record>();
		public static Color color = Color.white;
		public static GUISkin skin;

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image, scaleMode, alphaBlend, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			drawn.Add(new Record { texture = image.name, rect = position, color = color });
		}

		public static void Label(Rect position, string text)
		{
			drawn.Add(new Record { text = text, rect = position, color = color });
		}
	}

	/// <summary>The first mouse button: the host sets mouseHeld and mousePosition (from bottom left).</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		static bool wasHeld;
		static bool down;
		static bool up;

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			mouseHeld = wasHeld = down = up = false;
		}

		internal static void NextFrame()
		{
			down = mouseHeld && !wasHeld;
			up = !mouseHeld && wasHeld;
			wasHeld = mouseHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>Read from the machine's interfaces; a test may set it.</summary>
		public static NetworkReachability internetReachability = Probe();

		internal static NetworkReachability Probe()
		{
			return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// A real HTTP GET, sent only through the http_proxy setting; with none set the request fails at
	/// once, as with no connection. A failed request is done with an empty text.
	/// </summary>
	public class WWW : IDisposable
	{
		volatile bool done;
		string body = string.Empty;
		HttpClient client;

		public WWW(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			if (string.IsNullOrEmpty(proxy))
			{
				done = true;
				return;
			}
			client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true });
			client.GetStringAsync(url).ContinueWith(t =>
			{
				if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
				{
					body = t.Result;
				}
				done = true;
				client.Dispose();
			});
		}

		public bool isDone
		{
			get { return done; }
		}

		public string text
		{
			get { return body; }
		}

		/// <summary>Aborts a request still running, closing its connection.</summary>
		public void Dispose()
		{
			if (client != null)
			{
				client.Dispose();
			}
		}
	}

	/// <summary>The Android bridge: calls the stand-in of the named Java class by method name.</summary>
	public class AndroidJavaObject
	{
		protected Type type;
		protected object instance;

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)Invoke(methodName, args);
		}

		object Invoke(string methodName, object[] args)
		{
			foreach (MethodInfo m in type.GetMethods())
			{
				if (m.Name == methodName && m.GetParameters().Length == args.Length)
				{
					return m.Invoke(instance, args);
				}
			}
			throw new MissingMethodException(type.FullName, methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(typeof(AndroidJavaClass).Assembly.GetType(className, true), null)
		{
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object value = type.GetField(fieldName).GetValue(null);
			if (typeof(FieldType) == typeof(AndroidJavaObject))
			{
				return (FieldType)(object)new AndroidJavaObject(value.GetType(), value);
			}
			return (FieldType)value;
		}
	}
}
