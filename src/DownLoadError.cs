using UnityEngine;

/// <summary>
/// アセットダウンロードエラー管理クラス
/// </summary>
public class DownLoadError : MonoBehaviour {

	// Use this for initialization
	void Start() {
		// Named so that FileDownLoader can find it by name and avoid opening a second error popup.
		this.name = "DownLoadError";
		// Passing false keeps the local layout when placed under the popup parent.
		this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}

	/// <summary>
	/// ゲーム終了
	/// </summary>
	public void ExitApplication() {
		Application.Quit ();
	}
}
