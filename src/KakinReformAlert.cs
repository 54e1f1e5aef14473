/*
 * Confirmation popup for the background screen. SetMsg records whether the choice is a change or a
 * purchase and writes the matching prompt; SelectOK sends SetReformBg or BuyReformBg to the window
 * named Constant.GO_MAIN_KAKINREFORM_WINDOW. Either answer plays the button sound and destroys the
 * popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinReformAlert : MonoBehaviour {

	public Text text;

	bool decideFlg;

	/// <summary>
	/// Reparented under ui_popup_place, keeping its local layout.
	/// </summary>
	void Start() {
		// オブジェクトをポップアップの場所に配置
		this.transform.SetParent( GameObject.Find( "ui_popup_place" ).transform, false );
	}

	/// <summary>
	/// メッセージの変更
	/// </summary>
	/// <param name="selectNo">Select no.</param>
	public void SetMsg( int selectNo, bool flg ) {
		decideFlg = flg;
		if( decideFlg ) {
			// selectNo indexes Constant.REFORM_BG_NAME; only this change prompt sets the font size
			// to 25.
			this.transform.Find( "Text" ).GetComponent<Text>().text = "房间背景换成\r\n【" + Constant.REFORM_BG_NAME[selectNo] + "】\r\n么？";
			this.transform.Find( "Text" ).GetComponent<Text>().fontSize = 25;
		} else {
			this.transform.Find( "Text" ).GetComponent<Text>().text = "用宝石交换\r\n【" + Constant.REFORM_BG_NAME[selectNo] + "】\r\n么？\r\n\r\n<color=\"red\">※如果删除游戏客户端，购买的背景都会消失喔。</color>";
		}
	}

	/// <summary>
	/// はい
	/// </summary>
	public void SelectOK() {
		if( decideFlg ) {
			GameObject.Find( Constant.GO_MAIN_KAKINREFORM_WINDOW ).SendMessage( "SetReformBg" );
		} else {
			GameObject.Find( Constant.GO_MAIN_KAKINREFORM_WINDOW ).SendMessage( "BuyReformBg" );
		}

		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		// The delay lets the button sound start before the popup disappears.
		Invoke( "DestroyWindow", Constant.SOUND_WAIT );
	}

	/// <summary>
	/// いいえ
	/// </summary>
	public void SelectNO() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		Invoke( "DestroyWindow", Constant.SOUND_WAIT );
	}

	void DestroyWindow() {
		Destroy( this.gameObject );
	}
}
