// Stand-in for UnityEngine.GameObject: components, tags, active state, Find of active objects,
// SendMessage by name as Unity does it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keptOnLoad;
		internal bool isTemplate;
		bool wasActive;

		public string tag { get; set; }
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] types) : this(name, true)
		{
			foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool addToWorld)
		{
			this.name = name;
			tag = "Untagged";
			// Every GameObject gets a RectTransform in this stub, even outside UI, while Unity
			// gives a plain Transform to objects that are not UI.
			transform = new RectTransform();
			Attach(transform, false);
			if (addToWorld) { World.AddRoot(this); wasActive = true; }
		}

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelfValue) return false;
				Transform p = transform.parent;
				if (p == null) return !isTemplate && World.IsRoot(this);
				return p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			RefreshActive();
		}

		/// <summary>Runs Awake/OnEnable or OnDisable where the active state in the scene changed.</summary>
		internal void RefreshActive()
		{
			bool now = activeInHierarchy;
			if (now != wasActive)
			{
				wasActive = now;
				foreach (Component c in components.ToList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (now) World.Activate(mb);
					else mb.Deactivated();
				}
			}
			foreach (Transform child in transform.children.ToList()) child.gameObject.RefreshActive();
		}

		internal void Attach(Component c, bool activate)
		{
			c.gameObjectValue = this;
			components.Add(c);
			if (activate && activeInHierarchy && c is MonoBehaviour) World.Activate((MonoBehaviour)c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			EmptySerializedLists(c);
			Attach(c, true);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelf) return;
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in World.AllActiveObjects())
			{
				if (go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == path[i];
				}
				if (match) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that was never defined gives an empty array here, while Unity throws a
			// UnityException for it.
			return World.AllActiveObjects().Where(go => go.tag == tag).ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				MethodInfo m = World.FindMethod(mb.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
				IEnumerator routine = result as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
