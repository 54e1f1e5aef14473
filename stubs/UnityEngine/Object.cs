// Stand-in for UnityEngine.Object: names, Unity's "fake null" after Destroy, Instantiate with
// the hierarchy cloned and inner references remapped, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other)
		{
			if (other == null) return destroyed;
			return ReferenceEquals(this, other) && !destroyed;
		}

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { World.Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { World.Destroy(obj, t); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Any object in a hierarchy marks its root to be kept here, while Unity warns and
			// keeps nothing when the object is not a root GameObject.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static Object Instantiate(Object original) { return Instantiate(original, null, false); }

		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original.CloneAsset();
			World.BeginAwakeBatch();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root;
			try
			{
				root = CloneTree(source, map);
				root.name = source.name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
				}
				if (parent != null) root.transform.SetParent(parent, worldPositionStays);
				else World.AddRoot(root);
				root.transform.root.gameObject.RefreshActive();
			}
			finally { World.EndAwakeBatch(); }
			return original is GameObject ? (Object)root : map[original];
		}

		internal virtual Object CloneAsset() { return (Object)MemberwiseClone(); }

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelf;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			RectTransform sr = st as RectTransform, cr = ct as RectTransform;
			cr.sizeDelta = sr.sizeDelta; cr.anchoredPosition = sr.anchoredPosition;
			cr.offsetMinValue = sr.offsetMinValue; cr.offsetMaxValue = sr.offsetMaxValue;
			map[st] = ct;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc, false);
				map[c] = cc;
			}
			foreach (Transform child in st.children.ToList())
			{
				GameObject cchild = CloneTree(child.gameObject, map);
				cchild.transform.SetParentInternal(ct);
			}
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The fields Unity serializes: public ones of the game's scripts, all of the engine's own but runtime state.</summary>
		internal static FieldInfo[] SerializedFields(Type t)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(t, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type cur = t; cur != null && cur != typeof(Component) && cur != typeof(Object); cur = cur.BaseType)
			{
				foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool engine = cur.Assembly == typeof(Object).Assembly;
					// Only public fields of the game's types are copied here, while Unity also
					// serializes private fields marked [SerializeField], which therefore keep
					// their constructor values in a clone.
					if (engine || f.IsPublic) list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[t] = fields;
			return fields;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object value = f.GetValue(from);
				bool engineField = f.DeclaringType.Assembly == typeof(Object).Assembly;
				if (!engineField && !IsSerializable(f.FieldType)) continue;
				f.SetValue(to, CloneValue(value, map));
			}
		}

		/// <summary>As Unity's serializer does for a new component: no serialized list or array of the game's fields stays null.</summary>
		internal static void EmptySerializedLists(Component c)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.GetValue(c) != null || !IsSerializable(t)) continue;
				if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Arrays and lists count as serializable whenever their elements do, so nested arrays
			// or lists pass here, while Unity does not serialize jagged arrays or lists of lists.
			if (t.IsArray) return IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			return t.IsValueType || t.IsSerializable || typeof(Events.UnityEventBase).IsAssignableFrom(t);
		}

		internal static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null))
			{
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string) return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CloneValue(src.GetValue(i), map), i);
				return dst;
			}
			if (value is IList && t.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)value) dst.Add(CloneValue(o, map));
				return dst;
			}
			Events.UnityEventBase ev = value as Events.UnityEventBase;
			if (ev != null) return ev.CloneRemapped(map);
			if (t.IsValueType || !t.IsSerializable || value is Delegate) return value;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(copy, CloneValue(f.GetValue(value), map));
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in World.AllActiveObjects())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in World.AllActiveObjects())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}
}
