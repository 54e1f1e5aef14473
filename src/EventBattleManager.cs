/*
 * Runs a three-round battle event inside the event window. Start picks a random opponent name,
 * plays the battle music, switches the message box to battle mode and shows the challenge line.
 * StartProcess decides all rounds at once and passes the full message and the outcome to
 * EventManager.ShowEndMessage. NextProcess, called per page, reveals the running score one round
 * at a time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 戦闘イベント（タグ EventBattle）：娘と対戦相手の3回勝負
/// </summary>
public class EventBattleManager : MonoBehaviour {

	//対戦相手の名前
	public Text enemyName;
	//勝敗数
	public Text score;

	const int BATTLE_ROUND = 3;
	EventManager eventManager;
	bool[] winAry;
	int round;

	void Start () {
		eventManager = GameObject.FindGameObjectWithTag ("Event").GetComponent<EventManager> ();
		enemyName.text = Constant.OPPONENT_NAME [Random.Range (0, Constant.OPPONENT_NAME.Length)];
		SoundManager.Instance.PlayBGM (SoundManager.ENUM_BGM.EVENT_BATTLE);
		eventManager.messageBox.InitEventBattleFlg ();
		eventManager.ShowMessage (enemyName.text + "向[娘]发起了挑战！");
	}

	/// <summary>
	/// 戦闘：腕力+敏捷力（装備込み）と相手の強さ（イベントのevent_str+event_dex）に乱数を掛けて比べる
	/// </summary>
	public void StartProcess() {
		SaveData.GirlsData girl = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl;
		int power = girl.strength + girl.itemStr + girl.dextality + girl.itemDex;
		int enemyPower = eventManager.eventParam.event_str + eventManager.eventParam.event_dex;
		winAry = new bool[BATTLE_ROUND];
		string message = string.Empty;
		int winCount = 0;
		for (int i = 0; i < BATTLE_ROUND; i++) {
			// Each side's power is scaled by its own roll of 50 to 150, since 151 is excluded, and
			// ties go to the girl. Example: power 100 against 150 wins with rolls 150 and 90,
			// because 15000 ≥ 13500.
			winAry [i] = power * Random.Range (50, 151) >= enemyPower * Random.Range (50, 151);
			if (winAry [i]) {
				winCount++;
			}
			message += "第" + (i + 1) + "回合：" + (winAry [i] ? "[娘]" : enemyName.text) + "获胜！,";
		}
		round = 0;
		ShowScore ();
		// The girl needs a majority: two wins give 4 > 3, one win gives 2, which is not greater
		// than 3.
		bool win = winCount * 2 > BATTLE_ROUND;
		eventManager.ShowEndMessage (message + (win ? "[娘]赢得了比赛！" : "[娘]输掉了比赛……"), win ? 1 : 0);
	}

	/// <summary>
	/// ページ送り：次の回合までの勝敗
	/// </summary>
	public void NextProcess() {
		// Does nothing before StartProcess and once the last round is shown.
		if (winAry != null && round < BATTLE_ROUND - 1) {
			round++;
			ShowScore ();
		}
	}

	void ShowScore() {
		int win = 0;
		for (int i = 0; i <= round; i++) {
			if (winAry [i]) {
				win++;
			}
		}
		// Counts wins over rounds 0 through round. For example, at round 1 with one win the score
		// reads "1 - 1".
		score.text = win + " - " + (round + 1 - win);
	}
}
