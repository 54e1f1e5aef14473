using UnityEditor.Events;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The month's events: the EventWindow (tag Event) with its message box and choices, the battle,
/// dance and birthday sets it opens, the ending list (PreEvent) with its alert, the flash.
/// </summary>
public static class EventWindow
{
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("EventWindow");
		window.tag = "Event";
		EventManager manager = window.AddComponent<EventManager>();
		Transform w = window.transform;
		Ui.Image("eventBg", w, "Event/BackGround/event_bg_town");
		manager.eventPrefab = Ui.Node("EventPrefab", w).transform;
		manager.eventName = Ui.Text("eventName", w, "");
		manager.messageBox = MessageBox("messageBox", w);
		manager.choiceButtons = new[] { Choice(manager, 1), Choice(manager, 2) };
		manager.eventBattlePref = Battle();
		manager.eventDancePref = Dance();
		manager.birthEventPref = Birth();
		return window;
	}

	/// <summary>A message box: a button that pages the Typewriter, its text and its arrow.</summary>
	public static Typewriter MessageBox(string name, Transform parent)
	{
		Button box = Ui.Button(name, parent, null);
		Typewriter writer = box.gameObject.AddComponent<Typewriter>();
		UnityEventTools.AddPersistentListener(box.onClick, writer.PushMsgBox);
		writer.text = Ui.Text("message", box.transform, "");
		writer.msgArrow = Ui.Image("msgArrow", box.transform, "Event/msg_arrow").gameObject;
		writer.stringTime = 0.03f;
		return writer;
	}

	static Button Choice(EventManager manager, int no)
	{
		Button choice = Ui.Button("choice" + no, manager.transform, manager.SelectChoice, no);
		Ui.Text("Text", choice.transform, "");
		choice.gameObject.SetActive(false);
		return choice;
	}

	static GameObject Battle()
	{
		GameObject battle = Stage("EventBattle", "event_bg_battle");
		EventBattleManager manager = battle.AddComponent<EventBattleManager>();
		manager.enemyName = Ui.Text("enemyName", battle.transform, "");
		manager.score = Ui.Text("score", battle.transform, "");
		return battle;
	}

	static GameObject Dance()
	{
		GameObject dance = Stage("EventDance", "event_bg_dance");
		dance.AddComponent<EventDanceManager>().total = Ui.Text("total", dance.transform, "");
		return dance;
	}

	/// <summary>A battle or dance set: tagged with its name, over its background.</summary>
	static GameObject Stage(string name, string background)
	{
		GameObject set = Ui.Prefab(name);
		set.tag = name;
		Ui.Image("background", set.transform, "Event/BackGround/" + background);
		return set;
	}

	/// <summary>The birthday's present list: gold and item rows, the pager, the shared present alert.</summary>
	static GameObject Birth()
	{
		GameObject birth = Ui.Prefab("BirthEvent");
		EventBirthManager manager = birth.AddComponent<EventBirthManager>();
		Ui.Text("title", birth.transform, "选择生日礼物");
		manager.listBase = Ui.Node("listBase", birth.transform).transform;
		manager.presentItemPref = Row("presentItem", true);
		manager.presentGoldPref = Row("presentGold", false);
		manager.presentAlertPref = PresentWindowPrefab.Alert();
		PresentPagerButton pager = birth.AddComponent<PresentPagerButton>();
		Ui.Button("btnNextPage", birth.transform, pager.NextPage);
		Ui.Button("btnPreviousPage", birth.transform, pager.PreviousPage);
		return birth;
	}

	static GameObject Row(string name, bool item)
	{
		GameObject row = Ui.Prefab(name);
		PresentProcess process = row.AddComponent<PresentProcess>();
		row.AddComponent<Image>();
		Button button = row.AddComponent<Button>();
		UnityEventTools.AddPersistentListener(button.onClick, item ? (UnityEngine.Events.UnityAction)process.PresentItem : process.PresentGold);
		Ui.Text("Text", row.transform, "");
		return row;
	}

	/// <summary>The ending list (PreEventManager): a row per ending and the "don't watch" row, and its alert.</summary>
	public static GameObject PreEvent()
	{
		GameObject set = Ui.Prefab("PreEventSet");
		PreEventManager manager = set.AddComponent<PreEventManager>();
		Ui.Text("title", set.transform, "女儿的将来");
		manager.scrollBase = Ui.Node("scrollBase", set.transform);

		GameObject row = Ui.Prefab("preEventList");
		PreEventProcess process = row.AddComponent<PreEventProcess>();
		row.AddComponent<Image>();
		UnityEventTools.AddPersistentListener(row.AddComponent<Button>().onClick, process.SelectEvent);
		process.preEventText = Ui.Text("Text", row.transform, "");
		manager.preEventList = row;

		GameObject alert = Ui.Prefab("PreEventAlert");
		PreEventAlert yesNo = alert.AddComponent<PreEventAlert>();
		yesNo.text = Ui.Text("Text", alert.transform, "");
		Ui.Button("YesButton", alert.transform, yesNo.SelectYes);
		Ui.Button("NoButton", alert.transform, yesNo.SelectNo);
		manager.preEventgAlert = alert;
		return set;
	}

	/// <summary>Event/Prefabs/flash, which Typewriter puts in EventPrefab on a "[flash]" page; it vanishes soon after (EffectManager).</summary>
	public static GameObject Flash()
	{
		GameObject flash = Ui.Prefab("flash");
		flash.AddComponent<Image>().sprite = Resources.Load<Sprite>("Event/flash");
		flash.AddComponent<EffectManager>().vanishTime = 0.5f;
		return flash;
	}
}
