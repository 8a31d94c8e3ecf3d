// Stand-in for the Unity engine: objects, components and their lifetime, run by Host one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool gone;

		// A destroyed object equals null, as in Unity.
		static bool Dead(Object o)
		{
			return (object)o == null || o.gone || (o is Component c && c.gameObject.gone);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		/// <summary>
		/// In Unity, Equals follows the same rule as ==, where a destroyed object equals null; this
		/// one compares references only, so a destroyed object's Equals(null) is false.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		/// <summary>
		/// The components of type T on active objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Host.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public static GameObject Instantiate(GameObject original)
		{
			return Instantiate(original, original.transform.position, original.transform.rotation);
		}

		/// <summary>
		/// Copies the object with its children and components; references into the original point to
		/// the copy's parts. The copy is active and awake.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Host.Copy(original, null, map);
			// Unity clones serialized arrays and lists and remaps object references inside them.
			// Here MemberwiseClone leaves such collections shared with the original, and only
			// fields that hold an Object directly are remapped.
			foreach (Object o in map.Values)
			{
				if (!(o is Component) || o is Transform) continue;
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object, mapped;
						if ((object)v != null && map.TryGetValue(v, out mapped)) f.SetValue(o, mapped);
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Unity keeps the clone of an inactive original inactive; this stub always activates
			// it.
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// The object goes at the end of the frame, or t seconds later.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			// Only GameObjects are removed. Kill receives null for a component target and leaves
			// it in place, whereas Unity's Destroy also removes components.
			Host.timers.Add(new Host.Timed { target = obj, time = Time.time + t });
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Host.Activate(this, value);
		}

		/// <summary>
		/// Unity runs Awake and OnEnable on a new component of an active object inside
		/// AddComponent; here they wait for the next Host.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		/// <summary>
		/// Calls the method of that name on every component, private ones too; no receiver logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (Host.Call(c, methodName, value)) received = true;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

		/// <summary>
		/// Unity's GetComponentInChildren skips inactive objects by default; this stub searches
		/// them too.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++)
				found = transform.children[i].GetComponentInChildren<T>();
			return found;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field. Unity's enabled property calls OnEnable or OnDisable when it
		/// changes, which this one never does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			BeginCoroutine(routine, null);
		}

		public void StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Host.Method(this, methodName);
			BeginCoroutine((IEnumerator)m.Invoke(this, Host.Args(m, value)), methodName);
		}

		void BeginCoroutine(IEnumerator routine, string methodName)
		{
			Host.Routine r = new Host.Routine { owner = this, it = routine, name = methodName };
			Host.routines.Add(r);
			Host.Step(r);
		}

		/// <summary>
		/// Stops this behaviour's coroutines started by that name.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
			Host.routines.RemoveAll(r => r.owner == this && r.name == methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Host.timers.Add(new Host.Timed { target = this, method = methodName, time = Time.time + time });
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// What Unity's player does around the scripts: the frame loop, and the calls a host uses to find
	/// objects and start a new scene.
	/// </summary>
	public static class Host
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public string name; public int frame; public float time; }
		internal class Timed { public Object target; public string method; public float time; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Timed> timers = new List<Timed>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame of the given length: Awake and Start where due, Update, coroutines, invokes and
		/// destroys.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live)
				if (!b.awoken && Running(b)) Wake(b);
			foreach (MonoBehaviour b in live)
			{
				if (b.started || !b.enabled || !Running(b)) continue;
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (MonoBehaviour b in live)
				if (b.enabled && Running(b)) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
				if (r.frame < Time.frameCount && r.time <= Time.time) Step(r);
			foreach (Timed t in timers.ToArray())
			{
				if (t.time > Time.time) continue;
				timers.Remove(t);
				if (t.method == null) Kill(t.target as GameObject);
				else if (t.target) Call(t.target, t.method, null);
			}
		}

		/// <summary>
		/// The first object of that name, active or not.
		/// </summary>
		public static GameObject Find(string name)
		{
			return objects.Find(g => g.name == name);
		}

		/// <summary>
		/// Empties the scene and resets time and input, for a new scene.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject g in objects) g.gone = true;
			objects.Clear();
			routines.Clear();
			timers.Clear();
			Time.frameCount = 0;
			Time.time = 0f;
			Time.timeScale = 1f;
			Input.keys.Clear();
			Input.buttons.Clear();
			Input.axes.Clear();
		}

		static bool Running(MonoBehaviour b)
		{
			return b && b.gameObject.activeInHierarchy;
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled) Call(b, "OnEnable", null);
		}

		internal static void Activate(GameObject g, bool on)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is MonoBehaviour b)) continue;
				if (on && !b.awoken) Wake(b);
				else if (b.awoken && b.enabled) Call(b, on ? "OnEnable" : "OnDisable", null);
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		internal static void Step(Routine r)
		{
			bool more = false;
			try
			{
				more = Running(r.owner) && r.it.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			r.frame = Time.frameCount;
			// Unity waits for a yielded Coroutine or nested IEnumerator to finish; here anything
			// but WaitForSeconds resumes on the next frame.
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.time = wait == null ? 0f : Time.time + wait.seconds;
		}

		static void Kill(GameObject g)
		{
			if (g == null) return;
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
			g.gone = true;
			objects.Remove(g);
		}

		internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(original.name);
			g.tag = original.tag;
			g.layer = original.layer;
			// The root stays inactive until Instantiate has wired it.
			g.active = parent != null && original.active;
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			g.transform.Attach(parent);
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component k = (Component)c.Copy();
				k.gameObject = g;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		internal static MethodInfo Method(object target, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((target.GetType(), name), out m)) return m;
			for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m == null && candidate.Name == name && candidate.GetParameters().Length <= 1) m = candidate;
			methods[(target.GetType(), name)] = m;
			return m;
		}

		internal static object[] Args(MethodInfo m, object value)
		{
			return m.GetParameters().Length == 0 ? null : new object[] { value };
		}

		/// <summary>
		/// Calls the named method if the target has one; an exception is logged and the frame goes on,
		/// as in Unity.
		/// </summary>
		internal static bool Call(object target, string name, object value)
		{
			MethodInfo m = Method(target, name);
			if (m == null) return false;
			try
			{
				m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Args(m, value), null);
			}
			catch (Exception e)
			{
				Debug.LogError(e);
			}
			return true;
		}
	}
}
