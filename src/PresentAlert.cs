/*
 * Confirmation popup for a present, used both by the birthday event and by the present window. The
 * Set methods fill in the message and record whether an item or gold is offered. On OK it reports
 * that choice to the BirthEvent object when one exists, and otherwise gives the item through
 * PresentWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentAlert : MonoBehaviour {

	public Text text;

	private SaveData.MyItemData selectItemData;
	private int selectGold;
	private bool itemFlg;

	void Start () {
	transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
	}

	public void SetPresentItemMsg(SaveData.MyItemData itemData){
		itemFlg = true;
		selectItemData = itemData;
		transform.Find ("Text").GetComponent<Text> ().text = "【" + itemData.itemDetail.item_name + "】\r\n赠送给女儿可以嘛？";
	}

	public void SetPresentGoldMsg(int gold){
		itemFlg = false;
		selectGold = gold;

		// Zero gold shows a separate message offering to give nothing.
		if (selectGold != 0) {
			transform.Find ("Text").GetComponent<Text> ().text = "【" + gold.ToString () + "G】\r\n赠送给女儿可以嘛？";
		} else {
			transform.Find ("Text").GetComponent<Text> ().text = "什么也不送也可以嘛？";
		}
	}

	public void SelectItemOK(){
		// BirthEvent wins when both objects exist; in that branch the window closes
		// Constant.SOUND_WAIT seconds after the button sound starts.
		if (GameObject.Find ("BirthEvent")) {
			if(itemFlg){
				GameObject.Find ("BirthEvent").SendMessage ("RemovePresentItem",selectItemData);
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
				Invoke ("DestroyWindow",Constant.SOUND_WAIT);
			}else{
				GameObject.Find ("BirthEvent").SendMessage ("ExpendGold",selectGold);
				SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
				Invoke ("DestroyWindow",Constant.SOUND_WAIT);
			}

		} else if (GameObject.Find ("PresentWindow")) {
			GameObject.Find ("PresentWindow").GetComponent<PresentWindow> ().GivePresentItem (selectItemData);
			SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
			// In the present-window branch the alert is destroyed at once, with no delay after the
			// sound.
			Destroy (gameObject);
		}
	}

	public void SelectNO(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
		Invoke ("DestroyWindow",Constant.SOUND_WAIT);
	}

	void DestroyWindow(){
		Destroy (gameObject);
	}
}
