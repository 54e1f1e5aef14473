/*
 * Tests the album screen's stage, ending, item and history tabs. OpenAlbum makes a new device,
 * clears the adventure tutorial flag and lets the test change the save before GameMain loads. It
 * then opens the album and waits half a second. Clothes replaces the clothes manager's list with
 * rows in the server's comma format and loads one album icon per row, creating the manager when
 * the scene has none. The small helpers read sprites, labels and button state by object path.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests
{
	static string OpenAlbum(Action<GameData> before)
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		Game.Data.saveData.tutoFlg_adv = false;
		before(Game.Data);
		Game.Load("GameMain");
		Game.Click("btnAlbum");
		Game.Wait(0.5f);
		return device;
	}

	static string Art(string path) { return Game.Find(path).GetComponent<Image>().sprite.name; }
	static string Label(string path) { return Game.Find(path).GetComponent<Text>().text; }
	static bool Enabled(string path) { return Game.Find(path).GetComponent<Button>().enabled; }
	/// <summary>
	/// Calls the button's listeners directly rather than going through Game.Click, then runs one
	/// frame so their effects are visible to the next assert.
	/// </summary>
	static void Press(string path) { Game.Find(path).GetComponent<Button>().onClick.Invoke(); World.Frame(); }

	/// <summary>The clothes list as the game server sends it (costumeNo,name,shop icon,album icon,gems,eventNo), with its album icons.</summary>
	static void Clothes(params string[] rows)
	{
		ClothesManager clothes = UnityEngine.Object.FindObjectOfType<ClothesManager>() ?? new GameObject("ClothesManager").AddComponent<ClothesManager>();
		// Disabled so the component's Unity callbacks don't run while the test's list is in place.
		clothes.enabled = false;
		clothes.clothesDataList = rows.Select(r => new ClothesData(r.Split(','))).ToList();
		// albumClothesIconSpr keeps the order of clothesDataList, so icon i belongs to row i.
		clothes.albumClothesIconSpr = clothes.clothesDataList.Select(c => Resources.Load<Sprite>(Constant.CHARACTOR_BODY_PATH + c.costumeIcon_Album)).ToArray();
	}

	[Fact]
	public void StageDetailShowsTheDaughterWithFacesCostumesBackgroundsAndShareAndKeepsLockedOnesShut()
	{
		// Only stage [1,2], reform 2 and costume 1 are unlocked; everything else stays locked, and
		// the lock checks below rely on that.
		string device = OpenAlbum(d => { d.unlockStageData[1, 2] = true; d.reformAry[2] = true; d.costumeAry[1] = true; });
		// Costume 2 has a different event number from the others and stays locked, since
		// costumeAry[2] is not set.
		Clothes("0,默认,clothes_shop_0,clothes_album_0,0,999999", "1,女仆装,clothes_shop_1,clothes_album_1,20,999999", "2,圣诞服,clothes_shop_2,clothes_album_2,30,1");
		Assert.Equal("AlbumStage/album_stage_0", Art("btnStage_0"));
		// Two pages forward reach the 17岁～19岁 age group, which holds stage buttons 7 and 8.
		Game.Click("btnNextStage");
		Game.Click("btnNextStage");
		Assert.Equal("17岁～19岁", Label("lblAge"));
		// A locked stage uses the _s sprite and a disabled button, while the stage unlocked at
		// [1,2] appears as stage 8.
		Assert.Equal("AlbumStage/album_stage_7_s", Art("btnStage_7"));
		Assert.False(Enabled("btnStage_7"));
		Assert.Equal("AlbumStage/album_stage_8", Art("btnStage_8"));
		Game.Click("btnStage_8");
		Game.Wait(0.5f);
		Assert.Equal("body/chara8body", Art("charaPlace/chara/CharactorBody"));

		// A face button shows that face for about three seconds and disables the other face
		// buttons until the display falls back to face 0.
		Game.Click("btnFace3");
		Assert.Equal("Face/face_8_3", Art("charaPlace/chara/CharactorFace"));
		Assert.False(Enabled("btnFace1"));
		Game.Wait(3.1f);
		Assert.Equal("Face/face_8_0", Art("charaPlace/chara/CharactorFace"));
		Assert.True(Enabled("btnFace1"));

		// Reform 1 carries a lock child and stays disabled; reform 2, unlocked in the setup,
		// switches the background to its numbered home variant.
		Assert.True(Game.Find("btnReform1/lock"));
		Assert.False(Enabled("btnReform1"));
		Assert.Null(Game.Find("btnReform2/lock"));
		Game.Click("btnReform2");
		Assert.Equal("Event/BackGround/event_bg_home_2", Art("AlbumDetailWindow/albumBg"));

		Assert.Equal("body/clothes_album_1", Art("AlbumClothButton_1"));
		Assert.True(Game.Find("AlbumClothButton_2/lock"));
		Assert.False(Enabled("AlbumClothButton_2"));
		// A one-byte file named chara8body_1.png is written under streaming/download. The
		// environment variable points the streaming assets path at its parent for this click only,
		// and the body sprite then takes that file's name.
		string download = Path.Combine(device, "streaming", "download");
		Directory.CreateDirectory(download);
		File.WriteAllBytes(Path.Combine(download, "chara8body_1.png"), new byte[1]);
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", Path.GetDirectoryName(download));
		try { Game.Click("AlbumClothButton_1"); Game.Wait(0.1f); }
		finally { Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH", null); }
		Assert.Equal("chara8body_1.png", Art("charaPlace/chara/CharactorBody"));
		// Costume 0 goes back to the built-in body sprite.
		Game.Click("AlbumClothButton_0");
		Assert.Equal("body/chara8body", Art("charaPlace/chara/CharactorBody"));

		// Sharing hides the face buttons while it runs and brings them back afterwards; the shared
		// text is the first album text followed by the common second text.
		Game.Click("btnShare");
		Assert.False(Game.Find("faceBtns"));
		Game.Wait(1.2f);
		Assert.Equal(Constant.TWTSTRING_ALBUM1 + Constant.TWTSTRING2, SocialConnector.SocialConnector.Shared.Last()[0]);
		Assert.True(Game.Find("faceBtns"));
		Game.Click("btnClose");
		Assert.False(Game.Find("AlbumDetailWindow"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void EndingPagesHintsForFiveGemsAndReplayByTaps()
	{
		// Only ending 16 is unlocked, and 7 gems pay for exactly one five-gem hint: 7 - 5 = 2
		// remain.
		string device = OpenAlbum(d => { d.unlockEndingData[16] = true; d.crystal = 7; });
		Game.Click("tabEnding");
		Game.Wait(0.5f);
		Assert.False(Game.Find("AlbumStageSet(Clone)"));
		Assert.Equal("Album/tab_ending_on", Art("tabEnding"));
		// 1 of 24 is 4.2 %, rounded up.
		Assert.Equal("5", Label("lblEndingComp"));
		// Eight pages hold the 24 endings in uneven groups. Button names are btnEnding_ plus a
		// number, so Substring(10) keeps just the number.
		string[] pages = new string[8];
		for (int page = 0; page < 8; page++)
		{
			if (page > 0) Game.Click("btnNextEnding");
			pages[page] = string.Join(",", Game.Find("endingBtnBase").transform.Cast<Transform>().Select(b => b.name.Substring(10)));
		}
		Assert.Equal(new[] { "0", "1,2,3,4,5", "6,7,8,9,10", "11,12,13,14,15", "16", "17", "18,19,20,21,22", "23" }, pages);
		// The last page has no next button.
		Assert.False(Game.Find("btnNextEnding"));

		Assert.Equal("Album/card_back", Art("btnEnding_23"));
		// Buying the hint for ending 23 spends 5 gems, taking 7 to 2, and swaps the icon to its
		// unlocked sprite; opening it again shows the hint text instead of the buy prompt.
		Game.Click("btnHint");
		Game.Click("btnHintYes");
		Assert.Equal(2, Game.Data.crystal);
		Assert.Equal("Album/hint_unlock", Art("btnEnding_23/btnHint"));
		Assert.False(Game.Find("btnHintYes"));
		Game.Click("btnHintClose");
		Game.Click("btnHint");
		Assert.Equal(Resources.Load<EndingHintData>("EndingHintData").sheets[0].list[23].hint, Label("lblHint"));
		Game.Click("btnHintWindowClose");

		// On the previous page, ending 18's hint needs 5 gems but only 2 remain, so the not-enough
		// window opens, nothing is spent and the hint stays unbought.
		Game.Click("btnPrevEnding");
		Press("btnEnding_18/btnHint");
		Game.Click("btnHintYes");
		Assert.True(Game.Find("NotEnoughCrystalWindow"));
		Assert.Equal(2, Game.Data.crystal);
		Assert.False(Game.Data.endingHint[18]);
		Game.Click("NoButton");

		Game.Click("btnPrevEnding");
		Game.Click("btnPrevEnding");
		// An unlocked ending has no hint button and opens its detail directly.
		Assert.False(Game.Find("btnEnding_16/btnHint"));
		Game.Click("btnEnding_16");
		Assert.Equal("公主", Label("title"));
		Assert.Equal("Ending/ED_16", Art("spriteEnding"));
		Game.Click("btnReplay");
		Assert.Equal("Ending/ED_16", Art("endingBg"));
		// The expected replay pages come from the ending message, with the [娘] tag replaced as
		// shown and split on commas into one page per piece.
		string[] text = Resources.Load<EndingData>("EndingData").sheets[0].list[16].message.Replace("[娘]", "娘").Split(',');
		foreach (string line in text)
		{
			// The first tap starts the page, which has not finished typing until after the 0.1
			// second wait; the second tap moves on to the next page.
			Game.Click("messageBox");
			Assert.NotEqual(line, Label("message"));
			Game.Wait(0.1f);
			Assert.Equal(line, Label("message"));
			Game.Click("messageBox");
		}
		Assert.False(Game.Find("message"));
		Assert.Equal("～公主 END～", Label("endText"));
		// After the last page the end title shows, and about two seconds later the replay set is
		// gone.
		Game.Wait(2.1f);
		Assert.False(Game.Find("AlbumEndingReplaySet"));

		// The spent gems and the bought hint survive a restart.
		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal(2, Game.Data.crystal);
		Assert.True(Game.Data.endingHint[23]);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void FoundItemsOpenTheirDetailAndCompletionRoundsDown()
	{
		// Found items 0 and 100 become buttons btnItem_1 and btnItem_101, so item buttons are
		// numbered from 1.
		OpenAlbum(d => { d.itemCompAry[0] = true; d.itemCompAry[100] = true; });
		Game.Click("tabItems");
		Game.Wait(0.5f);
		// 2 of 102 is 1.96 %, rounded down.
		Assert.Equal("1", Label("lblItemComp"));
		Assert.Equal("Album/card_back", Art("btnItem_2"));
		Assert.False(Enabled("btnItem_2"));
		Game.Click("btnItem_1");
		ItemData.Param sword = Resources.Load<ItemData>("ItemData").sheets[0].list[0];
		Assert.Equal(sword.item_name, Label("nameTxt"));
		Assert.Equal(sword.description, Label("itemTxt"));
		Assert.Equal(Constant.ICON_ITEM_DIR + sword.icon, Art("itemImg"));
		Game.Click("btnClose");
		// Six clicks reach the seventh and last page, which starts at 91; six full pages of 15
		// cover 1 to 90, and the last page holds the remaining 12 buttons, 91 to 102.
		for (int page = 1; page <= 6; page++) Game.Click("btnNextItem");
		Assert.False(Game.Find("btnNextItem"));
		Assert.Equal(Enumerable.Range(91, 12).Select(i => "btnItem_" + i), Game.Find("itemBtnBase").transform.Cast<Transform>().Select(b => b.name));
		Assert.True(Enabled("btnItem_101"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void HistoryPagesTheDaughtersFramesTheChosenOneAndReplaysHerEnding()
	{
		OpenAlbum(d =>
		{
			// Eleven daughters are added to the one the new game holds, 12 in all; index 10 is
			// then renamed and given a full record.
			for (int i = 1; i < 12; i++) d.girlAryData.Add(new SaveData.GirlsData { name = "娘" + i, birthYear = 1300 + i });
			SaveData.GirlsData yuki = (SaveData.GirlsData)d.girlAryData[10];
			yuki.name = "小雪和";
			// These stages lead to the four stage pieces 0, 2, 8 and 11 asserted below, plus
			// ending 16 and the year she ended.
			yuki.step = 11; yuki.stage_1 = 2; yuki.stage_2 = 3; yuki.stage_3 = 1; yuki.ending = 16; yuki.endYear = 1321;
			yuki.height = 152.4f; yuki.appeal = 321;
		});
		Game.Click("tabHistory");
		Game.Wait(0.5f);
		// Tells whether a history row's selection frame is showing.
		Func<string, bool> framed = row => Game.Find(row + "/selectFrame").GetComponent<Image>().enabled;
		Assert.Equal("娘11", Label("charaName"));
		// Rows are paged five at a time from the oldest, so 12 rows leave the first shown page
		// with 12 - 10 = 2 rows, 10 and 11, framed on the newest daughter.
		Assert.Equal(new[] { "historyList_0010", "historyList_0011" }, Game.Find("historyPlace1").transform.Cast<Transform>().Select(r => r.name));
		Assert.True(framed("historyList_0011"));

		// btnMusumeBack chooses the previous daughter and moves the frame with the choice.
		Game.Click("btnMusumeBack");
		Assert.Equal("小雪和", Label("charaName"));
		Assert.Equal("小雪和", Label("historyList_0010/name"));
		Assert.True(framed("historyList_0010"));
		Assert.False(framed("historyList_0011"));
		Assert.Equal(new[] { 0, 2, 8, 11 }.Select(s => Constant.ALBUM_STAGE_FILE + s), Game.Find("musumePlace").transform.Cast<Transform>().Select(p => p.GetComponent<Image>().sprite.name));
		Assert.Equal(Constant.ALBUM_ENDING_FILE + 16, Art("endingPiece(Clone)"));
		Assert.Equal("1321年", Label("musumeAfterText"));

		// The status window shows the history character image for her step of 11, along with her
		// saved height and appeal.
		Game.Click("btnStatus");
		Assert.Equal(Constant.ALBUM_FILE_HISTORY_CHARA + "11", Art("charaImage"));
		Assert.Equal("152.4", Label("txtHeight"));
		Assert.Equal("321", Label("txtApl"));
		Game.Click("btnStatusClose");
		// Tapping the ending piece replays ending 16, with her name filled into the message.
		Game.Click("endingPiece(Clone)");
		Game.Wait(1f);
		Assert.Equal("王子向小雪和求婚了。", Label("message"));

		// The back page holds rows 5 to 9.
		Game.Click("btnHistoryBack");
		Assert.Equal(Enumerable.Range(5, 5).Select(i => "historyList_000" + i), Game.Find("historyPlace2").transform.Cast<Transform>().Select(r => r.name));
		Assert.Equal("娘9", Label("historyList_0009/name"));
		// Tapping a row chooses that daughter directly.
		Game.Click("historyList_0003");
		Assert.Equal("娘3", Label("charaName"));
		Assert.True(framed("historyList_0003"));
		// Four steps back from 3 go to 2, 1, 0 and then wrap to 11, which brings back the page
		// with rows 10 and 11.
		Game.Click("btnMusumeBack");
		Game.Click("btnMusumeBack");
		Game.Click("btnMusumeBack");
		Game.Click("btnMusumeBack");
		Assert.Equal(new[] { "historyList_0010", "historyList_0011" }, Game.Find("historyPlace1").transform.Cast<Transform>().Select(r => r.name));
		Assert.True(framed("historyList_0011"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void RebuildingTheOnlyHistoryPageKeepsTheChosenDaughterFramed()
	{
		// With only the new game's daughter there is one page, and rebuilding it keeps row 0
		// framed.
		OpenAlbum(d => { });
		Game.Click("tabHistory");
		Game.Click("btnHistoryBack");
		Assert.True(Game.Find("historyList_0000/selectFrame").GetComponent<Image>().enabled);
	}
}
