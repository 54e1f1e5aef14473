/*
 * Tests the download scene against a stub server tree in the project and against temporary folders
 * reached through file URLs. The list file has one line per file, holding the name and then a
 * checksum. Each downloaded file's MD5 is compared with that checksum, and a finished download
 * sets the DownLoad preference to 1 and shows PUSH START. LoadFrom builds such a server and swaps
 * Constant.DOWNLOAD_SERVER for the run, restoring it in finally so a failing assert can't leave
 * the setting changed. Other tests cover the server clock and the clothes list read from a URL
 * constant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class DownloadTests
{
	static readonly string ServerFiles = Path.Combine(Application.ProjectFolder, "stubs/GameServer/www.gamehost.example/static/game/PocketGirl/download/files");

	/// <summary>
	/// Waits up to 30 seconds for the object and returns false if it never appears.
	/// </summary>
	static bool Shown(string name) { return World.RunUntil(() => Game.Find(name), 30); }

	[Fact]
	public void DownloadFillsTheBarLoadsVoicesThenPushStartGoesToOpeningOrGameMain()
	{
		string device = Game.NewDevice();
		// GameMain is registered as an empty scene, so the jump to it can be checked without
		// building the room.
		World.RegisterScene("GameMain", () => { });
		Game.Load("Title");
		Game.Click("StartButton");
		Assert.True(Shown("PushStart"));
		foreach (string[] entry in File.ReadAllText(Path.Combine(ServerFiles, Constant.DOWNLOAD_INFO_FILE_ZIP)).Split('\n').Select(l => l.Split(',')))
			Assert.Equal(entry[1], BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(Path.Combine(device, entry[0])))).Replace("-", ""));
		Assert.Equal(1, PlayerPrefs.GetInt("DownLoad"));
		Assert.Equal(1f, Game.Find("fill").GetComponent<UnityEngine.UI.Image>().fillAmount);
		// The voice clips must load in the order of Constant.CHARACTOR_VOICE_NAME.
		Assert.Equal(Constant.CHARACTOR_VOICE_NAME, SoundManager.Instance.Voice.Select(clip => Path.GetFileName(clip.name)));
		Game.Click("PushStart");
		// On a first run PUSH START goes to Opening; once firstFlg is cleared it goes to GameMain.
		Assert.Equal("Opening", World.ActiveScene);

		Game.Data.saveData.firstFlg = false;
		Game.Load("Loading");
		Assert.True(Shown("PushStart"));
		Game.Click("PushStart");
		Assert.Equal("GameMain", World.ActiveScene);
		Assert.Empty(Game.Errors);
	}

	/// <summary>Runs Loading on a new device against a download server that is a folder (its base URL file, server check, list and file), none when the list is null; PUSH START shows only when it loads.</summary>
	static string LoadFrom(bool offline, string list, string file = null, bool loads = false)
	{
		string server = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(server);
		if (list != null)
		{
			// The base file holds the folder URL to download from; DOWNLOAD_SERVER points at this
			// file, not at the folder.
			File.WriteAllText(Path.Combine(server, "base"), "file://" + server + "/");
			File.WriteAllText(Path.Combine(server, Constant.SERVER_CHECK), "OK");
			File.WriteAllText(Path.Combine(server, Constant.DOWNLOAD_INFO_FILE_ZIP), list);
		}
		if (file != null) File.WriteAllText(Path.Combine(server, file), "abc");
		string saved = Constant.DOWNLOAD_SERVER;
		Constant.DOWNLOAD_SERVER = "file://" + server + "/base";
		try
		{
			string device = Game.NewDevice();
			Application.Offline = offline;
			Game.Load("Title");
			Game.Load("Loading");
			Game.Wait(5);
			// The cast uses Unity's object truth test, which is true when the object exists.
			Assert.Equal(loads, (bool)Game.Find("PushStart"));
			Assert.Equal(loads ? 1 : 0, PlayerPrefs.GetInt("DownLoad"));
			return device;
		}
		finally { Constant.DOWNLOAD_SERVER = saved; }
	}

	[Fact]
	public void AFileWhoseMd5NeverMatchesOrWhoseNameLeadsOutsideIsRefused()
	{
		// The file's content doesn't match the listed checksum, so loading stops with an error,
		// while the file is still left on disk.
		string device = LoadFrom(false, "a.txt,00000000000000000000000000000000", "a.txt");
		Assert.True(Game.Find("DownLoadError"));
		Assert.Equal("abc", File.ReadAllText(Path.Combine(device, "a.txt")));

		string outside = Guid.NewGuid().ToString("N") + ".txt";
		// A name starting with ../ is refused, and nothing is written beside the device folder.
		device = LoadFrom(false, "../" + outside + ",900150983CD24FB0D6963F7D28E17F72", outside);
		Assert.True(Game.Find("DownLoadError"));
		Assert.False(File.Exists(Path.Combine(device, "..", outside)));

		// a line without a checksum is refused; a list that ends in a newline loads
		LoadFrom(false, "a.txt", "a.txt");
		Assert.True(Game.Find("DownLoadError"));
		device = LoadFrom(false, "a.txt,900150983CD24FB0D6963F7D28E17F72\n", "a.txt", true);
		Assert.Equal("abc", File.ReadAllText(Path.Combine(device, "a.txt")));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void OfflineShowsTheNetworkPopupAndADeadServerTheServerOutPopup()
	{
		// Offline, only the network popup shows. With no list at all, and therefore no server
		// check file, only the server-out popup shows.
		LoadFrom(true, "a.txt,900150983CD24FB0D6963F7D28E17F72", "a.txt");
		Assert.True(Game.Find("NetworkOutSet(Clone)"));
		Assert.False(Game.Find("ServerOut(Clone)"));

		LoadFrom(false, null);
		Assert.True(Game.Find("ServerOut(Clone)"));
		Assert.False(Game.Find("NetworkOutSet(Clone)"));
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void ServerTimeReadsTheServersClock()
	{
		Game.NewDevice();
		Game.Load("Title");
		World.Frame();
		Assert.True(ServerTime.Instance.compFlg);
		// The server clock may be up to 2 seconds ahead of the local clock or up to 60 seconds
		// behind it.
		Assert.InRange((DateTime.Now - ServerTime.Instance.GetDateTime()).TotalSeconds, -2, 60);
		Assert.Equal(DateTime.Today, ServerTime.Instance.GetDate());
	}

	[Fact]
	public void TheServersClothesListReplacesTheSavedOneWhichStaysWhenTheListCannotBeRead()
	{
		string device = Game.NewDevice();
		SaveData old = new SaveData();
		// The save holds one old row and the list URL can't be read, so the saved list stays, with
		// one shop icon.
		old.clothesDataList = new List<ClothesData> { new ClothesData("0,旧,s,a,0,999999".Split(',')) };
		FileController.Save("PocketGirl", old);
		string url = Constant.CLOTHES_DATA_FILE;
		Constant.CLOTHES_DATA_FILE = "file:///nonexistent/clothes_data.txt";
		try { Game.Load("Title"); World.Frame(); }
		finally { Constant.CLOTHES_DATA_FILE = url; }
		Assert.Equal("旧", ClothesManager.Instance.clothesDataList.Single().cosutumeName);
		Assert.Single(ClothesManager.Instance.shopClothesIconSpr);

		// After a restart with the real URL, the server's rows replace the old one in the manager,
		// the save and the album icons, in the list's order.
		Game.Restart(device);
		Game.Load("Title");
		World.Frame();
		string[] rows = File.ReadAllText(Path.Combine(ServerFiles, "../../clothes_data.txt")).Split('\n');
		Assert.Equal(rows.Select(r => r.Split(',')[1]), ClothesManager.Instance.clothesDataList.Select(c => c.cosutumeName));
		Assert.Equal("舞会", Game.Data.clothesDataList[4].cosutumeName);
		Assert.Equal(rows.Length, FileController.Load<SaveData>("PocketGirl").clothesDataList.Count);
		Assert.Equal(rows.Length, ClothesManager.Instance.albumClothesIconSpr.Length);
		Assert.Empty(Game.Errors);

		// a list that ends in a newline, as text files do
		string list = Path.Combine(device, "clothes_data.txt");
		// The trailing newline must not add an empty row: two lines give two entries and two
		// icons.
		File.WriteAllText(list, "0,默认,s0,a0,0,999999\n1,哥特萝莉,s1,a1,20,999999\n");
		Game.Restart(device);
		Constant.CLOTHES_DATA_FILE = "file://" + list;
		try { Game.Load("Title"); World.Frame(); }
		finally { Constant.CLOTHES_DATA_FILE = url; }
		Assert.Equal(2, FileController.Load<SaveData>("PocketGirl").clothesDataList.Count);
		Assert.Equal(2, ClothesManager.Instance.shopClothesIconSpr.Length);
		Assert.Empty(Game.Errors);
	}
}
