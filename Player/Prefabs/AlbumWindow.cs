/*
 * Builds the album window and the four sheet prefabs that AlbumManager switches between. Build
 * wires four tab buttons to the manager's selectors and gives each tab an on/off sprite pair. It
 * then creates SetBase and stores the sheets made by StageSet, EndingSet, ItemsSet and HistorySet.
 * Each sheet in turn holds the prefabs it creates later: list pieces, detail windows, popups and
 * an ending replay. Scripted is the shared wiring step for those pieces. It adds a persistent
 * listener from UnityEditor.Events, so the click target is saved with the object rather than added
 * only at run time. EndingReplay is called twice, so the ending sheet and the history sheet each
 * hold their own copy.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The album window (AlbumManager) from the room's album menu: four tabs over SetBase and its four
/// sheets (stages, endings, items, history) with their buttons, detail windows and popups, and the
/// debug button that unlocks everything (AlbumDebug).
/// </summary>
public static class AlbumWindowPrefab
{
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("AlbumWindow");
		AlbumManager album = window.AddComponent<AlbumManager>();
		Transform w = window.transform;
		Ui.Image("albumBg", w, "Album/album_bg");
		// The tab images are ordered items, stage, history, ending. That is not the order the
		// sheets are built in below, and reordering this array changes which Image sits at each
		// index.
		album.tabs = new[] {
			Ui.Button("tabItems", w, album.SelectWindowItems).GetComponent<Image>(),
			Ui.Button("tabStage", w, album.SelectWindowStage).GetComponent<Image>(),
			Ui.Button("tabHistory", w, album.SelectWindowHistory).GetComponent<Image>(),
			Ui.Button("tabEnding", w, album.SelectWindowEnding).GetComponent<Image>(),
		};
		// Each pair holds the selected sprite at index 0 and the unselected one at index 1,
		// following TabSprites.
		album.itemTabSprite = TabSprites("item");
		album.stageTabSprite = TabSprites("stage");
		album.historyTabSprite = TabSprites("history");
		album.endingTabSprite = TabSprites("ending");
		Ui.Node("SetBase", w);
		album.stageSetPref = StageSet();
		album.endingSetPref = EndingSet();
		album.itemsSetPref = ItemsSet();
		album.historySetPref = HistorySet();

		// Scripted gives the debug node an Image, an AlbumDebug and a Button that calls PushDebug.
		// Its label Text is then placed under the same node.
		AlbumDebug debug = Scripted<AlbumDebug>(Ui.Node("btnAlbumDebug", w), d => d.PushDebug);
		Ui.Text("Text", debug.transform, "全部解锁（调试）");
		return window;
	}

	/// <summary>Index 0 is the selected tab, 1 the others.</summary>
	static Sprite[] TabSprites(string tab)
	{
		// For the tab "item", the paths are Album/tab_item_on and Album/tab_item_off.
		return new[] { Resources.Load<Sprite>("Album/tab_" + tab + "_on"), Resources.Load<Sprite>("Album/tab_" + tab + "_off") };
	}

	/// <summary>Gives the object an Image, the script T and a Button whose onClick calls T's handler.</summary>
	static T Scripted<T>(GameObject go, Func<T, UnityAction> handler) where T : Component
	{
		go.AddComponent<Image>();
		// The handler is taken from this freshly added component, so each object's button calls
		// its own script instance, not the script of whichever object it was copied from.
		T script = go.AddComponent<T>();
		// handler(script) picks the method on the new script, and AddPersistentListener records it
		// on the new Button's onClick.
		UnityEventTools.AddPersistentListener(go.AddComponent<Button>().onClick, handler(script));
		return script;
	}

	/// <summary>
	/// Calls Resources.Load on each read. The ending sheet and the items sheet each read it once
	/// while they are built.
	/// </summary>
	static Sprite CardBack { get { return Resources.Load<Sprite>("Album/card_back"); } }

	static GameObject StageSet()
	{
		GameObject set = Ui.Prefab("AlbumStageSet");
		AlbumStageSet stage = set.AddComponent<AlbumStageSet>();
		Transform s = set.transform;
		Ui.Node("stageBtnBase", s);
		stage.btnPrev = Ui.Button("btnPrevStage", s, stage.SelectPrevButton).gameObject;
		stage.btnNext = Ui.Button("btnNextStage", s, stage.SelectNextButton).gameObject;
		stage.lblAge = Ui.Text("lblAge", s, "");
		// The stage button template is built by Scripted and stored as a GameObject. Each copy
		// made from it calls SelectThisButton on its own AlbumButtonStage.
		stage.albStageButon = Scripted<AlbumButtonStage>(Ui.Prefab("btnStage"), b => b.SelectThisButton).gameObject;
		stage.stageDetailWindow = StageDetail();
		return set;
	}

	/// <summary>The stage's daughter with face, costume and background buttons, close, share and hide.</summary>
	static GameObject StageDetail()
	{
		GameObject window = Ui.Prefab("AlbumDetail");
		// The window is tagged AlbumDetail so it can be found by that tag.
		window.tag = "AlbumDetail";
		AlbumDetail detail = window.AddComponent<AlbumDetail>();
		Transform w = window.transform;
		// The background starts from the first entry of Constant.REFORM_BG_IMG_NAME, joined after
		// Constant.REFROM_IMG_PATH.
		detail.albumBg = Ui.Image("albumBg", w, Constant.REFROM_IMG_PATH + Constant.REFORM_BG_IMG_NAME[0]);
		detail.charaBaseTransform = Ui.Node("charaPlace", w).transform;

		detail.faceBtns = Ui.Node("faceBtns", w);
		Ui.Button("btnFaceTab", detail.faceBtns.transform, detail.TapFaceBtnsTab);
		// The handler array fixes the face count at four. buttons[i] and btnFaces[i] hold the same
		// button, once as a Button and once as its GameObject, named btnFace1 to btnFace4.
		UnityAction[] faces = { detail.ChangeFace_1, detail.ChangeFace_2, detail.ChangeFace_3, detail.ChangeFace_4 };
		detail.buttons = new Button[faces.Length];
		detail.btnFaces = new GameObject[faces.Length];
		for (int i = 0; i < faces.Length; i++)
		{
			detail.buttons[i] = Ui.Button("btnFace" + (i + 1), detail.faceBtns.transform, faces[i]);
			detail.btnFaces[i] = detail.buttons[i].gameObject;
		}

		detail.clothesBtns = Ui.Node("clothesBtns", w);
		Ui.Button("btnClothTab", detail.clothesBtns.transform, detail.TapClothBtnsTab);
		detail.scrollPlace = Ui.Node("scrollPlace", detail.clothesBtns.transform).transform;
		// The cloth button template wires OnClickClothBtn through Scripted, and keeps the Image
		// that Scripted added as btnImg.
		AlbumClothButton cloth = Scripted<AlbumClothButton>(Ui.Prefab("AlbumClothButton"), c => c.OnClickClothBtn);
		cloth.btnImg = cloth.GetComponent<Image>();
		detail.clothBtnPref = cloth.gameObject;

		detail.reformBtns = Ui.Node("reformBtns", w);
		Ui.Button("btnReformTab", detail.reformBtns.transform, detail.TapReformBtnsTab);
		// One reform button is made per Constant.REFORM_BG_NAME entry. These are named from
		// btnReform0, unlike the faces, and button i passes i to Reform and shows the name at that
		// same index.
		detail.btnReform = new GameObject[Constant.REFORM_BG_NAME.Length];
		for (int i = 0; i < detail.btnReform.Length; i++)
		{
			detail.btnReform[i] = Ui.Button("btnReform" + i, detail.reformBtns.transform, detail.Reform, i).gameObject;
			Ui.Text("Text", detail.btnReform[i].transform, Constant.REFORM_BG_NAME[i]);
		}
		detail.lockImg = Ui.Prefab("lock");
		Ui.Add<Image>(detail.lockImg).sprite = Resources.Load<Sprite>("Album/lock");

		detail.btnClose = Ui.Button("btnClose", w, detail.CloseAlbumDetail).gameObject;
		detail.btnShare = Ui.Button("btnShare", w, detail.ShareProc).gameObject;
		Ui.Button("btnHide", w, detail.HideProcess);
		return window;
	}

	static GameObject EndingSet()
	{
		GameObject set = Ui.Prefab("AlbumEndingSet");
		AlbumEndingSet ending = set.AddComponent<AlbumEndingSet>();
		Transform s = set.transform;
		Ui.Node("endingBtnBase", s);
		ending.btnPrev = Ui.Button("btnPrevEnding", s, ending.SelectPrevButton).gameObject;
		ending.btnNext = Ui.Button("btnNextEnding", s, ending.SelectNextButton).gameObject;
		Ui.Text("Text", s, "结局完成度（%）");
		ending.lblComp = Ui.Text("lblEndingComp", s, "");

		// The ending button template holds its card-back sprite, a hint button, the hint sprites,
		// and its own hint-unlock and hint window prefabs.
		AlbumButtonEnding button = Scripted<AlbumButtonEnding>(Ui.Prefab("btnEnding"), b => b.SelectThisButton);
		button.imgButton = button.GetComponent<Image>();
		button.cardBackSprite = CardBack;
		Button hint = Ui.Button("btnHint", button.transform, button.OnClickHint);
		button.objHintButton = hint.gameObject;
		button.imgHint = hint.GetComponent<Image>();
		// Index 0 is the locked hint sprite and index 1 the unlocked one.
		button.imgHintSprites = new[] { Resources.Load<Sprite>("Album/hint_lock"), Resources.Load<Sprite>("Album/hint_unlock") };
		button.hintUnlockWindow = HintUnlockWindow();
		button.hintWindow = HintWindow();
		ending.albEndingButon = button.gameObject;

		GameObject detail = Ui.Prefab("AlbumEndingDetail");
		AlbumEndingDetail endingDetail = detail.AddComponent<AlbumEndingDetail>();
		endingDetail.spriteEnding = Ui.Image("spriteEnding", detail.transform, null);
		endingDetail.title = Ui.Text("title", detail.transform, "");
		Ui.Button("btnReplay", detail.transform, endingDetail.ReplayEnding);
		Ui.Button("btnClose", detail.transform, endingDetail.CloseAlbumDetail);
		// The replay set is stored on the ending detail, which is what ReplayEnding belongs to.
		endingDetail.endingReplaySet = EndingReplay();
		ending.endingDetailWindow = detail;
		return set;
	}

	/// <summary>Yes spends the gems (buttonSet1); then only close is left (buttonSet2).</summary>
	static GameObject HintUnlockWindow()
	{
		GameObject window = Ui.Prefab("EndingHintUnlockWindow");
		AlbumEndingHintUnlockWindow unlock = window.AddComponent<AlbumEndingHintUnlockWindow>();
		Transform w = window.transform;
		unlock.lblText = Ui.Text("lblText", w, "");
		// buttonSet1 holds Yes, with the gem count shown inside it, and No. buttonSet2 holds only
		// Close and is hidden at the end of the build. No and Close both call OnClickNo.
		unlock.buttonSet1 = Ui.Node("buttonSet1", w);
		Button yes = Ui.Button("btnHintYes", unlock.buttonSet1.transform, unlock.OnClickYes);
		unlock.crystalNumSet = Ui.Image("crystalNumSet", yes.transform, "Main/crystal").gameObject;
		unlock.lblCrystalNum = Ui.Text("lblCrystalNum", unlock.crystalNumSet.transform, "");
		Ui.Button("btnHintNo", unlock.buttonSet1.transform, unlock.OnClickNo);
		unlock.buttonSet2 = Ui.Node("buttonSet2", w);
		Ui.Button("btnHintClose", unlock.buttonSet2.transform, unlock.OnClickNo);
		unlock.buttonSet2.SetActive(false);

		// Each hint-unlock window gets a newly built gem shop, wrapped in the not-enough-gems
		// popup that is stored on this window.
		unlock.notEnoughCrystalWindow = CrystalShopWindowPrefab.NotEnoughCrystalWindow(CrystalShopWindowPrefab.Build());
		return window;
	}

	static GameObject HintWindow()
	{
		GameObject window = Ui.Prefab("HintWindow");
		HintWindow hint = window.AddComponent<HintWindow>();
		hint.hintData = Resources.Load<EndingHintData>("EndingHintData");
		hint.lblHint = Ui.Text("lblHint", window.transform, "");
		Ui.Button("btnHintWindowClose", window.transform, hint.OnClickClose);
		return window;
	}

	/// <summary>The ending's background and the message box (tap: next page) with its message and, last, the ending name.</summary>
	static GameObject EndingReplay()
	{
		GameObject set = Ui.Prefab("AlbumEndingReplaySet");
		AlbumEndingReplay replay = set.AddComponent<AlbumEndingReplay>();
		replay.endingData = Resources.Load<EndingData>("EndingData");
		replay.endingBg = Ui.Image("endingBg", set.transform, null);
		// The message box is a clickable node whose click calls PushMsgBox on its own writer. Its
		// letter interval is 0.05 seconds.
		AlbumEndingReplayTypeWriter writer = Scripted<AlbumEndingReplayTypeWriter>(Ui.Node("messageBox", set.transform), t => t.PushMsgBox);
		writer.text = Ui.Text("message", writer.transform, "");
		writer.stringTime = 0.05f;
		// endText starts hidden.
		Ui.Text("endText", writer.transform, "").gameObject.SetActive(false);
		replay.messageBox = writer.gameObject;
		return set;
	}

	static GameObject ItemsSet()
	{
		GameObject set = Ui.Prefab("AlbumItemsSet");
		AlbumItemsSet items = set.AddComponent<AlbumItemsSet>();
		Transform s = set.transform;
		items.itemData = Resources.Load<ItemData>("ItemData");
		Ui.Node("itemBtnBase", s);
		items.btnPrev = Ui.Button("btnPrevItem", s, items.SelectPrevButton).gameObject;
		items.btnNext = Ui.Button("btnNextItem", s, items.SelectNextButton).gameObject;
		Ui.Text("Text", s, "道具收集率（%）");
		items.lblComp = Ui.Text("lblItemComp", s, "");
		items.cardBackSprite = CardBack;
		// The item button template calls SelectThisButton on its own AlbumButtonItem. Its detail
		// window is built just below and stored as itemDetailWindow.
		items.albItemButon = Scripted<AlbumButtonItem>(Ui.Prefab("btnItem"), b => b.SelectThisButton).gameObject;

		GameObject detail = Ui.Prefab("AlbumItemDetail");
		AlbumItemDetail itemDetail = detail.AddComponent<AlbumItemDetail>();
		itemDetail.itemImg = Ui.Image("itemImg", detail.transform, null);
		itemDetail.nameTxt = Ui.Text("nameTxt", detail.transform, "");
		itemDetail.itemTxt = Ui.Text("itemTxt", detail.transform, "");
		Ui.Button("btnClose", detail.transform, itemDetail.CloseItemDetail);
		items.itemDetailWindow = detail;
		return set;
	}

	/// <summary>The daughters' list (ten a page in two places), the chosen one's stages and ending, her status window.</summary>
	static GameObject HistorySet()
	{
		GameObject set = Ui.Prefab("AlbumHistorySet");
		AlbumHistorySet history = set.AddComponent<AlbumHistorySet>();
		Transform s = set.transform;
		// The history sheet has two pagers: btnHistoryBack and btnHistoryFoward for the list, and
		// btnMusumeBack and btnMusumeFoward for the chosen daughter, each with its own before and
		// after texts.
		history.btnHistoryBack = Ui.Button("btnHistoryBack", s, history.TapHistoryBack).gameObject;
		history.btnHistoryFoward = Ui.Button("btnHistoryFoward", s, history.TapHistoryFoward).gameObject;
		history.historyBeforText = Ui.Text("historyBeforText", s, "");
		history.historyAfterText = Ui.Text("historyAfterText", s, "");
		history.historyPlace1 = Ui.Node("historyPlace1", s);
		history.historyPlace2 = Ui.Node("historyPlace2", s);
		history.btnMusumeBack = Ui.Button("btnMusumeBack", s, history.TapMusumeBack).gameObject;
		history.btnMusumeFoward = Ui.Button("btnMusumeFoward", s, history.TapMusumeFoward).gameObject;
		history.charaName = Ui.Text("charaName", s, "");
		history.musumeBeforText = Ui.Text("musumeBeforText", s, "");
		history.musumeAfterText = Ui.Text("musumeAfterText", s, "");
		history.musumePlace = Ui.Node("musumePlace", s);
		history.endingPlace = Ui.Node("endingPlace", s);
		Ui.Button("btnStatus", s, history.SelectOpenStatusWindow);

		// The history row template shows a background, a name and a selection frame. The frame's
		// Image is disabled when the row is built.
		HistoryButton row = Scripted<HistoryButton>(Ui.Prefab("historyList"), h => h.TapHistoryButton);
		Ui.Image("charaBg", row.transform, null);
		Ui.Text("name", row.transform, "");
		Ui.Image("selectFrame", row.transform, "Album/select_frame").enabled = false;
		history.historyPlacePiece = row.gameObject;
		// The daughter piece is only an Image, added through Ui.Add, with no button or script.
		history.musumePlacePiece = Ui.Add<Image>(Ui.Prefab("musumePiece")).gameObject;
		history.musumeEndingPiece = Scripted<EndingButton>(Ui.Prefab("endingPiece"), e => e.SelectEndingButton).gameObject;
		// This sheet's replay is a separate EndingReplay build, not the one stored on the ending
		// detail.
		history.endingReviewPref = EndingReplay();

		// The status window's Text fields all start empty, and its only button closes it.
		GameObject status = Ui.Prefab("HistoryStatusWindow");
		HistoryStatusWindow window = status.AddComponent<HistoryStatusWindow>();
		Transform t = status.transform;
		window.charaImage = Ui.Image("charaImage", t, null);
		window.txtName = Ui.Text("txtName", t, "");
		window.txtBirthYear = Ui.Text("txtBirthYear", t, "");
		window.txtBirthMonth = Ui.Text("txtBirthMonth", t, "");
		window.txtAge = Ui.Text("txtAge", t, "");
		window.txtHeight = Ui.Text("txtHeight", t, "");
		window.txtWeight = Ui.Text("txtWeight", t, "");
		window.txtBust = Ui.Text("txtBust", t, "");
		window.txtWaist = Ui.Text("txtWaist", t, "");
		window.txtHip = Ui.Text("txtHip", t, "");
		window.txtStr = Ui.Text("txtStr", t, "");
		window.txtInt = Ui.Text("txtInt", t, "");
		window.txtDex = Ui.Text("txtDex", t, "");
		window.txtApl = Ui.Text("txtApl", t, "");
		window.txtMrl = Ui.Text("txtMrl", t, "");
		window.txtFame = Ui.Text("txtFame", t, "");
		Ui.Button("btnStatusClose", t, window.CloseStatusWindw);
		history.statusWindowPref = status;
		return set;
	}
}
