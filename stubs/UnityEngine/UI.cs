// Stand-ins for Unity's UI (Graphic, Image, Text, Button, InputField, Slider), UnityEvent with
// persistent (inspector) listeners that Instantiate remaps, the editor's UnityEventTools that wires
// them, EventTrigger (pointer down/up entries), and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal class PersistentCall
		{
			public Object target;
			public MethodInfo method;
			public object[] args;
		}

		internal List<PersistentCall> persistent = new List<PersistentCall>();

		internal UnityEventBase CloneRemapped(Dictionary<Object, Object> map)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (PersistentCall call in persistent)
			{
				Object target;
				if (!map.TryGetValue(call.target, out target)) target = call.target;
				copy.persistent.Add(new PersistentCall { target = target, method = call.method, args = call.args });
			}
			return copy;
		}

		protected void InvokePersistent(object[] dynamicArgs)
		{
			foreach (PersistentCall call in persistent.ToList())
			{
				if (call.target == null) continue;
				World.Call(call.method, call.target, call.args ?? dynamicArgs);
			}
		}

	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			InvokePersistent(null);
			foreach (UnityAction a in listeners.ToList()) a();
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0)
		{
			InvokePersistent(new object[] { arg0 });
			foreach (UnityAction<T0> a in listeners.ToList()) a(arg0);
		}
	}
}

namespace UnityEditor.Events
{
	/// <summary>What the inspector does when a handler is set on an event: a persistent listener
	/// on a component, kept (and remapped) when the object is instantiated.</summary>
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent ev, UnityAction call) { Add(ev, call, null); }
		public static void AddPersistentListener<T0>(UnityEvent<T0> ev, UnityAction<T0> call) { Add(ev, call, null); }
		public static void AddVoidPersistentListener(UnityEventBase ev, UnityAction call) { Add(ev, call, new object[0]); }
		public static void AddIntPersistentListener(UnityEventBase ev, UnityAction<int> call, int argument) { Add(ev, call, new object[] { argument }); }

		static void Add(UnityEventBase ev, Delegate call, object[] args)
		{
			UnityEngine.Object target = call.Target as UnityEngine.Object;
			if (target == null) throw new ArgumentException("A persistent listener needs a method of a component");
			ev.persistent.Add(new UnityEventBase.PersistentCall { target = target, method = call.Method, args = args });
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }

	/// <summary>
	/// Only two of Unity's many trigger types exist in this stub.
	/// </summary>
	public enum EventTriggerType { PointerDown, PointerUp }

	/// <summary>Runs the callbacks of its entries when the pointer goes down or up on its object.</summary>
	public class EventTrigger : MonoBehaviour
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }

		public List<Entry> triggers = new List<Entry>();

		public void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
		public void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }

		void Run(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers.ToList()) if (entry.eventID == id) entry.callback.Invoke(eventData);
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
		/// <summary>
		/// Does nothing in this stub. Unity's Image.SetNativeSize resizes the RectTransform to the
		/// sprite's native pixel size.
		/// </summary>
		public void SetNativeSize() { }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	/// <summary>
	/// This Button has no pointer handling, so onClick runs only when invoked directly. Unity's
	/// Button invokes it on a pointer click while interactable.
	/// </summary>
	public class Button : Selectable
	{
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public class ButtonClickedEvent : UnityEvent { }
	}

	public class InputField : Selectable
	{
		string value = "";
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public Text textComponent { get; set; }

		public string text
		{
			get { return value; }
			set
			{
				string v = value ?? "";
				if (this.value == v) return;
				this.value = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}

		public class OnChangeEvent : UnityEvent<string> { }
	}

	public class Slider : Selectable
	{
		float current;
		/// <summary>
		/// Changing minValue or maxValue leaves the current value as it is in this stub. Unity's
		/// Slider clamps value again when either bound changes.
		/// </summary>
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (current == v) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}

		public class SliderEvent : UnityEvent<float> { }
	}

}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>Loads at the end of the frame: what DontDestroyOnLoad keeps stays, the rest goes.</summary>
		public static void LoadScene(string sceneName) { World.LoadSceneAtEndOfFrame(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = World.ActiveScene }; }
	}
}

namespace UnityEngine.Networking
{
	internal static class NamespaceOnly { }
}
