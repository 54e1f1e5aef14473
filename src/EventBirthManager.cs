/*
 * Builds the birthday present picker as a paged list and applies the chosen gift. Awake places the
 * picker under ui_popup_place and fills presentAry with each affordable PRESENT_GOLD amount as a
 * boxed int, then every event-reward item held. ViewItemList shows five rows per page. Item rows
 * are named by item number, and gold rows get their amount through PresentProcess. Choosing a row
 * opens an alert via SendMessage. RemovePresentItem and ExpendGold apply a gift, and EventGoOn
 * passes choice 1 or 2 to EventManager and destroys the picker.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 誕生日イベントのプレゼント選択（BirthEvent）
/// </summary>
public class EventBirthManager : MonoBehaviour {

	/// <summary>
	/// The page ViewItemList last showed; it is left unchanged when a requested page is rejected.
	/// </summary>
	public int presentPage;
	public Transform listBase;
	//アイテムの行・金貨の行（PresentProcess）
	public GameObject presentItemPref;
	public GameObject presentGoldPref;
	public GameObject presentAlertPref;

	//1ページの行数
	const int PAGE_NUM = 5;
	//贈れる金貨（0は何も贈らない）
	static readonly int[] PRESENT_GOLD = { 0, 100, 500, 1000 };

	GameData gameData;
	//金貨（int）とアイテム（MyItemData）
	ArrayList presentAry;

	void Awake () {
		name = "BirthEvent";
		transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		presentAry = new ArrayList ();
		// With money at 0 or more, the 0 entry always qualifies, so the "no present" row comes
		// first on page 0.
		foreach (int gold in PRESENT_GOLD) {
			if (gold <= gameData.money) {
				presentAry.Add (gold);
			}
		}
		foreach (SaveData.MyItemData item in gameData.itemList) {
			if (item.itemDetail.item_type == (int)Constant.ENUM_ITEM_TYPE.EVENT_REWARD) {
				presentAry.Add (item);
			}
		}
		ViewItemList (0);
	}

	/// <summary>
	/// ページの表示（範囲外のページは無視）
	/// </summary>
	public void ViewItemList(int page) {
		// Rejects pages that would start past the end. With 7 entries, page 1 starts at 5 and
		// shows 2 rows; page 2 would start at 10 and is ignored.
		if (page < 0 || page * PAGE_NUM >= presentAry.Count) {
			return;
		}
		presentPage = page;
		foreach (Transform child in listBase) {
			Destroy (child.gameObject);
		}
		for (int i = page * PAGE_NUM; i < presentAry.Count && i < (page + 1) * PAGE_NUM; i++) {
			// The as cast gives null for the boxed gold ints, which sends them to the gold branch.
			SaveData.MyItemData item = presentAry [i] as SaveData.MyItemData;
			GameObject row;
			if (item != null) {
				row = Instantiate (presentItemPref, listBase, false);
				row.name = item.itemNo.ToString ();
				row.GetComponentInChildren<Text> ().text = item.itemDetail.item_name;
			} else {
				int gold = (int)presentAry [i];
				row = Instantiate (presentGoldPref, listBase, false);
				row.name = "gold" + gold;
				row.GetComponent<PresentProcess> ().SetGold (gold);
				row.GetComponentInChildren<Text> ().text = gold == 0 ? "不送礼物" : gold + "G";
			}
		}
	}

	/// <summary>
	/// アイテムの行（名前がアイテムNo）
	/// </summary>
	public void PresentItem(GameObject row) {
		foreach (object present in presentAry) {
			SaveData.MyItemData item = present as SaveData.MyItemData;
			// Rows are matched by the item number as text. If several held items share a number,
			// one alert opens for each of them.
			if (item != null && item.itemNo.ToString () == row.name) {
				Instantiate (presentAlertPref).SendMessage ("SetPresentItemMsg", item);
			}
		}
	}

	public void PresentGold(int gold) {
		Instantiate (presentAlertPref).SendMessage ("SetPresentGoldMsg", gold);
	}

	/// <summary>
	/// アイテムを贈る：背包から削除、能力値と好感度を反映
	/// </summary>
	public void RemovePresentItem(SaveData.MyItemData itemData) {
		gameData.itemList.Remove (itemData);
		GameObject.FindGameObjectWithTag ("PresentButton").GetComponent<PresentButton> ().CheckPresentItems ();
		SaveData.GirlsData girl = gameData.activeGirl;
		// An empty label means nothing is shown, but each stat is still clamped by AddStatus.
		EventManager.AddStatus (ref girl.strength, itemData.itemDetail.up_str, string.Empty);
		EventManager.AddStatus (ref girl.intelligence, itemData.itemDetail.up_int, string.Empty);
		EventManager.AddStatus (ref girl.dextality, itemData.itemDetail.up_dex, string.Empty);
		EventManager.AddStatus (ref girl.appeal, itemData.itemDetail.up_apl, string.Empty);
		EventManager.AddStatus (ref girl.moral, itemData.itemDetail.up_mrl, string.Empty);
		GameObject.Find ("Set_UI").GetComponent<UIManager> ().ActionAddHart (itemData.itemDetail.favor);
		EventGoOn (1);
	}

	/// <summary>
	/// 金貨を贈る：所持金から引く（100Gごとに好感度+1）、0なら何も贈らない
	/// </summary>
	public void ExpendGold(int gold) {
		gameData.money -= gold;
		// Integer division gives one heart per full 100G: 500 gives 5, and 0 gives 0.
		GameObject.Find ("Set_UI").GetComponent<UIManager> ().ActionAddHart (gold / 100);
		// Sending 0 gold counts as not giving a present (choice 2).
		EventGoOn (gold == 0 ? 2 : 1);
	}

	//イベントの続き（1:贈った、2:贈らなかった）
	void EventGoOn(int choice) {
		GameObject.FindGameObjectWithTag ("Event").GetComponent<EventManager> ().SelectChoice (choice);
		Destroy (gameObject);
	}
}
