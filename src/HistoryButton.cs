/*
 * Derives a list index from this object's name and sends it, plus one, to the history sheet.
 */
using UnityEngine;

public class HistoryButton : MonoBehaviour {

	/// <summary>
	/// ボタンイベント用メソッド：娘を選択する 2013/08/04
	/// </summary>
	public void TapHistoryButton() {
		// ここまで到達したらSEを出してボタンを処理する
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

		// ゲームオブジェクト名から登録番号を算出
		int no = 0;
		// historyList_3 gives 3, so 4 is sent; if parsing fails, no stays 0 and 1 is sent.
		bool isValid = int.TryParse(name.Replace("historyList_", string.Empty), out no);

		// 歴史ウィンドウに通知
		GameObject.Find(Constant.GO_ALBUM_HISTORY_WINDOW)
			.GetComponent<AlbumHistorySet>().SelectMusume(no + 1);
	}

}
