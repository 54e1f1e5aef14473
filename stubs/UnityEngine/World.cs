// The engine stand-in's own driver (not a Unity API): one world per process with the scene's
// objects, the frame loop (Start, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys
// and scene loads), simulated time, and the registries of scene setups and Resources prefabs that
// the start program fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class World
	{
		static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<List<MonoBehaviour>> awakeBatches = new List<List<MonoBehaviour>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> resourceFactories = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();
		internal static readonly List<WWW> pendingRequests = new List<WWW>();
		static string pendingScene;

		/// <summary>Every line that Debug wrote, with its type ("Log", "Warning", "Error", "Exception").</summary>
		public static readonly List<KeyValuePair<string, string>> Logs = new List<KeyValuePair<string, string>>();
		/// <summary>Where Debug lines go as they are written (the start program prints them).</summary>
		public static Action<string, string> LogHandler;
		public static int FrameCount { get; private set; }
		public static string ActiveScene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		/// <summary>The URLs that Application.OpenURL was asked to open.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();

		class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float time;
		}

		/// <summary>A clean world: no objects, time 0, the given folder as persistentDataPath, a seeded Random.</summary>
		public static void Reset(string persistentDataPath, int seed)
		{
			foreach (GameObject go in roots.ToList()) MarkDestroyed(go);
			roots.Clear();
			awakeBatches.Clear();
			coroutines.Clear();
			invokes.Clear();
			timedDestroys.Clear();
			pendingDestroys.Clear();
			resourceCache.Clear();
			pendingRequests.Clear();
			pendingScene = null;
			ActiveScene = null;
			Logs.Clear();
			OpenedUrls.Clear();
			FrameCount = 0;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Application.Reset(persistentDataPath);
			PlayerPrefs.Reset();
			Random.InitState(seed);
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>What Resources.Load gives for a path that names a prefab or asset built in code.</summary>
		public static void RegisterResource(string path, Func<Object> factory) { resourceFactories[path] = factory; }

		internal static Object LoadRegistered(string path)
		{
			Func<Object> factory;
			if (!resourceFactories.TryGetValue(path, out factory)) return null;
			Object obj;
			if (!resourceCache.TryGetValue(path, out obj) || obj == null) resourceCache[path] = obj = factory();
			return obj;
		}

		/// <summary>A prefab: a template that Find does not see and that gets no Awake until it is instantiated.</summary>
		public static GameObject NewPrefab(string name)
		{
			return new GameObject(name, false) { isTemplate = true };
		}

		public static void LoadSceneNow(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been set up in this build.");
				return;
			}
			foreach (GameObject go in roots.ToList()) if (!go.keptOnLoad) DestroyNow(go);
			ActiveScene = name;
			BeginAwakeBatch();
			try { build(); }
			finally { EndAwakeBatch(); }
		}

		internal static void LoadSceneAtEndOfFrame(string name) { pendingScene = name; }

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
		internal static bool IsRoot(GameObject go) { return roots.Contains(go); }

		public static IEnumerable<GameObject> AllActiveObjects()
		{
			List<GameObject> result = new List<GameObject>();
			foreach (GameObject root in roots.ToList()) Walk(root, result, true);
			return result;
		}

		static void Walk(GameObject go, List<GameObject> result, bool activeOnly)
		{
			if (go.destroyed || (activeOnly && !go.activeSelf)) return;
			result.Add(go);
			foreach (Transform child in go.transform.children.ToList()) Walk(child.gameObject, result, activeOnly);
		}

		internal static void BeginAwakeBatch() { awakeBatches.Add(new List<MonoBehaviour>()); }

		internal static void EndAwakeBatch()
		{
			List<MonoBehaviour> batch = awakeBatches[awakeBatches.Count - 1];
			awakeBatches.RemoveAt(awakeBatches.Count - 1);
			foreach (MonoBehaviour mb in batch)
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) DoActivate(mb);
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (awakeBatches.Count > 0) awakeBatches[awakeBatches.Count - 1].Add(mb);
			else DoActivate(mb);
		}

		static void DoActivate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Guard(mb, "Awake");
				if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			}
			if (mb.enabled) Guard(mb, "OnEnable");
		}

		static void Guard(MonoBehaviour mb, string method)
		{
			try { CallIfPresent(mb, method); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		/// <summary>A method by name as Unity finds it: private or public, declared here or inherited.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + (arg == null ? "" : "/1");
			MethodInfo found;
			if (methodCache.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)
					&& (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && arg == null)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			methodCache[key] = found;
			return found;
		}

		internal static object CallIfPresent(MonoBehaviour mb, string method)
		{
			MethodInfo m = FindMethod(mb.GetType(), method, null);
			if (m == null || m.GetParameters().Length != 0) return null;
			object result = Call(m, mb, null);
			IEnumerator routine = result as IEnumerator;
			if (routine != null && method == "Start") mb.StartCoroutine(routine);
			return result;
		}

		/// <summary>Invokes by reflection and throws the method's own exception, not the wrapper.</summary>
		internal static object Call(MethodInfo m, object target, object[] args)
		{
			if (args == null && m.GetParameters().Length == 1) args = new object[] { null };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(Coroutine c)
		{
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.waitFor = null;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { Finish(c); return; }
			object current = c.routine.Current;
			c.resumeFrame = FrameCount + 1;
			if (current is WaitForSeconds) c.resumeTime = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is Coroutine) c.waitFor = current;
			else if (current is IEnumerator && !(current is CustomYieldInstruction))
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Finish(c); return; }
				Coroutine child = StartCoroutine(new Coroutine(c.owner, (IEnumerator)current, null));
				c.waitFor = child;
			}
			else if (current is CustomYieldInstruction) c.waitFor = current;
			if (c.waitFor is Coroutine && ((Coroutine)c.waitFor).done) c.waitFor = null;
		}

		static void Finish(Coroutine c)
		{
			if (c.done) return;
			c.done = true;
			coroutines.Remove(c);
			foreach (Coroutine parent in coroutines.ToList())
				if (parent.waitFor == c && !parent.done && !parent.owner.destroyed) Step(parent);
		}

		static bool Ready(Coroutine c)
		{
			if (c.waitFor is Coroutine) return ((Coroutine)c.waitFor).done;
			if (c.waitFor is CustomYieldInstruction) return !((CustomYieldInstruction)c.waitFor).keepWaiting;
			return FrameCount >= c.resumeFrame && Time.time >= c.resumeTime - 1e-5f;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner == (object)owner && which(c)) { c.done = true; coroutines.Remove(c); }
		}

		// ---- invoke ----

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new PendingInvoke { target = target, method = method, time = Time.time + time });
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
			if (t > 0) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		/// <summary>
		/// Destroying a behaviour or object here calls only OnDestroy, with no OnDisable first.
		/// Unity calls OnDisable before OnDestroy on an enabled behaviour of an active object.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				CallOnDestroy(go);
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				else RemoveRoot(go);
				MarkDestroyed(go);
			}
			else if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					try { CallIfPresent(mb, "OnDestroy"); } catch (Exception e) { Debug.LogException(e); }
				}
				comp.gameObject.components.Remove(comp);
				Forget(comp);
			}
			else obj.destroyed = true;
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken)
				{
					try { CallIfPresent(mb, "OnDestroy"); } catch (Exception e) { Debug.LogException(e); }
				}
			}
			foreach (Transform child in go.transform.children.ToList()) CallOnDestroy(child.gameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) Forget(c);
			foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			coroutines.RemoveAll(co => co.owner == (object)c);
			invokes.RemoveAll(i => i.target == (object)c);
		}

		// ---- the frame ----

		/// <summary>Runs one frame of 1/targetFrameRate seconds.</summary>
		public static void Frame()
		{
			FrameCount++;
			Time.Advance();
			// Each request in flight is waited on for up to 30 seconds before any script runs, so
			// a download normally finishes within one frame. In Unity it runs across frames.
			WWW.WaitForPending(pendingRequests);

			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started || !Alive(mb)) continue;
				mb.started = true;
				Guard(mb, "Start");
			}
			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Alive(mb)) Guard(mb, "Update");

			foreach (PendingInvoke inv in invokes.Where(i => i.time <= Time.time + 1e-5f).ToList())
			{
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				invokes.Remove(inv);
				MethodInfo m = FindMethod(inv.target.GetType(), inv.method, null);
				if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called."); continue; }
				try
				{
					IEnumerator r = Call(m, inv.target, null) as IEnumerator;
					if (r != null) inv.target.StartCoroutine(r);
				}
				catch (Exception e) { Debug.LogException(e); }
			}

			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (Ready(c)) Step(c);
			}

			foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Alive(mb)) Guard(mb, "LateUpdate");

			foreach (KeyValuePair<Object, float> d in timedDestroys.Where(d => d.Value <= Time.time + 1e-5f).ToList())
			{
				timedDestroys.Remove(d);
				if (!pendingDestroys.Contains(d.Key)) pendingDestroys.Add(d.Key);
			}
			EndOfFrame();
		}

		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllActiveObjects())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void EndOfFrame()
		{
			while (pendingDestroys.Count > 0)
			{
				Object obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(obj);
			}
			Input.EndFrame();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
			}
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void RunFor(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time + 1e-5f < end && !QuitRequested) Frame();
		}

		/// <summary>Runs frames until the condition holds or the game time limit has passed; true when it holds.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			float end = Time.time + maxSeconds;
			while (!condition())
			{
				if (Time.time >= end || QuitRequested) return false;
				Frame();
			}
			return true;
		}

		internal static void Log(string type, string message)
		{
			Logs.Add(new KeyValuePair<string, string>(type, message));
			if (LogHandler != null) LogHandler(type, message);
		}
	}
}
