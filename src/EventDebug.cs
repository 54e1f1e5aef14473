using UnityEngine;

/// <summary>
/// イベント画面(デバック用)
/// </summary>
public class EventDebug : MonoBehaviour {

	/// <summary>
	/// イベントデバビューのプレハブ
	/// </summary>
	public GameObject eventDebug;

	/// <summary>
	/// イベントデバビューのプレハブを作る
	/// </summary>
	public void CerateEventDebugWindow()
    {
	    GameObject bi = (GameObject)Instantiate(eventDebug);
		bi.transform.localPosition = Vector2.zero;
		bi.transform.localScale = Vector2.one;
	}
}
