// Stand-in for the Unity engine's object model: Object (null-like once destroyed, Instantiate,
// Destroy, FindObjectsOfType), GameObject and Component/Behaviour/MonoBehaviour with coroutines.
// Only what the game scripts call; the frame loop that drives it is in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objname = "";

		public Object() { }

		public virtual string name { get { return objname; } set { objname = value; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Uses the short type name, so a GameObject reads as "Name (GameObject)", where Unity
		/// prints the full name, "Name (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

		/// <summary>Takes effect at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0f) { EngineHost.QueueDestroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
			if (IsNull(go)) return;
			if (go.transform.parent != null)
			{
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.MarkKept();
		}

		/// <summary>The returned array's runtime element type is the asked type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = EngineHost.FindActive(type);
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform trans;
		bool selfActive = true;
		internal bool prefab;
		internal bool kept;
		internal string scene;
		string objtag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.Attach(this);
			components.Add(trans);
			EngineHost.Register(this);
		}

		public Transform transform { get { return trans; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag { get { return objtag; } set { objtag = value; } }
		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = trans; t != null; t = t.parentInternal)
				{
					if (!t.gameObject.selfActive) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			// Turning an object off sends nothing in this stub, while Unity sends OnDisable to its
			// enabled scripts.
			if (value && activeInHierarchy) EngineHost.Activate(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			SerializedDefaults.Apply(c);
			c.Attach(this);
			components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		public static GameObject Find(string name) { return EngineHost.FindByName(name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.FindByTag(tag); }

		internal bool InScene { get { return !destroyed && !prefab; } }

		internal void MarkKept()
		{
			kept = true;
			foreach (Transform t in trans.Subtree()) t.gameObject.scene = "DontDestroyOnLoad";
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal virtual void Attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		/// <summary>Set once Awake has been sent (or would have been, for non-scripts).</summary>
		internal bool awoken;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Disabling sends nothing here; Unity sends OnDisable.
				if (value && awoken && gameObject.activeInHierarchy) EngineHost.Send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public string name;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		/// <summary>Runs the named method's iterator at once up to its first yield.</summary>
		public void StartCoroutine(string methodName, object value)
		{
			IEnumerator body = EngineHost.Invoke(this, methodName, value) as IEnumerator;
			if (body == null) return;
			Routine r = new Routine { name = methodName, body = body };
			if (EngineHost.Advance(this, r)) routines.Add(r);
		}

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored in this stub; Unity adds the named component when the script is
		/// added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
