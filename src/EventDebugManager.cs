using UnityEngine;

/// <summary>
/// イベントの中(デバック用)
/// </summary>
public class EventDebugManager : MonoBehaviour {

	/// <summary>
	/// イベント用のテキストﾌｧｲﾙ
	/// </summary>
	public EventData eventData;

	/// <summary>
	/// イベントボタンのプリファブオブジェクト
	/// </summary>
	public GameObject eventButton;

	/// <summary>
	/// イベントボタンの管理スクロールオブジェクト
	/// </summary>
	public GameObject scrollBase;

	/// <summary>
	/// イベント管理スクリプト
	/// </summary>
	private EventController eventController;

    // Use this for initialization
    private void Start () {
		// EventButton.GoEvent finds this object by this exact name.
		name = "EventDebug";
		transform.SetParent(GameObject.Find("ui_front_place").transform, false);

		eventController = GameObject.Find("GameManager").GetComponent<EventController>();
		CreateEvent ();
	}
	
	/// <summary>
	/// イベント作成
	/// </summary>
	private void CreateEvent()
    {
		// Only the first sheet is listed.
		for (int i = 0; i < eventData.sheets [0].list.Count; i++)
        {
			string event_type = eventData.sheets [0].list[i].event_type;

			// Rows whose event_type is "-" get no button.
			if (event_type != "-")
			{
				GameObject eventb = (GameObject)Instantiate(eventButton);
				eventb.transform.SetParent(scrollBase.transform, false);
				eventb.GetComponent<EventButton> ().SetEventoInfo (eventData.sheets [0].list [i]);
			}
		}
	}

	/// <summary>
	/// イベントの進行
	/// </summary>
	/// <param name="debugEventData">Debug event data.</param>
	public void EventProcess(EventData.Param debugEventData)
	{
		// Runs the event before the debug window is destroyed.
		eventController.EventOccurs (debugEventData);
		//デバックのウインドウを閉じる処理
		Destroy (this.gameObject);
	}
}
