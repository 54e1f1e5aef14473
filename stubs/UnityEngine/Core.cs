// Stand-ins for Unity's static services: simulated Time, Random, Debug, Input, Application
// (paths and reachability from settings), Screen, QualitySettings, PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static int frameCount { get { return World.FrameCount; } }

		internal static void Reset() { time = 0; deltaTime = 0; }

		internal static void Advance()
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			// deltaTime here is a fixed 1/fps, 60 fps when targetFrameRate is not above zero, so
			// each frame adds 1/60 s; Unity measures the real time between frames.
			deltaTime = 1f / fps;
			if (World.FrameCount > 1) time += deltaTime;
		}
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed of 0 makes every run give the same numbers unless InitState is called,
		/// while Unity seeds its generator differently at each start.
		/// </summary>
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed) { rng = new System.Random(seed); }

		/// <summary>An int from min up to but not including max (min when max is not above it).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		/// <summary>A float from min to max, both included.</summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { World.Log("Log", Convert.ToString(message)); }
		public static void LogWarning(object message) { World.Log("Warning", Convert.ToString(message)); }
		public static void LogError(object message) { World.Log("Error", Convert.ToString(message)); }
		public static void LogException(Exception e) { World.Log("Exception", e.ToString()); }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Presses a key during the next frame (the start program's "key" command).</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		internal static void Reset() { down.Clear(); }
		internal static void EndFrame() { down.Clear(); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static string persistentDataPath { get; private set; }
		public static string streamingAssetsPath { get { return Setting("UNITY_STREAMING_ASSETS_PATH", Path.Combine(ProjectFolder, "StreamingAssets")); } }
		public static string dataPath { get { return Setting("UNITY_DATA_PATH", ProjectFolder); } }
		public static string version { get { return Setting("UNITY_APP_VERSION", "1.0.0"); } }
		/// <summary>
		/// The platform is always LinuxPlayer in this stub, whatever machine runs it, while Unity
		/// reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// The language is always ChineseSimplified in this stub, while Unity reports the operating
		/// system's language.
		/// </summary>
		public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }

		/// <summary>Reachable unless the setting UNITY_REACHABILITY (or a test) says "offline".</summary>
		public static NetworkReachability internetReachability
		{
			get { return Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		/// <summary>The stand-in's reachability setting; starts from UNITY_REACHABILITY.</summary>
		public static bool Offline;

		internal static void Reset(string persistentPath)
		{
			targetFrameRate = -1;
			persistentDataPath = persistentPath ?? Setting("UNITY_PERSISTENT_DATA_PATH",
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "daughter-game"));
			Directory.CreateDirectory(persistentDataPath);
			Offline = Setting("UNITY_REACHABILITY", "") == "offline";
		}

		static string Setting(string name, string fallback)
		{
			string value = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? fallback : value;
		}

		static string projectFolder;

		/// <summary>The project's folder (the one holding Resources/ and StreamingAssets/), found upward from the program.</summary>
		public static string ProjectFolder
		{
			get
			{
				if (projectFolder != null) return projectFolder;
				string dir = Setting("UNITY_PROJECT_PATH", AppDomain.CurrentDomain.BaseDirectory);
				for (string d = dir; d != null; d = Path.GetDirectoryName(d))
					if (Directory.Exists(Path.Combine(d, "Resources")) && Directory.Exists(Path.Combine(d, "src"))) return projectFolder = d;
				return projectFolder = dir;
			}
		}

		/// <summary>
		/// Quit here only sets World.QuitRequested and writes PlayerPrefs to its file, while Unity
		/// ends the running player.
		/// </summary>
		public static void Quit() { World.QuitRequested = true; PlayerPrefs.Save(); }

		/// <summary>
		/// No browser opens in this stub: the URL is recorded in World.OpenedUrls and logged, while
		/// Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { World.OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }

		[Obsolete]
		public static void LoadLevel(string name) { World.LoadSceneAtEndOfFrame(name); }
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class ScreenCapture
	{
		/// <summary>Nothing is rendered: writes an empty picture file where Unity would write the capture.</summary>
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
		}
	}

	public sealed class PlayerPrefsException : Exception
	{
		public PlayerPrefsException(string message) : base(message) { }
	}

	/// <summary>Keys in memory, written by Save to a file under persistentDataPath that a new process reads.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reset() { values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] parts = line.Split('\t');
					if (parts.Length != 3) continue;
					string key = Unescape(parts[1]), raw = Unescape(parts[2]);
					if (parts[0] == "i") values[key] = int.Parse(raw);
					else if (parts[0] == "f") values[key] = float.Parse(raw, System.Globalization.CultureInfo.InvariantCulture);
					else values[key] = raw;
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string raw = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

}
