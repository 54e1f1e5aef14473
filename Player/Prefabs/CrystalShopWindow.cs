/*
 * Builds the gem shop window. ListProducts writes the products and prices into
 * UnityPurchasing.Catalog. NotEnoughCrystalWindow wraps an already built shop in a popup whose Yes
 * button leads to it, and the album's hint unlock passes it a fresh Build.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>The gem shop (CrystalShop): six store products, the hourly video gems, the offer wall; and the not-enough-gems popup that opens it.</summary>
public static class CrystalShopWindowPrefab
{
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("CrystalShopWindow");
		CrystalShop shop = window.AddComponent<CrystalShop>();
		Transform w = window.transform;
		Ui.Image("bg", w, "Kakin/crystalShop_bg");
		shop.priceTexts = new UnityEngine.UI.Text[6];
		// Six purchase buttons, matching the six priceTexts slots and the six catalog entries.
		// Button i passes i to OnClickPurchase and holds its price Text.
		for (int i = 0; i < 6; i++)
		{
			Transform button = Ui.Button("btnCrystal" + i, w, shop.OnClickPurchase, i).transform;
			shop.priceTexts[i] = Ui.Text("price", button, "");
		}
		// The video-gem button's GameObject is assigned to both obj and movieCrystalSet.
		shop.obj = shop.movieCrystalSet = Ui.Button("btnMovieCrystal", w, shop.OnClickMovieCrystal).gameObject;
		shop.info = Ui.Text("movieTime", w, "");
		Ui.Button("btnTapjoy", w, shop.OnClickTapjoy);
		Ui.Button("btnClose", w, shop.OnClickClose);
		shop.loadFilter = Ui.Image("LoadFilter", w, "Kakin/load_filter").gameObject;
		Ui.Text("Text", shop.loadFilter.transform, "通信中…");

		shop.crystalRewardWindow = KakinSelectWindowPrefab.Notice<CrystalRewardWindow>("CrystalRewardWindow", "获得了3个宝石！", r => r.OnClickClose);
		return window;
	}

	/// <summary>The store's side: the gem products on sale and their prices (the billing stand-in's catalog).</summary>
	public static void ListProducts()
	{
		// The two arrays are read in parallel: entry i gives the key "crystal_x" plus gems[i] with
		// the price prices[i], for example crystal_x10 with ¥6. The loop runs to gems.Length, so
		// prices must be at least as long.
		string[] gems = { "10", "55", "120", "400", "600", "1400" };
		string[] prices = { "¥6", "¥30", "¥68", "¥198", "¥298", "¥648" };
		for (int i = 0; i < gems.Length; i++) UnityPurchasing.Catalog["crystal_x" + gems[i]] = prices[i];
	}

	public static GameObject NotEnoughCrystalWindow(GameObject gemShop)
	{
		GameObject popup = Ui.Prefab("NotEnoughCrystalWindow");
		NotEnoughCrystalWindow window = popup.AddComponent<NotEnoughCrystalWindow>();
		window.crystalShopWindow = gemShop;
		Ui.Text("Text", popup.transform, "宝石不足。\r\n要去购买宝石吗？");
		Ui.Button("YesButton", popup.transform, window.OnClickYes);
		Ui.Button("NoButton", popup.transform, window.OnClickClose);
		return popup;
	}
}
