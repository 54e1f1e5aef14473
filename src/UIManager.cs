/*
 * Main-screen HUD. Awake caches GameData and sets the name once. Update rewrites money, crystal,
 * date, age and hearts every frame, and also the adventure countdown while btnAdvTime is enabled.
 * The menu buttons go through ToggleWindow, which closes a window found by name or else spawns it
 * under ui_window_place. The reward-video methods spawn the adventure button and the reward
 * windows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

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
	public Text advTime;

	//メニューから開くウィンドウのプレハブ
	public GameObject albumWindowPref;
	public GameObject optionWindowPref;
	public GameObject adventureWindowPref;
	public GameObject itemWindowPref;
	public GameObject kakinSelectWindowPref;
	public GameObject presentWindowPref;
	public GameObject reviewWindowPref;

	//動画リワードのボタン・ウィンドウのプレハブ
	public GameObject advRewardButtonPref;
	public GameObject advRewardWindowPref;
	public GameObject goldRewardWindowPref;

	void Awake () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		//名前はSensitiveWordsが伏字にするので一度だけ入れる
		girlName.text = gameData.activeGirl.name;
	}

	void Update () {
		money.text = gameData.money.ToString();
		crystal.text = gameData.crystal.ToString();
		// Month counts from 1, so month 1 reads WORD_MONTH[0]; a month of 0 would fall outside the
		// array.
		date.text = gameData.year + "年 " + Constant.WORD_MONTH[gameData.month - 1];
		age.text = gameData.activeGirl.age + "岁";
		hart.text = gameData.activeGirl.hart.ToString();

		// GameManager.ChangeBtnAdvToCharge sets btnAdvTime.enabled, and this code uses it as the
		// "charging" state; the countdown runs only while it is on.
		if (btnAdvTime.enabled) {
			ShowAdvChargeTime();
		}
	}

	/// <summary>
	/// 冒険のチャージ残り時間を表示し、終わったら冒険できるようにする
	/// </summary>
	private void ShowAdvChargeTime() {
		// Worked example: with a charge time of 1800 seconds, a last adventure at 10:00:00 and the
		// time now 10:20:30, rest is 9 minutes 30 seconds.
		TimeSpan rest = gameData.advLastDate.AddSeconds(Constant.ADV_CHARGE_TIME) - DateTime.Now;
		// Either a reward video set the flag or the time ran out. Both cases mark the adventure
		// available and switch the button off, which stops this check from running.
		if (gameData.advAvailableFlg || rest.Ticks <= 0) {
			gameData.advAvailableFlg = true;
			btnAdvTime.enabled = false;
			advTime.text = string.Empty;
		} else {
			// Truncating TotalMinutes folds hours into the minutes, so 1 hour 5 minutes 7 seconds
			// shows as "65:07". Seconds gives the 0 to 59 part.
			advTime.text = ((int)rest.TotalMinutes).ToString("00") + ":" + rest.Seconds.ToString("00");
		}
	}

	/// <summary>
	/// ハートの増減
	/// </summary>
	/// <param name="num">Number.</param>
	public void ActionAddHart(int num) {
		gameData.activeGirl.hart += num;
		// No bounds are applied to the heart count, so a negative num can take it below zero.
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
		// The item window closes through FadeOutWindow rather than DestroyWindow.
		ToggleWindow(Constant.GO_MAIN_ITEM_WINDOW, itemWindowPref, "FadeOutWindow");
	}

	/// <summary>
	/// メニュー：ショップ
	/// </summary>
	public void Click_Menu8() {
		//閉じる時は開いている売り場も一緒に閉じる
		if (GameObject.Find(Constant.GO_MAIN_KAKINSELECT_WINDOW)) {
			// Runs only when this click is about to close the select window, so any shop windows
			// opened from it close along with it.
			foreach (string shop in new string[] { Constant.GO_MAIN_KAKINSHOP_WINDOW, Constant.GO_MAIN_KAKINREFORM_WINDOW, Constant.GO_MAIN_KAKINCLOTHES_WINDOW }) {
				Destroy(GameObject.Find(shop));
			}
		}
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
			// SendMessage requires the window to have a method with this name; if it has none,
			// Unity logs an error.
			window.SendMessage(closeMethod);
		} else {
			// GameObject.Find returns only active objects matched by name, so a spawned window
			// counts as open only if it carries that name.
			Instantiate(windowPref, GameObject.Find("ui_window_place").transform, false);
		}
	}

	/// <summary>
	/// 冒険のリワード動画ボタンを出す
	/// </summary>
	public void ShowMovieReward_Adventure() {
		// RewardMovieManager destroys the button by this same name, so while one is up, this check
		// prevents a duplicate.
		if (!GameObject.Find("AdvRewardButton")) {
			Instantiate(advRewardButtonPref);
		}
	}

	/// <summary>
	/// 冒険のリワード動画ボタン
	/// </summary>
	public void OnClickAdvRewardButton() {
		Instantiate(advRewardWindowPref);
	}

	/// <summary>
	/// ゴールドのリワード動画ボタン
	/// </summary>
	public void OnClickGoldRewardButton() {
		Instantiate(goldRewardWindowPref);
	}
}
