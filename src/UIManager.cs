using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// メイン画面のUI管理クラス
/// </summary>
public class UIManager : MonoBehaviour {

	GameData gameData;

	//ステータス表示
	public Text money;
	public Text crystal;
	public Text date;
	public Text girlName;
	public Text age;
	public Text hart;

	//冒険のチャージ時間ボタン（チャージ中のみ有効）
	public Button btnAdvTime;

	//メニューから開くウィンドウのプレハブ
	public GameObject albumWindowPref;
	public GameObject optionWindowPref;
	public GameObject adventureWindowPref;
	public GameObject itemWindowPref;
	public GameObject kakinSelectWindowPref;
	public GameObject presentWindowPref;
	public GameObject reviewWindowPref;

	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		//名前はSensitiveWordsが伏字にするので一度だけ入れる
		girlName.text = gameData.activeGirl.name;
	}

	void Update () {
		money.text = gameData.money.ToString();
		crystal.text = gameData.crystal.ToString();
		date.text = gameData.year + "年 " + Constant.WORD_MONTH[gameData.month - 1];
		age.text = gameData.activeGirl.age + "岁";
		hart.text = gameData.activeGirl.hart.ToString();
	}

	/// <summary>
	/// ハートの増減
	/// </summary>
	/// <param name="num">Number.</param>
	public void ActionAddHart(int num) {
		gameData.activeGirl.hart += num;
		hart.text = gameData.activeGirl.hart.ToString();
	}

	/// <summary>
	/// メニュー：アルバム
	/// </summary>
	public void Click_Menu3() {
		ToggleWindow(Constant.GO_MAIN_ALBUM_WINDOW, albumWindowPref, "DestroyWindow");
	}

	/// <summary>
	/// メニュー：オプション
	/// </summary>
	public void Click_Menu4() {
		ToggleWindow(Constant.GO_MAIN_OPTION_WINDOW, optionWindowPref, "DestroyWindow");
	}

	/// <summary>
	/// メニュー：冒険
	/// </summary>
	public void Click_Menu5() {
		ToggleWindow(Constant.GO_MAIN_ADVENTURE_WINDOW, adventureWindowPref, "DestroyWindow");
	}

	/// <summary>
	/// メニュー：アイテム
	/// </summary>
	public void Click_Menu6() {
		ToggleWindow(Constant.GO_MAIN_ITEM_WINDOW, itemWindowPref, "FadeOutWindow");
	}

	/// <summary>
	/// メニュー：ショップ
	/// </summary>
	public void Click_Menu8() {
		ToggleWindow(Constant.GO_MAIN_KAKINSELECT_WINDOW, kakinSelectWindowPref, "DestroyWindow");
	}

	/// <summary>
	/// プレゼントボタン
	/// </summary>
	public void OnClickPresentButton() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Instantiate(presentWindowPref);
	}

	/// <summary>
	/// レビュー誘導ボタン
	/// </summary>
	public void OnClickReviewInfo() {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Instantiate(reviewWindowPref);
	}

	/// <summary>
	/// 開いていれば閉じる、閉じていればウィンドウ置き場に開く
	/// </summary>
	private void ToggleWindow(string windowName, GameObject windowPref, string closeMethod) {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		GameObject window = GameObject.Find(windowName);
		if (window) {
			window.SendMessage(closeMethod);
		} else {
			Instantiate(windowPref, GameObject.Find("ui_window_place").transform, false);
		}
	}
}
