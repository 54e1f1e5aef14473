/*
 * Builds the item window with ItemManager. Build makes the four tab buttons and loads their sprite
 * pairs straight into the manager's fields. It then makes four sheets, each with previous and next
 * pager nodes, the equip and other row templates, and four alerts. Tab, Sheet, Row and Alert are
 * the shared builders, and Clickable does the script, Image and Button wiring for pagers and rows.
 */
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The item window (ItemManager): the four tabs, the four sheets with their pagers, the list rows and the alerts.</summary>
public static class ItemWindowPrefab
{
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("ItemWindow");
		ItemManager m = window.AddComponent<ItemManager>();
		m.itemData = Resources.Load<ItemData>("ItemData");
		Transform t = window.transform;
		// The out arguments write each tab's sprite pair straight into the manager's fields. Only
		// the "all" tab starts in state 0, showing its on sprite; the other three start at 1.
		m.allItemButtonImage = Tab(t, "all", m.SelectWindowAll, 0, out m.allItemSprites);
		m.equipItemButtonImage = Tab(t, "equip", m.SelectWindowEquip, 1, out m.equipItemSprites);
		m.useItemButtonImage = Tab(t, "use", m.SelectWindowUse, 1, out m.useItemSprites);
		m.otherItemButtonImage = Tab(t, "other", m.SelectWindowOthre, 1, out m.otherItemSprites);
		m.scrollBase = Ui.Node("scrollBase", t).transform;

		// Each lambda chooses which PagerButton method a pager calls, and Clickable adds a
		// separate PagerButton to the previous node and to the next node.
		m.AllItemSet = Sheet("AllItemSet", "all", p => p.PreviousAllItemPage, p => p.NextAllItemPage);
		m.EquipItemSet = Sheet("EquipItemSet", "equip", p => p.PreviousEquipItemPage, p => p.NextEquipItemPage);
		m.UseItemSet = Sheet("UseItemSet", "use", p => p.PreviousUseItemPage, p => p.NextUseItemPage);
		// Only the use and other sheets get an extra script.
		m.UseItemSet.AddComponent<ItemUseSet>();
		m.OtherItemSet = Sheet("OtherItemSet", "other", p => p.PreviousOthreItemPage, p => p.NextOthreItemPage);
		m.OtherItemSet.AddComponent<ItemOthreSet>();

		// The equip row gets five stat texts after its icon and name, plus an "equiped" image
		// disabled at build.
		m.equipItemList = Row("EquipItemRow", "str_num", "int_num", "dex_num", "apl_num", "mrl_num");
		Ui.Image("equiped", m.equipItemList.transform, "Item/equiped").enabled = false;
		m.otherItemList = Row("OtherItemRow", "description");

		m.equipAlert = Alert("EquipAlert");
		m.useAlert = Alert("UseAlert");

		GameObject takeOff = Ui.Prefab("TakeOffAlert");
		TakeOffAlert off = takeOff.AddComponent<TakeOffAlert>();
		off.text = Ui.Text("Text", takeOff.transform, "");
		Ui.Button("OkButton", takeOff.transform, off.SelectOK);
		Ui.Button("NoButton", takeOff.transform, off.SelectNO);
		m.takeOffAlert = takeOff;

		GameObject unUse = Ui.Prefab("UnUserAlert");
		UnUserAlert refuse = unUse.AddComponent<UnUserAlert>();
		refuse.message = Ui.Text("Text", unUse.transform, "");
		Ui.Button("OkButton", unUse.transform, refuse.SelectOK);
		m.unUserAlert = unUse;
		return window;
	}

	/// <summary>A tab button whose image shows sprite 0 (on) or 1 (off).</summary>
	static Image Tab(Transform parent, string kind, UnityAction select, int state, out Sprite[] sprites)
	{
		// Index 0 is the on sprite and index 1 the off sprite. state selects which one the image
		// shows at first.
		sprites = new[] { Resources.Load<Sprite>("Item/tab_" + kind + "_on"), Resources.Load<Sprite>("Item/tab_" + kind + "_off") };
		Image image = Ui.Button(kind + "Tab", parent, select).GetComponent<Image>();
		image.sprite = sprites[state];
		return image;
	}

	/// <summary>A sheet: its scroll base with the previous and next pagers, and the scroll that holds the rows.</summary>
	static GameObject Sheet(string name, string kind, Func<PagerButton, UnityAction> previous, Func<PagerButton, UnityAction> next)
	{
		GameObject sheet = Ui.Prefab(name);
		Transform scrollBase = Ui.Node(kind + "ItemScrollBase", sheet.transform).transform;
		Clickable(Ui.Node("previous", scrollBase), previous);
		Clickable(Ui.Node("next", scrollBase), next);
		Ui.Node(kind + "ItemScroll", scrollBase);
		return sheet;
	}

	/// <summary>A list row (ItemProcess, tapped to select) with its icon, name and the given texts.</summary>
	static GameObject Row(string name, params string[] texts)
	{
		GameObject row = Ui.Prefab(name);
		// Rows call SelectItem on their own ItemProcess. The texts passed in are added after the
		// icon and the item name, in the order given.
		Clickable<ItemProcess>(row, p => p.SelectItem);
		Ui.Image("icon", row.transform, null);
		Ui.Text("itemName", row.transform, "");
		foreach (string text in texts) Ui.Text(text, row.transform, "");
		return row;
	}

	static GameObject Alert(string name)
	{
		GameObject window = Ui.Prefab(name);
		ItemAlert alert = window.AddComponent<ItemAlert>();
		alert.text = Ui.Text("Text", window.transform, "");
		Ui.Button("OkButton", window.transform, alert.SelectOK);
		Ui.Button("NoButton", window.transform, alert.SelectNO);
		return window;
	}

	/// <summary>Makes the object a button wired to a handler of the script it gets.</summary>
	static void Clickable<T>(GameObject go, Func<T, UnityAction> handler) where T : MonoBehaviour
	{
		// The script is added first so the handler can be taken from this instance. The new
		// Button's persistent listener then targets that same script.
		T script = go.AddComponent<T>();
		go.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(go.AddComponent<Button>().onClick, handler(script));
	}
}
