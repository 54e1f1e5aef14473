using UnityEngine;

/// <summary>
/// The shop menu (KakinSelectWindow) that the room's shop button opens: the item shop, reform,
/// clothes and gem shop buttons, and the network-out popup; it builds the windows it opens.
/// </summary>
public static class KakinSelectWindowPrefab
{
	public static GameObject Build()
	{
		GameObject networkOut = NetworkOutWindow();
		GameObject gemShop = CrystalShopWindowPrefab.Build();
		GameObject notEnough = CrystalShopWindowPrefab.NotEnoughCrystalWindow(gemShop);

		GameObject window = Ui.Prefab("KakinSelectWindow");
		KakinSelectWindow select = window.AddComponent<KakinSelectWindow>();
		select.networkOutSet = networkOut;
		select.kakinShopWindowPref = KakinShopWindowPrefab.Build(notEnough, networkOut);
		select.reformWindowPref = KakinReformWindowPrefab.Build(notEnough);
		select.clothesWindowPref = KakinClothesWindowPrefab.Build(notEnough);
		select.crystalShopWindowPref = gemShop;
		Ui.Image("bg", window.transform, "Kakin/kakinSelect_bg");
		Ui.Button("btnItemShop", window.transform, select.OpenKakinShopWindow);
		Ui.Button("btnReform", window.transform, select.OpenKakinReformWindow);
		Ui.Button("btnClothes", window.transform, select.OpenKakinClothesWindow);
		Ui.Button("btnCrystalShop", window.transform, select.OpenKakinWindow);
		return window;
	}

	/// <summary>No network: closing the popup closes the shop.</summary>
	static GameObject NetworkOutWindow()
	{
		GameObject popup = Ui.Prefab("NetworkOutWindow");
		NetworkOutWindow window = popup.AddComponent<NetworkOutWindow>();
		Ui.Text("Text", popup.transform, "没有网络连接。\r\n请连接网络后再试。");
		Ui.Button("CloseButton", popup.transform, window.CloseKakin);
		return popup;
	}
}
