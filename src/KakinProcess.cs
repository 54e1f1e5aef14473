/*
 * A shop item row: Start resets its scale, and BuyItem sends BuyKakinItemProcess with this row's
 * GameObject to the window named Constant.GO_MAIN_KAKINSHOP_WINDOW.
 */
using UnityEngine;

public class KakinProcess : MonoBehaviour {

	void Start() {
		// スクロール時に拡大率おかしくなるからここで作り直し
		this.transform.localScale = new Vector3( 1, 1, 1 );
	}

	/// <summary>
	/// 金貨でクリスタル買う
	/// </summary>
	public void BuyItem() {
		GameObject.Find( Constant.GO_MAIN_KAKINSHOP_WINDOW ).SendMessage( "BuyKakinItemProcess", this.gameObject );
	}
}
