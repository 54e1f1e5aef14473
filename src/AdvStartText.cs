using UnityEngine;

/// <summary>
/// AdvStartText クラス.
/// アドベンチャー用エフェクト処理.
/// </summary>
public class AdvStartText : MonoBehaviour {
	/// <summary>
	/// ゲーム開始(Update が実行される直前)
	/// </summary>
	void Start () {
		// Waits 1.5 seconds so the effect text is seen before the adventure moves on.
		Invoke("DestroyEffectText",1.5f);
	}

	/// <summary>
	/// アドベンチャーを次のステップへ進める
	/// </summary>
	public void DestroyEffectText() {

		GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>().NextStep();
	}
}
