// Stand-in for the rest of the Unity API that the game's scripts call: values, time, input,
// PlayerPrefs, Application, drawing, sound, UI and web requests. Not Unity: nothing is drawn or
// played, and web requests are plain HTTP through .NET, answered before the next frame.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public static readonly Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public static readonly Color white = new Color(1, 1, 1, 1);

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public bool Contains(Vector3 point)
		{
			return Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2 && Math.Abs(point.z - center.z) <= size.z / 2;
		}
	}

	public static class Mathf
	{
		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		public static int Range(int minInclusive, int maxExclusive)
		{
			return maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
		}

		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static Vector3? tap;
		internal static bool back;

		public static Vector3 mousePosition { get { return tap ?? Vector3.zero; } }

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && tap.HasValue;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && back;
		}
	}

	/// <summary>The screen maps one to one onto the world plane, so a tap is given in world units.</summary>
	public class Camera
	{
		public static readonly Camera main = new Camera();
		public float aspect;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url)
		{
			// Only prints the address in brackets, which the tests look for in the captured
			// output; Unity hands it to the system to open.
			Console.WriteLine("[open " + url + "]");
		}

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			// Unity ends the player here; this only prints and sets Engine.quit, which the tests
			// read.
			Engine.quit = true;
		}

		/// <summary>Loads at the end of the frame; all but the objects kept by DontDestroyOnLoad go.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingScene = index;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in memory, and in a file where the host names one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
					values[line.Substring(0, line.LastIndexOf('='))] = int.Parse(line.Substring(line.LastIndexOf('=') + 1));
		}

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			// Rewrites the whole file on every SetInt, whereas Unity keeps changes in memory until
			// Save or quit.
			if (file != null)
				File.WriteAllLines(file, values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public class BoxCollider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);

		// As in Unity, a disabled collider, or one on an inactive object, has empty bounds at the origin.
		public Bounds bounds
		{
			get
			{
				return enabled && gameObject.activeInHierarchy
					? new Bounds(transform.position, new Vector3(size.x, size.y, 0))
					: new Bounds(Vector3.zero, Vector3.zero);
			}
		}
	}

	/// <summary>Blank placeholder art: only a name.</summary>
	public class Sprite : Object
	{
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			// Format and mip chain are ignored and no pixel data exists, unlike Unity's
			// constructor, which allocates the texture.
			this.width = width;
			this.height = height;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size;
	}

	public class Animator : Behaviour
	{
		/// <summary>The state last played; Rebind clears it.</summary>
		public string state { get; private set; }

		public void Play(string stateName)
		{
			state = stateName;
		}

		public void Rebind()
		{
			state = null;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// Only sets a flag: nothing sounds, and isPlaying stays true until Stop, whereas in
			// Unity it turns false when a non-looping clip ends.
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class WWW : IDisposable
	{
		internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly byte[] bytes;
		public readonly string error;

		public WWW(string url)
		{
			try
			{
				bytes = client.GetByteArrayAsync(url).Result;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		/// <summary>Gives the texture the width and height in the PNG's header.</summary>
		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
				texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
			}
		}

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		string url;
		public bool isNetworkError, isHttpError;
		public string error;
		public readonly DownloadHandler downloadHandler = new DownloadHandler();

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest { url = uri };
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			try
			{
				using (HttpResponseMessage response = WWW.client.GetAsync(url).Result)
				{
					downloadHandler.text = response.Content.ReadAsStringAsync().Result;
					isHttpError = !response.IsSuccessStatusCode;
					if (isHttpError)
						error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				isNetworkError = true;
				error = e.GetBaseException().Message;
			}
			return new UnityWebRequestAsyncOperation();
		}

		public void Dispose()
		{
		}
	}

	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	public class UnityWebRequestAsyncOperation
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction listener in listeners)
				listener();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class RawImage : Behaviour
	{
		public Texture2D texture;
	}

	public class Button : Behaviour
	{
		public readonly Events.UnityEvent onClick = new Events.UnityEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static readonly EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject;
	}
}
