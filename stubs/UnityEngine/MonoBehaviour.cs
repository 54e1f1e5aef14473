// Stand-in for MonoBehaviour: coroutines (started by enumerator or by name), Invoke, and the
// lifecycle state that World drives (Awake, OnEnable, Start, Update, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return new Coroutine(this, routine, null) { done = true };
			}
			return World.StartCoroutine(new Coroutine(this, routine, null));
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = World.FindMethod(GetType(), methodName, value);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)World.Call(m, this, m.GetParameters().Length == 0 ? null : new[] { value });
			if (!gameObject.activeInHierarchy) return StartCoroutine(routine);
			return World.StartCoroutine(new Coroutine(this, routine, methodName));
		}

		public void StopCoroutine(string methodName) { World.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { World.StopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) World.StopCoroutines(this, c => c == routine); }

		public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }

		internal void Deactivated()
		{
			if (awoken && enabled) World.CallIfPresent(this, "OnDisable");
			World.StopCoroutines(this, c => true);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		internal object waitFor;
		internal float resumeTime;
		internal int resumeFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
