/*
 * Runs the background screen: ownership lives in gameData.reformAry and the current background in
 * gameData.reformNo. Start adds a lock mark showing the fixed price to each unowned background
 * after index 0, marks the current one, and selects 0. A selection sets selectNo and decideFlg;
 * the decide button opens a KakinReformAlert that calls BuyReformBg or SetReformBg back by message
 * name, and both update gameData and save.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class KakinReformWindow : MonoBehaviour {

	//模様替えボタン
	public GameObject[] reformList;
	public GameObject[] reformBtn;

	//決定ボタンの表記
	public GameObject decideBtn;

	//ロックマーク用の配列
	public GameObject lockImg;

	//選ばれているやつ
	public GameObject frame;

	public GameObject useImg;

	public GameObject shortageAlert;

	public GameObject notEnoughCrystalWindow;

	public GameObject reformAlert;

	//今選んでるナンバー
	int selectNo;
	//買えるか決められるか
	bool decideFlg;

	/*データ系*/
	GameObject game;
	GameData gameData;

	//模様替えを買うのに必要なクリスタル
	const int REFORM_CRYSTAL = 30;

	/// <summary>
	/// Runs before Start, so LockProcess and UsingProcess can read reformAry and reformNo.
	/// </summary>
	private void Awake() {
		game = GameObject.FindGameObjectWithTag( "GameData" );
		gameData = game.GetComponent<GameData>();
	}

	void Start() {
		//windowの名前設定
		this.name = Constant.GO_MAIN_KAKINREFORM_WINDOW;

		LockProcess();
		UsingProcess();

		SelectButton( 0 );
	}

	/*===============*/
	/*ロックパートの生成*/
	/*===============*/
	void LockProcess() {
		// Starts at 1, so background 0 never gets a lock; reformBtn and reformAry need at least
		// Constant.REFORM_BG_NAME.Length entries.
		for( int i = 1; i < Constant.REFORM_BG_NAME.Length; i++ ) {
			if( gameData.reformAry[i] == false ) {
				var lockObj = Instantiate( lockImg );
				lockObj.transform.SetParent( reformBtn[i].transform, false );
				// Named "lock" so BuyReformBg can find and destroy it under the same button.
				lockObj.name = "lock";
				lockObj.transform.localPosition = new Vector2( 0, 10 );
				lockObj.transform.Find( "crystalnum" ).gameObject.GetComponent<Text>().text = REFORM_CRYSTAL.ToString();
			}
		}
	}

	/// <summary>
	/// Parented before the position is set, so (0, 90) is relative to the chosen list entry.
	/// </summary>
	void UsingProcess() {
		var use = Instantiate( useImg );
		use.name = "using";
		use.transform.SetParent( reformList[gameData.reformNo].transform, false );
		use.transform.localPosition = new Vector2( 0, 90 );
	}

	/// <summary>
	/// 金貨ショップに戻る
	/// </summary>
	public void ReturnKakinselect() {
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
	/// Called by name through iTween's oncomplete after the slide out.
	/// </summary>
	void DestroyWindow() {
		Destroy( this.gameObject );
	}

	/// <summary>
	/// 模様替えボタンを選択したとき
	/// </summary>
	public void SelectButton( int btnNo ) {
		//選択インデックスの変更
		selectNo = btnNo;

		//0の場合はクリスタルが無いので、デフォの処理
		if( selectNo == 0 ) {
			// Background 0 always counts as owned.
			ChangeButton( true );
		} else {
			ChangeButton( gameData.reformAry[btnNo] );
		}

		//選択マーカーのアクティベート
		frame.SetActive( true );
		// The marker moves under the chosen entry, then sits at (0, -50) within it.
		frame.transform.SetParent( reformList[selectNo].transform, false );
		frame.transform.localPosition = new Vector2( 0, -50 );

	}

	/// <summary>
	/// ボタンの表記変更
	/// </summary>
	/// <param name="flg">If set to <c>true</c> flg.</param>
	public void ChangeButton( bool flg ) {
		// true shows the change sprite and false the buy sprite; DecideButtonProcess reads the
		// same flag.
		decideFlg = flg;
		if( decideFlg ) {
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>( Constant.KAKIN_IMG_PATH + "kakinRoom_button_change" );
		} else {
			decideBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>( Constant.KAKIN_IMG_PATH + "kakinRoom_button_buy" );
		}
	}

	/// <summary>
	/// 決定ボタンを押下した際のシーケンス処理
	/// </summary>
	public void DecideButtonProcess() {
		if( decideFlg ) {
			var alert = Instantiate( reformAlert );
			alert.GetComponent<KakinReformAlert>().SetMsg( selectNo, decideFlg );
		} else {
			// For example, 29 crystals against the price of 30 opens the not-enough window and
			// stops.
			if( gameData.crystal < REFORM_CRYSTAL ) {
				Instantiate( notEnoughCrystalWindow );
				return;
			}

			var alert = Instantiate( reformAlert );
			alert.GetComponent<KakinReformAlert>().SetMsg( selectNo, decideFlg );
		}
	}

	/// <summary>
	/// 背景購入
	/// </summary>
	public void BuyReformBg() {
		// Charges the fixed price, unlocks the entry, removes its lock mark, refreshes the UI
		// counter, saves, then switches the button to change.
		gameData.crystal -= REFORM_CRYSTAL;

		if( GoogleAnalytics.instance ) {
			GoogleAnalytics.instance.LogEvent( "模様替え購入", Constant.REFORM_BG_NAME[selectNo] );
		}

		//ロック状態解除
		gameData.reformAry[selectNo] = true;
		//ロックマークを消す
		Destroy( reformBtn[selectNo].transform.Find( "lock" ).gameObject );


		//UIクリスタル変更
		GameObject.FindGameObjectWithTag( "UI" ).GetComponent<UIManager>().crystal.text = gameData.crystal.ToString();

		gameData.SaveAllData();
		ChangeButton( gameData.reformAry[selectNo] );
	}

	/// <summary>
	/// 背景設定
	/// </summary>
	public void SetReformBg() {
		//ボタン設定
		Destroy( reformList[gameData.reformNo].transform.Find( "using" ).gameObject );

		//ナンバー変更
		gameData.reformNo = selectNo;

		// The old marker was removed before reformNo changed, because it is found under reformList
		// at the old number.
		if( GoogleAnalytics.instance ) {
			GoogleAnalytics.instance.LogEvent( "模様替え設定", Constant.REFORM_BG_NAME[selectNo] );
		}

		//背景自体に模様替えを適応
		GameObject.FindGameObjectWithTag( "MainBg" ).GetComponent<Image>().sprite = Resources.Load<Sprite>( Constant.REFROM_IMG_PATH + Constant.REFORM_BG_IMG_NAME[gameData.reformNo] );

		// Saved after the main background sprite changes, so the choice persists.
		gameData.SaveAllData();

		//使用中しるし
		UsingProcess();
	}
}
