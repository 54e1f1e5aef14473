/*
 * Shows stage thumbnails one page at a time: page 0 holds a single button and each later page
 * five. The prev and next handlers change page and rebuild it from scratch. Locked stages, per
 * GameData's unlock table, get an "_s" sprite and a disabled button. Tapping a stage opens a
 * detail window and passes it the step number.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class AlbumStageSet : MonoBehaviour {
	//--------------------------
	// 以降、クラス内共通オブジェクト/変数宣言部
	//--------------------------
	// オブジェクト系
	GameObject game;
	GameData gameData;
	
	// アタッチオブジェクト系
	public GameObject albStageButon;
	public GameObject btnPrev;
	public GameObject btnNext;
	public Text lblAge;
	public GameObject stageDetailWindow;
	
	// 管理用変数系
	int page;
	Vector2 POSITION_BUTTON_ONE = new Vector2(0.0f, 50.0f);
	/// <summary>
	/// Centre, then the left column top and bottom, then the right column top and bottom; index i
	/// is also the column in the unlock table.
	/// </summary>
	Vector2[] POSITION_BUTTON_FIVE = new Vector2[5] {
		new Vector2(0.0f, 50.0f),
		new Vector2(-145.0f, 125.0f),
		new Vector2(-145.0f, -40.0f),
		new Vector2(145.0f, 125.0f),
		new Vector2(145.0f, -40.0f),
	};
	Vector2 SCALE_BASE = new Vector2(1.0f, 1.0f);
	
	/// <summary>
	/// 標準処理：Awake
	/// </summary>
	void Awake() {
		// スクリプトのパック取得
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		
		// 親オブジェクトの変更
		transform.SetParent(GameObject.Find("SetBase").transform, false);

		page = 0;
	}
	
	/// <summary>
	/// 標準処理：Start
	/// </summary>
	void Start () {
		MakeStagePage();
	}

	/// <summary>
	/// ボタンイベント：pagePrevボタンを選択 2013/07/29
	/// </summary>
	public void SelectPrevButton() {
		// ここまで到達したらSEを出してボタンを処理する
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		
		// ページを遡る
		page--;
		MakeStagePage();
	}
	
	/// <summary>
	/// ボタンイベント：pageNextボタンを選択 2013/07/29
	/// </summary>
	public void SelectNextButton() {
		// ここまで到達したらSEを出してボタンを処理する
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		
		// ページを進める
		page++;
		MakeStagePage();
	}
	
	/// <summary>
	/// 管理メソッド：ステージ一覧を生成 2013/07/29
	/// </summary>
	void MakeStagePage() {
		// ステージボタンをすべて削除
		foreach(Transform child in GameObject.Find("stageBtnBase").transform) {
			// Destroy takes effect at the end of the frame, so old buttons still exist while the
			// new ones are added.
			Destroy(child.gameObject);
		}
		
		// ステップ表示ボタンを変更
		if(page == 0) {
			btnPrev.SetActive(false);
		} else {
			btnPrev.SetActive(true);
		}
		// Hiding prev at 0 and next at ALB_MAX_STAGE_PAGE keeps page within that range, so
		// ALB_AGE_STRINGS needs an entry for each of those pages.
		if(page == Constant.ALB_MAX_STAGE_PAGE) {
			btnNext.SetActive(false);
		} else {
			btnNext.SetActive(true);
		}
		lblAge.text = Constant.ALB_AGE_STRINGS[page];
		
		if(page == 0) {
			// 1つだけボタンを配置
			GameObject obj_one = Instantiate(albStageButon,
				GameObject.Find("stageBtnBase").transform, false) as GameObject;
			obj_one.transform.localPosition = POSITION_BUTTON_ONE;
			obj_one.GetComponent<Image>().sprite = 
				Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + "0");
			obj_one.name = "btnStage_0";
		} else {
			for(int i = 0; i < 5; i++) {
				// 5ボタン配置
				GameObject obj_five = Instantiate(albStageButon,
					GameObject.Find("stageBtnBase").transform, false) as GameObject;
				obj_five.transform.localPosition = POSITION_BUTTON_FIVE[i];
				// Stage number is (page-1)*5 + i+1, so page 2 gives stages 6 to 10; the name and
				// sprite file both use it.
				obj_five.name = "btnStage_" + ((page-1) * 5 + (i+1));

				// 到達したステージ画像を読み込む
				if(gameData.unlockStageData[page-1,i]) {
					obj_five.GetComponent<Image>().sprite = 
						Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + ((page-1) * 5 + (i+1)));
					obj_five.GetComponent<Button>().enabled = true;
				} else {
					obj_five.GetComponent<Image>().sprite = 
						Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + ((page-1) * 5 + (i+1)) + "_s");
					obj_five.GetComponent<Button>().enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// イベント用メソッド：ステージ選択時の処理 2013/07/29
	/// </summary>
	/// <param name="stepNo">Step no.</param>
	public void SelectStageButton(int stepNo) {
		// ステージ詳細ウィンドウを表示
		GameObject detailWindow = Instantiate(stageDetailWindow)
			as GameObject;
		// SendMessage requires a receiver by default, so the window must have a SetChara method
		// taking an int.
		detailWindow.SendMessage("SetChara", stepNo);
	}
}
