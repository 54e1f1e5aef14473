/*
 * Flies a particle effect from one of twelve card slots to a fixed goal point, then destroys its
 * object once the particles have died out.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// CardMoveEffect クラス.
/// アドベンチャー用エフェクト処理.
/// </summary>
public class CardMoveEffect : MonoBehaviour {

	/// <summary>
	/// エフェクトオブジェクト
	/// </summary>
	public GameObject effect;

	private Vector3 GOAL_VECTOR = new Vector3(0f, 1.2f,10f);
	/// <summary>
	/// The slots form two rows of six: indexes 0 to 5 sit at y -1.1 and 6 to 11 at y -2.5, so no
	/// must be between 0 and 11.
	/// </summary>
	private Vector3[] CARD_VECTOR = new Vector3[] {
		new Vector3(-1.8f,-1.1f,10f),new Vector3(-1.1f,-1.1f,10f),new Vector3(-0.35f,-1.1f,10f),
		new Vector3(0.35f,-1.1f,10f),new Vector3(1.1f,-1.1f,10f),new Vector3(1.8f,-1.1f,10f),
		new Vector3(-1.8f,-2.5f,10f),new Vector3(-1.1f,-2.5f,10f),new Vector3(-0.35f,-2.5f,10f),
		new Vector3(0.35f,-2.5f,10f),new Vector3(1.1f,-2.5f,10f),new Vector3(1.8f,-2.5f,10f)
	};

	/// <summary>
	/// エフェクトが動くアニメーション
	/// </summary>
	/// <param name="no">ポジションNo</param>
	public void MoveEffect(int no){

		effect.transform.localPosition = CARD_VECTOR[no];
		Hashtable args = new Hashtable();
		// Only x and y are tweened, so the z of 10 comes from the card slot.
		args.Add("x",GOAL_VECTOR.x);
		args.Add("y",GOAL_VECTOR.y);
		args.Add("time",1.2f);
		args.Add("easetype",iTween.EaseType.easeInBack);
		args.Add("islocal",true);

		iTween.MoveTo(effect, args);
		effect.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// 毎フレーム毎実行
	/// </summary>
	void Update () {
	
		// The whole object is destroyed as soon as no particle is alive, so MoveEffect must start
		// the system before that happens.
		if (!effect.GetComponent<ParticleSystem>().IsAlive()) {
			Destroy(this.gameObject);
		}
	}
}
