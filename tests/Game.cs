using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as a player does: a clean world, scenes through the start program's setup, buttons, frames.</summary>
public static class Game
{
	/// <summary>A clean world with its own persistentDataPath (a new "device") and a seeded Random.</summary>
	public static string NewDevice(int seed = 1)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Restart(dir, seed);
		return dir;
	}

	/// <summary>The program started again on the same device: the world and its scenes are new (a test's placeholder scenes go), the files stay.</summary>
	public static void Restart(string dir, int seed = 1)
	{
		World.Reset(dir, seed);
		Scenes.Register();
	}

	public static void Load(string scene)
	{
		World.LoadSceneNow(scene);
		World.Frame();
	}

	public static void Click(string name)
	{
		Program.Active<Button>(name).onClick.Invoke();
		World.Frame();
	}

	public static void Type(string name, string text)
	{
		Program.Active<InputField>(name).text = text;
		World.Frame();
	}

	public static void Wait(float seconds) { World.RunFor(seconds); }

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static GameData Data { get { return GameObject.Find("GameData").GetComponent<GameData>(); } }

	public static string Screen { get { return Program.Show(); } }

	/// <summary>The errors and exceptions that Debug wrote.</summary>
	public static string[] Errors
	{
		get { return World.Logs.Where(l => l.Key == "Error" || l.Key == "Exception").Select(l => l.Value).ToArray(); }
	}
}
