/*
 * Builds the event debug list window prefab, with one row template, and puts the button that opens
 * it under the given parent. The window is not returned. It is reachable only through the open
 * button's eventDebug field, which CerateEventDebugWindow uses when the button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The event debug button (EventDebug) in the room, and the list it opens (EventDebugManager): a button per event.</summary>
public static class EventDebugPrefab
{
	public static void Build(Transform parent)
	{
		GameObject window = Ui.Prefab("EventDebugWindow");
		EventDebugManager manager = window.AddComponent<EventDebugManager>();
		manager.eventData = Resources.Load<EventData>("EventData");
		manager.scrollBase = Ui.Node("scrollBase", window.transform);
		GameObject row = Ui.Prefab("EventButton");
		EventButton button = row.AddComponent<EventButton>();
		row.AddComponent<Image>();
		// The row's click is bound to GoEvent on the EventButton of this template. Copies made
		// from the template call their own EventButton.
		UnityEditor.Events.UnityEventTools.AddPersistentListener(row.AddComponent<Button>().onClick, button.GoEvent);
		button.text = Ui.Text("Text", row.transform, "");
		manager.eventButton = row;

		GameObject open = Ui.Node("btnEventDebug", parent);
		EventDebug debug = open.AddComponent<EventDebug>();
		debug.eventDebug = window;
		open.AddComponent<Image>();
		UnityEditor.Events.UnityEventTools.AddPersistentListener(open.AddComponent<Button>().onClick, debug.CerateEventDebugWindow);
		Ui.Text("Text", open.transform, "事件调试");
	}
}
