/*
 * Plays the select sound, then finds the history sheet by object name and starts its ending
 * replay.
 */
using UnityEngine;

public class EndingButton : MonoBehaviour {

	/// <summary>
	/// イベント用メソッド：エンディングボタン選択時の処理 2013/07/29
	/// </summary>
	public void SelectEndingButton() {
		// 音を鳴らす
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

		GameObject.Find(Constant.GO_ALBUM_HISTORY_WINDOW)
			.GetComponent<AlbumHistorySet>().StartEndingReplay();
	}
}
