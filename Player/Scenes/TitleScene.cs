/*
 * Builds the Title scene under one root Canvas whose TitleManager gets every button handler and
 * every field it reads: the start prompt, the version text, the logo and attention sets, and four
 * window prefabs. Persistent.MakeOnce runs as the last step and returns at once if a GameData
 * object already exists, so loading Title again does not make the cross-scene objects twice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Title scene: logo and attention sets, start, version, exit/reset windows, restore and debug.</summary>
public static class TitleScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		TitleManager title = canvas.AddComponent<TitleManager>();
		Transform c = canvas.transform;
		Ui.Image("TitleBg", c, "Title/title_bg");

		Button start = Ui.Button("StartButton", c, title.PushStart);
		// The touch prompt is a child of StartButton, so it is shown and hidden along with the
		// button.
		title.startImg = Ui.Image("startImg", start.transform, "Title/touch_start");
		title.versionTxt = Ui.Text("versionTxt", c, "");
		Ui.Button("ResetButton", c, title.PushReset);
		Ui.Button("RestoreButton", c, title.OnClickRestore);
		Ui.Button("DebugButton", c, title.PushDebug);

		// After the buttons: the splash is drawn over the title until it fades.
		title.logoSet = Ui.Node("logoSet", c);
		title.logoBg = Ui.Image("logoBg", title.logoSet.transform, "Title/logo_bg").gameObject;
		title.logo = Ui.Image("logo", title.logoSet.transform, "Title/logo").gameObject;

		title.attentionSet = Ui.Node("attentionSet", c);
		Ui.Image("bg", title.attentionSet.transform, null);
		Ui.Text("Text", title.attentionSet.transform, "本游戏纯属虚构，与实际人物、团体无关。");

		// No TitleManager field holds this empty node, so anything that uses it must find it by
		// name.
		Ui.Node("ui_popup_place", c);

		// Unlike the sets above, these windows are prefabs: templates outside the scene that only
		// take part once copied.
		title.exitWindow = ExitWindowPrefab();
		title.resetWindowPref = ResetWindowPrefab();
		title.restoreWindowPref = RestoreWindowPrefab();
		// This message gets only a text and no button.
		title.resetEndMsgPref = Ui.Prefab("TitleResetEndMsg");
		title.resetEndMsgPref.AddComponent<TitleResetEndMsg>();
		Ui.Text("Text", title.resetEndMsgPref.transform, "数据已重置。");
		// After the canvas, so that TitleManager.Start has loaded the save when ClothesManager.Start reads its list.
		Persistent.MakeOnce();
	}

	static GameObject ExitWindowPrefab()
	{
		GameObject window = Ui.Prefab("ExitWindow");
		ExitWindow exit = window.AddComponent<ExitWindow>();
		Ui.Text("Text", window.transform, "要结束游戏吗？");
		Ui.Button("OkButton", window.transform, exit.SelectOk);
		Ui.Button("NoButton", window.transform, exit.SelectNo);
		return window;
	}

	static GameObject ResetWindowPrefab()
	{
		GameObject window = Ui.Prefab("TitleResetWindow");
		TitleResetWindow reset = window.AddComponent<TitleResetWindow>();
		Ui.Text("Text", window.transform, "要删除所有数据吗？");
		Ui.Button("YesButton", window.transform, reset.SelectYes);
		Ui.Button("NoButton", window.transform, reset.SelectNo);
		return window;
	}

	/// <summary>ID and code inputs with transfer and close (uiSet1), then the result message with close (uiSet2).</summary>
	static GameObject RestoreWindowPrefab()
	{
		GameObject window = Ui.Prefab("RestoreWindow");
		RestoreWindow restore = window.AddComponent<RestoreWindow>();
		restore.uiSet1 = Ui.Node("uiSet1", window.transform);
		Transform set1 = restore.uiSet1.transform;
		Ui.Text("Text", set1, "请输入引继ID和引继码。");
		restore.inpID = Ui.Input("inpID", set1);
		restore.inpCD = Ui.Input("inpCD", set1);
		Ui.Button("TransferButton", set1, restore.OnClickTransfer);
		Ui.Button("CloseButton", set1, restore.OnClickClose);
		// Both steps have a CloseButton wired to OnClickClose. Hiding uiSet2 here means the window
		// opens on the ID and code step, with only the first CloseButton active.
		restore.uiSet2 = Ui.Node("uiSet2", window.transform);
		restore.txtMessage = Ui.Text("txtMessage", restore.uiSet2.transform, "");
		Ui.Button("CloseButton", restore.uiSet2.transform, restore.OnClickClose);
		restore.uiSet2.SetActive(false);
		return window;
	}
}
