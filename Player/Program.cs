using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The console player: loads Title, runs frames, prints the Debug lines, and reads commands, one a
/// line: click NAME, type NAME TEXT, slide NAME VALUE, hold NAME SECONDS, key CODE, wait SECONDS, show,
/// quit. NAME may be PARENT/NAME (one row of a list) or NAME#N (the N-th active object of that name).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		World.LogHandler = (type, message) => Console.WriteLine(type == "Log" ? message : type + ": " + message);
		int seed;
		if (!int.TryParse(Environment.GetEnvironmentVariable("UNITY_RANDOM_SEED"), out seed)) seed = Environment.TickCount;
		World.Reset(null, seed);
		Scenes.Register();
		World.LoadSceneNow("Title");
		World.Frame();

		string line;
		while (!World.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try { Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		PlayerPrefs.Save();
		return 0;
	}

	static void Run(string line)
	{
		string[] parts = line.Split(new[] { ' ' }, 3);
		string command = parts[0];
		string name = parts.Length > 1 ? parts[1] : "";
		switch (command)
		{
			case "click":
				Button button = Active<Button>(name);
				if (button.enabled && button.interactable) button.onClick.Invoke();
				else Console.WriteLine(name + " is not enabled");
				World.Frame();
				break;
			case "type":
				Active<InputField>(name).text = parts.Length > 2 ? parts[2] : "";
				World.Frame();
				break;
			case "slide":
				Active<Slider>(name).value = float.Parse(parts[2], CultureInfo.InvariantCulture);
				World.Frame();
				break;
			case "hold":
				Hold(name, float.Parse(parts[2], CultureInfo.InvariantCulture));
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name));
				World.Frame();
				break;
			case "wait":
				World.RunFor(float.Parse(name, CultureInfo.InvariantCulture));
				break;
			case "show":
				Console.Write(Show());
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("commands: click NAME, type NAME TEXT, slide NAME VALUE, hold NAME SECONDS, key CODE, wait SECONDS, show, quit");
				break;
		}
	}

	/// <summary>The component on the active object of that name (PARENT/NAME for one row of a list) that is
	/// drawn last (on top), or on the N-th for NAME#N.</summary>
	public static T Active<T>(string name) where T : Component
	{
		int hash = name.LastIndexOf('#'), n;
		if (hash <= 0 || !int.TryParse(name.Substring(hash + 1), out n)) n = 0;
		else name = name.Substring(0, hash);
		string[] path = name.Split('/');
		T[] all = World.AllActiveObjects().Where(go => go.name == path[path.Length - 1]
				&& (path.Length == 1 || go.transform.parent != null && go.transform.parent.name == path[0]))
			.Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
		T found = n == 0 ? all.LastOrDefault() : all.ElementAtOrDefault(n - 1);
		if (found == null) throw new ArgumentException("no active " + typeof(T).Name + " named " + name);
		return found;
	}

	/// <summary>A long press: the pointer goes down on the object NAME, stays for the seconds, and goes up.</summary>
	public static void Hold(string name, float seconds)
	{
		EventTrigger trigger = Active<EventTrigger>(name);
		trigger.OnPointerDown(new PointerEventData());
		World.RunFor(seconds);
		trigger.OnPointerUp(new PointerEventData());
		World.Frame();
	}

	static string Alpha(Graphic g)
	{
		return g.color.a < 1f ? " alpha " + g.color.a.ToString("0.00", CultureInfo.InvariantCulture) : "";
	}

	/// <summary>What the screen shows: the active objects with their z rotations, their texts, the art and fill of
	/// their images, and the sounds that play with their volumes.</summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in World.AllActiveObjects())
		{
			int depth = 0;
			for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
			sb.Append(' ', depth * 2).Append(go.name);
			float z = go.transform.localRotation.eulerAngles.z;
			if (z != 0) sb.Append(" z ").Append(z.ToString("0.#", CultureInfo.InvariantCulture));
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled && text.text.Length > 0) sb.Append(" \"").Append(text.text.Replace("\r", "").Replace("\n", "\\n")).Append('"').Append(Alpha(text));
			Image image = go.GetComponent<Image>();
			if (image != null && image.enabled && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']').Append(Alpha(image));
			if (image != null && image.enabled && image.fillAmount < 1f) sb.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
			InputField field = go.GetComponent<InputField>();
			if (field != null) sb.Append(" {").Append(field.text).Append('}');
			Slider slider = go.GetComponent<Slider>();
			if (slider != null) sb.Append(" <").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture)).Append('>');
			Button button = go.GetComponent<Button>();
			if (button != null && button.enabled && button.interactable) sb.Append(" (button)");
			foreach (AudioSource source in go.GetComponents<AudioSource>())
				if (source.isPlaying) sb.Append(" (plays ").Append(source.clip.name).Append(" volume ").Append(source.volume.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
			sb.Append('\n');
		}
		return sb.ToString();
	}
}
