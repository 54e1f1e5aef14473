/*
 * Drives the game's shop through the test harness. Each test starts a new device, loads the title
 * and main scenes, seeds the game data and opens one shop window. It then clicks through purchases
 * and checks money, gems, the item bag, unlocked backgrounds and costumes, and what is still there
 * after a restart. The helpers share one order: OpenShop runs first, Yes confirms whichever dialog
 * is open, and Reload restarts the same device so saved values can be read back. Each test except
 * the offline one ends by asserting that the harness recorded no errors.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
	/// <summary>The room (after the day's login bonus) with the given data, the shop menu open, and one of its windows.</summary>
	static string OpenShop(Action<GameData> before, string window)
	{
		// The device id is returned so Reload can later restart this same saved state.
		string device = Game.NewDevice();
		Game.Load("Title");
		Game.Load("GameMain");
		Game.Wait(0.1f);
		// The seed runs after GameMain has loaded and waited, and before the shop is opened.
		before(Game.Data);
		Game.Click("btnShop");
		Game.Click(window);
		Game.Wait(0.5f);
		return device;
	}

	/// <summary>
	/// Waits after confirming so the purchase it triggers has run before anything is asserted.
	/// </summary>
	static void Yes() { Game.Click("YesButton"); Game.Wait(0.2f); }

	static string Text(string name) { return Program.Active<Text>(name).text; }

	static string Art(string name) { return Program.Active<Image>(name).sprite.name; }

	static GameData Reload(string device)
	{
		// Title is loaded after the restart so the data comes from the device's save rather than
		// from memory.
		Game.Restart(device);
		Game.Load("Title");
		return Game.Data;
	}

	[Fact]
	public void GoldItemIsBoughtIntoTheBagAndSaved()
	{
		string device = OpenShop(d => d.money = 1800, "btnItemShop");
		Game.Click("KakinItem_7/btnBuy");
		Assert.Contains("是否用金币购买\r\n【回复药】", Text("BuyAlert(Clone)/Text"));
		Yes();
		Assert.False(Game.Find("BuyAlert(Clone)"));
		// Starting at 1800 gold, one purchase leaves 1000, so this row costs 800; the second
		// purchase below leaves 200, which the reload checks.
		Assert.Equal(1000, Game.Data.money);
		Assert.Equal(26, ((SaveData.MyItemData)Game.Data.itemList[0]).itemDetail.item_cd);
		Game.Click("KakinItem_7/btnBuy");
		Yes();
		// the same row twice: two bag items, each with its own number
		Assert.Equal(2, Game.Data.itemList.Cast<SaveData.MyItemData>().Select(i => i.itemNo).Distinct().Count());
		GameData saved = Reload(device);
		Assert.Equal(200, saved.money);
		Assert.Equal(2, saved.itemList.Count);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ShopPicksGoldOrGemPriceAndRefusesShortMoneyShortGemsAndAFullBag()
	{
		// With maxCarry at 0 the bag is expected to count as full, and 100 gold and 20 gems are
		// both below the prices tried next.
		OpenShop(d => { d.money = 100; d.crystal = 20; d.maxCarry = 0; }, "btnItemShop");
		// Row 0 is priced in gems (40) and row 1 in gold (20000); the pay icon shows which
		// currency the price uses.
		Assert.Equal("40", Text("KakinItem_0/price"));
		Assert.Equal("Kakin/icon_crystal", Art("KakinItem_0/imgPayIcon"));
		Assert.Equal("20000", Text("KakinItem_1/price"));
		Assert.Equal("Kakin/icon_gold", Art("KakinItem_1/imgPayIcon"));

		Game.Click("KakinItem_7/btnBuy");
		Assert.Equal("金钱不足", Text("ShortageAlert(Clone)/Text"));
		Game.Click("OKButton");
		Game.Wait(0.2f);
		Game.Click("KakinItem_12/btnBuy");
		Assert.Equal("道具已满。", Text("ShortageAlert(Clone)/Text"));
		Game.Click("OKButton");
		// Row 0 costs 40 gems against 20 held, so confirming opens the gem shop instead of buying,
		// and no currency or item changes.
		Game.Click("KakinItem_0/btnBuy");
		Yes();
		Assert.True(Game.Find("CrystalShopWindow"));
		Assert.Equal(100, Game.Data.money);
		Assert.Equal(20, Game.Data.crystal);
		Assert.Empty(Game.Data.itemList);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void GoldBuysAGemAndAdRemovalShowsTheRestartNoticeAndClosesTheShop()
	{
		// 20000 gold pays exactly for row 1, leaving 0; the 40 gems plus the bought one make 41,
		// which then pays row 0's 40 and leaves 1.
		OpenShop(d => { d.money = 20000; d.crystal = 40; }, "btnItemShop");
		Game.Click("KakinItem_1/btnBuy");
		Yes();
		Assert.Equal(0, Game.Data.money);
		Assert.Equal(41, Game.Data.crystal);
		Assert.Contains("toastMessage \"宝石＋１\"", Game.Screen);
		Assert.Empty(Game.Data.itemList);

		Game.Click("KakinItem_0/btnBuy");
		Assert.Contains("是否用宝石来换", Text("BuyAlert(Clone)/Text"));
		Yes();
		Assert.Equal(1, Game.Data.crystal);
		// The flag is read with a default of 0, so a 1 shows the ad removal was stored.
		Assert.Equal(1, PlayerPrefs.GetInt("koukokuflg", 0));
		Assert.True(Game.Find("KoukokuRestartWindow(Clone)"));
		Assert.False(Game.Find("KakinSelectWindow"));
		Assert.False(Game.Find("KakinShopWindow"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ReformBuysABackgroundForThirtyGemsSetsItAndAsksForGemsWhenShort()
	{
		// 35 gems covers one 30-gem background and leaves 5, which is short of a second.
		string device = OpenShop(d => d.crystal = 35, "btnReform");
		Transform bg2 = Game.Find("btnBg2").transform;
		Assert.Equal("30", bg2.Find("lock/crystalnum").GetComponent<Text>().text);
		Game.Click("btnBg2");
		Assert.Equal("Kakin/kakinRoom_button_buy", Art("btnDecide"));
		Game.Click("btnDecide");
		Yes();
		Assert.Equal(5, Game.Data.crystal);
		Assert.True(Game.Data.reformAry[2]);
		// Buying removes the lock child, and the decide button switches from the buy art to the
		// change art.
		Assert.Null(bg2.Find("lock"));
		Assert.Equal("Kakin/kakinRoom_button_change", Art("btnDecide"));
		Game.Click("btnDecide");
		Assert.Contains("房间背景换成\r\n【哥特风】", Text("KakinReformAlert(Clone)/Text"));
		Yes();
		Assert.Equal("Event/BackGround/event_bg_home_2", Art("MainBg"));

		// With 5 gems left, deciding on background 3 skips the reform prompt, and the confirmation
		// clicked next leads to the gem shop.
		Game.Click("btnBg3");
		Game.Click("btnDecide");
		Assert.False(Game.Find("KakinReformAlert(Clone)"));
		Yes();
		Assert.True(Game.Find("CrystalShopWindow"));
		Assert.Equal(5, Game.Data.crystal);
		GameData saved = Reload(device);
		Assert.Equal(2, saved.reformNo);
		Assert.True(saved.reformAry[2]);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ClothesAreBoughtWithGemsAndSetOnTheDaughter()
	{
		// 25 gems pays the 20-gem costume with 5 left.
		string device = OpenShop(d => d.crystal = 25, "btnClothes");
		Assert.Equal(9, Game.Find("scrollPlace").transform.childCount);
		Game.Click("BgSelectSet_1/costumeBtn");
		Game.Wait(0.6f);
		Assert.Equal("20", Text("priceSet/crystalNum"));
		Game.Click("btnDecide");
		Assert.Contains("【哥特萝莉】", Text("KakinClothesAlert(Clone)/Text"));
		Yes();
		Assert.Equal(5, Game.Data.crystal);
		Assert.True(Game.Data.costumeAry[1]);
		Assert.Null(Game.Find("BgSelectSet_1").transform.Find("lock_place"));
		// A decide on the now-owned costume puts it on the character.
		Game.Click("btnDecide");
		Yes();
		Assert.Equal("body/chara0body_1", Game.Find("CharactorSet").transform.Find("chara/CharactorBody").GetComponent<Image>().sprite.name);
		// the costume's downloaded body, when there is one, is what she wears
		string download = Path.Combine(device, "streaming", "download");
		Directory.CreateDirectory(download);
		File.WriteAllBytes(Path.Combine(download, "chara0body_1.png"), new byte[1]);
		// Pointing the streaming assets path at the device folder makes the one-byte file the
		// downloaded body; finally resets it so later tests use the default path.
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.GetDirectoryName(download));
		try { Game.Click("btnDecide"); Yes(); }
		finally { Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null); }
		Assert.Equal("chara0body_1.png", Game.Find("CharactorSet").transform.Find("chara/CharactorBody").GetComponent<Image>().sprite.name);
		Assert.Equal(1, Reload(device).costumeNo);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void UsedEventMaterialsLowerTheClothesPriceAndAFullSetIsFree()
	{
		OpenShop(d => {
			d.crystal = 20;
			ItemController items = Game.Find("GameData").GetComponent<ItemController>();
			// Loots three of item 81 and one each of 82 and 83, passing cd - 1 to GetItemData.
			foreach (int cd in new[] { 81, 81, 81, 82, 83 }) items.LootItemToBag(new SaveData.MyItemData { itemDetail = items.GetItemData(cd - 1) });
			d.useEventMaterial[1] = new[] { 0, 2, 1 };
			d.useEventMaterial[2] = new[] { 3, 3, 3 };
		}, "btnClothes");
		Game.Click("BgSelectSet_2/costumeBtn");
		Game.Wait(0.6f);
		// The price falls by 5 gems per material used: 30 with 3 of 9 used, 5 with 8, 0 with all
		// 9.
		Assert.Equal("30", Text("priceSet/crystalNum"));
		Assert.Equal("圣诞节", Text("ClothMaterialPopup/eventName"));
		// Three clicks take the first material from 0 to 3 and one click each raises the others to
		// 3 and 2, using every looted item, so the bag ends empty.
		for (int i = 0; i < 3; i++) Game.Click("btnPlus0");
		Game.Click("btnPlus1");
		Game.Click("btnPlus2");
		Assert.Equal(new[] { 3, 3, 2 }, Game.Data.useEventMaterial[1]);
		// A material at its full count hides its plus button.
		Assert.False(Game.Find("btnPlus0"));
		Assert.Equal("2/3", Text("material2/neceNum"));
		// 8 of the 9 materials: not below 0
		Assert.Equal("5", Text("priceSet/crystalNum"));
		Assert.Empty(Game.Data.itemList);
		Game.Click("btnDecide");
		Yes();
		// 20 gems minus the 5-gem price leaves 15.
		Assert.Equal(15, Game.Data.crystal);

		Game.Click("BgSelectSet_3/costumeBtn");
		Game.Wait(0.6f);
		// The set whose materials are all used costs 0 and shows the complete mark, so buying it
		// leaves the gems at 15.
		Assert.Equal("0", Text("priceSet/crystalNum"));
		Assert.True(Game.Find("comp"));
		Game.Click("btnDecide");
		Yes();
		Assert.True(Game.Data.costumeAry[3]);
		Assert.Equal(15, Game.Data.crystal);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void GemShopShowsStorePricesStaysUnpaidAndGivesHourlyVideoGems()
	{
		// a fresh process: the shop keeps its store connection in a static
		typeof(CrystalShop).GetField("m_StoreController", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		string device = OpenShop(d => d.crystal = 0, "btnCrystalShop");
		Assert.Equal("¥6", Text("btnCrystal0/price"));
		Assert.Equal("¥648", Text("btnCrystal5/price"));
		Assert.False(Game.Find("LoadFilter"));
		// The store does not pay this first purchase, so the failure is logged and no gems are
		// granted.
		Game.Click("btnCrystal0");
		Assert.Contains(World.Logs, l => l.Value.StartsWith("OnPurchaseFailed"));
		Assert.Equal(0, Game.Data.crystal);
		// The store pays the next purchase, and that pack's gems are expected in the save after a
		// restart.
		UnityPurchasing.PayNextPurchase();
		Game.Click("btnCrystal1");
		Assert.Equal(55, Reload(device).crystal);

		OpenShop(d => d.crystal = 0, "btnCrystalShop");
		// The video reward gives 3 gems and hides its button while the countdown runs.
		Game.Click("btnMovieCrystal");
		Assert.Equal(3, Game.Data.crystal);
		Assert.False(Game.Find("btnMovieCrystal"));
		Game.Wait(1.1f);
		// After 1.1 s the countdown reads either 60 minutes 0 seconds or 59 minutes 59 seconds.
		Assert.Matches("剩余(60分钟0|59分钟59)秒", Text("CrystalShopWindow/movieTime"));
		// Well past 3500 s the button is still hidden; RunUntil then lets time run on until it
		// returns.
		Game.Wait(3500f);
		Assert.False(Game.Find("btnMovieCrystal"));
		Assert.True(World.RunUntil(() => Game.Find("btnMovieCrystal"), 300));
		Game.Click("btnTapjoy");
		Assert.Equal(1, Game.Find("AdManager").GetComponent<TapjoyManager>().offerWallsShown);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void OfflineShopShowsTheNetworkPopupWhichClosesTheShop()
	{
		Game.NewDevice();
		Game.Load("Title");
		// Going offline after the title but before GameMain makes the shop open the network popup,
		// and closing it is expected to close the shop selection too.
		Application.Offline = true;
		Game.Load("GameMain");
		Game.Click("btnShop");
		Game.Click("CloseButton");
		Assert.False(Game.Find("KakinSelectWindow"));
		Assert.Empty(Game.Errors);
	}
}
