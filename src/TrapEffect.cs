using UnityEngine;

/// <summary>
/// TrapEffect クラス.
/// アドベンチャー用エフェクト処理.
/// </summary>
public class TrapEffect : MonoBehaviour {

	/// <summary>
	/// ゲーム開場時実行
	/// </summary>
    void Start()
    {
        // Removed after 3 seconds whatever the effect is doing.
        Destroy(this.gameObject,3.0f);
    }
}
