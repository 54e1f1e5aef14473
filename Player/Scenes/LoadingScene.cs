/*
 * Builds the Loading scene's object tree in code under a root Canvas. A FileDownLoader node gets
 * references to the gear, the now-loading image, the bar fill (set to empty), the fade image and
 * the PUSH START button, whose click calls the loader's OnClickNext. The loader also gets three
 * popups, each with a background and a message: network, server and download failure. Only the
 * download-error popup gets a DownLoadError component and an exit button.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The Loading scene: the asset download with its gear, bar and PUSH START, and its network, server and download-error popups.</summary>
public static class LoadingScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		Transform c = canvas.transform;
		Ui.Image("LoadingBg", c, "Loading/loading_bg");
		FileDownLoader loader = Ui.Node("FileDownLoad", c).AddComponent<FileDownLoader>();
		loader.gear = Ui.Image("gear", c, "Loading/gear").gameObject;
		loader.nowLoading = Ui.Image("nowLoading", c, "Loading/now_loading");
		Image bar = Ui.Image("bar", c, "Loading/bar_frame");
		loader.fill = Ui.Image("fill", bar.transform, "Loading/bar_fill");
		loader.fill.fillAmount = 0;
		loader.fade = Ui.Image("fade", c, "Loading/fade").gameObject;

		Button push = Ui.Button("PushStart", c, loader.OnClickNext);
		push.GetComponent<Image>().sprite = Resources.Load<Sprite>("Loading/push_start");
		loader.lblPushStart = push.gameObject;
		// PUSH START is inactive at build time; the loader's lblPushStart reference is the handle
		// for showing it.
		loader.lblPushStart.SetActive(false);
		Ui.Node("ui_popup_place", c);

		loader.networkOutSet = Popup("NetworkOutSet", "无法连接网络。\n请确认网络环境后重新启动游戏。");
		loader.serverOut = Popup("ServerOut", "无法连接服务器。\n请稍后重新启动游戏。");
		loader.errorAlert = Popup("DownLoadError", "数据下载失败。\n请重新启动游戏。");
		DownLoadError error = loader.errorAlert.AddComponent<DownLoadError>();
		Ui.Button("ExitButton", loader.errorAlert.transform, error.ExitApplication);
	}

	static GameObject Popup(string name, string text)
	{
		GameObject popup = Ui.Prefab(name);
		Ui.Image("bg", popup.transform, "Common/popup_bg");
		Ui.Text("Text", popup.transform, text);
		return popup;
	}
}
