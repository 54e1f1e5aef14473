/*
 * Tests the room scene: its first display, the login bonus, taps on the daughter, sharing, the
 * review prompt, the clock and the music. EnterRoom makes a fresh device, lets a hook change
 * GameData, then loads Title and GameMain. EnterRoomAgain repeats those loads on an existing
 * device after Restart and waits five seconds. SetLastLogin writes the last-login PlayerPrefs keys
 * and the bonus count, so a test can fake the previous login before restarting.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests
{
	static string EnterRoom(Action<GameData> before = null, int seed = 1)
	{
		string device = Game.NewDevice(seed);
		Game.Load("Title");
		if (before != null) before(Game.Data);
		Game.Load("GameMain");
		return device;
	}

	static string Art(string name) { return Game.Find(name).GetComponent<Image>().sprite.name; }

	static void SetLastLogin(DateTime day, int count)
	{
		PlayerPrefs.SetInt("lastYear", day.Year);
		PlayerPrefs.SetInt("lastMonth", day.Month);
		PlayerPrefs.SetInt("lastDay", day.Day);
		PlayerPrefs.SetInt("lastWeek", (int)day.DayOfWeek);
		PlayerPrefs.SetInt("BonusCount", count);
	}

	[Fact]
	public void RoomShowsTheDaughterAndStatusAndClearsTheFirstRunFlag()
	{
		string device = EnterRoom(d => d.activeGirl.name = "小爱");
		Game.Wait(0.5f);
		string screen = Game.Screen;
		Assert.Contains("[Event/BackGround/event_bg_home]", screen);
		Assert.Contains("[body/chara0body]", screen);
		Assert.Contains("girlName \"小爱\"", screen);
		Assert.Contains("date \"1300年 白羊月(1月)\"", screen);
		Assert.Contains("crystal \"0\"", screen);
		Game.Find("GameManager").GetComponent<GameManager>().ShowToast("你好");
		World.Frame();
		Assert.Contains("toastMessage \"你好\"", Game.Screen);
		Game.Restart(device);
		Game.Load("Title");
		Assert.False(Game.Data.saveData.firstFlg);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void FirstLoginGivesDayOneAndClosingTheBoardFadesTheRoomIn()
	{
		string device = EnterRoom();
		Game.Wait(5f);
		// Five seconds in, the day-one board is up and 600 money is held. A same-day restart later
		// gives no second bonus and no board.
		Assert.Equal(600, Game.Data.money);
		Assert.Equal("LoginBonus/bonus_1", Art("icon"));
		Game.Click("CloseButton");
		Game.Wait(1f);
		Assert.False(Game.Find("LoginBonusSet"));
		Assert.False(Game.Find("StartFilter"));

		Game.Restart(device);
		EnterRoomAgain();
		Assert.Equal(600, Game.Data.money);
		Assert.False(Game.Find("LoginBonusFront(Clone)"));
		Assert.False(Game.Find("StartFilter"));
	}

	static void EnterRoomAgain()
	{
		Game.Load("Title");
		Game.Load("GameMain");
		Game.Wait(5f);
	}

	[Fact]
	public void LoginBonusCountsDaysWithinAWeekAndStartsAgainAfterAWeekOrAGap()
	{
		DateTime today = DateTime.Now.Date, yesterday = today.AddDays(-1);
		// The card's week runs Monday to Sunday: after a Sunday, or a later weekday, a new week begins.
		bool newWeek = yesterday.DayOfWeek == DayOfWeek.Sunday || (today.DayOfWeek < yesterday.DayOfWeek && today.DayOfWeek != DayOfWeek.Sunday);
		string device = EnterRoom();
		SetLastLogin(yesterday, 1);
		PlayerPrefs.Save();
		Game.Restart(device);
		EnterRoomAgain();
		Assert.Equal(newWeek ? 1 : 2, PlayerPrefs.GetInt("BonusCount"));
		// The expected money is 100 plus 1000 on day two, or plus 500 on day one, matching the 600
		// that a first login leaves.
		Assert.Equal(100 + (newWeek ? 500 : 1000), Game.Data.money);

		SetLastLogin(yesterday, 6);
		PlayerPrefs.Save();
		Game.Restart(device);
		EnterRoomAgain();
		// With yesterday as day six, today is day seven, which grants 3 gems. After a new-week
		// reset it is day one again, and no gems are granted.
		Assert.Equal(newWeek ? 0 : 3, Game.Data.crystal);

		SetLastLogin(today.AddDays(-7), 3);
		PlayerPrefs.Save();
		Game.Restart(device);
		EnterRoomAgain();
		// A last login seven days back counts as a gap, so the count starts again at 1.
		Assert.Equal(1, PlayerPrefs.GetInt("BonusCount"));
	}

	[Fact]
	public void TapsChangeTheFaceShowABubbleAndMoveTheHeartByTheRow()
	{
		EnterRoom(d => d.activeGirl.fatigue = 800);
		Game.Wait(1f);
		Assert.Equal("Face/face_0_5", Art("CharactorFace"));
		Game.Click("HeadButton");
		// Finds the tap-sheet row with step 0 and place 0 whose message is the one shown, and
		// expects that row's face.
		CharaTapData.Param row = Resources.Load<CharaTapData>("CharaTapData").sheets[0].list
			.First(p => p.step == 0 && p.place == 0 && p.message == Game.Find("msgText").GetComponent<Text>().text);
		Assert.Equal("Face/face_0_" + row.face, Art("CharactorFace"));
		Game.Wait(3.6f);
		Assert.False(Game.Find("MessageSet"));
		Assert.Equal("Face/face_0_5", Art("CharactorFace"));

		// Each round taps the bust and then the head, waiting 4.1 seconds after each so the
		// previous bubble is gone. With 60 rounds, downs must fall between 27 and 45 and ups
		// between 1 and 33.
		int ups = 0, downs = 0, taps = 60;
		for (int i = 0; i < taps; i++)
		{
			int before = Game.Data.activeGirl.hart;
			Game.Click("BustButton");
			int change = Game.Data.activeGirl.hart - before;
			Assert.True(change == 0 || change == -2);
			if (change < 0) downs++;
			Game.Wait(4.1f);
			before = Game.Data.activeGirl.hart;
			Game.Click("HeadButton");
			string message = Game.Find("msgText").GetComponent<Text>().text;
			int love = Resources.Load<CharaTapData>("CharaTapData").sheets[0].list.First(p => p.message == message).loveflg;
			change = Game.Data.activeGirl.hart - before;
			// A head tap may raise hart by one only for a row with loveflg 1.
			Assert.True(change == 0 || (change == 1 && love == 1));
			if (change > 0) ups++;
			Game.Wait(4.1f);
		}
		Assert.InRange(downs, taps * 45 / 100, taps * 75 / 100);
		Assert.InRange(ups, 1, taps * 55 / 100);
	}

	[Fact]
	public void SheChangesFaceByHerselfOnlyOutsideTheTutorial()
	{
		EnterRoom();
		// On a new device the face stays face_0_0 and no bubble appears for 51 seconds. After
		// tutoFlg_adv is cleared, one appears within 51 seconds.
		Game.Wait(51f);
		Assert.Equal("Face/face_0_0", Art("CharactorFace"));
		Assert.False(Game.Find("MessageSet"));
		Game.Data.saveData.tutoFlg_adv = false;
		Assert.True(World.RunUntil(() => Game.Find("MessageSet"), 51f));
	}

	[Fact]
	public void ShareGivesAGemOnceADay()
	{
		EnterRoom(d => { d.itemCompAry[0] = true; d.unlockEndingData[0] = true; });
		Game.Click("TwitterButton");
		Game.Wait(0.6f);
		// The share's third string must be an existing file path. The gem is given once, so a
		// second share adds none.
		string[] shared = SocialConnector.SocialConnector.Shared.Last();
		Assert.Contains(Constant.TWTSTRING_MAIN2 + "5" + Constant.TWTSTRING_MAIN3, shared[0]);
		Assert.Contains(Constant.TWTSTRING_MAIN4 + "0" + Constant.TWTSTRING_MAIN5, shared[0]);
		Assert.True(System.IO.File.Exists(shared[2]));
		Assert.Equal(1, Game.Data.crystal);
		Assert.False(Game.Find("shareCrystal"));
		Game.Click("TwitterButton");
		Game.Wait(0.6f);
		Assert.Equal(1, Game.Data.crystal);
	}

	[Fact]
	public void ReviewNowGivesFiveGemsOnceAndNeverGivesNone()
	{
		string device = EnterRoom();
		Game.Click("ReviewInfo");
		Game.Click("btnNowReview");
		Game.Wait(1.4f);
		Assert.Equal(5, Game.Data.crystal);
		Assert.False(Game.Find("ReviewInfo"));
		Game.Restart(device);
		EnterRoomAgain();
		// Reviewing now grants 5 gems and saves the review flag. Declining also saves the flag but
		// grants nothing.
		Assert.True(Game.Data.systemData.GetReviewFlg());
		Assert.False(Game.Find("ReviewInfo"));

		EnterRoom();
		Game.Click("ReviewInfo");
		Game.Click("btnNoReview");
		Assert.True(Game.Data.systemData.GetReviewFlg());
		Assert.Equal(0, Game.Data.crystal);
		Assert.False(Game.Find("ReviewInfo"));
	}

	[Fact]
	public void ClockHandsShowTheRealTime()
	{
		EnterRoom();
		DateTime before = DateTime.Now;
		Game.Wait(1f);
		// Times from both sides of the one-second wait are accepted, since the minute may turn
		// during it. The minute hand turns -6 degrees per minute; the hour hand turns -(30 per
		// hour + 0.5 per minute), so 3:30 gives -105.
		DateTime[] now = { before, DateTime.Now };
		Assert.Contains(Game.Find("MinuteHand").transform.localRotation, now.Select(t => Quaternion.Euler(0, 0, -t.Minute * 6)));
		Assert.Contains(Game.Find("HourHand").transform.localRotation, now.Select(t => Quaternion.Euler(0, 0, -(t.Hour * 30 + t.Minute * 0.5f))));
	}

	[Fact]
	public void RoomMusicFollowsTheBgmSwitch()
	{
		EnterRoom();
		AudioSource bgm = Game.Find("SoundManager").GetComponents<AudioSource>()[0];
		Assert.True(bgm.isPlaying);
		Assert.Equal("Sound/BGM/MAIN", bgm.clip.name);
		// With the sound flag at 0 and the BGM stopped, reloading the room leaves the music
		// silent.
		PlayerPrefs.SetInt("pokega_sound_flg", 0);
		SoundManager.Instance.StopBGM();
		Game.Load("GameMain");
		Assert.False(bgm.isPlaying);
	}
}
