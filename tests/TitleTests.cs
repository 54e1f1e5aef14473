/*
 * Checks the title scene through the same harness: saving and reloading across a restart, the
 * version label and blinking start prompt, the escape-key exit window, resetting the save, the
 * scene changes from the start and debug buttons, and loading an older save whose arrays are short
 * or missing.
 */
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void SavedGameIsLoadedByTheTitleAfterARestart()
	{
		string device = Game.NewDevice();
		Game.Load("Title");
		GameData data = Game.Data;
		// A new device starts with the first-run flag set and 100 money.
		Assert.True(data.saveData.firstFlg);
		Assert.Equal(100, data.money);
		data.money = 4321;
		data.activeGirl.name = "ab";
		// SaveAllData has to run before the restart, or the changed values would not be there to
		// load.
		data.SaveAllData();

		Game.Restart(device);
		Game.Load("Title");
		Assert.Equal(4321, Game.Data.money);
		Assert.Equal("ab", Game.Data.activeGirl.name);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TitleShowsVersionBlinksStartAndOpensOneExitWindow()
	{
		Game.NewDevice();
		Game.Load("Title");
		Assert.Contains("versionTxt \"v" + Application.version + "\"", Game.Screen);
		// After 5.5 s the attention overlay is gone, and two alpha reads 0.5 s apart differ,
		// showing the start image fades.
		Game.Wait(5.5f);
		Assert.False(Game.Find("attentionSet"));
		float first = Game.Find("startImg").GetComponent<UnityEngine.UI.Image>().color.a;
		Game.Wait(0.5f);
		Assert.NotEqual(first, Game.Find("startImg").GetComponent<UnityEngine.UI.Image>().color.a);

		// Two escape presses on separate frames still leave only one exit window.
		Input.PressKey(KeyCode.Escape);
		World.Frame();
		Input.PressKey(KeyCode.Escape);
		World.Frame();
		Assert.Single(GameObject.FindObjectsOfType<ExitWindow>());
		Game.Click("NoButton");
		Assert.False(Game.Find("ExitWindow"));
		Input.PressKey(KeyCode.Escape);
		World.Frame();
		Game.Click("OkButton");
		Assert.True(World.QuitRequested);
	}

	[Fact]
	public void ResetClearsPlayerPrefsAndTheEndMessageCloses()
	{
		Game.NewDevice();
		Game.Load("Title");
		Game.Data.activeGirl.name = "ab";
		Game.Data.SaveAllData();
		// PocketGirl is the key the save is stored under.
		Assert.True(PlayerPrefs.HasKey("PocketGirl"));
		Game.Click("ResetButton");
		Game.Click("NoButton");
		Game.Wait(0.4f);
		Assert.False(Game.Find("TitleResetWindow"));
		Assert.True(PlayerPrefs.HasKey("PocketGirl"));

		Game.Click("ResetButton");
		// Confirming deletes the save key and clears the in-memory name, and the end message is
		// gone within 2.1 s.
		Game.Click("YesButton");
		Assert.False(PlayerPrefs.HasKey("PocketGirl"));
		Assert.Equal("", Game.Data.activeGirl.name);
		Assert.True(Game.Find("TitleResetEndMsg(Clone)"));
		Game.Wait(2.1f);
		Assert.False(Game.Find("TitleResetEndMsg(Clone)"));
		Assert.False(Game.Find("TitleResetWindow"));
	}

	[Fact]
	public void StartLoadsLoadingAndDebugLoadsTheDebugScene()
	{
		Game.NewDevice();
		World.RegisterScene("Loading", () => { });
		World.RegisterScene("DebugScene", () => { });
		Game.Load("Title");
		Game.Click("StartButton");
		Assert.Equal("Loading", World.ActiveScene);
		// GameData stays across the scene change while the title canvas does not.
		Assert.True(Game.Find("GameData"));
		Assert.False(Game.Find("Canvas"));
		Game.Load("Title");
		Game.Click("DebugButton");
		Assert.Equal("DebugScene", World.ActiveScene);
	}

	[Fact]
	public void LoadUpgradesShortSavedArraysAndDefaultsVolumesOnAFirstRun()
	{
		Game.NewDevice();
		SaveData old = new SaveData();
		// Short arrays are grown to ITEM_ALL_COUNT or 100 with their saved entries kept, and a
		// null array is created.
		old.itemCompAry = new bool[3] { true, false, true };
		old.reformAry = new bool[6] { true, false, false, false, false, true };
		old.costumeAry = null;
		old.volumeBgm = 0.9f;
		FileController.Save("PocketGirl", old);
		Game.Load("Title");
		GameData data = Game.Data;
		Assert.Equal(Constant.ITEM_ALL_COUNT, data.itemCompAry.Length);
		Assert.True(data.itemCompAry[2]);
		Assert.Equal(100, data.reformAry.Length);
		Assert.True(data.reformAry[5]);
		Assert.Equal(100, data.costumeAry.Length);
		// With firstVolumeFlg unset the load uses 0.5 instead of the saved 0.9; once it is set,
		// the saved volume is kept.
		Assert.Equal(0.5f, data.volumeBgm);

		old.firstVolumeFlg = true;
		FileController.Save("PocketGirl", old);
		data.Load();
		Assert.Equal(0.9f, data.volumeBgm);
	}
}
