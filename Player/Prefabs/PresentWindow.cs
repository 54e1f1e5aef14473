using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The present window (PresentWindow) that the room's present button opens, and the present alert.</summary>
public static class PresentWindowPrefab
{
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("PresentWindow");
		PresentWindow present = window.AddComponent<PresentWindow>();
		Ui.Text("title", window.transform, "送礼物给女儿");
		present.listBase = Ui.Node("listBase", window.transform).transform;

		GameObject item = Ui.Prefab("PresentItem");
		PresentItem row = item.AddComponent<PresentItem>();
		item.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(item.AddComponent<Button>().onClick, row.OnClick);
		row.imgItemIcon = Ui.Image("icon", item.transform, null);
		row.txtItemName = Ui.Text("itemName", item.transform, "");
		present.presentItemPref = item;
		present.presentAlertPref = Alert();
		return window;
	}

	/// <summary>The alert that asks before giving (PresentAlert): its "Text", Yes and No.</summary>
	public static GameObject Alert()
	{
		GameObject alert = Ui.Prefab("PresentAlert");
		PresentAlert yesNo = alert.AddComponent<PresentAlert>();
		yesNo.text = Ui.Text("Text", alert.transform, "");
		Ui.Button("YesButton", alert.transform, yesNo.SelectItemOK);
		Ui.Button("NoButton", alert.transform, yesNo.SelectNO);
		return alert;
	}
}
