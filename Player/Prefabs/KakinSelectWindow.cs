using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The shop menu (KakinSelectWindow) that the room's shop button opens: the item shop, reform,
/// clothes and gem shop buttons, and the network-out popup; it builds the windows it opens.
/// </summary>
public static class KakinSelectWindowPrefab
{
	public static GameObject Build()
	{
		GameObject networkOut = Notice<NetworkOutWindow>("NetworkOutWindow", "没有网络连接。\r\n请连接网络后再试。", w => w.CloseKakin);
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

	/// <summary>A popup of one message and a close button (the network-out popup's closes the shop too).</summary>
	public static GameObject Notice<T>(string name, string text, Func<T, UnityAction> close) where T : Component
	{
		GameObject popup = Ui.Prefab(name);
		T window = popup.AddComponent<T>();
		Ui.Text("Text", popup.transform, text);
		Ui.Button("CloseButton", popup.transform, close(window));
		return popup;
	}
}
