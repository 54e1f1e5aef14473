using System;
using UnityEngine;

/// <summary>
/// The objects that live across scenes, made once as the first scene would and kept by
/// DontDestroyOnLoad: GameData (with FileController, ItemController, LocalizeData), the
/// SoundManager object (with VoiceManager), the analytics object and ServerTime.
/// </summary>
public static class Persistent
{
	public static void MakeOnce()
	{
		if (GameObject.Find("GameData") != null) return;

		GameObject game = Ui.Node("GameData", null, "GameData");
		game.AddComponent<FileController>();
		game.AddComponent<GameData>();
		ItemController items = game.AddComponent<ItemController>();
		items.itemData = Resources.Load<ItemData>("ItemData");
		items.clothEventData = Resources.Load<ClothEventData>("ClothEventData");
		items.clothEventTran = Resources.Load<ClothEventTran>("ClothEventTran");
		game.AddComponent<LocalizeData>();

		GameObject sound = Ui.Node("SoundManager", null, "SoundManager");
		SoundManager manager = sound.AddComponent<SoundManager>();
		manager.BGM = Clips("Sound/BGM/", Enum.GetNames(typeof(SoundManager.ENUM_BGM)));
		manager.SE = Clips("Sound/SE/", Enum.GetNames(typeof(SoundManager.ENUM_SE)));
		manager.Voice = new AudioClip[0];
		sound.AddComponent<VoiceManager>();

		GameObject ncmb = Ui.Node("NCMBManager", null, "NCMBManager");
		ncmb.AddComponent<NCMBClass>();
		UnityEngine.Object.DontDestroyOnLoad(ncmb);

		GameObject serverTime = Ui.Node("ServerTime", null);
		serverTime.AddComponent<ServerTime>();
		UnityEngine.Object.DontDestroyOnLoad(serverTime);

		GameObject analytics = Ui.Node("GoogleAnalytics", null);
		analytics.AddComponent<GoogleAnalytics>();
		UnityEngine.Object.DontDestroyOnLoad(analytics);
	}

	static AudioClip[] Clips(string folder, string[] names)
	{
		AudioClip[] clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++) clips[i] = Resources.Load<AudioClip>(folder + names[i]);
		return clips;
	}
}
