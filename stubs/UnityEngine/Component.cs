// Stand-in for Component, Behaviour and Transform/RectTransform: the hierarchy, Find of a child
// (inactive ones too) by name or path, local position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectValue;

		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && gameObject != null && gameObject.activeInHierarchy && mb.awoken)
				{
					if (value) World.CallIfPresent(mb, "OnEnable");
					else World.CallIfPresent(mb, "OnDisable");
				}
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentValue;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return parentValue; } set { SetParent(value, true); } }

		public Transform root { get { Transform t = this; while (t.parentValue != null) t = t.parentValue; return t; } }

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 position
		{
			// World position here scales by the parent's lossyScale but ignores the parent's
			// rotation, while Unity also rotates the offset by every parent's rotation.
			get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
			set { localPosition = parentValue == null ? value : Vector3.Divide(value - parentValue.position, parentValue.lossyScale); }
		}

		public Vector3 lossyScale { get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); } }

		/// <summary>
		/// Rotation is only localRotation in this stub, so parents never add to it, while Unity
		/// gives the world rotation combined from the root down.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public void Rotate(float x, float y, float z) { localRotation = Quaternion.Euler(localRotation.eulerAngles + new Vector3(x, y, z)); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			SetParentInternal(p);
			if (p == null) World.AddRoot(gameObject);
			if (worldPositionStays) position = world;
			gameObject.RefreshActive();
		}

		internal void SetParentInternal(Transform p)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			else World.RemoveRoot(gameObject);
			parentValue = p;
			if (p != null) p.children.Add(this);
		}

		/// <summary>A direct child by name, or a path "a/b" below this one; inactive children count.</summary>
		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				cur = cur.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (cur == null) return null;
			}
			return cur;
		}
	}

	public class RectTransform : Transform
	{
		internal Vector2 offsetMinValue, offsetMaxValue;
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		/// <summary>
		/// offsetMin and offsetMax are kept apart in this stub and never change sizeDelta or
		/// anchoredPosition, while in Unity setting them moves and resizes the rectangle.
		/// </summary>
		public Vector2 offsetMin { get { return offsetMinValue; } set { offsetMinValue = value; } }
		public Vector2 offsetMax { get { return offsetMaxValue; } set { offsetMaxValue = value; } }
	}
}
