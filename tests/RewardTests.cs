/*
 * Tests the adventure charge timer, the reward videos and the rules for adventure drops. EnterRoom
 * uses seed 3 and lets a hook edit GameData before GameMain loads. Charging is read from whether
 * btnAdvTime is enabled. Drops writes ServerTime's private date_time by reflection and then draws
 * 200 items, so the drop rules are checked over a sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests
{
	internal static string EnterRoom(Action<GameData> before)
	{
		string device = Game.NewDevice(3);
		Game.Load("Title");
		before(Game.Data);
		Game.Load("GameMain");
		Game.Wait(0.2f);
		return device;
	}

	internal static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }

	static bool Charging { get { return Game.Find("btnAdvTime").GetComponent<Button>().enabled; } }

	[Fact]
	public void TheAdventureWaitsAnHourUnlessTheRewardVideoIsWatched()
	{
		EnterRoom(d => { d.saveData.tutoFlg_adv = false; d.advLastDate = DateTime.Now.AddMinutes(-30); });
		Assert.True(Charging);
		// With the last adventure 30 minutes back, the countdown starts with 29 minutes.
		Assert.StartsWith("29:", Text("advTime"));
		Game.Click("btnAdventure");
		Assert.Equal(6, Game.Find("AdventureWindow").transform.Cast<Transform>().Count(t => t.name.StartsWith("party")));
		// Picking a party while charging opens no process window, only a not-ready message.
		Game.Click("party1");
		Assert.False(Game.Find("AdventureProcWindow"));
		Assert.Contains("冒险准备中", Game.Screen);

		// Moving advLastDate a full ADV_CHARGE_TIME back ends the charge within one frame.
		Game.Data.advLastDate = DateTime.Now.AddSeconds(-Constant.ADV_CHARGE_TIME);
		World.Frame();
		Assert.False(Charging);
		Assert.True(Game.Data.advAvailableFlg);

		EnterRoom(d => { d.saveData.tutoFlg_adv = false; d.advLastDate = DateTime.Now; });
		// Watching the adventure reward video ends the charge at once, so choosing a party then
		// opens the process window.
		Game.Find("Set_UI").GetComponent<UIManager>().ShowMovieReward_Adventure();
		World.Frame();
		Game.Click("AdvRewardButton");
		Game.Click("OkButton");
		Assert.False(Game.Find("AdvRewardWindow"));
		Assert.False(Game.Find("AdvRewardButton"));
		Assert.False(Charging);
		Game.Click("btnAdventure");
		Game.Click("party1");
		Assert.True(Game.Find("AdventureProcWindow"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheGoldRewardVideoPutsTheShownItemInTheSavedBag()
	{
		string device = EnterRoom(d => { });
		Game.Click("GoldRewardButton");
		Game.Click("OkButton");
		Game.Wait(0.2f);
		SaveData.MyItemData item = (SaveData.MyItemData)Game.Data.itemList[0];
		Assert.Equal("\r\n获得♪" + item.itemDetail.item_name, Text("rewardMsg"));
		Assert.Equal(Constant.ICON_ITEM_DIR + item.itemDetail.icon, Game.Find("imgIcon").GetComponent<Image>().sprite.name);
		Game.Click("CloseButton");
		Assert.False(Game.Find("GoldRewardWindow"));
		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal(item.itemDetail.item_cd, ((SaveData.MyItemData)Game.Data.itemList[0]).itemDetail.item_cd);
		Assert.Empty(Game.Errors);
	}

	static List<ItemData.Param> Drops(DateTime day, int stage, int objective)
	{
		// Sets the private field to the given day before drawing, for GetItemForAdventure to use.
		typeof(ServerTime).GetField("date_time", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ServerTime.Instance, day);
		ItemController items = Game.Find("GameData").GetComponent<ItemController>();
		return Enumerable.Range(0, 200).Select(i => items.GetItemForAdventure(stage, objective).itemDetail).ToList();
	}

	[Fact]
	public void DropsFollowTheStageTheObjectiveAndTheEventPeriods()
	{
		EnterRoom(d => { });
		string url = Constant.DATE_TIME_FROM_SERVER_URL;
		// Points the server-time URL at a file URL with no page while drawing, and puts it back
		// after the last draw.
		Constant.DATE_TIME_FROM_SERVER_URL = "file:///no-time-page";
		List<ItemData.Param> hunt = Drops(new DateTime(2027, 6, 1), 2, 0);
		// For objective 0, drops are items of stage 2 and below, or non-rare stage 10 items.
		// Objective 1 allows only stage 2 itself.
		Assert.All(hunt, p => Assert.True(p.drop_stage <= 2 || p.drop_stage == 10 && !p.rare_flg));
		Assert.Contains(hunt, p => p.drop_stage == 0);
		List<ItemData.Param> treasure = Drops(new DateTime(2027, 6, 1), 2, 1);
		Assert.All(treasure, p => Assert.True(p.drop_stage == 2 || p.drop_stage == 10 && !p.rare_flg));
		List<ItemData.Param> christmas = Drops(new DateTime(2027, 12, 25), 0, 1);
		Constant.DATE_TIME_FROM_SERVER_URL = url;
		Assert.Contains(christmas, p => p.rare_flg && p.event_no == 1);
		Assert.DoesNotContain(hunt.Concat(treasure), p => p.rare_flg);
		// On the christmas day, event 1 rares appear, and event 1 items outnumber event 2 items
		// more than three to one.
		Assert.True(christmas.Count(p => p.event_no == 1) > 3 * christmas.Count(p => p.event_no == 2));
	}
}
