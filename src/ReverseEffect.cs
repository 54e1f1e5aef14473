using UnityEngine;

/// <summary>
/// ReverseEffect クラス.
/// アドベンチャー用エフェクト処理.
/// </summary>
public class ReverseEffect : MonoBehaviour {

	/// <summary>
	/// エフェクトオブジェクト
	/// </summary>
	public GameObject effect;

	/// <summary>
	/// 毎フレーム実行
	/// </summary>
	void Update () {
	
		// Removes the whole object once its particle system is no longer alive.
		if (!effect.GetComponent<ParticleSystem>().IsAlive()) {
			Destroy(this.gameObject);
		}
	}
}
