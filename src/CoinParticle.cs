using UnityEngine;

/// <summary>
/// CoinParticle クラス.
/// コインのパーティクル処理.
/// </summary>
public class CoinParticle : MonoBehaviour {

	/// <summary>
	/// パーティクルが衝突時に実行
	/// </summary>
	/// <param name="other">パーティクルのオブジェクト</param>
	void OnParticleCollision(GameObject other) {
		// Plays one coin sound for each particle collision, so many coins hitting at once stack
		// the sound.
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN);
	}
}
