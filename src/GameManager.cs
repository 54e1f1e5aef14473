/*
 * Sets up the main room screen and serves as the hub that other scripts call. Start reads the
 * shared GameData and uses it to pick the room background and the daughter prefab. It then ends
 * the first-launch state and saves, starts the main BGM, and spawns the login bonus and, if
 * needed, the tutorial. Later callers use EndMonth to hand the month to EventController, PassTime
 * to advance the calendar, ShowToast for messages, and FadeStartFilter to reveal the room.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// メイン画面の管理クラス
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start; PassTime and ChangeBtnAdvToCharge read it, so they depend on Start having
	/// run first.
	/// </summary>
	GameData gameData;

	//起動時のフェード用フィルター
	public Image startFilter;
	//トーストのプレハブ
	public GameObject toastPref;
	//ログインボーナスのプレハブ
	public GameObject loginBonusPref;
	//レビュー誘導ボタン
	public GameObject reviewInfo;
	//チュートリアルのプレハブ
	public GameObject tutorialSetPref;

	void Start () {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		//部屋の背景
		GameObject.FindGameObjectWithTag("MainBg").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.REFROM_IMG_PATH + Constant.REFORM_BG_IMG_NAME[gameData.reformNo]);
		//娘（CharactorSetの下に入る）
		Instantiate(Resources.Load<GameObject>(Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step));

		reviewInfo.SetActive(!gameData.systemData.GetReviewFlg());
		// Needs the UIManager on the object tagged "UI" to exist already, because it writes that
		// manager's button state.
		ChangeBtnAdvToCharge();

		//初回起動終了（名付け直後の娘もここでセーブ）
		gameData.saveData.firstFlg = false;
		gameData.Save();

		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN, true);

		//ログインボーナス（閉じるとFadeStartFilterが呼ばれる）
		Instantiate(loginBonusPref);

		//チュートリアル（tutoFlg_advの間）
		if (gameData.saveData.tutoFlg_adv) {
			// Passing false keeps the prefab's local layout under Set_UI instead of its world
			// position.
			GameObject tutorial = Instantiate(tutorialSetPref, GameObject.Find("Set_UI").transform, false);
			tutorial.name = "TutorialSet";
		}
	}

	/// <summary>
	/// 月末（スケジュール実行の終わり）：スケジュールからスモールイベントのリストを作り、イベント判定
	/// </summary>
	public void EndMonth() {
		EventController eventController = GetComponent<EventController>();
		//スケジュール画面がないので基礎イベントのみ
		eventController.CreateSmallEventList(new ScheduleDatas.Param[0]);
		// JudgeEvent runs after the list is rebuilt, so it works on the list made from the empty
		// schedule.
		eventController.JudgeEvent();
	}

	/// <summary>
	/// 時間経過：翌月へ、誕生月なら年齢+1、セーブ
	/// </summary>
	public void PassTime() {
		// The birthday check runs after the month advances. For example, with birthMonth 4, moving
		// from month 3 to month 4 adds one year to the age.
		gameData.TowardMonth();
		if (gameData.month == gameData.activeGirl.birthMonth) {
			gameData.activeGirl.age++;
		}
		gameData.Save();
	}

	/// <summary>
	/// トースト表示
	/// </summary>
	/// <param name="message">Message.</param>
	public void ShowToast(string message) {
		GameObject toast = Instantiate(toastPref);
		toast.GetComponent<ToastMessage>().SetMessage(message);
	}

	/// <summary>
	/// 冒険がチャージ中なら冒険ボタンをチャージ表示にする(残り時間はUIManagerが表示する)
	/// </summary>
	public void ChangeBtnAdvToCharge() {
		// The button is enabled only while the adventure is unavailable. UIManager.Update shows
		// the countdown only while this button is enabled.
		GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().btnAdvTime.enabled = !gameData.advAvailableFlg;
	}

	/// <summary>
	/// 起動時のフィルターをフェードアウトさせて部屋を見せる
	/// </summary>
	public void FadeStartFilter() {
		// iTween tweens a value from 1 to 0 over 0.5 seconds, linearly. It calls FadeFilter on
		// this object each step and HideFilter at the end, finding both by name, so renaming
		// either method breaks the fade.
		Hashtable hash = new Hashtable();
		hash.Add("from", 1.0f);
		hash.Add("to", 0.0f);
		hash.Add("time", 0.5f);
		hash.Add("onupdate", "FadeFilter");
		hash.Add("oncompletetarget", gameObject);
		hash.Add("oncomplete", "HideFilter");
		hash.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(gameObject, hash);
	}

	private void FadeFilter(float value) {
		// Keeps the filter black and only changes its alpha; at a value of 0 it is fully
		// transparent.
		startFilter.color = new Color(0, 0, 0, value);
	}

	private void HideFilter() {
		// Switches the filter off once it has faded to 0.
		startFilter.gameObject.SetActive(false);
	}
}
