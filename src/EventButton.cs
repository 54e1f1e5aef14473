using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// イベントボタン
/// </summary>
public class EventButton : MonoBehaviour {

	/// <summary>
	/// イベントボタンのテキストオブジェクト
	/// </summary>
	public Text text;

	/// <summary>
	/// ボタンのテキスト情報
	/// </summary>
	private EventData.Param eventDataDebug;

	/// <summary>
	/// イベント情報
	/// </summary>
	private EventController eventController;



	/// <summary>
	/// イベント情報を作る
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void SetEventoInfo(EventData.Param eventData)
    {
		//ゲームオブジェクトの名前をイベント番号にする
		name = eventData.EventNo.ToString ();
		//テキストの情報を呼び出す
		eventDataDebug = eventData;
		// Shows event_type above EventNo; the object name is also EventNo.
		text.text = eventData.event_type + "\n" + eventData.EventNo;
	}

	/// <summary>
	/// イベント情報を進行
	/// </summary>
	public void GoEvent()
    {
		// Finds the manager by the name it sets in Start, so that window must exist when this is
		// clicked.
		GameObject.Find ("EventDebug").GetComponent<EventDebugManager> ().EventProcess (eventDataDebug);
	}
}
