/*
 * Drives one event window from message to result. Start shows the event's name and message through
 * the Typewriter. EventProcess then offers the two choices, spawns a battle, dance or birthday
 * prefab chosen by event_type, or ends the event. SelectChoice hides the buttons and asks
 * EventController for next1 or next2. EventEndProcess applies rewards on choice 1 and clears the
 * event flags. It then either unlocks an ending and loads NameMaking or passes time, and destroys
 * the window. The sub-event managers call ShowMessage and ShowEndMessage to reuse the message box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// イベント画面（EventWindow）の管理クラス
/// </summary>
public class EventManager : MonoBehaviour {

	//メッセージボックス
	public Typewriter messageBox;
	//イベント名
	public Text eventName;
	//選択肢1・2のボタン
	public Button[] choiceButtons;
	//演出の置き場
	public Transform eventPrefab;
	//戦闘・ダンス・誕生日のプレハブ
	public GameObject eventBattlePref;
	public GameObject eventDancePref;
	public GameObject birthEventPref;
	//表示中のイベント
	public EventData.Param eventParam;

	GameData gameData;
	EventController eventController;

	void Awake () {
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		eventController = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<EventController> ();
	}

	void Start () {
		StartMessage ();
	}

	/// <summary>
	/// eventParam must be set before Start runs, because Start reads it right away.
	/// </summary>
	public void SetEventData(EventData.Param param) {
		eventParam = param;
	}

	/// <summary>
	/// イベントの文章を表示
	/// </summary>
	public void StartMessage() {
		eventName.text = eventParam.event_name;
		messageBox.InitEventFlag ();
		ShowMessage (eventParam.message);
	}

	/// <summary>
	/// 文章を表示（「,」でページ区切り、[娘]は娘の名前）
	/// </summary>
	public void ShowMessage(string message) {
		// The name is replaced before splitting, and each comma starts a page. With the name X,
		// "A,[娘] wins" becomes the pages "A" and "X wins".
		messageBox.initMessage (message.Replace ("[娘]", gameData.activeGirl.name).Split (','));
		messageBox.StartMessage ();
	}

	/// <summary>
	/// 最後の文章：終わるとEventEndProcess(choice)
	/// </summary>
	public void ShowEndMessage(string message, int choice) {
		// The flags are set before the text starts, so the Typewriter ends with
		// EventEndProcess(choice) instead of EventProcess.
		messageBox.InitEventFlag ();
		messageBox.EventEndFlag ();
		messageBox.SetEventEndChoise (choice);
		ShowMessage (message);
	}

	/// <summary>
	/// 文章の終わり：選択肢、戦闘・ダンス・誕生日、なければ終了
	/// </summary>
	public void EventProcess() {
		// Choices take precedence: an event with choice1 set never spawns a battle, dance or
		// birthday prefab here.
		if (!string.IsNullOrEmpty (eventParam.choice1)) {
			SetChoice (choiceButtons [0], eventParam.choice1);
			SetChoice (choiceButtons [1], eventParam.choice2);
		} else if (eventParam.event_type == "battle") {
			Instantiate (eventBattlePref, eventPrefab, false);
		} else if (eventParam.event_type == "dance") {
			Instantiate (eventDancePref, eventPrefab, false);
		} else if (eventParam.event_type == "birth") {
			Instantiate (birthEventPref);
		} else {
			EventEndProcess (1);
		}
	}

	void SetChoice(Button button, string text) {
		button.GetComponentInChildren<Text> (true).text = text;
		// An empty choice2 leaves the second button hidden.
		button.gameObject.SetActive (!string.IsNullOrEmpty (text));
	}

	/// <summary>
	/// 選択肢（1か2）の分岐へ
	/// </summary>
	public void SelectChoice(int choice) {
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
		choiceButtons [0].gameObject.SetActive (false);
		choiceButtons [1].gameObject.SetActive (false);
		// Any choice other than 1 goes to next2.
		eventController.NextEvent (choice == 1 ? eventParam.next1 : eventParam.next2);
	}

	/// <summary>
	/// イベント終了：choiceが1なら結果を反映、時間経過（エンディングなら次の娘へ）
	/// </summary>
	public void EventEndProcess(int choice) {
		if (choice == 1) {
			SaveData.GirlsData girl = gameData.activeGirl;
			// Each AddStatus clamps the stat and adds a label such as "【名声】+5 "; a change of 0
			// adds nothing.
			string msg = AddStatus (ref girl.strength, eventParam.up_str, Constant.UPDOWN_STR)
				+ AddStatus (ref girl.intelligence, eventParam.up_int, Constant.UPDOWN_INT)
				+ AddStatus (ref girl.dextality, eventParam.up_dex, Constant.UPDOWN_DEX)
				+ AddStatus (ref girl.appeal, eventParam.up_apl, Constant.UPDOWN_APL)
				+ AddStatus (ref girl.moral, eventParam.up_mrl, Constant.UPDOWN_MOR)
				+ AddStatus (ref girl.renown, eventParam.up_renown, "【名声】");
			if (eventParam.up_hart != 0) {
				GameObject.Find ("Set_UI").GetComponent<UIManager> ().ActionAddHart (eventParam.up_hart);
				// The format "+0;-0" gives "+3" for 3 and "-2" for -2.
				msg += "好感度" + eventParam.up_hart.ToString ("+0;-0");
			}
			if (msg != string.Empty) {
				GameObject.Find ("GameManager").GetComponent<GameManager> ().ShowToast (msg);
			}
		}
		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.MAIN);
		// Both flags are cleared on every exit, whichever branch runs below.
		eventController.bigEventFlg = false;
		eventController.birthEventFlg = false;
		if (eventController.endingEventFlg) {
			//エンディング：解放して娘を終え、次の娘の名前へ
			eventController.endingEventFlg = false;
			// ending_no indexes unlockEndingData directly and also selects the ending passed to
			// EndGirlData.
			gameData.unlockEndingData [eventParam.ending_no] = true;
			gameData.EndGirlData (eventParam.ending_no);
			gameData.SaveAllData ();
			SceneManager.LoadScene ("NameMaking");
		} else {
			GameObject.Find ("GameManager").GetComponent<GameManager> ().PassTime ();
		}
		// Reached on both branches, so the window is always removed after it ends.
		Destroy (gameObject);
	}

	/// <summary>
	/// 能力値を増減（最大・最小の範囲内）、増減の表示を返す
	/// </summary>
	public static string AddStatus(ref int status, int num, string label) {
		// The label shows the requested num, not the change actually applied. For example, num -20
		// on a status near MIN_STATUS still reports -20.
		status = Mathf.Clamp (status + num, Constant.MIN_STATUS, Constant.MAX_STATUS);
		return num == 0 ? string.Empty : label + num.ToString ("+0;-0") + " ";
	}
}
