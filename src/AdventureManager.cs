/*
 * Fills the adventure party list from saved party data and starts an adventure when a party is
 * clicked. Awake renames the object and finds GameData by tag. Start writes each saved party's
 * name, objective and recruit text at the same index, so each Text array needs at least as many
 * entries as there are saved parties. OnClickParty shows a toast while advAvailableFlg is false.
 * Otherwise it opens the adventure window under ui_window_place, passes the girl's stage and the
 * party's objective and recruit, and destroys this list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AdventureManager クラス.
/// 冒険画面(募集パーティの一覧)の処理.
/// </summary>
public class AdventureManager : MonoBehaviour {

	GameData gameData;

	/// <summary>
	/// パーティごとの名前・目的・求人(MAX_PARTY件)
	/// </summary>
	public Text[] txtPartyName;
	public Text[] txtObjective;
	public Text[] txtRecruit;

	/// <summary>
	/// アドベンチャー画面のプレハブ
	/// </summary>
	public GameObject advProcWindowPref;

	void Awake() {
		this.name = Constant.GO_MAIN_ADVENTURE_WINDOW;
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}

	void Start() {
		for (int i = 0; i < gameData.saveAdvPartyData.partys.Count; i++) {
			SaveAdvPartyData.PartyData party = gameData.saveAdvPartyData.partys[i] as SaveAdvPartyData.PartyData;
			txtPartyName[i].text = party.partyDetail.party_name;
			txtObjective[i].text = party.GetObjectiveString();
			txtRecruit[i].text = party.GetRecruitString();
		}
	}

	/// <summary>
	/// パーティ押下時に実行(チャージ中でなければアドベンチャー開始)
	/// </summary>
	/// <param name="no">パーティ番号</param>
	public void OnClickParty(int no) {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		if (!gameData.advAvailableFlg) {
			GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast("冒险准备中，请稍后再来");
			return;
		}
		SaveAdvPartyData.PartyData party = gameData.saveAdvPartyData.partys[no] as SaveAdvPartyData.PartyData;
		GameObject proc = Instantiate(advProcWindowPref, GameObject.Find("ui_window_place").transform, false);
		proc.GetComponent<AdventureProc>().StartAdventure((int)gameData.activeGirl.GetStage(), party.objective, party.recruit);
		DestroyWindow();
	}

	/// <summary>
	/// 画面を閉じる
	/// </summary>
	public void DestroyWindow() {
		Destroy(gameObject);
	}
}
