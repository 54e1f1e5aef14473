/*
 * Builds the video-reward UI and writes it straight into UIManager fields instead of returning a
 * value. The adventure reward button and both windows are templates. The gold reward button is
 * created directly under UIManager's own object, so it exists in the scene at once. The gold
 * window holds two panels, an offer and a result, of which only the first starts visible.
 */
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The video rewards: the adventure reward button and window, the gold reward window, and the gold
/// reward button in the room.
/// </summary>
public static class RewardPrefabs
{
	public static void Build(UIManager ui)
	{
		GameObject button = Ui.Prefab("AdventureRewardButton");
		AdventureRewardButton advButton = button.AddComponent<AdventureRewardButton>();
		// The button gets its Image and Button through ClickOn, then the label as a child.
		ClickOn(button, advButton.OnClickButton);
		Ui.Text("Text", button.transform, "再去冒险");
		ui.advRewardButtonPref = button;

		GameObject advWindow = Ui.Prefab("AdventureRewardWindow");
		AdventureRewardWindow adv = advWindow.AddComponent<AdventureRewardWindow>();
		Ui.Text("Text", advWindow.transform, "观看视频后可以马上再去冒险！");
		Ui.Button("OkButton", advWindow.transform, adv.OnClickShowMovie);
		Ui.Button("CloseButton", advWindow.transform, adv.OnClickCloseWindow);
		ui.advRewardWindowPref = advWindow;

		GameObject goldWindow = Ui.Prefab("GoldRewardWindow");
		GoldRewardWindow gold = goldWindow.AddComponent<GoldRewardWindow>();
		gold.windowSet1 = Ui.Node("windowSet1", goldWindow.transform);
		Ui.Text("Text", gold.windowSet1.transform, "观看视频可以获得一件道具！");
		Ui.Button("OkButton", gold.windowSet1.transform, gold.OnClickShowMovie);
		Ui.Button("CloseButton", gold.windowSet1.transform, gold.OnClickCloseWindow);
		gold.windowSet2 = Ui.Node("windowSet2", goldWindow.transform);
		gold.rewardMsg = Ui.Text("rewardMsg", gold.windowSet2.transform, "");
		gold.imgIcon = Ui.Image("imgIcon", gold.windowSet2.transform, null);
		// The icon is fully transparent white, so it stays active yet shows nothing.
		gold.imgIcon.color = new Color(1, 1, 1, 0);
		Ui.Button("CloseButton", gold.windowSet2.transform, gold.OnClickCloseWindow);
		// Each panel has its own CloseButton bound to the same handler, so the window can be
		// closed from either state.
		gold.windowSet2.SetActive(false);
		ui.goldRewardWindowPref = goldWindow;

		// Unlike the templates above, this button is a child of UIManager's object, so it lives in
		// the scene with it.
		GameObject goldButton = Ui.Node("GoldRewardButton", ui.transform);
		goldButton.AddComponent<Animator>();
		ClickOn(goldButton, goldButton.AddComponent<GoldRewardButton>().OnClickButton);
	}

	/// <summary>
	/// Adds an Image for the Button to draw and target, then registers the handler as a persistent
	/// listener through the editor's UnityEventTools, so the listener is stored with onClick
	/// itself.
	/// </summary>
	static void ClickOn(GameObject go, UnityEngine.Events.UnityAction handler)
	{
		go.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(go.AddComponent<Button>().onClick, handler);
	}
}
