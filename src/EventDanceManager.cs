/*
 * Runs a three-judge dance event. Start plays the dance music, switches the message box to dance
 * mode and shows the opening line. DanceProcess scores all judges at once and passes the message
 * and the outcome to ShowEndMessage. NextProcess adds one more judge's points to the shown total
 * for each page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダンスイベント（タグ EventDance）：3人の審査員の採点
/// </summary>
public class EventDanceManager : MonoBehaviour {

	//合計点
	public Text total;

	const int JUDGE_NUM = 3;
	EventManager eventManager;
	int[] pointAry;
	int judge;

	void Start () {
		eventManager = GameObject.FindGameObjectWithTag ("Event").GetComponent<EventManager> ();
		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.EVENT_DANCE);
		eventManager.messageBox.InitEventDanceFlg ();
		eventManager.ShowMessage ("音乐响起，[娘]开始跳舞了。");
	}

	/// <summary>
	/// 採点：審査員ごとに1～10点（魅力+敏捷力が高いほど高い）、合計がイベントのevent_apl以上で成功
	/// </summary>
	public void DanceProcess() {
		SaveData.GirlsData girl = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;
		// Example: appeal plus dexterity of 450 gives skill 4. Each judge then scores 4 to 8,
		// since Range(0, 5) yields 0 to 4, and the score is clamped to 1 to 10.
		int skill = (girl.appeal + girl.itemApeal + girl.dextality + girl.itemDex) / 100;
		pointAry = new int[JUDGE_NUM];
		string message = string.Empty;
		int sum = 0;
		for (int i = 0; i < JUDGE_NUM; i++) {
			pointAry [i] = Mathf.Clamp (skill + Random.Range (0, 5), 1, 10);
			sum += pointAry [i];
			message += "评委" + (i + 1) + "：" + pointAry [i] + "分,";
		}
		judge = 0;
		total.text = pointAry [0].ToString ();
		bool success = sum >= eventManager.eventParam.event_apl;
		eventManager.ShowEndMessage (message + (success ? "满堂喝彩！[娘]成了舞会的明星。" : "[娘]没能吸引大家的目光……"), success ? 1 : 0);
	}

	/// <summary>
	/// ページ送り：次の審査員までの合計点
	/// </summary>
	public void NextProcess() {
		if (pointAry != null && judge < JUDGE_NUM - 1) {
			judge++;
			// Adds to the number already shown, so total must hold only the running sum that
			// DanceProcess started.
			total.text = (int.Parse (total.text) + pointAry [judge]).ToString ();
		}
	}
}
