/*
 * Shows a short popup message that fades its background in, holds, fades out and then destroys
 * itself. Start parents it under the popup container and tweens a value from 0 to 1 over one
 * second, with each step setting the background alpha. On completion, HideToastBg waits half a
 * second and tweens back to 0 over 1.5 seconds, and then DestoryToast removes the object, about
 * three seconds in all.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ToastMessage : MonoBehaviour {
	public Image toastBg;
	public Text toastMessage;

	//最初の状態
	void Start () {
		//テキストのみ表示(背景は透明に)
		toastBg.color = new Color(1,1,1,0);
		//親に設定
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
		//ポジションを設定
		transform.localPosition = new Vector2(0,80);

		Hashtable hash = new Hashtable();

		hash.Add("from", 0.0f);
		hash.Add("to", 1.0f);
		hash.Add("time", 1.0f);
		// iTween calls ShowToastBg by name on this GameObject with the current tweened value,
		// which becomes the background alpha.
		hash.Add("onupdate", "ShowToastBg");
		//完了時のコールバック先
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "HideToastBg");
		
		// A linear ease makes the alpha change at a steady rate, for example 0.5 halfway through
		// the one-second fade-in.
		hash.Add("easetype", iTween.EaseType.linear);

		//0.0fから1.0fに指定時間かけて更新し続ける
		iTween.ValueTo(gameObject, hash);
	}

	/// <summary>
	/// TOASTのメッセージをオーバーライド
	/// </summary>
	/// <param name="message">Message.</param>
	public void SetMessage(string message){
		toastMessage.text = message;
	}

	/// <summary>
	/// TOASTを表示
	/// </summary>
	/// <param name="value">Value.</param>
	private void ShowToastBg(float value) {
		//背景画像の透過をいじる
		toastBg.color = new Color(1,1,1,value);
	}

	/// <summary>
	/// ToastBgを消す
	/// </summary>
	/// <returns>The toast bg.</returns>
	private IEnumerator HideToastBg() {

		//少し突っ立てから消す
		yield return new WaitForSeconds(0.5f);

		Hashtable hash = new Hashtable();

		hash.Add("from", 1.0f);
		hash.Add("to", 0.0f);
		hash.Add("time", 1.5f);
		hash.Add("onupdate", "ShowToastBg");
		//完了時のコールバック先
		hash.Add("oncompletetarget", this.gameObject);
		hash.Add("oncomplete", "DestoryToast");
		
		hash.Add("easetype", iTween.EaseType.linear);
		
		//1.0fから0.0fに指定時間かけて更新し続ける
		iTween.ValueTo(this.gameObject, hash);
	}

	//====================================
	// TOAST破棄処理
	//====================================
	private void DestoryToast(){
		// Removes the whole toast GameObject, text and background together.
		Destroy(this.gameObject);
	}
}
