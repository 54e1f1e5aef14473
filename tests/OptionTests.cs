/*
 * Tests the option window, opened from the room on a fresh device with tutoFlg_adv cleared. Sound
 * is checked on the SoundManager's sources by index. Settings, serial rewards and the reset's new
 * name are checked again after restarting the same device to show they were saved.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionTests
{
	static string OpenOptions()
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		Game.Data.saveData.tutoFlg_adv = false;
		Game.Load("GameMain");
		Game.Click("btnOption");
		return device;
	}

	/// <summary>The SoundManager's sources: BGM, 16 SE, 16 voice.</summary>
	static AudioSource[] Sources { get { return Game.Find("SoundManager").GetComponents<AudioSource>(); } }

	/// <summary>
	/// Source 0 is BGM, 1 to 16 are effects and 17 to 32 are voices. So Playing(0, 1) checks music,
	/// Playing(1, 16) effects and Playing(17, 16) voices.
	/// </summary>
	static bool Playing(int from, int count) { return Sources.Skip(from).Take(count).Any(s => s.isPlaying); }

	static void Slide(string name, float value)
	{
		Program.Active<Slider>(name).value = value;
		World.Frame();
	}

	[Fact]
	public void SwitchesSlidersLinksAndTransferWorkFromTheRoomAndVolumesAreKept()
	{
		string device = OpenOptions();
		Environment.SetEnvironmentVariable("NCMB_DATASTORE_PATH", Path.Combine(device, "store"));
		Assert.True(Playing(0, 1));
		Assert.Contains("btnVoice [Option/switch_off]", Game.Screen);
		Assert.False(Game.Find("voiceSlider"));
		Slide("bgmSlider", 0.8f);
		// The slider sets the BGM source volume at once, and after the restart it is still 0.8.
		Assert.Equal(0.8f, Sources[0].volume);

		Game.Click("btnSound");
		Assert.False(Playing(0, 1));
		Assert.False(Game.Find("bgmSlider"));
		Assert.Contains("btnSound [Option/switch_off]", Game.Screen);
		Game.Click("btnSe");
		Game.Wait(2f);
		Game.Click("btnHelp");
		Game.Click("btnTwitter");
		Game.Click("btnMail");
		Assert.False(Playing(1, 16));
		// The three link buttons open three URLs in turn, so the mail link is the third.
		Assert.Equal(3, World.OpenedUrls.Count);
		Assert.Equal(Constant.URL_MAIL, World.OpenedUrls[2]);

		Game.Click("btnTransfer");
		// The transfer window is placed under the option window. Yes shows a message that contains
		// the stored dbTransferID.
		Assert.Equal("OptionWindow", Game.Find("DataTransferWindow").transform.parent.name);
		Game.Click("YesButton");
		Assert.Contains(Game.Data.dbTransferID, Program.Active<Text>("txtMessage").text);
		Game.Click("CloseButton");

		Game.Click("btnOption");
		Assert.False(Game.Find("OptionWindow"));
		Game.Restart(device);
		Game.Load("Title");
		Game.Load("GameMain");
		Game.Wait(0.5f);
		Assert.False(Playing(0, 1));
		Game.Click("btnOption");
		Assert.Contains("btnSe [Option/switch_off]", Game.Screen);
		Game.Click("btnSound");
		Assert.True(Playing(0, 1));
		Assert.Equal(0.8f, Sources[0].volume);
		Assert.Contains("bgmSlider <0.8>", Game.Screen);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void VoiceIsOffOnAFreshInstallEachVoiceSliderStepIsKeptAndEveryFourthPlays()
	{
		OpenOptions();
		// Every voice slot gets the same test clip, so whichever voice is picked has something to
		// play.
		SoundManager.Instance.Voice = Enumerable.Repeat(Resources.Load<AudioClip>("Sound/Voice/test"), 80).ToArray();
		// Taps the head up to eight times, 4.5 seconds apart, and stops at the first tap that
		// starts a voice source.
		Func<bool> tapsPlayVoice = () => {
			bool played = false;
			for (int i = 0; i < 8 && !played; i++) {
				Game.Click("HeadButton");
				played = Playing(17, 16);
				Game.Wait(4.5f);
			}
			return played;
		};
		Game.Click("btnOption");
		Assert.False(tapsPlayVoice());

		Game.Click("btnOption");
		Game.Click("btnVoice");
		Assert.Contains("btnVoice [Option/switch_on]", Game.Screen);
		// Steps 0.1 to 0.3 store the volume without sound. The fourth step, 0.4, plays a voice.
		Slide("voiceSlider", 0.1f);
		Slide("voiceSlider", 0.2f);
		Slide("voiceSlider", 0.3f);
		Assert.Equal(0.3f, Game.Data.volumeVoice);
		Assert.False(Playing(17, 16));
		Slide("voiceSlider", 0.4f);
		Assert.Equal(0.4f, Game.Data.volumeVoice);
		Assert.True(Playing(17, 16));
		Game.Click("btnOption");
		Game.Wait(2f);
		Assert.True(tapsPlayVoice());
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void SerialCodeGivesItsRewardOnceAndUnknownCodesAreRefused()
	{
		string device = OpenOptions();
		Func<string, string> enter = code => {
			Game.Type("inpCode", code);
			Game.Click("OkButton");
			return Program.Active<Text>("txtMessage").text;
		};
		Game.Click("btnSerial");
		string key = ((SerialData.SerialDataBase)new SerialData().serialCode[0]).key;
		// The first entry of the key grants 10 gems. The same key again gets the already-got
		// message, and an altered key gets the bad-code message; neither grants anything.
		Assert.Contains("10颗宝石", enter(key));
		Assert.Equal(10, Game.Data.crystal);
		Assert.Equal(SerialData.GOTCODE_MESSAGE, enter(key));
		Assert.Equal(SerialData.BADCODE_MESSAGE, enter(key + "x"));
		Assert.Equal(10, Game.Data.crystal);
		Game.Click("CloseButton");
		Assert.False(Game.Find("SerialWindow"));

		Game.Restart(device);
		Game.Load("Title");
		Assert.True(Game.Data.serialGetAry[0]);
		Assert.Equal(10, Game.Data.crystal);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ResetAsksTwiceThenEndsTheDaughterAndGoesToNameEntry()
	{
		string device = OpenOptions();
		Game.Data.activeGirl.name = "小爱";
		// No closes the first prompt. Yes opens a second confirmation, and until that is answered
		// the girl list still has one entry.
		Game.Click("btnReset");
		Game.Click("NoButton");
		Assert.False(Game.Find("ResetWindow"));
		Game.Click("btnReset");
		Game.Click("YesButton");
		Assert.Contains("真的要重置吗", Game.Screen);
		Assert.Single(Game.Data.girlAryData);
		Game.Click("YesButton");
		Assert.Equal("NameMaking", World.ActiveScene);
		// The ended girl stays at index 0 with endFlg set and ending 99. A new active girl is
		// appended at index 1.
		SaveData.GirlsData ended = (SaveData.GirlsData)Game.Data.girlAryData[0];
		Assert.Equal("小爱", ended.name);
		Assert.True(ended.endFlg);
		Assert.Equal(99, ended.ending);
		Assert.Equal(2, Game.Data.girlAryData.Count);
		Assert.Same(Game.Data.activeGirl, Game.Data.girlAryData[1]);
		Game.Type("nameInputField", "小美");
		Game.Click("OkButton");
		Game.Wait(0.5f);
		Assert.Empty(Game.Errors);
		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal("小美", Game.Data.activeGirl.name);
	}
}
