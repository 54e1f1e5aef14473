using UnityEngine;
using UnityEngine.UI;

public class HintWindow : MonoBehaviour {
	// インスタンス宣言
	public EndingHintData hintData;
	
	// オブジェクト系
	public Text lblHint;

	/// <summary>
	/// 標準処理：Awake
	/// </summary>
	void Awake () {
		// GameObject名を設定
		name = "HintWindow";

		// Every popup attaches under ui_popup_place so it draws above the album.
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}

	/// <summary>
	/// 初期化処理：初期化処理 2019/08/11
	/// </summary>
	/// <param name="no">No.</param>
	public void InitWindow(int no) {
		// Only the first sheet is read; no must be a valid index into its list or this throws.
		EndingHintData.Param paramHint = hintData.sheets[0].list[no];

		// ラベルの文字列を変更
		lblHint.text = paramHint.hint;
	}
		
	/// <summary>
	/// ボタンイベント用メソッド：閉じる 2013/07/30
	/// </summary>
	public void OnClickClose() {
		// 即座にSEを出力
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);

		Destroy(gameObject);
	}
}
