using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// SelectCardMsg クラス.
/// アドベンチャー用エフェクト処理.
/// </summary>
public class SelectCardMsg : MonoBehaviour {

	/// <summary>
	/// オブジェクト(ゲーム開始直後)生成時実行
	/// </summary>
	void Awake () {

		// The parent is set in Awake, before Start runs, so the local position below is relative
		// to the adventure window.
		transform.SetParent(GameObject.Find(Constant.GO_ADV_PROC_WINDOW).transform,false);
		transform.localPosition = new Vector2(0, 265f);

		// The fixed name lets other code find this object with GameObject.Find.
		this.name = "SelectCardMsg";
	}
	/// <summary>
	/// ゲーム開始(Update が実行される直前)
	/// </summary>
	void Start () {

		Hashtable args = new Hashtable();
		args.Add("from",0.0f);
		args.Add("to",1.0f);
		args.Add("time",1.5f);
		args.Add("easetype",iTween.EaseType.linear);
		// Ping-pong makes the alpha go 0 to 1 and back over 1.5 seconds each way, and it never
		// stops on its own.
		args.Add("looptype",iTween.LoopType.pingPong);
		args.Add("onupdate","ActionFade");

		iTween.ValueTo(this.gameObject, args);
	}

	/// <summary>
	/// フェードインアウト
	/// </summary>
	/// <param name="value">アルファ 値</param>
	private void ActionFade(float value) {

		// Fades alpha only and forces the colour to white.
		GetComponent<Image>().color = new Color(1f,1f,1f,value);
	}
}
