/*
 * Popup that attaches itself under ui_popup_place on Awake; Yes opens the crystal shop prefab, and
 * both buttons play a click sound and destroy the popup.
 */
using UnityEngine;

public class NotEnoughCrystalWindow : MonoBehaviour {

	// クリスタルショップを表示するプレハブ
	public GameObject crystalShopWindow;

	// Use this for initialization
	void Awake () {
		name = "NotEnoughCrystalWindow";
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}
	
	public void OnClickYes(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Instantiate(crystalShopWindow);

		Destroy(gameObject);	// 自分を削除
	}
	
	public void OnClickClose(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Destroy(gameObject);	// 自分を削除
	}
}
