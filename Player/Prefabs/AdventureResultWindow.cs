using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The adventure's result window (AdventureResult): the stat changes, the counts, the gold, the
/// items in ItemSetPlace (itemSet rows), Close. Built once AdventureResult is in the build (it
/// waits for TutorialManager); its tutorialSet is the tutorial's prefab.
/// </summary>
public static partial class AdventurePrefabs
{
	static partial void AddResultWindow(AdventureProc proc)
	{
		GameObject window = Ui.Prefab("AdventureResultWindow");
		AdventureResult result = window.AddComponent<AdventureResult>();
		Transform t = window.transform;
		Ui.Text("title", t, "冒险结果");
		result.txtStr = Row(t, "txtStr", Constant.ADV_RECRUIT_FIG);
		result.txtInt = Row(t, "txtInt", Constant.ADV_RECRUIT_MAG);
		result.txtDex = Row(t, "txtDex", Constant.ADV_RECRUIT_RNG);
		result.txtApl = Row(t, "txtApl", Constant.ADV_RECRUIT_BRD);
		result.txtMrl = Row(t, "txtMrl", Constant.ADV_RECRUIT_CLR);
		result.txtFat = Row(t, "txtFat", "疲劳");
		result.txtBattleCount = Row(t, "txtBattleCount", "战斗次数");
		result.txtWin = Row(t, "txtWin", "胜利");
		result.txtLose = Row(t, "txtLose", "失败");
		result.txtMoney = Row(t, "txtMoney", "金币");
		result.txtChest = Row(t, "txtChest", "宝箱");
		Ui.Node("ItemSetPlace", t);
		result.itemSet = Ui.Prefab("itemSet");
		Ui.Image("itemIcon", result.itemSet.transform, null);
		Ui.Text("itemName", result.itemSet.transform, "");
		Ui.Button("CloseButton", t, result.CloseAdventure);
		proc.resultWindowPref = window;
	}

	static Text Row(Transform parent, string name, string label)
	{
		return Ui.Text(name, Ui.Text(name + "Label", parent, label).transform, "");
	}
}
