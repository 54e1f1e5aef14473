/*
 * Decides which event plays for the active girl each month and opens its window. JudgeEvent picks
 * a branch by month and age: a year-end event, an ending check, a birthday check or a random small
 * event, and otherwise just passes time. The ending check collects every ending row whose stat
 * requirements the girl meets and hands them to a selection popup, falling back to JudgeNextEvent
 * when none qualifies. CreateSmallEventList must run before SmallEvent, because the random pick
 * draws from the list it builds. bigEventFlg and birthEventFlg are set here before those events
 * start, and JudgeNextEvent clears bigEventFlg and endingEventFlg.
 */
using System.Collections;
using UnityEngine;
using System.Linq;

public class EventController : MonoBehaviour {
	GameData gameData;
	GameManager gameManager;
	public GameObject eventSet;
	public EventData eventData;
	public GameObject preEndingEventSet;

	LocalizeData localize;
	EventManager eventManager;
	/// <summary>
	/// Base percent chance of a small event, before the girl's hart value is added.
	/// </summary>
	const int EVENT_RATE = 15;
	/// <summary>
	/// Null until CreateSmallEventList runs, and replaced on each call.
	/// </summary>
	ArrayList smallEventList;	//抽選するイベントリスト

	public int girlAge;
	public bool bigEventFlg;
	public bool endingEventFlg;
	public bool birthEventFlg;

	void Start () {
		gameData = GameObject.Find ("GameData").GetComponent<GameData> ();
		localize = gameData.GetComponent<LocalizeData> ();
		gameManager = gameObject.GetComponent<GameManager> ();
	}
		
	public void JudgeEvent(){
		// The month before the birthday, with January wrapping to December: birthMonth 1 gives 12
		// and birthMonth 5 gives 4.
		int eventMonth = gameData.activeGirl.birthMonth - 1;
		if (eventMonth == 0) {
			eventMonth = 12;
		}
		if (GameObject.FindGameObjectWithTag ("Tutorial") || (gameData.activeGirl.age == 21 && eventMonth == gameData.month)) {	//チュートリアル、または21歳かつ誕生日前の場合
			// No event is drawn in this case; only time advances.
			gameManager.PassTime ();
		}else{
			girlAge = gameData.activeGirl.age;
			int month = gameData.month;
			// Age and month are joined as text, so age 21 in month 10 gives "2110", which is the
			// key matched below.
			string monthAge = gameData.activeGirl.age.ToString() + month.ToString();
			if (month == 12) {	//お正月イベント
				// December is tested first, so a girl born in December gets this event rather than
				// the birthday event that month.
				bigEventFlg = true;
				EventOccurs(eventData.sheets[localize.localType].list[0]);
			}else if(monthAge == "2110"){
				//エンディングイベント
				JudgeEndingEvent();
			}else if(month == gameData.activeGirl.birthMonth){	//誕生日イベント
				birthEventFlg = true;
				JudgeBirthEvent();
			} else {				
				SmallEvent ();
				//スモールイベント（小モード：基礎イベント、行動イベント）		
			}
		}
	}

	/**
	 * エンディングイベントの振り分け
	 */
	void JudgeEndingEvent(){
		// ステータス
		int strength = gameData.activeGirl.strength + gameData.activeGirl.itemStr;
		int intelligence = gameData.activeGirl.intelligence + gameData.activeGirl.itemInt;
		int dexterity = gameData.activeGirl.dextality + gameData.activeGirl.itemDex;
		int appeal = gameData.activeGirl.appeal + gameData.activeGirl.itemApeal;
		int morality = gameData.activeGirl.moral + gameData.activeGirl.itemMoral;
		int renown = gameData.activeGirl.renown;

		// プレエンディング分岐リスト
		ArrayList preEndingList = new ArrayList ();

		// Only rows whose event_type contains "ending" are candidates, and each must meet or beat
		// every requirement using stats that include item bonuses.
		for (int i = 0; i < eventData.sheets [localize.localType].list.Count; i++) {
			string searchEvent = eventData.sheets [localize.localType].list [i].event_type;
			if (searchEvent.Contains ("ending")) {
				EventData.Param ending = eventData.sheets [localize.localType].list[i];
				if (strength >= ending.event_str) {
					if (intelligence >= ending.event_int) {
						if (dexterity >= ending.event_dex) {
							if (appeal >= ending.event_apl) {
								if(renown >= ending.event_renown){
									// A moral requirement of 0 means no check, a positive one
									// means at least that value, and a negative one means at most
									// it: with event_mrl -30, morality -40 qualifies and -20 does
									// not.
									if (ending.event_mrl == 0) {
										preEndingList.Add (ending);
									} else if (ending.event_mrl >= 0) {	//モラル要求値が正の値
										if (morality >= ending.event_mrl) {
											preEndingList.Add (ending);
										}
									} else {	//モラル要求値が負の値
										if (morality <= ending.event_mrl) {
											preEndingList.Add (ending);
										}
									}

								}
							}
						}
					}
				}
			}
		}
		if (preEndingList.Count != 0) {
			// The popup receives the whole list of qualifying endings by message.
			var preEndingUI = Instantiate (preEndingEventSet);
			preEndingUI.SendMessage ("CreatePreEventList", preEndingList);
		} else {
			JudgeNextEvent ();
		}
	}
	//バースデイ関連
	void JudgeBirthEvent(){
		// At age 12 no birthday event plays and a small event is drawn instead; other ages play
		// row 17 of the localized sheet.
		if (gameData.activeGirl.age != 12) {	//12歳ではない
			EventOccurs (eventData.sheets [localize.localType].list [17]);
		} else {
			SmallEvent ();
		}
	}
	/**
	 * スモールイベント判定
	 * 好感度によって分岐発生率上昇
	 */
	public void SmallEvent(){
		// intの切捨ては、Mathf.FloorToInt()で行う
		int eventRate = EVENT_RATE + Mathf.FloorToInt(gameData.activeGirl.hart);
		// Random.Range with ints excludes 100, so r runs 0..99 and the chance is eventRate
		// percent: hart 20 gives 35, hit for r 0..34, and hart 85 or more always hits.
		if (eventRate > Random.Range (0, 100)) {	// 分岐あり
			if (smallEventList.Count > 0) {
				// Each entry is equally likely, so a row listed twice is twice as likely.
				int randomNum = Random.Range (0, smallEventList.Count);
				EventOccurs (smallEventList [randomNum] as EventData.Param);
			}
		} else {	// 分岐なし
			gameManager.PassTime();
			
		}
	}

	public void JudgeNextEvent(){
		// The message box is optional; its event flags are reset only when it exists.
		if(GameObject.Find ("messageBox")){
			GameObject.Find("messageBox").GetComponent<Typewriter> ().InitEventFlag();
			GameObject.Find("messageBox").GetComponent<Typewriter> ().InitEventEndFlag();
		}
		// After the flags are cleared, only the birthday or small-event branch of JudgeEvent is
		// repeated.
		bigEventFlg = false;
		endingEventFlg = false;
		int month = gameData.month;
		if (month == gameData.activeGirl.birthMonth) {	//誕生日イベント
			birthEventFlg = true;
			JudgeBirthEvent ();
		} else {
			SmallEvent();
			//スモールイベント（小モード：基礎イベント、行動イベント）
		}
	}

	/**
	 * 分岐イベント発動
	 */
	public void EventOccurs(EventData.Param eventData){
		// The parameter hides the eventData field here; the window goes under ui_front_place
		// without keeping world position, and its EventManager is kept for NextEvent.
		GameObject eventUI = Instantiate (eventSet, GameObject.Find ("ui_front_place").transform,false);
		eventUI.name = "EventWindow";
		eventManager = eventUI.GetComponent<EventManager> ();
		eventManager.SetEventData (eventData);
	}

	/**
	 * 必要のない分岐終了、次の分岐へ
	 */
	public void NextEvent(int nextLine){
		// Needs an earlier EventOccurs call, because it reuses that window's EventManager;
		// nextLine indexes the localized sheet.
		eventManager.SetEventData (eventData.sheets [localize.localType].list [nextLine]);
		eventManager.StartMessage ();
	}

	/**
	 * スモールイベント分岐リスト作成
	 */
	public void CreateSmallEventList(ScheduleDatas.Param[] selectedSchedule){
		ArrayList activeList = new ArrayList ();	//スケジュールリスト
		foreach (ScheduleDatas.Param schedule in selectedSchedule) {
			activeList.Add (schedule.name);
			//町散策の場合、イベント対象リストに「城」を追加
			if (schedule.actionPlace == 8 || schedule.actionPlace == 9 || schedule.actionPlace == 12) {	//自由散策、学校、訓練の場合、お城を読込(追加)
				activeList.Add ("城");
			}
		}
		// Rebuilt from scratch on each call, so the previous schedule's events are dropped.
		smallEventList = new ArrayList ();
		for (int i = 0; i < eventData.sheets [localize.localType].list.Count; i++) {
			string eventType = eventData.sheets [localize.localType].list [i].event_type;
			// A row whose type contains "base" is always eligible, and a row that also equals a
			// schedule name exactly is added twice.
			if (eventType.Contains ("base")) {	// 基礎イベント分岐
				smallEventList.Add (eventData.sheets [localize.localType].list [i]);
			}
			if (activeList.Contains (eventType)) {
				smallEventList.Add (eventData.sheets [localize.localType].list [i]);
			}
		}
	}

}
