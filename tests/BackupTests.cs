/*
 * Tests moving a save between devices through the transfer window, backed by a local datastore
 * folder that an environment variable selects. Backup gives a new device a named daughter and
 * saves, sets money to 4321, builds the transfer window under an OptionWindow object and confirms
 * the upload. The manager's result flags report how an upload or restore ended. Restore fills the
 * ID and code fields on the current device and returns the message shown.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BackupTests
{
	/// <summary>Device A with a named daughter and money backs up from the transfer window, made as Options makes it,
	/// to the datastore folder "store" (or "file": a file, so the folder can't be reached).</summary>
	static string Backup(string store)
	{
		string device = Game.NewDevice();
		// The empty file named file lets a caller pass file as the store, giving a path that is a
		// file rather than a folder.
		File.WriteAllText(Path.Combine(device, "file"), "");
		Environment.SetEnvironmentVariable("NCMB_DATASTORE_PATH", Path.Combine(device, store));
		Game.Load("Title");
		Game.Data.activeGirl.name = "ab";
		Game.Data.SaveAllData();
		Game.Data.money = 4321;
		GameObject options = new GameObject("OptionWindow");
		options.transform.SetParent(Game.Find("Canvas").transform, false);
		UnityEngine.Object.Instantiate(DataTransferWindowPrefab.Build(), options.transform, false);
		World.Frame();
		Game.Click("YesButton");
		return device;
	}

	static NCMBClass Ncmb { get { return GameObject.FindGameObjectWithTag("NCMBManager").GetComponent<NCMBClass>(); } }

	static string Restore(string id, string code)
	{
		Game.Click("RestoreButton");
		Game.Type("inpID", id);
		Game.Type("inpCD", code);
		Game.Click("TransferButton");
		return Program.Active<Text>("txtMessage").text;
	}

	[Fact]
	public void BackupOnOneDeviceRestoresOnAnother()
	{
		Backup("store");
		string id = Game.Data.dbTransferID, code = Game.Data.dbTransferCode;
		// The ID is ten digits and the code is ten lowercase letters or digits; flag 2 follows a
		// successful upload, while AFailedUploadShowsTheFailureText sees 9.
		Assert.Matches("^[0-9]{10}$", id);
		Assert.Matches("^[0-9a-z]{10}$", code);
		Assert.Equal(2, Ncmb.backupResultFlg);
		string shown = Program.Active<Text>("txtMessage").text;
		Assert.Contains(id, shown);
		Assert.Contains(code, shown);
		Assert.True(Game.Find("btnsStep2"));

		Game.NewDevice(2);
		Game.Load("Title");
		// The second device starts with 100 money, so seeing 4321 afterwards proves the restore
		// took effect.
		Assert.Equal(100, Game.Data.money);
		// Spaces around the ID and code must not stop the match.
		Assert.Contains("成功", Restore(" " + id, code + " "));
		Assert.Equal(2, Ncmb.restoreResultFlg);
		Game.Click("CloseButton");
		Game.Wait(0.1f);
		Assert.False(Game.Find("RestoreWindow"));
		Assert.Equal(4321, Game.Data.money);
		Assert.Equal("ab", Game.Data.activeGirl.name);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void RestoreFailuresShowTheFailureTextAndKeepTheSave()
	{
		string store = Path.Combine(Backup("store"), "store");
		string id = Game.Data.dbTransferID, code = Game.Data.dbTransferCode;
		Game.NewDevice(2);
		Game.Load("Title");
		Game.Wait(0.5f);
		Game.Data.SaveAllData();
		string save = PlayerPrefs.GetString("PocketGirl");

		Assert.Contains("失敗", Restore(id, code == "0000000000" ? "1111111111" : "0000000000"));
		// The restore flag is 3 for a wrong code, 9 when a record file in the store cannot be
		// read, and 8 when the store path cannot be opened.
		Assert.Equal(3, Ncmb.restoreResultFlg);
		Game.Click("CloseButton");
		Assert.False(Game.Find("RestoreWindow"));
		// A failed restore stays on the title scene.
		Assert.Equal("Title", World.ActiveScene);

		File.WriteAllText(Path.Combine(store, "TransferData", "broken"), "not a record");
		Assert.Contains("失敗", Restore(id, code));
		Assert.Equal(9, Ncmb.restoreResultFlg);
		Game.Click("CloseButton");

		Environment.SetEnvironmentVariable("NCMB_DATASTORE_PATH", Path.Combine(store, "TransferData", "broken", "x"));
		Assert.Contains("失敗", Restore(id, code));
		Assert.Equal(8, Ncmb.restoreResultFlg);
		// None of the three failures may change the save stored under that key.
		Assert.Equal(save, PlayerPrefs.GetString("PocketGirl"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void AFailedUploadShowsTheFailureText()
	{
		Backup("file");
		// With the store pointing at a file, the upload fails with flag 9, and the window still
		// moves to step 2 to show the message.
		Assert.Equal(9, Ncmb.backupResultFlg);
		Assert.Contains("失敗", Program.Active<Text>("txtMessage").text);
		Assert.True(Game.Find("btnsStep2"));
		Assert.False(Game.Find("btnsStep1"));
	}
}
