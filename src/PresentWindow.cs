/*
 * Lets the player give an owned event-reward item as a present and applies its effects. Start
 * builds the list of eligible items from gameData.itemList and shows a give-nothing row followed
 * by one row per item. Picking a row opens a PresentAlert, whose OK calls GivePresentItem. That
 * removes the item, adds its clamped stat bonuses and its favor, sets the girl's face by the sign
 * of favor, shows a toast, refreshes the PresentButton and destroys the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PresentWindow : MonoBehaviour {

	GameData gameData;

	EventData.Param eventDataParam;
	public Transform listBase;
	public GameObject presentItemPref;
	public GameObject presentAlertPref;
	List<SaveData.MyItemData> presentAry;
	VoiceManager voice;

	void Awake(){
		// Awake parents the window to the popup layer and finds GameData before Start builds the
		// list from it.
		transform.SetParent (GameObject.Find ("ui_popup_place").transform,false);
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData>();
		voice = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<VoiceManager>();
	}



	void Start () {
		name = "PresentWindow";
		CreatePresentArray ();
		ViewItemList ();
	}
	/**
	 * プレゼント可能なアイテムのリストを作る
	 */
	void CreatePresentArray(){
		presentAry = new List<SaveData.MyItemData> ();
		foreach (SaveData.MyItemData item in gameData.itemList) {
			// アイテムの種類がプレゼント可能
			if (item.itemDetail.item_type == (int)Constant.ENUM_ITEM_TYPE.EVENT_REWARD) {
				presentAry.Add (item);
			}
		}
	}
	public void ViewItemList(){
		// Destroy takes effect at the end of the frame, so old rows remain children until then;
		// the give-nothing row is always placed first.
		foreach (Transform child in listBase) {
			Destroy (child.gameObject);
		}

		//不送礼選択用アイテム作成
		GameObject nothingItem = Instantiate (presentItemPref, listBase, false);
		nothingItem.GetComponent<PresentItem> ().SetNothing ();

		for (int i = 0; i < presentAry.Count; i++) {
			GameObject newItem = Instantiate (presentItemPref, listBase, false);
			newItem.GetComponent<PresentItem> ().SetItem (presentAry [i]);
		}
	}

	public void PresentItem(long itemNo){
		// The lookup searches all of gameData.itemList rather than the eligible list, and returns
		// the first item with that itemNo, or null.
		SaveData.MyItemData selectedItem = GetItemData (itemNo, gameData.itemList);
		GameObject alert = Instantiate (presentAlertPref);
		alert.SendMessage ("SetPresentItemMsg", selectedItem);
	}


	/**
	 * アイテムNoを指定してアイテムを取得
	 */
	SaveData.MyItemData GetItemData(long itemNo, ArrayList procItemList){
		for (int i = 0; i < procItemList.Count; i++) {
			if (itemNo == (procItemList [i] as SaveData.MyItemData).itemNo) {
				return procItemList [i] as SaveData.MyItemData;
			}
		}
		return null;
	}

	public void GivePresentItem(SaveData.MyItemData itemData){
		// Only the first entry with a matching itemNo is removed.
		for (int i = 0; i < gameData.itemList.Count; i++) {
			if (itemData.itemNo == (gameData.itemList[i] as SaveData.MyItemData).itemNo) {
				gameData.itemList.RemoveAt (i);
				break;
			}
		}
		// Effects are applied after the removal, using the item data passed in.
		ProcPresent (itemData);

		// Refreshes the present button now that the item list has changed.
		GameObject.FindGameObjectWithTag ("PresentButton").GetComponent<PresentButton> ().CheckPresentItems ();

		Destroy (gameObject);
	}



	/**
	 * アイテムID毎の加算処理
	 */
	public void ProcPresent(SaveData.MyItemData itemData){
		string showMessage = BirthStatusUp(itemData);

		// Favor goes to the UI unchanged; the face choice below uses only its sign: 0 gives face
		// 0, positive gives 1 and negative gives 2.
		GameObject.Find ("Set_UI").GetComponent<UIManager>().ActionAddHart(itemData.itemDetail.favor);
		if (itemData.itemDetail.favor == 0) {	// 好感度変化無し
			ChoiseResult (0);
		} else if (itemData.itemDetail.favor >= 1) {	//好感度アップ
			ChoiseResult (1);
		} else if (itemData.itemDetail.favor <= -1) {	//好感度ダウン
			ChoiseResult (2);
	}

		// Favor is divided as an integer before flooring, so favor 5 shows +2 and favor 1 shows
		// +0; negative favor shows its raw value, such as -3.
		if(itemData.itemDetail.favor > 0){
			showMessage += " 好感度+" + Mathf.FloorToInt((float)(itemData.itemDetail.favor / 2));
		}else{
			showMessage += " 好感度" + itemData.itemDetail.favor;
		}

		GameObject.Find ("GameManager").GetComponent<GameManager> ().ShowToast (showMessage);
	}
		

	string BirthStatusUp(SaveData.MyItemData itemData){
		string statusMsg = string.Empty;
		bool plusFlg = false;
		// Every bonus is added, negative ones too, but only positive bonuses are written into the
		// message, separated by single spaces.
		gameData.activeGirl.strength += itemData.itemDetail.up_str;
		if (itemData.itemDetail.up_str > 0) {
			statusMsg = "腕力+" + itemData.itemDetail.up_str;
			plusFlg = true;
		}
		gameData.activeGirl.intelligence += itemData.itemDetail.up_int;
		if (itemData.itemDetail.up_int > 0) {
			if (plusFlg) {
				statusMsg += " ";
			}
			statusMsg += "知力+" + itemData.itemDetail.up_int;
			plusFlg = true;
		}
		gameData.activeGirl.dextality += itemData.itemDetail.up_dex;
		if (itemData.itemDetail.up_dex > 0) {
			if (plusFlg) {
				statusMsg += " ";
			}
			statusMsg += "敏捷力+" + itemData.itemDetail.up_dex;
			plusFlg = true;
		}
		gameData.activeGirl.appeal += itemData.itemDetail.up_apl;
		if (itemData.itemDetail.up_apl > 0) {
			if (plusFlg) {
				statusMsg += " ";
			}
			statusMsg += "魅力+" + itemData.itemDetail.up_apl;
			plusFlg = true;
		}
		gameData.activeGirl.moral += itemData.itemDetail.up_mrl;
		if (itemData.itemDetail.up_mrl > 0) {
			if (plusFlg) {
				statusMsg += " ";
			}
			statusMsg += "モラル+" + itemData.itemDetail.up_mrl;
		}
		//ステータスの最大・最小チェック
		if(gameData.activeGirl.strength > Constant.MAX_STATUS){
			gameData.activeGirl.strength = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.strength < Constant.MIN_STATUS){
			gameData.activeGirl.strength = Constant.MIN_STATUS;
		}
		if(gameData.activeGirl.intelligence > Constant.MAX_STATUS){
			gameData.activeGirl.intelligence = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.intelligence < Constant.MIN_STATUS){
			gameData.activeGirl.intelligence = Constant.MIN_STATUS;
		}
		if(gameData.activeGirl.dextality > Constant.MAX_STATUS){
			gameData.activeGirl.dextality = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.dextality < Constant.MIN_STATUS){
			gameData.activeGirl.dextality = Constant.MIN_STATUS;
		}
		if(gameData.activeGirl.appeal > Constant.MAX_STATUS){
			gameData.activeGirl.appeal= Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.appeal < Constant.MIN_STATUS){
			gameData.activeGirl.appeal = Constant.MIN_STATUS;
		}
		if(gameData.activeGirl.moral > Constant.MAX_STATUS){
			gameData.activeGirl.moral = Constant.MAX_STATUS;
		}
		if(gameData.activeGirl.moral < Constant.MIN_STATUS){
			gameData.activeGirl.moral = Constant.MIN_STATUS;
		}
		// 名声値の最大・最小チェック
		if (gameData.activeGirl.renown > Constant.MAX_STATUS) {
			gameData.activeGirl.renown = Constant.MAX_STATUS;
		}
		if (gameData.activeGirl.renown < Constant.MIN_STATUS) {
			gameData.activeGirl.renown = Constant.MIN_STATUS;
		}
		return statusMsg;

	}

	public void ActionAddHart(int num){
		// The coroutine is started by name, with num as its argument.
		StartCoroutine ("AddHartProc", num);
	}
	/**
	 * どういうリアクションしたかによって、キャラの顔を変更する
	 */
	public void ChoiseResult(int choice){
		// The chara object under CharactorSet is looked up again on each call.
		GameObject.Find ("CharactorSet").transform.Find ("chara").GetComponent<CharactorTap> ().ChangePresentFace (choice);
	}

	/**
	 * プレゼントを渡す処理終了
	 */
	public void CloseWindow(){
		// Closing without a present still refreshes the present button before the window is
		// destroyed.
		GameObject.FindGameObjectWithTag ("PresentButton").GetComponent<PresentButton> ().CheckPresentItems ();
		Destroy (gameObject);
	}
}
