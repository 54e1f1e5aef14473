/*
 * Tests the item window end to end through the shared Game driver. Each test builds a fresh
 * device, loots chosen item-sheet rows into the bag and enters the room with the window open. It
 * then taps rows, tabs, pagers and alert buttons. Each sheet kind (all, equip, use, other) has its
 * own scroll and pager buttons, found by prefixing the kind to the object name. Checks read both
 * the scene objects and GameData, so every action is followed by a frame or a wait.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests
{
	/// <summary>The room with these item codes in the bag (item numbers 1, 2, ... in order) and the item window open.</summary>
	static void OpenItems(Action<GameData> before, params int[] codes)
	{
		Game.NewDevice();
		Game.Load("Title");
		var rows = Resources.Load<ItemData>("ItemData").sheets[0].list;
		foreach (int cd in codes)
			Game.Find("GameData").GetComponent<ItemController>().LootItemToBag(new SaveData.MyItemData { itemDetail = rows[cd - 1] });
		// The hook runs after looting but before GameMain loads, so any GameData changes are in
		// place when the room and window are built.
		if (before != null) before(Game.Data);
		Game.Load("GameMain");
		Game.Click("btnItem");
		Game.Wait(0.5f);
	}

	static Transform Scroll(string kind) { return Game.Find(kind + "ItemScroll").transform; }

	static string[] Rows(string kind) { return Scroll(kind).Cast<Transform>().Select(r => r.name).ToArray(); }

	static bool Shown(string kind, string pager) { return Game.Find(kind + "ItemScrollBase").transform.Find(pager).gameObject.activeSelf; }

	static void Page(string kind, string pager)
	{
		Game.Find(kind + "ItemScrollBase").transform.Find(pager).GetComponent<Button>().onClick.Invoke();
		World.Frame();
	}

	static bool Marked(int no) { return Scroll("all").Find(no.ToString()).Find("equiped").GetComponent<Image>().enabled; }

	static string Text(string popup) { return Game.Find(popup).transform.Find("Text").GetComponent<Text>().text; }

	static string Toast { get { return Program.Active<Text>("toastMessage").text; } }

	/// <summary>Taps the row, answers the alert with the button and lets it close.</summary>
	static void Answer(int no, string button)
	{
		Game.Click(no.ToString());
		Game.Click(button);
		Game.Wait(0.2f);
	}

	[Fact]
	public void ItemWindowListsTabsPagesEquipsAndTakesOff()
	{
		// Fifteen items on ten-row pages: the all sheet shows 1 to 10, then 11 to 15 after next.
		// Only items 1 to 11 are equipment, so the equip sheet's second page holds just item 11.
		OpenItems(null, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 26, 36, 41, 81);
		Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), Rows("all"));
		Assert.True(Shown("all", "next"));
		Assert.False(Shown("all", "previous"));
		Page("all", "next");
		Assert.Equal(new[] { "11", "12", "13", "14", "15" }, Rows("all"));
		Assert.False(Shown("all", "next"));
		Assert.True(Shown("all", "previous"));
		Page("equip", "next");
		Assert.Equal(new[] { "11" }, Rows("equip"));
		Page("all", "previous");
		Assert.Equal(10, Rows("all").Length);
		Assert.Equal(new[] { "12", "13" }, Rows("use"));
		Assert.Equal(new[] { "14", "15" }, Rows("other"));
		Assert.Equal(1708f, Game.Find("OtherItemSet(Clone)").transform.localPosition.y);
		// an item gained while the window is open shows on its own sheet too
		Game.Data.maxCarry = 20;
		Game.Find("ItemWindow").GetComponent<ItemManager>().GetItem();
		World.Frame();
		// Item 16's type picks the sheet it must join: 0 is equip, 1 is use, and 2 and 3 both go
		// to other.
		int type = ((SaveData.MyItemData)Game.Data.itemList[15]).itemDetail.item_type;
		Assert.Contains("16", Rows(new[] { "equip", "use", "other", "other" }[type]));

		Game.Click("useTab");
		Assert.Equal("Item/tab_use_on", Game.Find("useTab").GetComponent<Image>().sprite.name);
		Assert.Equal("Item/tab_all_off", Game.Find("allTab").GetComponent<Image>().sprite.name);
		Game.Wait(0.5f);
		Assert.Equal(-12f, Game.Find("UseItemSet(Clone)").transform.localPosition.y, 1);

		Game.Click("1");
		Assert.Equal("装备【木剑】嘛？", Text("EquipAlert(Clone)"));
		Game.Click("NoButton");
		Game.Wait(0.2f);
		Assert.False(Game.Find("EquipAlert(Clone)"));
		Assert.False(Marked(1));
		// After the No, the row is tapped again and answered Ok, which marks item 1 and sets
		// itemStr to 10.
		Answer(1, "OkButton");
		Assert.True(Marked(1));
		Assert.Equal(10, Game.Data.activeGirl.itemStr);
		// Equipping item 2 moves the mark off item 1. It replaces the girl's item stats rather
		// than adding to them, so itemStr falls back to 0.
		Answer(2, "OkButton");
		SaveData.GirlsData girl = Game.Data.activeGirl;
		Assert.False(Marked(1));
		Assert.True(Marked(2));
		Assert.Equal(new object[] { 0, 5, 2L, "布衣" }, new object[] { girl.itemStr, girl.itemMoral, girl.equipItemNo, girl.equipItemName });

		// Tapping an equipped row asks to take it off. Ok clears every item stat and the equiped
		// flag of the bag entry at index 1.
		Game.Click("2");
		Assert.Equal("取下【布衣】嘛？", Text("TakeOffAlert(Clone)"));
		Game.Click("OkButton");
		Game.Wait(0.2f);
		Assert.False(Marked(2));
		Assert.Equal(new object[] { 0, 0, 0L, "" }, new object[] { girl.itemStr, girl.itemMoral, girl.equipItemNo, girl.equipItemName });
		Assert.False(((SaveData.MyItemData)Game.Data.itemList[1]).equiped);

		Game.Click("btnItem");
		Game.Wait(0.5f);
		Assert.False(Game.Find("ItemWindow"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void UseItemsAreRefusedAtEachLimitWithItsMessage()
	{
		// Nine use items, numbered 1 to 9 in this order. Each case sets one stat so that the item
		// at the same position must be refused with its own message; the last case needs no
		// change.
		OpenItems(null, 26, 28, 29, 30, 31, 32, 33, 34, 35);
		SaveData.GirlsData girl = Game.Data.activeGirl;
		var cases = new (Action set, string message)[] {
			(() => girl.fatigue = 0, "疲劳度为0的时候【回复药】无法使用。"),
			(() => girl.height = 249, "身高250cm以上的时候【长高牛奶】无法使用。"),
			(() => girl.height = 101, "身高100cm以下的时候【缩小蘑菇】无法使用。"),
			(() => girl.weight = 26, "体重25kg以下的时候【减肥茶】无法使用。"),
			(() => girl.weight = 149, "体重150kg以上的时候【美味蛋糕】无法使用。"),
			(() => girl.bust = 129, "胸围130cm以上的时候【丰胸草】无法使用。"),
			(() => girl.waist = 31, "腰围30cm以下的时候【束腰带】无法使用。"),
			(() => girl.hip = 129, "臀围130cm以上的时候【美臀草】无法使用。"),
			(() => { }, "因为已经可以去冒险了【冒险者的沙漏】无法使用。"),
		};
		for (int i = 0; i < cases.Length; i++)
		{
			cases[i].set();
			Game.Click((i + 1).ToString());
			Assert.Equal(cases[i].message, Text("UnUserAlert"));
			Game.Click("OkButton");
			Assert.False(Game.Find("UnUserAlert"));
		}
		Assert.Equal(9, Game.Data.itemList.Count);

		// Enabling btnAdvTime puts the room in its charging state, in which the hourglass is
		// accepted and advLastDate ends up an hour back.
		Game.Find("Set_UI").GetComponent<UIManager>().btnAdvTime.enabled = true;
		Game.Click("9");
		Assert.Equal("使用【冒险者的沙漏】嘛？", Text("UseAlert(Clone)"));
		Game.Click("OkButton");
		Assert.InRange((DateTime.Now - Game.Data.advLastDate).TotalMinutes, 59.9, 60.1);
		Assert.Equal("可以去冒险了", Toast);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void UsingAnItemAppliesItsEffectsRemovesItAndToastsTheLastEffect()
	{
		// A hand-built use item with three effects, added straight to itemList as number 9
		// alongside the looted items 1 to 3.
		var mixed = new ItemData.Param { item_cd = 25, item_type = 1, item_name = "混合药", description = "", rst_fatigue = -50, height = 1, bug_size = 1 };
		OpenItems(d => { d.activeGirl.fatigue = 250; d.itemList.Add(new SaveData.MyItemData { itemNo = 9, itemDetail = mixed }); }, 26, 36, 33);
		Answer(1, "OkButton");
		Assert.Equal(0, Game.Data.activeGirl.fatigue);
		Assert.Equal("疲劳度300回复", Toast);
		Assert.DoesNotContain("1", Rows("use"));
		Assert.DoesNotContain("1", Rows("all"));
		Answer(2, "OkButton");
		Assert.Equal(15, Game.Data.maxCarry);
		Assert.Equal("背包最大容量+5", Toast);
		Answer(3, "OkButton");
		Assert.Equal(43f, Game.Data.activeGirl.waist);
		Assert.Equal("腰围-2", Toast);
		Game.Data.activeGirl.fatigue = 100;
		// The mixed item lowers fatigue from 100 by 50 and raises height and maxCarry by one each,
		// so maxCarry goes from 15 to 16. The toast shows only the last effect, the carry gain.
		Answer(9, "OkButton");
		Assert.Equal(new object[] { 50, 141f, 16 }, new object[] { Game.Data.activeGirl.fatigue, Game.Data.activeGirl.height, Game.Data.maxCarry });
		Assert.Equal("背包最大容量+1", Toast);
		// Every used item leaves the bag, so all four are gone.
		Assert.Empty(Game.Data.itemList);
		Assert.Empty(Game.Errors);
	}
}
