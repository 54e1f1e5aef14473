/*
 * Drives the adventure flow end to end through the UI. A test enters the room with a prepared
 * daughter, opens the adventure window and picks a party. PlayCards then clicks face-down cards
 * until the result window appears. The result component's numbers are checked against the screen
 * and, after closing, against the saved daughter, money, items and party list. Parties flattens
 * the party list into one string, so a reroll shows up as a changed string. The second test covers
 * the tutorial run, after which the adventure stays available.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdventureTests
{
	/// <summary>
	/// Returns the sprite name on the named object's Image; PlayCards uses the _back suffix of this
	/// name to find a face-down card.
	/// </summary>
	static string Art(string name) { return Game.Find(name).GetComponent<Image>().sprite.name; }

	/// <summary>Picks the first face-down card whenever the cards wait, until the result window; returns the start texts seen.</summary>
	static List<string> PlayCards()
	{
		List<string> starts = new List<string>();
		GameObject last = null;
		// Each pass waits up to 10 seconds for either the card prompt or the result window. The
		// loop ends when that wait times out or when the result window is up, so a stalled flow
		// ends the loop instead of hanging it.
		while (World.RunUntil(() => Game.Find("SelectCardMsg") || Game.Find("AdventureResultWindow"), 10f) && !Game.Find("AdventureResultWindow"))
		{
			// Only card1 to card12 are searched, and First throws if none of them is face down
			// while the prompt is showing.
			Game.Click(Enumerable.Range(1, 12).Select(i => "card" + i).First(c => Art(c).EndsWith("_back")));
			GameObject text = Game.Find("AdvStartText(Clone)");
			// A start text is recorded only when it is a new instance, so one text that stays up
			// over several passes counts once; starts ends with one entry per card set.
			if (text && text != last) starts.Add(RewardTests.Text((last = text).name));
		}
		World.Frame();
		return starts;
	}

	/// <summary>
	/// Joins each party's name, objective and recruit type, so any change to the list gives a
	/// different string.
	/// </summary>
	static string Parties() { return string.Join(",", Game.Data.saveAdvPartyData.partys.Cast<SaveAdvPartyData.PartyData>().Select(p => p.partyDetail.party_name + p.objective + p.recruit)); }

	[Fact]
	public void AnAdventureFillsTheResultAppliesItWhenClosedAndCharges()
	{
		string device = RewardTests.EnterRoom(d =>
		{
			SaveData.GirlsData g = d.activeGirl;
			d.saveData.tutoFlg_adv = false;
			// Stats start at 990 and fatigue at 950, so the gains applied on close can run into
			// Constant.MAX_STATUS; the asserts below clamp the expected values with Math.Min.
			g.strength = g.intelligence = g.dextality = g.appeal = g.moral = 990;
			g.fatigue = 950;
			// stage 2 step 3
			g.stage_2 = 3;
			g.step = 8;
		});
		// partys[1] is the second party, the one the party2 button picks.
		SaveAdvPartyData.PartyData party = (SaveAdvPartyData.PartyData)Game.Data.saveAdvPartyData.partys[1];
		string parties = Parties();
		Game.Click("btnAdventure");
		string screen = Game.Screen;
		Assert.Contains("partyName \"" + party.partyDetail.party_name + "\"", screen);
		Assert.Contains("objective \"" + party.GetObjectiveString() + "\"", screen);
		Assert.Contains("recruit \"" + party.GetRecruitString() + "\"", screen);
		Game.Click("party2");
		Assert.False(Game.Find("AdventureWindow"));

		List<string> starts = PlayCards();
		// There is one start text per card set, and the boss and treasure counts must equal the
		// first card set's base counts.
		Assert.Equal(Constant.ADV_CARDSET_COUNT, starts.Count);
		Assert.Equal(Constant.ADV_CARDSET_1_BOSS_BASE, starts.Count(s => s == Constant.ADV_ACT_START_MESSAGE_BOSS));
		Assert.Equal(Constant.ADV_CARDSET_1_TREASURE_BASE, starts.Count(s => s == Constant.ADV_ACT_START_MESSAGE_TREASURE));
		AdventureResultData r = Game.Find("AdventureProcWindow").GetComponent<AdventureResultData>();
		Assert.Equal(party.recruit, r.recruitType);
		Assert.Equal(2, r.girlStage);
		Assert.Equal(6, r.battleCount);
		// Every one of the six battles ends in either a win or a loss.
		Assert.Equal(6, r.win + r.lose);
		Assert.InRange(r.items.Count, 1, 3);
		int[] change = { r.changeStr, r.changeInt, r.changeDex, r.changeApl, r.changeMrl };
		// change is indexed by the recruit value in the order Str, Int, Dex, Apl, Mrl, so recruit
		// 0 checks the strength gain, recruit 1 the intelligence gain, and so on.
		Assert.True(change[party.recruit] > 10 && r.changeFat > 50 && r.money > 0);
		screen = Game.Screen;
		Assert.Contains("txtMoney \"" + r.money + "\"", screen);
		Assert.Contains("txtWin \"" + r.win + "\"", screen);
		foreach (SaveData.MyItemData item in r.items) Assert.Contains("itemName \"" + item.itemDetail.item_name + "\"", screen);

		int money = Game.Data.money;
		Game.Click("CloseButton");
		World.Frame();
		Assert.False(Game.Find("AdventureProcWindow"));
		SaveData.GirlsData girl = Game.Data.activeGirl;
		// Each stat is expected to be 990 plus its change, capped at Constant.MAX_STATUS; for
		// example, a strength change of 15 expects min(1005, MAX_STATUS).
		Assert.Equal(new[] { 990 + r.changeStr, 990 + r.changeInt, 990 + r.changeDex, 990 + r.changeApl, 990 + r.changeMrl }.Select(v => Math.Min(v, Constant.MAX_STATUS)),
			new[] { girl.strength, girl.intelligence, girl.dextality, girl.appeal, girl.moral });
		Assert.Equal(Constant.MAX_STATUS, girl.fatigue);
		Assert.Equal(money + r.money, Game.Data.money);
		// This count matches only if the inventory was empty before the adventure.
		Assert.Equal(r.items.Count, Game.Data.itemList.Count);
		Assert.True(Game.Find("btnAdvTime").GetComponent<Button>().enabled);
		Assert.StartsWith("59:", RewardTests.Text("advTime"));
		// Closing a finished adventure rerolls the party list.
		Assert.NotEqual(parties, Parties());
		parties = Parties();

		// Two more rounds follow, each starting from the reward button and its OK; across both
		// rounds, exactly one more interstitial is counted.
		int shown = com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.interstitialsShown;
		for (int i = 0; i < 2; i++)
		{
			Game.Click("AdvRewardButton");
			Game.Click("OkButton");
			Game.Click("btnAdventure");
			Game.Click("party1");
			PlayCards();
			Game.Click("CloseButton");
		}
		Assert.Equal(shown + 1, com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.interstitialsShown);
		Assert.Empty(Game.Errors);

		// After a restart, the capped fatigue, the cleared availability flag and the rerolled
		// parties must all come back from the save.
		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal(Constant.MAX_STATUS, Game.Data.activeGirl.fatigue);
		Assert.False(Game.Data.advAvailableFlg);
		Assert.NotEqual(parties, Parties());
	}

	[Fact]
	public void InTheTutorialTheAdventureDoesNotChargeAndPartiesStayUntilOneEnds()
	{
		// No setup here, unlike the first test, which clears tutoFlg_adv before entering.
		string device = RewardTests.EnterRoom(d => { });
		string parties = Parties();
		Game.Restart(device);
		Game.Load("Title");
		Game.Load("GameMain");
		Game.Wait(0.2f);
		// Restarting and loading again must not reroll the parties.
		Assert.Equal(parties, Parties());
		Game.Click("btnAdventure");
		Game.Click("party1");
		PlayCards();
		Game.Click("CloseButton");
		World.Frame();
		// Closing this run leaves the adventure available, keeps the timer button off and still
		// rerolls the parties.
		Assert.True(Game.Data.advAvailableFlg);
		Assert.False(Game.Find("btnAdvTime").GetComponent<Button>().enabled);
		Assert.NotEqual(parties, Parties());
	}
}
