/*
 * Builds the GameMain scene in code. A canvas holds the room background, the daughter's place, the
 * start filter, the Set_UI status and menu panel, and four empty placement nodes. GameManager, the
 * movie controller and the ad manager are separate root objects. The window templates the room
 * opens are built here and stored on UIManager or GameManager. Siblings are drawn in creation
 * order, so the filter covers the room but lies under Set_UI and everything made after it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The GameMain scene: the room, the daughter's place, the status and menu UI, the window places.</summary>
public static class GameMainScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		Transform c = canvas.transform;
		// The background has no sprite at build time and is tagged MainBg.
		Ui.Image("MainBg", c, null).tag = "MainBg";
		Ui.Node("CharactorSet", c);
		// Before Set_UI: the login board, which has to be closed before the filter fades, is drawn above it.
		Image filter = Ui.Image("StartFilter", c, null);
		// The filter starts opaque black and is handed to GameManager as startFilter.
		filter.color = Color.black;

		GameObject set = Ui.Node("Set_UI", c, "UI");
		UIManager ui = set.AddComponent<UIManager>();
		Transform s = set.transform;
		ui.girlName = Ui.Text("girlName", s, "");
		// SensitiveWords sits on the name text and is pointed at that same Text.
		ui.girlName.gameObject.AddComponent<SensitiveWords>().nameinfo = ui.girlName;
		ui.age = Ui.Text("age", s, "");
		ui.date = Ui.Text("date", s, "");
		ui.money = Ui.Text("money", s, "");
		ui.crystal = Ui.Text("crystal", s, "");
		ui.hart = Ui.Text("hart", s, "");
		// Built with no handler and disabled, this button only carries the advTime text.
		ui.btnAdvTime = Ui.Button("btnAdvTime", s, null);
		ui.btnAdvTime.enabled = false;
		ui.advTime = Ui.Text("advTime", ui.btnAdvTime.transform, "");

		// Menu numbers by button: adventure 5, item 6, album 3, option 4, shop 8.
		Ui.Button("btnAdventure", s, ui.Click_Menu5);
		Ui.Button("btnItem", s, ui.Click_Menu6);
		Ui.Button("btnAlbum", s, ui.Click_Menu3);
		Ui.Button("btnOption", s, ui.Click_Menu4);
		Ui.Button("btnShop", s, ui.Click_Menu8);

		ui.optionWindowPref = OptionWindowPrefab.Build();
		ui.itemWindowPref = ItemWindowPrefab.Build();

		Button present = Ui.Button("PresentButton", s, ui.OnClickPresentButton);
		present.tag = "PresentButton";
		present.gameObject.AddComponent<PresentButton>();

		GameObject twitter = Ui.Node("TwitterButton", s);
		TwitterButton share = twitter.AddComponent<TwitterButton>();
		twitter.AddComponent<Image>();
		Ui.Add<Button>(twitter);
		// The share handler is bound as a persistent listener, the same way ClickOn in the reward
		// prefabs does it.
		UnityEditor.Events.UnityEventTools.AddPersistentListener(twitter.GetComponent<Button>().onClick, share.Click_Share);
		share.shareCrystalImgObj = Ui.Image("shareCrystal", twitter.transform, "Main/share_crystal").gameObject;

		// The review button's object is kept here and passed to GameManager as reviewInfo further
		// down.
		GameObject review = Ui.Button("ReviewInfo", s, ui.OnClickReviewInfo).gameObject;
		ui.reviewWindowPref = RoomPrefabs.ReviewWindow();
		ui.kakinSelectWindowPref = KakinSelectWindowPrefab.Build();
		ui.presentWindowPref = PresentWindowPrefab.Build();

		ui.albumWindowPref = AlbumWindowPrefab.Build();
		ui.adventureWindowPref = AdventurePrefabs.AdventureWindow();
		// RewardPrefabs.Build fills UIManager fields and also creates the gold reward button under
		// Set_UI.
		RewardPrefabs.Build(ui);

		GameObject clock = Ui.Image("Clock", s, "Main/clock").gameObject;
		RealTimeClock time = clock.AddComponent<RealTimeClock>();
		// The clock follows real time and shows only hour and minute hands, built as children of
		// the face.
		time.useRealTime = true;
		time.showSecondsHand = false;
		Ui.Image("HourHand", clock.transform, "Main/clock_hour");
		Ui.Image("MinuteHand", clock.transform, "Main/clock_minute");

		// These four empty nodes come last on the canvas, so anything placed in them draws above
		// Set_UI, with the popup place on top.
		Ui.Node("CENTERUI", c);
		Ui.Node("ui_window_place", c);
		Ui.Node("ui_front_place", c);
		Ui.Node("ui_popup_place", c);

		// GameManager sits at the scene root with its own tag, outside the canvas.
		GameObject managerObj = Ui.Node("GameManager", null, "GameManager");
		GameManager manager = managerObj.AddComponent<GameManager>();
		manager.startFilter = filter;
		manager.reviewInfo = review;
		manager.toastPref = RoomPrefabs.Toast();
		manager.loginBonusPref = RoomPrefabs.LoginBonus();
		managerObj.AddComponent<AdventureParty>().advPtData = Resources.Load<AdvPartyData>("AdvPartyData");

		// The month's end and its events; the tutorial; the event debug list.
		manager.tutorialSetPref = Tutorial.Build();
		EventController events = managerObj.AddComponent<EventController>();
		events.eventData = Resources.Load<EventData>("EventData");
		events.eventSet = EventWindow.Build();
		events.preEndingEventSet = EventWindow.PreEvent();
		// The month-end button gets its label as a child text and calls GameManager.EndMonth.
		Ui.Text("Text", Ui.Button("btnMonthEnd", s, manager.EndMonth).transform, "月末");
		EventDebugPrefab.Build(s);

		// Both root objects are tagged with their own names.
		Ui.Node("MovieController", null, "MovieController").AddComponent<RewardMovieManager>();
		Ui.Node("AdManager", null, "AdManager").AddComponent<TapjoyManager>();
	}
}
