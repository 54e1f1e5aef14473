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
	    GameObject debugWindow = (GameObject)Instantiate(eventDebug);
		// With no parent after Instantiate, these values are in world space.
		debugWindow.transform.localPosition = Vector2.zero;
		debugWindow.transform.localScale = Vector2.one;
	}
}
