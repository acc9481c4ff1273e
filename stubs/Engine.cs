// Stand-in for the Unity engine and player: game objects, components, the frame loop and scene
// loading that the game's scripts rely on, driven by a host program through Engine. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null.
		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only a GameObject can be copied here, and the rotation is ignored, unlike Unity, which
		/// also accepts a component and applies the rotation.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)(Object)original).Copy(null, copies);
			foreach (Component component in copies.Values.OfType<Component>())
				for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is Object reference && copies.ContainsKey(reference))
							field.SetValue(component, copies[reference]);
			copy.transform.position = position;
			foreach (MonoBehaviour behaviour in copies.Values.OfType<MonoBehaviour>())
				Engine.Send(behaviour, "Awake");
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj)
		{
			Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal GameObject root { get { return transform.parent == null ? this : transform.parent.gameObject.root; } }

		/// <summary>
		/// No OnEnable or OnDisable is sent when activity changes, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake is sent even when the object is inactive, unlike Unity, which waits until the
			// object first becomes active.
			if (!root.prefab && component is MonoBehaviour behaviour)
				Engine.Send(behaviour, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component component in components.Skip(1))
			{
				Component clone = component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;

		internal override Component Clone()
		{
			Behaviour clone = (Behaviour)base.Clone();
			clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.time + time });
		}

		/// <summary>
		/// Returns nothing and has no StopCoroutine, unlike Unity, where StartCoroutine returns a
		/// Coroutine that can be yielded on or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Call call = new Engine.Call { owner = this, routine = routine };
			Engine.routines.Add(call);
			Engine.Resume(call);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// No rotation or scale is inherited: a child sits at its parent's position plus its own.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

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

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The player's side: the host registers the scenes, loads the first and runs the frames.
	/// </summary>
	public static class Engine
	{
		internal class Call
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Call> routines = new List<Call>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int pendingScene = -1;
		internal static float time;
		static int frame;

		/// <summary>Set by Application.Quit; the host ends its loop.</summary>
		public static bool quit;

		/// <summary>The objects of the loaded scene and those kept across loads; prefabs are left out.</summary>
		public static IEnumerable<GameObject> Scene { get { return objects.Where(g => !g.root.prefab).ToList(); } }

		public static void AddScene(int index, Action build)
		{
			scenes[index] = build;
		}

		/// <summary>Keeps an object out of the scene, as a prefab that Instantiate copies.</summary>
		public static void MakePrefab(GameObject root)
		{
			root.prefab = true;
		}

		public static void LoadScene(int index)
		{
			foreach (GameObject g in objects.Where(g => !g.root.kept).ToList())
				Kill(g);
			Console.WriteLine("[scene " + index + "]");
			scenes[index]();
		}

		/// <summary>
		/// Clears the whole world, kept objects too, as a fresh start of the player; PlayerPrefs are
		/// read from prefsFile, and saved to it, where one is named.
		/// </summary>
		public static void Reset(string prefsFile = null)
		{
			foreach (GameObject g in objects.ToList())
				Kill(g);
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			pendingScene = -1;
			time = 0;
			Time.timeScale = 1;
			quit = false;
			PlayerPrefs.Open(prefsFile);
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>Runs one frame of step seconds, with a tap at a world point or the back key.</summary>
		public static void Frame(float step, Vector3? tap = null, bool back = false)
		{
			Input.tap = tap;
			Input.back = back;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			frame++;
			foreach (GameObject g in Scene)
				foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().ToList())
					if (behaviour.enabled && !behaviour.destroyed && g.activeInHierarchy)
					{
						if (!behaviour.started)
						{
							behaviour.started = true;
							Send(behaviour, "Start");
						}
						Send(behaviour, "Update");
					}
			foreach (Call call in invokes.ToList())
				if (call.owner.destroyed)
					invokes.Remove(call);
				else if (time >= call.due)
				{
					invokes.Remove(call);
					Send(call.owner, call.method);
				}
			// A routine keeps running while its object is inactive, unlike Unity, which stops
			// coroutines when their object is deactivated.
			foreach (Call call in routines.ToList())
				if (call.owner.destroyed)
					routines.Remove(call);
				else if (time >= call.due && call.frame < frame)
					Resume(call);
			Input.tap = null;
			Input.back = false;
			foreach (Object o in doomed.ToList())
				if (o is GameObject g)
					Kill(g);
				else
				{
					o.destroyed = true;
					((Component)o).gameObject.components.Remove((Component)o);
				}
			doomed.Clear();
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				LoadScene(index);
			}
		}

		internal static void Resume(Call call)
		{
			if (!Run(call.owner, () => call.routine.MoveNext()))
			{
				routines.Remove(call);
				return;
			}
			WaitForSeconds wait = call.routine.Current as WaitForSeconds;
			call.due = time + (wait == null ? 0 : wait.seconds);
			call.frame = frame;
		}

		internal static void Send(MonoBehaviour behaviour, string message)
		{
			(Type, string) key = (behaviour.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null)
				Run(behaviour, () => { method.Invoke(behaviour, null); return true; });
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static bool Run(MonoBehaviour behaviour, Func<bool> step)
		{
			try
			{
				return step();
			}
			catch (Exception e)
			{
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine("Exception in " + behaviour.GetType().Name + ": " + cause);
				return false;
			}
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed)
				return;
			g.destroyed = true;
			// No OnDestroy is sent to destroyed scripts, neither here nor for a destroyed
			// component above, unlike Unity.
			foreach (Component component in g.components)
				component.destroyed = true;
			foreach (Transform child in g.transform.children.ToList())
				Kill(child.gameObject);
			g.transform.parent = null;
			objects.Remove(g);
		}
	}
}
