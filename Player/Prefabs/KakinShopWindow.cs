using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item shop (KakinShopManager with its list KakinShopSet): equipment and other rows with a
/// buy button each, the shortage and buy alerts, the restart notice after the ad removal.
/// </summary>
public static class KakinShopWindowPrefab
{
	public static GameObject Build(GameObject notEnoughCrystalWindow, GameObject networkOut)
	{
		GameObject window = Ui.Prefab("KakinShopWindow");
		KakinShopManager manager = window.AddComponent<KakinShopManager>();
		manager.shortageAlert = Alert("ShortageAlert", false);
		manager.buyAlert = Alert("BuyAlert", true);
		manager.crystalNotEnoughWindow = notEnoughCrystalWindow;
		manager.networkOutSet = networkOut;
		manager.koukokuRestartWindow = KakinSelectWindowPrefab.Notice<KoukokuRestartWindow>("KoukokuRestartWindow", "感谢支持！\r\n重新启动游戏后广告会减少。", w => w.CloseWindow);
		Ui.Image("bg", window.transform, "Kakin/kakinShop_bg");
		Ui.Button("btnReturn", window.transform, manager.ReturnKakinselect);

		KakinShopSet list = Ui.Node("ListBase", window.transform).AddComponent<KakinShopSet>();
		list.itemData = Resources.Load<ItemData>("ItemData");
		list.scrollBase = Ui.Node("Content", list.transform);
		list.iconSprites = new[] { Resources.Load<Sprite>("Kakin/icon_crystal"), Resources.Load<Sprite>("Kakin/icon_gold") };
		list.equipItemList = Row("EquipItem", new[] { "str_num", "int_num", "dex_num", "apl_num", "mrl_num" });
		list.othreItemList = Row("OtherItem", new[] { "description" });
		return window;
	}

	static GameObject Row(string name, string[] texts)
	{
		GameObject row = Ui.Prefab(name);
		row.AddComponent<ShopItemData>();
		KakinProcess process = row.AddComponent<KakinProcess>();
		Ui.Image("icon", row.transform, null);
		Ui.Text("itemName", row.transform, "");
		foreach (string text in texts) Ui.Text(text, row.transform, "");
		Ui.Image("imgPayIcon", row.transform, "Kakin/icon_crystal");
		Ui.Text("price", row.transform, "");
		Ui.Button("btnBuy", row.transform, process.BuyItem);
		return row;
	}

	/// <summary>A message with Yes and No (the buy alert), or with OK alone (the shortage alert).</summary>
	static GameObject Alert(string name, bool ask)
	{
		GameObject popup = Ui.Prefab(name);
		KakinShopAlert alert = popup.AddComponent<KakinShopAlert>();
		alert.text = Ui.Text("Text", popup.transform, "");
		if (ask) Ui.Button("YesButton", popup.transform, alert.BuyKakinItemOK);
		Ui.Button(ask ? "NoButton" : "OKButton", popup.transform, alert.SelectNO);
		return popup;
	}
}
