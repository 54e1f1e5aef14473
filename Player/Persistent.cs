using System;
using UnityEngine;

/// <summary>
/// The objects that live across scenes, made once as the first scene would and kept by
/// DontDestroyOnLoad: GameData (with FileController, ItemController, LocalizeData), the
/// SoundManager object (with VoiceManager), the analytics object, ServerTime, ClothesManager and
/// PostHttp (the banned-word list, fetched where the game starts).
/// </summary>
public static class Persistent
{
	public static void MakeOnce()
	{
		if (GameObject.Find("GameData") != null) return;

		AddGameData(Ui.Node("GameData", null, "GameData"));

		GameObject sound = Ui.Node("SoundManager", null, "SoundManager");
		SoundManager manager = sound.AddComponent<SoundManager>();
		manager.BGM = Clips("Sound/BGM/", Enum.GetNames(typeof(SoundManager.ENUM_BGM)));
		manager.SE = Clips("Sound/SE/", Enum.GetNames(typeof(SoundManager.ENUM_SE)));
		manager.Voice = new AudioClip[0];
		sound.AddComponent<VoiceManager>();

		Kept<NCMBClass>("NCMBManager").tag = "NCMBManager";
		Kept<GoogleAnalytics>("GoogleAnalytics");
		Kept<ServerTime>("ServerTime");
		Kept<ClothesManager>("ClothesManager");
		Kept<PostHttp>("PostHttp");
	}

	static GameObject Kept<T>(string name) where T : Component
	{
		GameObject go = Ui.Node(name, null);
		go.AddComponent<T>();
		UnityEngine.Object.DontDestroyOnLoad(go);
		return go;
	}

	static AudioClip[] Clips(string folder, string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++) clips[i] = Resources.Load<AudioClip>(folder + names[i]);
		return clips;
	}

	/// <summary>The GameData object's components (also the DebugScene's gameData prefab).</summary>
	public static GameObject AddGameData(GameObject game)
	{
		game.AddComponent<FileController>();
		game.AddComponent<GameData>();
		ItemController items = game.AddComponent<ItemController>();
		items.itemData = Resources.Load<ItemData>("ItemData");
		items.clothEventData = Resources.Load<ClothEventData>("ClothEventData");
		items.clothEventTran = Resources.Load<ClothEventTran>("ClothEventTran");
		game.AddComponent<LocalizeData>();
		return game;
	}
}
