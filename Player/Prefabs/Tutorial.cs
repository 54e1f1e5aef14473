/*
 * Builds the tutorial set with its message box and a hidden part-time job list that holds one
 * blacksmith icon. Pointer down and up on the icon reach TutorialScheduleButton through an
 * EventTrigger, which lets it tell how long the press lasts. The icon's Button component has no
 * click handler of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The tutorial (TutorialSet, tag Tutorial): its message box and the part-time job list whose
/// blacksmith button (TutorialScheduleButton) is long-pressed in the schedule story.
/// </summary>
public static class Tutorial
{
	public static GameObject Build()
	{
		GameObject set = Ui.Prefab("TutorialSet");
		set.tag = "Tutorial";
		TutorialManager tutorial = set.AddComponent<TutorialManager>();
		tutorial.messageBox = EventWindow.MessageBox("tutoMessageBox", set.transform);

		GameObject list = Ui.Node("buttonList_baito", set.transform);
		// The filter is black at half alpha, dimming whatever is drawn below the list.
		Ui.Image("filter", list.transform, null).color = new Color(0f, 0f, 0f, 0.5f);
		// The job detail line is built but starts hidden.
		Ui.Text("ScheduleDetail", list.transform, "铁匠铺  腕力↑ 疲劳↑ 工资60G").gameObject.SetActive(false);
		GameObject kajiya = Ui.Image("schedule_icon_kajiya", list.transform, Constant.ICON_SCHEDULE_DIR + "schedule_icon_kajiya").gameObject;
		kajiya.AddComponent<Button>();
		TutorialScheduleButton press = kajiya.AddComponent<TutorialScheduleButton>();
		EventTrigger trigger = kajiya.AddComponent<EventTrigger>();
		Trigger(trigger, EventTriggerType.PointerDown, press.ButtonDown);
		Trigger(trigger, EventTriggerType.PointerUp, press.ButtonUp);
		// The whole list starts hidden, and the manager keeps a reference to it.
		list.SetActive(false);
		tutorial.buttonList_baito = list;
		return set;
	}

	/// <summary>
	/// The entry's callback takes BaseEventData while the handler takes no argument, so it is
	/// registered through AddVoidPersistentListener; the entry is then added to the trigger's list.
	/// </summary>
	static void Trigger(EventTrigger trigger, EventTriggerType type, UnityAction handler)
	{
		EventTrigger.Entry entry = new EventTrigger.Entry { eventID = type };
		UnityEditor.Events.UnityEventTools.AddVoidPersistentListener(entry.callback, handler);
		trigger.triggers.Add(entry);
	}
}
