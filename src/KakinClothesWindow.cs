/*
 * Runs the costume screen: Start builds one button per entry of
 * ClothesManager.Instance.clothesDataList, marks locked and worn costumes, then selects the worn
 * one. Selecting a button stores selectNo and decideFlg, closes the curtains, swaps the preview
 * body sprite behind them, then reopens the curtains and re-enables the buttons through chained
 * iTween completion callbacks. For an unowned costume tied to an event, CheckEventItem lists the
 * materials and lowers cosutumeCrystal by the credit for materials already used, and
 * UseMaterialProc spends one more material and refreshes that view. BuyCostume and SetCostume
 * change gameData, update the markers and save.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class KakinClothesWindow : MonoBehaviour {

	//ゲームデータ
	GameObject game;
	GameData gameData;

	//キャラクターを表示する場所
	public GameObject charactorPlace;

	//着せ替えボタン
	public GameObject[] costumeList;

	//ボタンを格納する配列
	public GameObject[] costumeBtn;

	//ロックマーク用の配列
	public GameObject[] lockList;

	//フレーム用の配列
	public GameObject[] frameList;

	//決定ボタン部分
	public GameObject decideBtn;
	/// <summary>
	/// The single selection marker, moved under the chosen button's frameplace child on every
	/// selection.
	/// </summary>
	public GameObject frame;
	/// <summary>
	/// Prefab for the worn-costume marker; UsingProcess names each copy "using" so SetCostume can
	/// find and destroy the old one.
	/// </summary>
	public GameObject costumeUsing;
	/// <summary>
	/// Price display; ChangeButton hides it and CheckEventItem shows it again only while decideFlg
	/// is false.
	/// </summary>
	public GameObject crystal;
	/// <summary>
	/// The curtains cover the preview at local x -100 and 100 and uncover it at -320 and 320.
	/// </summary>
	public GameObject curtainL;
	public GameObject curtainR;

	public GameObject shortageAlert;
	/// <summary>
	/// Shown instead of the confirmation alert when gameData.crystal is below cosutumeCrystal.
	/// </summary>
	public GameObject notEnoughCrystalWindow;
	public GameObject costumeAlert;

	/// <summary>
	/// Label for the current cosutumeCrystal, rewritten whenever material credits change the price.
	/// </summary>
	public Text crystalNum;

	//背景がスクロールするところ
	public Transform scrollPlace;

	//ボタンのプレハブ
	public GameObject cosutumeBtnPref;
	/// <summary>
	/// Instantiated as a child of this window on the selection path of CheckEventItem and kept in
	/// the popup field for later refreshes.
	/// </summary>
	public GameObject clothMaterialPopupPref;

	// 開催しているイベントに関するイベントアイテム用の特別な着せ替えデータの除外イベントNo
	const int EVENT_EXCLUSION_NO = 999999;

	//選択している着せ替え
	int selectNo;
	//購入画面か着せ替え画面か
	bool decideFlg;

	//着せ替えを買うのに必要なクリスタル
	int cosutumeCrystal;
	// 着せ替えアイテムが設定してあるイベントの各素材に対応する素材アイテムCD
	private long[] matItemCd;
	// 各素材を何個要求しているか
	private int[] matNeceNum;
	// 要求されている数を満たしていないアイテムの減算クリスタル数
	private int[] crystalDecrease;
	// イベントアイテムポップアップ
	private GameObject popup;

	/// <summary>
	/// Runs before Start, so gameData is ready when Start reads activeGirl and costumeNo; it needs
	/// an object tagged GameData in the scene.
	/// </summary>
	private void Awake() {
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
	}

	/// <summary>
	/// Order matters: the arrays are sized before CreateButton fills them, and LockProcess,
	/// UsingProcess and SelectButton all index into them.
	/// </summary>
	void Start() {
		//windowの名前設定
		this.name = Constant.GO_MAIN_KAKINCLOTHES_WINDOW;

		//人魚姫の表示
		var charaPrefab = ( GameObject )Instantiate( Resources.Load( Constant.CHARA_PREFAB + "chara" + gameData.activeGirl.step.ToString() ) );
		// Named "chara" because ChangeCostumeProc reaches the body image through charactorPlace,
		// then chara, then CharactorBody.
		charaPrefab.name = "chara";
		charaPrefab.transform.SetParent( charactorPlace.transform, false );
		charaPrefab.transform.localPosition = new Vector2( 0, 550 );

		var chara = charaPrefab.GetComponent<CharactorTap>();
		chara.SetCharaNo( gameData.activeGirl.step, gameData.costumeNo );

		//---スクロールボタンの作成---
		costumeList = new GameObject[ClothesManager.Instance.clothesDataList.Count];
		// All four arrays share one index per clothesDataList entry, the same index used for
		// gameData.costumeAry and shopClothesIconSpr; they replace whatever the inspector held.
		costumeBtn = new GameObject[ClothesManager.Instance.clothesDataList.Count];
		frameList = new GameObject[ClothesManager.Instance.clothesDataList.Count];
		lockList = new GameObject[ClothesManager.Instance.clothesDataList.Count];

		// LockProcess and UsingProcess read the lock_place children and button objects that
		// CreateButton just stored.
		CreateButton();
		LockProcess();
		UsingProcess();

		SelectButton( gameData.costumeNo );
	}

	/*=====================*/
	/*ボタンの生成*/
	/*=====================*/
	private void CreateButton() {
		// Each button prefab needs children named costumeBtn, frameplace and lock_place, since
		// their lookups are stored straight into the arrays.
		for( int i = 0; i < ClothesManager.Instance.clothesDataList.Count; i++ ) {
			costumeList[i] = Instantiate( cosutumeBtnPref, scrollPlace, false );
			costumeList[i].name = "BgSelectSet_" + i;
			// The button gets the entry's costumeNo, not the loop index i, together with the icon
			// at the same index.
			costumeList[i].GetComponent<KakinClothesButton>().SetButtonData( ClothesManager.Instance.shopClothesIconSpr[i], ClothesManager.Instance.clothesDataList[i].costumeNo );
			costumeBtn[i] = costumeList[i].transform.Find( "costumeBtn" ).gameObject;
			frameList[i] = costumeList[i].transform.Find( "frameplace" ).gameObject;
			lockList[i] = costumeList[i].transform.Find( "lock_place" ).gameObject;
		}
	}

	/*=====================*/
	/*ロックパートの生成*/
	/*=====================*/
	private void LockProcess() {
		// Starts at 1, so index 0, the basic costume, keeps whatever lock state the prefab has;
		// costumeAry must be at least as long as clothesDataList.
		for( int i = 1; i < ClothesManager.Instance.clothesDataList.Count; i++ ) {
			//解除されているならロックを外す
			if( gameData.costumeAry[i] ) {
				lockList[i].SetActive( false );
			} else {
				lockList[i].SetActive( true );
			}
		}
	}

	/// <summary>
	/// 今適応しているやつに使用中マークをっ付ける
	/// </summary>
	private void UsingProcess() {
		// Each call adds a new marker, so callers remove the old one first to keep a single
		// "using" object. The local position is set before SetParent with worldPositionStays
		// false, so (-35, 15) stays local to the button.
		var use = Instantiate( costumeUsing );
		use.name = "using";
		use.transform.localPosition = new Vector2( -35, 15 );
		use.transform.SetParent( costumeList[gameData.costumeNo].transform, false );
	}

	/// <summary>
	/// 金貨ショップに戻る
	/// </summary>
	public void ReturnKakinselect() {
		// Slides this window out to x 448 and the select window back to x 0 together over 0.2 s;
		// the window is destroyed only when its own tween finishes.
		var select = GameObject.Find( Constant.GO_MAIN_KAKINSELECT_WINDOW );

		// アニメーション追加
		Hashtable windowHash = new Hashtable();
		windowHash.Add( "x", 448f );
		windowHash.Add( "time", 0.2f );
		windowHash.Add( "islocal", true );
		windowHash.Add( "easetype", iTween.EaseType.linear );
		windowHash.Add( "oncompletetarget", this.gameObject );
		windowHash.Add( "oncomplete", "DestroyWindow" );
		iTween.MoveTo( this.gameObject, windowHash );

		Hashtable selectHash = new Hashtable();
		selectHash.Add( "x", 0f );
		selectHash.Add( "time", 0.2f );
		selectHash.Add( "islocal", true );
		selectHash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( select, selectHash );
	}

	/// <summary>
	/// Called by name through iTween's oncomplete, so renaming it silently breaks the close.
	/// </summary>
	void DestroyWindow() {
		Destroy( this.gameObject );
	}

	/// <summary>
	/// 着せ替えボタンを選択したとき
	/// </summary>
	public void SelectButton( int btnNo ) {
		// CurtainClose disables every button first, so a second selection can't start until
		// ActivateButton runs after the curtains reopen.
		CurtainClose();

		// 要素番号0が基本着せ替えって想定
		selectNo = btnNo;

		// 0の場合はクリスタルが無いので、デフォの処理
		if( selectNo == 0 ) {
			// Costume 0 is always treated as owned and has no price.
			ChangeButton( true, 0 );
		} else {
			// Owned costumes get the change sprite; unowned ones store their buyCrystal as
			// cosutumeCrystal. The coroutine then runs for both, but shows materials and price
			// only when decideFlg is false.
			ChangeButton( gameData.costumeAry[btnNo], ClothesManager.Instance.clothesDataList[btnNo].buyCrystal );
			// ここでコルーチン立ち上げてイベント小道具の確認
			StartCoroutine( CheckEventItem( ClothesManager.Instance.clothesDataList[btnNo].eventNo ) );
		}

		// The frame moves under the chosen button's frameplace, keeping its local layout.
		frame.SetActive( true );
		frame.transform.SetParent( frameList[selectNo].transform, false );

	}

	/// <summary>
	/// カーテンを閉じる
	/// </summary>
	void CurtainClose() {
		// Only the Button component is disabled, so the buttons stay visible but can't be clicked.
		for( int i = 0; i < costumeBtn.Length; i++ ) {
			costumeBtn[i].GetComponent<Button>().enabled = false;
		}

		//カーテン閉める
		Hashtable hash = new Hashtable();
		hash.Add( "x", -100f );
		hash.Add( "time", 0.2f );
		hash.Add( "islocal", true );
		hash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( curtainL, hash );

		Hashtable hash2 = new Hashtable();
		hash2.Add( "x", 100f );
		hash2.Add( "time", 0.2f );
		hash2.Add( "islocal", true );
		hash2.Add( "easetype", iTween.EaseType.linear );
		hash2.Add( "oncompletetarget", this.gameObject );
		// Only the right curtain carries the callback, so ChangeCostume runs once per close; both
		// tweens take the same 0.2 s.
		hash2.Add( "oncomplete", "ChangeCostume" );
		iTween.MoveTo( curtainR, hash2 );
	}

	/// <summary>
	/// 衣装の切り替え
	/// </summary>
	void ChangeCostume() {
		// 着せ替え画像の非同期読込
		StartCoroutine( ChangeCostumeProc() );
		// The curtains start opening after 0.1 s without waiting for the coroutine, so a file read
		// from disk may land after they begin to open.
		Invoke( "CurtainOpen", 0.1f );
	}

	/// <summary>
	/// Always sets the bundled sprite first: chara{step}body for costume 0, else
	/// chara{step}body_{selectNo}. For a nonzero costume, a matching PNG under
	/// streamingAssets/download replaces it; for example, step 2 with selectNo 3 looks for
	/// chara2body_3.png.
	/// </summary>
	IEnumerator ChangeCostumeProc() {
		var charaBody = charactorPlace.transform.Find( "chara" ).Find( "CharactorBody" ).gameObject.GetComponent<Image>();
		if( selectNo == 0 ) {
			var costumeName = "chara" + gameData.activeGirl.step + "body";
			Debug.Log( Constant.CHARACTOR_BODY_PATH + costumeName );
			charaBody.sprite = Resources.Load<Sprite>( Constant.CHARACTOR_BODY_PATH + costumeName );
		} else {
			var costumeName = "chara" + gameData.activeGirl.step + "body_" + selectNo;
			charaBody.sprite = Resources.Load<Sprite>( Constant.CHARACTOR_BODY_PATH + costumeName );

			var url = "file://" + Application.streamingAssetsPath + "/download/";
			costumeName = "chara" + gameData.activeGirl.step + "body_" + selectNo + ".png";
			Debug.Log( url + costumeName );
			Debug.Log( url );
			Debug.Log( File.Exists( Application.streamingAssetsPath + "/download/" + costumeName ) );
			if( File.Exists( Application.streamingAssetsPath + "/download/" + costumeName ) ) {
				WWW www = new WWW( url + costumeName );
				// Polls once per frame until the WWW request finishes, keeping the main thread
				// free.
				while( www.isDone == false ) {
					yield return null;
				}
				// Common.GetSprite wraps the loaded texture in a sprite that replaces the bundled
				// one set above.
				charaBody.sprite = Common.GetSprite( www.textureNonReadable, costumeName );
				www.Dispose();

				Debug.Log( costumeName + "hahahahhahahahahahahahah" );
				yield break;

			}
		}
	}

	/// <summary>
	/// Mirrors CurtainClose with the curtains moved out to -320 and 320; the right curtain's
	/// completion calls ActivateButton.
	/// </summary>
	void CurtainOpen() {
		//カーテン開ける
		Hashtable hash = new Hashtable();
		hash.Add( "x", -320f );
		hash.Add( "time", 0.2f );
		hash.Add( "islocal", true );
		hash.Add( "easetype", iTween.EaseType.linear );
		iTween.MoveTo( curtainL, hash );

		Hashtable hash2 = new Hashtable();
		hash2.Add( "x", 320f );
		hash2.Add( "time", 0.2f );
		hash2.Add( "islocal", true );
		hash2.Add( "easetype", iTween.EaseType.linear );
		hash2.Add( "oncompletetarget", this.gameObject );
		hash2.Add( "oncomplete", "ActivateButton" );
		iTween.MoveTo( curtainR, hash2 );
	}

	/// <summary>
	/// Re-enables every costume button, ending the lock that CurtainClose set at the start of a
	/// selection.
	/// </summary>
	void ActivateButton() {
		for( int i = 0; i < costumeBtn.Length; i++ ) {
			costumeBtn[i].GetComponent<Button>().enabled = true;
		}
	}

	/// <summary>
	/// ボタンの表記変更
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void ChangeButton( bool flg, int buyCrystal ) {
		//素材ポップアップがあったら消しておく
		var popup = GameObject.FindGameObjectWithTag( "ClothMaterialPopup" );
		// This local, found by tag, hides the popup field of the same name.
		if( popup != null ) {
			Destroy( popup );
		}
		//クリスタルの数とかくして置く
		crystal.SetActive( false );

		decideFlg = flg;
		if( decideFlg ) {
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>( Constant.KAKIN_IMG_PATH + "kakinWear_button_change" );
		} else {
			cosutumeCrystal = buyCrystal;
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>( Constant.KAKIN_IMG_PATH + "kakinWear_button_buy" );
		}
	}

	/// <summary>
	/// 決定ボタンを押下した際のシーケンス処理
	/// </summary>
	public void DecideButtonProcess() {
		// Both branches open the same confirmation alert with decideFlg; only a purchase is
		// checked against the balance first.
		if( decideFlg ) {
			var alert = Instantiate( costumeAlert );
			alert.GetComponent<KakinClothesAlert>().SetMsg( selectNo, decideFlg );
		} else {
			// Compares against the price after material credits; for example, 40 crystals against
			// a reduced price of 50 opens the not-enough window and stops.
			if( gameData.crystal < cosutumeCrystal ) {
				Instantiate( notEnoughCrystalWindow );
				return;
			}

			var alert = Instantiate( costumeAlert );
			alert.GetComponent<KakinClothesAlert>().SetMsg( selectNo, decideFlg );
		}
	}

	/// <summary>
	/// 衣装購入
	/// </summary>
	public void BuyCostume() {
		// Charges cosutumeCrystal as CheckEventItem or UseMaterialProc left it, which is 0 when
		// every material is met.
		gameData.crystal -= cosutumeCrystal;

		if( GoogleAnalytics.instance ) {
			GoogleAnalytics.instance.LogEvent( "着せ替え購入", ClothesManager.Instance.clothesDataList[selectNo].cosutumeName + ":" + cosutumeCrystal );
		}

		//ロック状態解除
		gameData.costumeAry[selectNo] = true;
		//ロックマークを消す
		Destroy( lockList[selectNo] );

		//UIクリスタル変更
		GameObject.FindGameObjectWithTag( "UI" ).GetComponent<UIManager>().crystal.text = gameData.crystal.ToString();

		// Saved only after the unlock and the balance change, so both persist together.
		gameData.SaveAllData();
		// costumeAry is now true, so this switches to the change sprite and hides the price and
		// popup.
		ChangeButton( gameData.costumeAry[selectNo], 0 );
	}

	/// <summary>
	/// 衣装設定
	/// </summary>
	public void SetCostume() {
		//ボタン設定
		Destroy( GameObject.Find( "using" ) );

		//ナンバー変更
		gameData.costumeNo = selectNo;

		// By here the old "using" marker is gone and costumeNo holds selectNo, so UsingProcess
		// below adds the marker under the new button.
		if( GoogleAnalytics.instance ) {
			GoogleAnalytics.instance.LogEvent( "着せ替え設定", ClothesManager.Instance.clothesDataList[selectNo].cosutumeName );
		}

		//キャラクター自体に着せ替えを適応
		var chara = GameObject.Find( "CharactorSet" ).transform.Find( "chara" ).gameObject.GetComponent<CharactorTap>();
		// Applies the costume to the character under CharactorSet, a separate object from the
		// preview built in Start.
		chara.ChangeCostume( gameData.activeGirl.step, gameData.costumeNo );

		gameData.SaveAllData();

		//使用中しるし
		UsingProcess();
	}

	/// <summary>
	/// クリスタルの数とイベントのアイテムがあるかどうかのチェックを行います。
	/// </summary>
	/// <returns>イベントアイテムチェックのコルーチン化したメソッド</returns>
	/// <param name="eventNo">イベントのナンバーを渡します。</param>
	private IEnumerator CheckEventItem( int eventNo, bool btnFlg = false ) {
		if( !btnFlg ) {
			// 試着画面でしぶきが領収される前にクリスタルの数字とイベントアイテム
			// の表示が行われるのを防ぐためのウェイト待ち
			yield return new WaitForSeconds( 0.4f );
		}

		// 着せ替えアイテムに紐づけられたイベントがあり、また、そのイベント開催期間内かどうかをチェック
		if( eventNo != EVENT_EXCLUSION_NO && decideFlg == false ) {

			// 各イベントの必要素材の枚数
			matItemCd = new long[3];
			// Three slots per array; slot i matches matList[i] and
			// gameData.useEventMaterial[eventNo][i].
			matNeceNum = new int[3];
			crystalDecrease = new int[3];

			string[] matItemName = new string[3];
			int[] matItemCnt = new int[3];

			// 全部の素材が揃っているかどうかをチェックするフラグ
			bool fullSet = true;

			// ItemController lives on the same GameData-tagged object found in Awake.
			ItemController itemController = GameObject.FindGameObjectWithTag( "GameData" ).GetComponent<ItemController>();

			// イベント名取得
			string eventName = itemController.GetEventName( eventNo );

			// 該当イベントの素材データリストを取得
			List<ClothEventTran.Param> matList = itemController.GetClothEventData( eventNo );
			// 各素材ごとのデータ取得
			for( int i = 0; i < matList.Count; i++ ) {
				matItemCd[i] = matList[i].material_item_no;
				// The item name is looked up with material_item_no minus 1, while the held count
				// below uses the number itself.
				matItemName[i] = itemController.GetItemData( matList[i].material_item_no - 1 ).item_name;
				// The event period text is appended only to the last material's name.
				if( i == matList.Count - 1 ) {
					matItemName[i] += itemController.GetEventPriod( eventNo );
				}
				matNeceNum[i] = matList[i].required;
				matItemCnt[i] = itemController.GetItemDataCount( matList[i].material_item_no );
				crystalDecrease[i] = matList[i].crystal_decrease;

				// 現在のクリスタルから不足アイテムの補填分クリスタルを引く
				if( gameData.useEventMaterial.ContainsKey( eventNo ) ) {
					// フルセットじゃない場合だけ計算を行う
					if( matNeceNum[i] > gameData.useEventMaterial[eventNo][i] ) {
						// Short of the requirement: the set isn't full, and only the amount used
						// so far is credited.
						fullSet = false;
						if( !btnFlg ) {
							// クリックからの発動の場合にはクリスタルの減算を行わない
							cosutumeCrystal -= gameData.useEventMaterial[eventNo][i] * matList[i].crystal_decrease;
						}
						continue;
					} else {
						if( !btnFlg ) {
							// クリックからの発動の場合にはクリスタルの減算を行わない
							cosutumeCrystal -= matNeceNum[i] * matList[i].crystal_decrease;
						}
						continue;
					}
				} else {
					// Nothing used yet for this event, so there is no credit and the set can't be
					// full.
					fullSet = false;
				}
			}

			// Every material met, or an empty material list, makes the costume free.
			if( fullSet == true ) {
				cosutumeCrystal = 0;
			}

			crystalNum.text = cosutumeCrystal.ToString();
			if( !btnFlg ) {
				// Only the selection path creates a popup; the refresh path reuses the one stored
				// in the popup field.
				popup = Instantiate( clothMaterialPopupPref, this.gameObject.transform, false );
			}
			popup.GetComponent<ClothMaterialPopup>().SetPopUpInfo( eventNo, eventName, matItemName, matNeceNum, matItemCnt, fullSet );
		}

		// Runs for any event number, including EVENT_EXCLUSION_NO, so an unowned costume always
		// shows its price while an owned one keeps it hidden.
		if( decideFlg == false ) {
			crystalNum.text = cosutumeCrystal.ToString();
			crystal.SetActive( true );
		}
	}

	/// <summary>
	/// Relies on matNeceNum, crystalDecrease and matItemCd from the last CheckEventItem for this
	/// event. It records one more use of slot useMatNo, lowers the price, removes one matching item
	/// from gameData.itemList, saves, then refreshes through CheckEventItem with btnFlg true.
	/// </summary>
	public void UseMaterialProc( int eventNo, int useMatNo ) {
		// ルナ達が持っているイベント素材の数更新
		if( gameData.useEventMaterial.ContainsKey( eventNo ) ) {
			// すでに該当イベント番号のアイテムをルナ達が持っていた場合は既存のデータに加算する
			var tmpData = gameData.useEventMaterial[eventNo];
			// An existing entry is capped at the required count for that slot.
			if( tmpData[useMatNo] < matNeceNum[useMatNo] ) {
				tmpData[useMatNo]++;
				gameData.useEventMaterial[eventNo] = tmpData;
			}
		} else {
			// 上記以外の場合にはキーに対する値を新たにつめる。その際、イベント素材の数は最初の使用素材なので、useMatNo番目に＋１する
			int[] dataItem = new int[3];
			// A new entry starts with this slot at 1 and the other two at 0.
			dataItem[useMatNo]++;
			gameData.useEventMaterial[eventNo] = dataItem;
		}

		// For example, a price of 50 with a decrease of 10 becomes 40, and the label updates at
		// once.
		cosutumeCrystal -= crystalDecrease[useMatNo];
		crystalNum.text = cosutumeCrystal.ToString();

		// 装備品として使用したアイテムはクリスタルクラスで持っているアイテムリストから削除
		for( int i = 0; i < gameData.itemList.Count; i++ ) {
			// Only the first matching item is removed; the break stops the loop right after
			// RemoveAt shifts the list.
			if( matItemCd[useMatNo] == ( ( SaveData.MyItemData )gameData.itemList[i] ).itemDetail.item_cd ) {
				gameData.itemList.RemoveAt( i );
				break;
			}
		}
		// Saved before the refresh, so the new counts and the item removal persist together.
		gameData.SaveAllData();

		StartCoroutine( CheckEventItem( eventNo, true ) );
	}
}
