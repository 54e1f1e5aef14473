/*
 * Drives month-end events through clicks and waits. Room makes a new device with the adventure
 * tutorial cleared, lets the test change the save, loads GameMain and waits five seconds. Page
 * taps a message box and waits two seconds for the text to type out. PageUntil pages until a
 * condition holds and then asserts it. Give adds items by one-based code, looking each one up at
 * code - 1 in the item sheet. The tests cover the tutorial, New Year, birthdays, endings at 21,
 * month-end branches, events from the debug list and the present window.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EventTests
{
	static string Room(Action<GameData> before)
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		Game.Data.saveData.tutoFlg_adv = false;
		before(Game.Data);
		Game.Load("GameMain");
		Game.Wait(5f);
		return device;
	}

	static string Text(string name) { return Game.Find(name).GetComponent<Text>().text; }

	/// <summary>Taps the message box and lets the next page type out.</summary>
	static void Page(string box = "messageBox") { Game.Click(box); Game.Wait(2f); }

	static void PageUntil(Func<bool> done, string box = "messageBox")
	{
		// The cap of 60 pages ends a flow that never reaches the condition, and the assert after
		// the loop then fails.
		for (int i = 0; i < 60 && !done(); i++) Page(box);
		Assert.True(done());
	}

	static void Give(GameData d, params int[] codes)
	{
		foreach (int cd in codes)
			d.itemList.Add(new SaveData.MyItemData { itemNo = cd, itemDetail = Resources.Load<ItemData>("ItemData").sheets[0].list[cd - 1] });
	}

	/// <summary>
	/// The two-second wait lets the month change or the next event open.
	/// </summary>
	static void EndMonth() { Game.Click("btnMonthEnd"); Game.Wait(2f); }

	[Fact]
	public void NewGameRunsTheTutorialToItsEndAndItStaysDone()
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		Game.Load("GameMain");
		// A new game with no setup starts on the tutorial's opening message.
		Game.Wait(2f);
		Assert.StartsWith("欢迎回家", Text("message"));
		EndMonth();
		Assert.Equal(2, Game.Data.month);
		Assert.False(Game.Find("EventWindow"));

		PageUntil(() => Game.Find("schedule_icon_kajiya"), "tutoMessageBox");
		for (int i = 0; i < 3; i++) Page("tutoMessageBox");
		// A 0.3 second hold leaves the icon in place; a one second hold takes it, after which the
		// job list closes and the job's message appears.
		Program.Hold("schedule_icon_kajiya", 0.3f);
		Assert.True(Game.Find("schedule_icon_kajiya"));
		Program.Hold("schedule_icon_kajiya", 1f);
		Assert.False(Game.Find("buttonList_baito"));
		Game.Wait(2f);
		Assert.StartsWith("在铁匠铺打工", Text("message"));

		PageUntil(() => Text("message").Contains("请点击冒险按钮"), "tutoMessageBox");
		Page("tutoMessageBox");
		Assert.Contains("请点击冒险按钮", Text("message"));
		// What AdventureResult does when the adventure closes in the tutorial.
		Transform ui = Game.Find("Set_UI").transform;
		// A fresh tutorial set is moved to story 28 and replaces the current one, so no adventure
		// needs to be played here.
		UnityEngine.Object.Destroy(ui.Find("TutorialSet").gameObject);
		GameObject set = UnityEngine.Object.Instantiate(Game.Find("GameManager").GetComponent<GameManager>().tutorialSetPref);
		set.name = "TutorialSet";
		set.transform.SetParent(ui, false);
		set.GetComponent<TutorialManager>().SetTutorialStoryCount(28);
		Game.Wait(2f);
		Assert.StartsWith("冒险辛苦了", Text("message"));
		// Paging until the set is gone ends the tutorial and clears tutoFlg_adv, and after a
		// restart the tutorial does not return.
		PageUntil(() => !Game.Find("TutorialSet"), "tutoMessageBox");
		Assert.False(Game.Data.saveData.tutoFlg_adv);

		Game.Restart(device);
		Game.Load("Title");
		Game.Load("GameMain");
		Game.Wait(1f);
		Assert.False(Game.Data.saveData.tutoFlg_adv);
		Assert.False(Game.Find("TutorialSet"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void DecemberShowsNewYearThenTimePassesToJanuaryAndIsSaved()
	{
		// Month 12 makes this month end the New Year event; the name is set so it can be found in
		// her lines.
		string device = Room(d => { d.month = 12; d.activeGirl.name = "小爱"; });
		EndMonth();
		Assert.Equal("新年", Text("eventName"));
		Game.Click("messageBox");
		// The first tap shows a flash effect, which is gone by the time the choices appear.
		Assert.True(Game.Find("flash(Clone)"));
		PageUntil(() => Game.Find("choice1"));
		Assert.False(Game.Find("flash(Clone)"));
		Assert.Contains("小爱：", Text("message"));
		Assert.Equal("在家里团聚", Game.Find("choice2").GetComponentInChildren<Text>().text);
		// Choice 1 leads to moral 20 after the +10 shown in the toast, and heart 1.
		Game.Click("choice1");
		Game.Wait(2f);
		Assert.Contains("神殿", Text("message"));
		Page();
		Assert.False(Game.Find("EventWindow"));
		Assert.Equal(20, Game.Data.activeGirl.moral);
		Assert.Equal(1, Game.Data.activeGirl.hart);
		Assert.Contains("道德观】+10", Game.Screen);
		// Ending December rolls the year to 1301 and the age to 13, and both are saved.
		Assert.Contains("date \"1301年 白羊月(1月)\"", Game.Screen);
		Assert.Contains("age \"13岁\"", Game.Screen);
		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal(1301, Game.Data.year);
		Assert.Equal(13, Game.Data.activeGirl.age);
		Assert.Equal(20, Game.Data.activeGirl.moral);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void BirthdayGivesAnItemOrGoldAPageAtATime()
	{
		Room(d => { d.activeGirl.age = 13; Give(d, 41, 42, 43, 44, 45, 46); });
		// Money is set to 600 so that the gold 500 choice is offered and the later gift leaves
		// 100.
		Game.Data.money = 600;
		EndMonth();
		Assert.Equal("生日", Text("eventName"));
		PageUntil(() => Game.Find("BirthEvent"));
		// The three gold choices come before the items on the first page.
		Assert.Equal(new[] { "gold0", "gold100", "gold500", "41", "42" }, Game.Find("listBase").transform.Cast<Transform>().Select(t => t.name));
		Game.Click("btnNextPage");
		Game.Click("btnNextPage");
		Assert.Equal(new[] { "43", "44", "45", "46" }, Game.Find("listBase").transform.Cast<Transform>().Select(t => t.name));
		Game.Click("btnPreviousPage");
		Game.Click("41");
		Assert.Contains("【野花】", Game.Screen);
		Game.Click("YesButton");
		Game.Wait(2f);
		Assert.False(Game.Find("BirthEvent"));
		Assert.Contains("谢谢爸爸", Text("message"));
		Page();
		// One of the six items was given, leaving five; the gift sets strength to 15 and heart to
		// 2, and the month moves on to 2.
		Assert.Equal(5, Game.Data.itemList.Count);
		Assert.Equal(15, Game.Data.activeGirl.strength);
		Assert.Equal(2, Game.Data.activeGirl.hart);
		Assert.Equal(2, Game.Data.month);

		// Again from the event debug list: gold this time, then nothing.
		Game.Click("btnEventDebug");
		// The debug list offers event 17, the birthday, but not event 18.
		Assert.True(Game.Find("17"));
		Assert.False(Game.Find("18"));
		Game.Click("17");
		PageUntil(() => Game.Find("BirthEvent"));
		Game.Click("gold500");
		Assert.Contains("【500G】", Game.Screen);
		Game.Click("YesButton");
		Game.Wait(2f);
		Page();
		// Giving the gold leaves 600 - 500 = 100, and the heart rises from 2 to 7.
		Assert.Equal(100, Game.Data.money);
		Assert.Equal(7, Game.Data.activeGirl.hart);
		Game.Click("btnEventDebug");
		Game.Click("17");
		PageUntil(() => Game.Find("BirthEvent"));
		// With only 100 money the 500 choice is gone, and giving nothing lowers the heart from 7
		// to 4.
		Assert.False(Game.Find("gold500"));
		Game.Click("gold0");
		Game.Click("YesButton");
		Game.Wait(2f);
		Assert.Contains("什么都没有吗", Text("message"));
		Page();
		Assert.Equal(4, Game.Data.activeGirl.hart);

		// The last present item: the room's present button goes off.
		Game.Data.itemList.RemoveRange(0, 4);
		Game.Click("btnEventDebug");
		Game.Click("17");
		PageUntil(() => Game.Find("BirthEvent"));
		Game.Click("46");
		Game.Click("YesButton");
		Assert.False(Game.Find("PresentButton").GetComponent<Button>().enabled);
		Assert.Empty(Game.Errors);
	}

	/// <summary>
	/// Reads each listed ending's text in order, so tests can compare the offered endings.
	/// </summary>
	static string[] Endings() { return Game.Find("scrollBase").transform.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text).ToArray(); }

	[Fact]
	public void AnEndingAt21EndsTheDaughterAndANewOneIsNamed()
	{
		// Age 21 in month 10 with these stats offers the endings checked below, plus a last entry
		// for skipping the special ending.
		string device = Room(d => { d.activeGirl.name = "小爱"; d.activeGirl.age = 21; d.month = 10; d.activeGirl.strength = 600; d.activeGirl.dextality = 600; d.activeGirl.moral = 300; });
		// NameMaking is replaced by a placeholder scene, and Scenes.Register in finally puts the
		// real scenes back for later tests.
		World.RegisterScene("NameMaking", () => Ui.Node("NameMakingPlaceholder", null));
		try
		{
			EndMonth();
			Assert.Equal(new[] { "村民", "骑士", "游侠", "特殊エンディング用イベントを見ない" }, Endings());
			// #n picks the n-th object of that name counting from 1, here the second entry, 骑士.
			Game.Click("preEventList(Clone)#2");
			Assert.Contains("【骑士】", Game.Screen);
			Game.Click("YesButton");
			Game.Wait(2f);
			Assert.False(Game.Find("PreEvent"));
			Assert.Equal("骑士", Text("eventName"));
			PageUntil(() => World.ActiveScene == "NameMaking");
			// Ending 1 is unlocked, and the old daughter is saved as ended with ending 1. A new
			// age-12 daughter is born in month 10, so the save then holds two daughters.
			Assert.True(Game.Data.unlockEndingData[1]);
			SaveData.GirlsData old = (SaveData.GirlsData)Game.Data.girlAryData[0];
			Assert.True(old.endFlg);
			Assert.Equal(1, old.ending);
			Assert.Equal(12, Game.Data.activeGirl.age);
			Assert.Equal(10, Game.Data.activeGirl.birthMonth);
			Game.Restart(device);
			Game.Load("Title");
			Assert.True(Game.Data.unlockEndingData[1]);
			Assert.Equal(2, Game.Data.girlAryData.Count);
			Assert.Empty(Game.Errors);
		}
		finally { Scenes.Register(); }
	}

	[Fact]
	public void MonthEndBranches()
	{
		// Birth month at 12: no birthday; a heart of -15 makes the small-event rate 0.
		Room(d => { d.activeGirl.hart = -15; });
		EndMonth();
		Assert.False(Game.Find("EventWindow"));
		Assert.Equal(2, Game.Data.month);
		// Rate 15 + 85: a base small event always.
		Game.Data.activeGirl.hart = 85;
		EndMonth();
		Assert.Contains(Text("eventName"), new[] { "捡到的钱包", "学做饭", "练剑", "图书馆", "武术大会的邀请", "舞会的邀请" });
		UnityEngine.Object.Destroy(Game.Find("EventWindow"));
		Game.Wait(1f);
		Assert.Equal(2, Game.Data.month);
		// Age 21 in the month before her birthday: no event, not even New Year.
		Game.Data.activeGirl.age = 21;
		Game.Data.month = 12;
		EndMonth();
		Assert.False(Game.Find("EventWindow"));
		// The age still moves to 22 even though no event opens.
		Assert.Equal(22, Game.Data.activeGirl.age);

		// 2110: the ending list follows the thresholds and the sign of the morality requirement.
		GameData d2 = Game.Data;
		d2.activeGirl.age = 21;
		d2.month = 10;
		d2.activeGirl.hart = -15;
		d2.activeGirl.moral = -900;
		EndMonth();
		// Heart -15 and moral -900 give 村民 and BAD END.
		Assert.Equal(new[] { "村民", "BAD END", "特殊エンディング用イベントを見ない" }, Endings());
		// An ending chosen then refused, then "don't watch": no ending, the month goes on.
		Game.Click("preEventList(Clone)#2");
		Game.Click("NoButton");
		Game.Click("preEventList(Clone)#3");
		Game.Click("YesButton");
		Game.Wait(2f);
		Assert.False(Game.Find("EventWindow"));
		// No ending was taken, so there is still one daughter and the month went from 10 to 11.
		Assert.Equal(1, Game.Data.girlAryData.Count);
		Assert.Equal(11, Game.Data.month);

		d2.month = 10;
		d2.activeGirl.moral = 500;
		d2.activeGirl.intelligence = 150;
		EndMonth();
		// Moral 500 and intelligence 150 bring 司祭 into the list.
		Assert.Equal(new[] { "村民", "司祭", "特殊エンディング用イベントを見ない" }, Endings());
		UnityEngine.Object.Destroy(Game.Find("PreEvent"));
		Game.Wait(1f);
		// None qualifies: straight on to the month's event check.
		d2.activeGirl.strength = -5;
		EndMonth();
		Assert.False(Game.Find("PreEvent"));
		// The month still advances from 10 to 11 with no list shown.
		Assert.Equal(11, Game.Data.month);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void BattleAndDanceEventsFromTheDebugList()
	{
		// Strength starts at 995 and ends at 1000 after the tournament.
		Room(d => { d.activeGirl.strength = 995; d.activeGirl.dextality = 1000; d.activeGirl.appeal = 1000; });
		Game.Click("btnEventDebug");
		Game.Click("12");
		Assert.Equal("武术大会", Text("eventName"));
		PageUntil(() => Game.Find("EventBattle(Clone)"));
		// The opponent's name comes from Constant.OPPONENT_NAME, and each page shows one round of
		// the 3 - 0 win.
		Assert.Contains(Text("enemyName"), Constant.OPPONENT_NAME);
		Page();
		Assert.Equal("1 - 0", Text("score"));
		PageUntil(() => Text("message").Contains("赢得了比赛"));
		Assert.Equal("3 - 0", Text("score"));
		Page();
		Assert.False(Game.Find("EventWindow"));
		Assert.Equal(1000, Game.Data.activeGirl.strength);
		// Renown reaches 20 after the tournament and 40 after the dance.
		Assert.Equal(20, Game.Data.activeGirl.renown);

		Game.Click("btnEventDebug");
		Game.Click("15");
		PageUntil(() => Game.Find("EventDance(Clone)"));
		Page();
		// The dance total is 10 after the first page and 30 at the end.
		Assert.Equal("10", Text("total"));
		Game.Click("messageBox");
		Game.Wait(0.1f);
		// The arrow blinks only once the page is typed out.
		Assert.Equal(0f, Game.Find("msgArrow").GetComponent<Image>().color.a);
		PageUntil(() => Text("message").Contains("满堂喝彩"));
		Assert.Equal("30", Text("total"));
		Page();
		Assert.Equal(40, Game.Data.activeGirl.renown);
		// Each debug event ended the month, so two events take month 1 to 3.
		Assert.Equal(3, Game.Data.month);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void PresentWindowGivesAnItemAndTheButtonHidesWhenNoneAreLeft()
	{
		// Items 44 and 71 are given, and strength starts at -997 and ends at -999 after the second
		// gift.
		Room(d => { Give(d, 44, 71); d.activeGirl.strength = -997; });
		Assert.True(Game.Find("PresentButton").GetComponent<Image>().enabled);
		Game.Click("PresentButton");
		// #1 is the first present, 【发夹】, which gives appeal +20 and heart +2 and shows face 1.
		Game.Click("PresentItem(Clone)#1");
		Assert.Contains("【发夹】", Game.Screen);
		Game.Click("YesButton");
		Assert.Equal(30, Game.Data.activeGirl.appeal);
		Assert.Equal(5, Game.Data.activeGirl.hart);
		Assert.Contains("toastMessage \"魅力+20 好感度+2\"", Game.Screen);
		Assert.Contains("[Face/face_0_1]", Game.Screen);
		Game.Wait(1f);
		Game.Click("PresentButton");
		// Only one item is left, so the name needs no index.
		Game.Click("PresentItem(Clone)");
		Game.Click("YesButton");
		Assert.Equal(-999, Game.Data.activeGirl.strength);
		Assert.Equal(2, Game.Data.activeGirl.hart);
		// With no items left, the present button's image is turned off.
		Assert.False(Game.Find("PresentButton").GetComponent<Image>().enabled);
		Assert.Empty(Game.Errors);
	}
}
