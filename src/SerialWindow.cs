/*
 * Popup for redeeming a serial code. Awake names the popup, parents it under ui_popup_place and
 * caches GameData. OnClickOK looks for the typed code in SerialData's list. For a match, it either
 * reports that the code was already taken, or pays crystal, money or items, marks the code taken,
 * saves and shows the code's reward message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シリアルコード入力画面
/// </summary>
public class SerialWindow : MonoBehaviour {
	GameData gameData;

	public InputField inpCode;	// シリアルコード入力欄
	public Text txtMessage;		// 結果メッセージ

	void Awake() {
		name = "SerialWindow";
		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}

	/// <summary>
	/// OKボタン：入力されたコードを照合して報酬を渡す
	/// </summary>
	public void OnClickOK() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		SerialData serialData = new SerialData();
		for (int i = 0; i < serialData.serialCode.Count; i++) {
			SerialData.SerialDataBase code = (SerialData.SerialDataBase)serialData.serialCode[i];
			// The typed text is compared exactly as entered, with no trimming or case folding.
			if (code.key != inpCode.text) continue;
			// 取得済み
			if (gameData.serialGetAry[i]) {
				txtMessage.text = SerialData.GOTCODE_MESSAGE;
				return;
			}
			switch ((SerialData.REWARD_TYPE)code.rewardType) {
			case SerialData.REWARD_TYPE.Crystal:
				gameData.crystal += code.rewardItems;
				break;
			case SerialData.REWARD_TYPE.Money:
				gameData.money += code.rewardItems;
				break;
			case SerialData.REWARD_TYPE.Item:
				ItemController itemController = gameData.GetComponent<ItemController>();
				// For item rewards, rewardItems is the number of copies. For example, 3 puts three
				// copies of the same item into the bag.
				for (int n = 0; n < code.rewardItems; n++) {
					SaveData.MyItemData item = new SaveData.MyItemData();
					// rewardItemNo counts from 1, so item number 5 reads index 4.
					item.itemDetail = itemController.GetItemData(code.rewardItemNo - 1);
					itemController.LootItemToBag(item);
				}
				break;
			}
			gameData.serialGetAry[i] = true;
			gameData.Save();
			txtMessage.text = code.rewardMessage;
			return;
		}
		// 存在しないコード
		txtMessage.text = SerialData.BADCODE_MESSAGE;
	}

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public void OnClickClose() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Destroy(gameObject);
	}
}
