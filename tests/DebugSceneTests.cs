/*
 * Tests the debug start from the title screen. StartFromDebug types field names and values,
 * presses start and waits up to ten seconds for GameMain, then half a second more. The tests check
 * three things: typed values reach the daughter and the save; a debug start resets the room,
 * clothes and adventure state left by an earlier game; and the album's debug button unlocks every
 * album entry.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugSceneTests
{
	static void StartFromDebug(params string[] fields)
	{
		Game.NewDevice();
		Game.Load("Title");
		Game.Click("DebugButton");
		// fields must come in name, value pairs, since i steps by two and reads i + 1.
		for (int i = 0; i < fields.Length; i += 2) Game.Type(fields[i], fields[i + 1]);
		Game.Click("StartButton");
		World.RunUntil(() => World.ActiveScene == "GameMain", 10f);
		Game.Wait(0.5f);
	}

	static string Label(string name) { return Game.Find(name).GetComponent<Text>().text; }

	[Fact]
	public void DebugStartOpensTheRoomWithTheTypedDaughterAndNoTutorial()
	{
		StartFromDebug("ifName", "小美", "ifMoney", "4321", "ifAge", "17", "ifHeight", "151.5", "ifStage", "2", "ifStep", "3", "ifCrystal", "77");
		// Stage 2 with step 3 gives stage_2 = 3, unlocks only album stage [1,2] and shows the
		// chara8 body.
		Assert.Equal("小美", Label("girlName"));
		// The typed 4321 and the first login's 500.
		Assert.Equal("4821", Label("money"));
		Assert.Equal("17岁", Label("age"));
		Assert.Equal("77", Label("crystal"));
		Assert.Equal("body/chara8body", Game.Find("CharactorBody").GetComponent<Image>().sprite.name);
		GameData data = Game.Data;
		Assert.Equal(151.5f, data.activeGirl.height);
		Assert.Equal(3, data.activeGirl.stage_2);
		Assert.True(data.unlockStageData[1, 2]);
		// Exactly one flag is set in the whole stage grid.
		Assert.Equal(1, data.unlockStageData.Cast<bool>().Count(b => b));
		Assert.False(data.saveData.tutoFlg_adv);
		Game.Click("btnShop");
		Game.Click("btnReform");
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ADebugStartAfterAGameHasTheNewGamesRoomClothesAndAdventure()
	{
		Game.NewDevice();
		Game.Load("Title");
		GameData data = Game.Data;
		// Leftovers from an earlier game that the debug start must reset: the reform background,
		// the adventure timer text, the costume and the extra year.
		data.reformNo = 2;
		data.costumeNo = 3;
		data.extraGetYear = 1305;
		data.advLastDate = System.DateTime.Now;
		Game.Click("DebugButton");
		Game.Click("StartButton");
		World.RunUntil(() => World.ActiveScene == "GameMain", 10f);
		Game.Wait(0.5f);
		Assert.Equal("Event/BackGround/event_bg_home", Game.Find("MainBg").GetComponent<Image>().sprite.name);
		Assert.Equal("", Label("advTime"));
		Assert.Equal(0, data.costumeNo);
		Assert.Equal(0, data.extraGetYear);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AStageWithoutAStepKeepsTheNewGameAndTheAlbumDebugButtonUnlocksEverything()
	{
		// A stage typed without a step is ignored, so step, stage_2, height 140 and year 1300 keep
		// their new-game values.
		StartFromDebug("ifStage", "2");
		GameData data = Game.Data;
		Assert.Equal(0, data.activeGirl.step);
		Assert.Equal(0, data.activeGirl.stage_2);
		Assert.Equal(140f, data.activeGirl.height);
		Assert.Equal(1300, data.year);
		Assert.DoesNotContain(true, data.unlockStageData.Cast<bool>());

		Game.Click("btnAlbum");
		Game.Click("btnAlbumDebug");
		Assert.DoesNotContain(false, data.unlockStageData.Cast<bool>());
		Assert.DoesNotContain(false, data.unlockEndingData);
		Assert.DoesNotContain(false, data.itemCompAry);
		Assert.DoesNotContain(false, data.costumeAry);
		Assert.DoesNotContain(false, data.reformAry);
		// Closing and reopening the album redraws the ending tab with every ending unlocked,
		// giving 100.
		Game.Click("btnAlbum");
		Game.Click("btnAlbum");
		Game.Click("tabEnding");
		Assert.Equal("100", Label("lblEndingComp"));
		Assert.Empty(Game.Errors);
	}
}
