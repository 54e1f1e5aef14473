/*
 * Runs the album screen as four tabbed sheets: Start instantiates one sheet per prefab, moves all
 * but the stage sheet to the hidden x position and sets the tab images. Each tab handler ignores a
 * tap on the current tab. Otherwise it logs the screen and plays the select sound. It then slides
 * the current sheet out to the left and slides the chosen sheet in from the right. Finally it
 * swaps the tab sprites. activeSheet is the shared state naming the shown sheet, and iTween's
 * completion callback deactivates each sheet once it has slid out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

public class AlbumManager : MonoBehaviour {

	#region "モデル変数宣言部"

	//--------------------------
	// 以降、クラス内共通オブジェクト/変数宣言部
	//--------------------------
	// オブジェクト系
	GameObject game;
	GameData gameData;

	// 定数系
	private const float POSITION_X_READY   = 480.0f;
	/// <summary>
	/// Local x positions: a sheet is placed at READY (480) before sliding in, rests at ENABLE (0)
	/// while shown, and slides out to DISABLE (-480).
	/// </summary>
	private const float POSITION_X_ENABLE  =   0.0f;
	private const float POSITION_X_DISABLE = -480.0f;
	/// <summary>
	/// Passed to iTween as the slide duration in seconds.
	/// </summary>
	private const float WINDOW_MOVE_SPEED  =   0.3f;
		
	// 画像系
	public Image[] tabs;
	/// <summary>
	/// In each sprite array, index 0 is the selected look and index 1 the unselected look; each
	/// handler gives [0] only to the tab it selects.
	/// </summary>
	public Sprite[] stageTabSprite;
	public Sprite[] historyTabSprite;
	public Sprite[] endingTabSprite;
	public Sprite[] itemTabSprite;

	enum ACTIVE_SHEET {
		STAGE,
		ENDING,
		ITEMS,
		HISTORY,
	};
	ACTIVE_SHEET activeSheet;

	// インスタンス生成系
	public GameObject stageSetPref;
	public GameObject endingSetPref;
	public GameObject itemsSetPref;
	public GameObject historySetPref;
	
	// インスタンス系
	GameObject stageSet;
	GameObject endingSet;
	GameObject itemsSet;
	GameObject historySet;
	
	// スクリプト系
	LocalizeData localize;

	#endregion


	#region "標準処理メソッド"

	/// <summary>
	/// 標準処理：アタッチ時点での処理
	/// </summary>
	void Awake() {
		// GameObjectの名前を変更
		name = Constant.GO_MAIN_ALBUM_WINDOW;
		
		// スクリプトのパック取得
		game = GameObject.FindGameObjectWithTag("GameData");
		// FindGameObjectWithTag returns null when no object carries the tag, so the GetComponent
		// calls need one in the scene.
		localize = game.GetComponent<LocalizeData>();
		gameData = game.GetComponent<GameData>();
	}

	/// <summary>
	/// 標準処理：生成時点での処理
	/// </summary>
	void Start () {
		// 初期設定
		activeSheet = ACTIVE_SHEET.STAGE;
		// The stage sheet keeps the position its prefab gives it and is the one shown first,
		// matching activeSheet.
		MakeAlbumSets();
		
		// 非表示位置まで移動
		endingSet.transform.localPosition =
		   new Vector2(POSITION_X_DISABLE, 0.0f);
		itemsSet.transform.localPosition =
		   new Vector2(POSITION_X_DISABLE, 0.0f);
		historySet.transform.localPosition =
		   new Vector2(POSITION_X_DISABLE, 0.0f);

		// 画像変更
		tabs[0].sprite = itemTabSprite[1];
		// tabs is ordered items, stage, history, ending.
		tabs[1].sprite = stageTabSprite[0];
		tabs[2].sprite = historyTabSprite[1];
		tabs[3].sprite = endingTabSprite[1];
	}

	/// <summary>
	/// 管理用メソッド：アルバムセットを生成 2013/07/31
	/// </summary>
	void MakeAlbumSets() {
		// インスタンス生成
		stageSet = Instantiate(stageSetPref) as GameObject;
		endingSet = Instantiate(endingSetPref) as GameObject;
		itemsSet = Instantiate(itemsSetPref) as GameObject;
		historySet = Instantiate(historySetPref) as GameObject;
	}
	
	#endregion


	#region "カスタムメソッド"

	/// <summary>
	/// イベント用メソッド：タブ（ステージ）を選択 2013/07/29
	/// </summary>
	public void SelectWindowStage() {
		// ステージタブが選択中であれば、処理しない
		if(activeSheet == ACTIVE_SHEET.STAGE) {
			return;
		}
		// ここまで到達したらSEを出してタブを処理する
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("AlbumStage");
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);


		// 各処理
		FadeOutAllSheets();
		// activeSheet changes only after FadeOutAllSheets, which reads it to find the sheet to
		// remove. Example: from STAGE to ENDING, stageSet slides to x -480, then endingSet is
		// placed at 480 and slides to 0.
		activeSheet = ACTIVE_SHEET.STAGE;
		FadeInSheet(stageSet);

		// 画像変更
		tabs[0].sprite = itemTabSprite[1];
		tabs[1].sprite = stageTabSprite[0];
		tabs[2].sprite = historyTabSprite[1];
		tabs[3].sprite = endingTabSprite[1];
	}

	/// <summary>
	/// イベント用メソッド：タブ（エンディング）を選択 2013/07/29
	/// </summary>
	public void SelectWindowEnding() {
		// エンディングタブが選択中であれば、処理しない
		if(activeSheet == ACTIVE_SHEET.ENDING) {
			return;
		}
		// ここまで到達したらSEを出してタブを処理する
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("AlbumEnding");
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

		// 各処理
		FadeOutAllSheets();
		activeSheet = ACTIVE_SHEET.ENDING;
		FadeInSheet(endingSet);

		// 画像変更
		tabs[0].sprite = itemTabSprite[1];
		tabs[1].sprite = stageTabSprite[1];
		tabs[2].sprite = historyTabSprite[1];
		tabs[3].sprite = endingTabSprite[0];
	}

	/// <summary>
	/// イベント用メソッド：タブ（アイテム）を選択 2013/07/29
	/// </summary>
	public void SelectWindowItems() {
		// アイテムタブが選択中であれば、処理しない
		if(activeSheet == ACTIVE_SHEET.ITEMS) {
			return;
		}
		// ここまで到達したらSEを出してタブを処理する
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("AlubmItems");
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

		// 各処理
		FadeOutAllSheets();
		activeSheet = ACTIVE_SHEET.ITEMS;
		FadeInSheet(itemsSet);

		// 画像変更
		tabs[0].sprite = itemTabSprite[0];
		tabs[1].sprite = stageTabSprite[1];
		tabs[2].sprite = historyTabSprite[1];
		tabs[3].sprite = endingTabSprite[1];
	}
	
	/// <summary>
	/// イベント用メソッド：タブ（歴史）を選択 2013/07/29
	/// </summary>
	public void SelectWindowHistory() {
		// 歴史タブが選択中であれば、処理しない
		if(activeSheet == ACTIVE_SHEET.HISTORY) {
			return;
		}
		// ここまで到達したらSEを出してタブを処理する
		if(GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("AlubmHistory");
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

		// 各処理
		FadeOutAllSheets();
		activeSheet = ACTIVE_SHEET.HISTORY;
		FadeInSheet(historySet);

		// 画像変更
		tabs[0].sprite = itemTabSprite[1];
		tabs[1].sprite = stageTabSprite[1];
		tabs[2].sprite = historyTabSprite[0];
		tabs[3].sprite = endingTabSprite[1];
	}

	/// <summary>
	/// 管理メソッド：表示中のシートをフェードアウト 2013/07/30
	/// </summary>
	void FadeOutAllSheets() {
		if(activeSheet == ACTIVE_SHEET.STAGE) {
			FadeOutSheet(stageSet);
		}
		if(activeSheet == ACTIVE_SHEET.ENDING) {
			FadeOutSheet(endingSet);
		}
		if(activeSheet == ACTIVE_SHEET.ITEMS) {
			FadeOutSheet(itemsSet);
		}
		if(activeSheet == ACTIVE_SHEET.HISTORY) {
			FadeOutSheet(historySet);
		}
	}
	
	/// <summary>
	/// 管理メソッド：シートをフェードイン 2013/07/30
	/// </summary>
	/// <param name="obj">Object.</param>
	void FadeInSheet(GameObject obj) {
		// Reactivates first because HideSheet deactivated the sheet after its last slide-out, then
		// snaps it to READY so every slide-in starts from the right.
		obj.SetActive(true);
		obj.transform.localPosition =
			new Vector2(POSITION_X_READY, 0.0f);

		Hashtable moveParam = new Hashtable();
		moveParam.Add("x", POSITION_X_ENABLE);
		moveParam.Add("time", WINDOW_MOVE_SPEED);
		moveParam.Add("easetype", iTween.EaseType.easeInOutExpo);

		// ワールド座標系か否かを指定
		moveParam.Add("islocal", true);
		iTween.MoveTo(obj, moveParam);
	}

	/// <summary>
	/// 管理メソッド：シートをフェードアウト 2013/07/30
	/// </summary>
	/// <param name="obj">Object.</param>
	void FadeOutSheet(GameObject obj) {
		Hashtable moveParam = new Hashtable();
		moveParam.Add("x", POSITION_X_DISABLE);
		moveParam.Add("time", WINDOW_MOVE_SPEED);
		moveParam.Add("easetype", iTween.EaseType.easeInOutExpo);
		// When the slide ends, iTween calls HideSheet on this manager's object with the sheet as
		// argument, so deactivation waits for the 0.3-second move.
		moveParam.Add("oncompletetarget", gameObject);
		moveParam.Add("oncomplete", "HideSheet");
		moveParam.Add("oncompleteparams", obj);
		
		// ワールド座標系か否かを指定
		moveParam.Add("islocal", true);
		iTween.MoveTo(obj, moveParam);
	}
	
	/// <summary>
	/// 管理メソッド：シートを非表示 2013/07/30
	/// </summary>
	/// <param name="obj">Object.</param>
	void HideSheet(GameObject obj) {
		obj.SetActive(false);
	}

	/// <summary>
	/// 状態遷移用メソッド：ウィンドウを破棄 2017/06/17
	/// </summary>
	void DestroyWindow() {
		Destroy(gameObject);
	}


	#endregion

}
