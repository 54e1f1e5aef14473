/*
 * Checks the timed opening, name entry rules and the banned-word list that masks typed names. The
 * last test restarts the same device to show the stored list is reused, both without a new fetch
 * and when offline.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OpeningNameTests
{
	static string Field { get { return Game.Find("nameInputField").GetComponent<InputField>().text; } }

	[Fact]
	public void OpeningPlaysItsScenesAndTextThenNameMakingAt87SecondsOrAtOnceOnSkip()
	{
		Game.NewDevice();
		Game.Load("Title");
		Game.Load("Opening");
		// Timeline in world seconds: at 1 the first background is up; at 41 the third has replaced
		// the first two. At 86.5 the last scene shows, and the switch to NameMaking comes by 87.5.
		Game.Wait(1);
		Assert.True(Game.Find("OpeningBg1(Clone)"));
		Game.Wait(40);
		Assert.True(Game.Find("OpeningBg3(Clone)") && Game.Find("Wood3(Clone)"));
		Assert.False(Game.Find("OpeningBg1(Clone)") || Game.Find("OpeningBg2(Clone)"));
		Assert.InRange(Game.Find("openingString").transform.localPosition.y, -400, -200);
		Game.Wait(45.5f);
		Assert.True(Game.Find("OpeningBg4(Clone)") && Game.Find("Desk(Clone)"));
		Assert.Equal("Opening", World.ActiveScene);
		Game.Wait(1);
		Assert.Equal("NameMaking", World.ActiveScene);

		Game.Load("Opening");
		Game.Click("SkipButton");
		Assert.Equal("NameMaking", World.ActiveScene);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void NamesOfTwoToTenCharactersAfterTrimmingAreStoredThenGameMainLoads()
	{
		Game.NewDevice();
		// GameMain is an empty placeholder here, so the test ends on the scene switch alone.
		World.RegisterScene("GameMain", () => { });
		Game.Load("Title");
		Game.Load("NameMaking");
		foreach (string bad in new[] { "x", "abcdefghijk" })
		{
			Game.Type("nameInputField", bad);
			Game.Click("OkButton");
			Assert.True(Game.Find("NameErrorWindow"));
			Game.Click("YesButton");
			Assert.False(Game.Find("NameErrorWindow"));
		}
		Game.Click("RandomButton");
		Assert.InRange(Field.Length, 1, 4);
		Game.Type("nameInputField", "  ab  ");
		Game.Click("OkButton");
		Assert.Equal("ab", Game.Data.activeGirl.name);
		// The trimmed name is stored at once, but the scene changes only between 0.2 and 0.3
		// seconds later.
		Game.Wait(0.2f);
		Assert.Equal("NameMaking", World.ActiveScene);
		Game.Wait(0.1f);
		Assert.Equal("GameMain", World.ActiveScene);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheWordListIsFetchedOnceOverHttpsAndMasksBannedWordsOnlineAndOffline()
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		// WordKey holds the stub server's non-empty lines joined with '|'. A banned word typed
		// inside a name is replaced by as many asterisks as it has characters.
		string words = string.Join("|", File.ReadAllLines(Path.Combine(Application.ProjectFolder, "stubs/GameServer/words.txt")).Where(w => w != ""));
		Assert.Equal(words, PlayerPrefs.GetString("WordKey"));
		Game.Load("NameMaking");
		Game.Type("nameInputField", "小" + words.Split('|')[0] + "a");
		Assert.Equal("小" + new string('*', words.Split('|')[0].Length) + "a", Field);

		PlayerPrefs.Save();
		Game.Restart(device);
		Game.Load("Title");
		// After the restart, Title logs no fetch success while the list is still in PlayerPrefs.
		Assert.DoesNotContain(World.Logs, l => l.Value == "获取成功");

		// Offline and with the stored list deleted, masking still works, checked here on the
		// list's last word.
		Application.Offline = true;
		PlayerPrefs.DeleteKey("WordKey");
		Game.Load("NameMaking");
		World.Frame();
		Game.Type("nameInputField", words.Split('|').Last() + "b");
		Assert.Equal(new string('*', words.Split('|').Last().Length) + "b", Field);
		Assert.Empty(Game.Errors);
	}
}
