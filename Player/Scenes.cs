using UnityEngine;

/// <summary>Registers each scene the scripts load by name, and the prefabs Resources.Load reads.</summary>
public static class Scenes
{
	public static void Register()
	{
		World.RegisterScene("Title", TitleScene.Build);
		World.RegisterScene("GameMain", GameMainScene.Build);
		Chara.Register();
		World.RegisterScene("Loading", LoadingScene.Build);
		World.RegisterScene("Opening", OpeningScene.Build);
		World.RegisterScene("NameMaking", NameMakingScene.Build);
		CrystalShopWindowPrefab.ListProducts();
		World.RegisterResource("Event/Prefabs/flash", EventWindow.Flash);
		World.RegisterScene("DebugScene", DebugScene.Build);
	}
}
