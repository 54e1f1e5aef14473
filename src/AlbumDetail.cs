/*
 * Album popup that shows one character and lets the player switch its face, its costume body image
 * and the background, hide the controls, and share a screenshot. Awake attaches it under
 * ui_popup_place and finds GameData. Start builds one costume button per clothes entry and then
 * puts a lock image over each button whose unlock flag is off. SetChara must run before any face
 * or costume call, since those calls act on the instantiated character. The three control groups
 * slide in and out with iTween, and a shared button list is disabled for a few seconds after each
 * face change.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

/// <summary>
/// AlbumDetail クラス.
/// アルバム.
/// </summary>
public class AlbumDetail : MonoBehaviour {

    public Transform charaBaseTransform;

    private GameObject chara;

    public UnityEngine.UI.Button[] buttons;

   
    public GameObject btnClose;

	public GameObject btnShare;

	public GameObject[] btnFaces;
	public GameObject[] btnReform;
	public GameObject lockImg;

	public Image albumBg;

// 新規ボタングループ	

	public GameObject faceBtns;
	public GameObject clothesBtns;
	public GameObject reformBtns;

	private bool faceBtnFlg = false;
	private bool clothBtnFlg = false;
	private bool reformBtnFlg = false;
	private Vector2 faceBtnsActivePosi = new Vector2(0f,26f);
	private Vector2 faceBtnsNonActivePosi = new Vector2(0f,-94f);
	private Vector2 clothBtnsActivePosi = new Vector2(-75f,80f);
	private Vector2 clothBtnsNonActivePosi = new Vector2(73f,80f);
	private Vector2 reformBtnsActivePosi = new Vector2(0f,80f);
	private Vector2 reformBtnsNonActivePosi = new Vector2(-70f,80f);


	/// <summary>
	/// btnFlg true means the three control groups are shown; HideProcess flips it and SwichButton
	/// applies it.
	/// </summary>
	private bool btnFlg = true;

	private GameObject game;
	private GameData gameData;

	private int originCosNo;//初期衣装

	private int charaNo;

	public Transform scrollPlace;
	public GameObject clothBtnPref;
	public GameObject[] btnCostume;	


	/// <summary>
	/// オブジェクト(ゲーム開始直後)生成時実行
	/// </summary>
	void Awake () {

		this.name = Constant.GO_ALBUM_DETAIL_WINDOW;
		this.transform.SetParent(GameObject.Find ("ui_popup_place").transform, false);
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("AlbumStageDetail");
		}

		game = GameObject.FindGameObjectWithTag ("GameData");
		gameData = game.GetComponent<GameData> ();

	}

	/// <summary>
	/// ゲーム開始(Update が実行される直前)
	/// </summary>
	void Start () {
		CreateBtn ();
		LockProcess ();


	}
	
	/// <summary>
	///衣装変更ボタンを作成します
	/// </summary>
	private void CreateBtn(){

		// The array is sized from the clothes list so LockProcess can index it by the same
		// numbers, which is why CreateBtn must run before LockProcess.
		btnCostume = new GameObject[ClothesManager.Instance.clothesDataList.Count];
				
		for (int i = 0; i < ClothesManager.Instance.clothesDataList.Count; i++) {
			GameObject obj = Instantiate (clothBtnPref, scrollPlace, false) as GameObject;
			obj.name = "AlbumClothButton_" + i;
			obj.GetComponent<AlbumClothButton> ().SetButtonData (ClothesManager.Instance.albumClothesIconSpr[i],ClothesManager.Instance.clothesDataList[i].costumeNo);
			btnCostume [i] = obj;
		}
	}

	/// <summary>
	/// ボタン処理
	/// </summary>
	private void LockProcess(){

		// Index 0 is skipped in both loops, so the default background and the default costume are
		// never locked; btnReform must have at least as many entries as REFORM_BG_NAME.
		for (int i = 1; i < Constant.REFORM_BG_NAME.Length; i++) {
			if ( ! gameData.reformAry[i]) {
				GameObject obj = Instantiate (lockImg) as GameObject;
				obj.transform.SetParent (btnReform [i].transform, false);
				obj.name = "lock";
				obj.transform.localPosition = Vector2.zero;
				// Disabling only the Button component keeps the icon visible under the lock image
				// while taps are ignored.
				btnReform [i].GetComponent<Button> ().enabled = false;
			}
		}

		for (int i = 1; i < ClothesManager.Instance.clothesDataList.Count; i++) {
			if ( ! gameData.costumeAry[i]) {
				GameObject obj = Instantiate (lockImg) as GameObject;
				obj.transform.SetParent (btnCostume [i].transform, false);
				obj.name = "lock";
				obj.transform.localPosition = Vector2.zero;
				btnCostume [i].GetComponent<Button> ().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// キャラチップの設定処理
	/// </summary>
	/// <param name="no">立ち絵No</param>
	public void SetChara(int no){

		charaNo = no;
		// The prefab is loaded by name; for example, no 2 loads CHARA_PREFAB + "chara2".
		chara = Instantiate (Resources.Load(Constant.CHARA_PREFAB + "chara" + no)) as GameObject;
		chara.transform.SetParent (charaBaseTransform, false);
		chara.transform.localPosition = new Vector2 (0f, 0f);

		//キャラクター処理
		chara.GetComponent<CharactorTap>().SetCharaNo(charaNo,0);

	}

	/// <summary>
	/// アルバム衣装をデフォルトにするメソッドアルバム用
	/// </summary>
	public void DefaultCostume(){
		Costume(0);
	}

	/// <summary>
	/// 閉じるボタン押下時呼び出し.
	/// </summary>
	public void CloseAlbumDetail(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Destroy(this.gameObject);
	}

	/// <summary>
	/// グループボタンを使って表情を変える(1~4はそれぞれボタンの番号)
	/// </summary>
	public void ChangeFace_1(){
		chara.SendMessage ("AlbumChangeFace", 1);
		DisableAllButton ();

	}
	public void ChangeFace_2(){
		chara.SendMessage ("AlbumChangeFace", 2);
		DisableAllButton ();

	}
	public void ChangeFace_3(){
		chara.SendMessage ("AlbumChangeFace", 3);
		DisableAllButton ();

	}
	public void ChangeFace_4(){
		chara.SendMessage ("AlbumChangeFace", 4);
		DisableAllButton ();
	}

	/// <summary>
	/// リフォーム処理（selectNo＝リフォームreformAry内の背景番号
	/// </summary>
	public void Reform(int selectNo){
		albumBg.sprite = Resources.Load<Sprite>(Constant.REFROM_IMG_PATH + Constant.REFORM_BG_IMG_NAME[selectNo]);
	}

	/// <summary>
	/// 衣装変更処理（selectNo=衣装イメージのアルバム用番号
	/// </summary>
	public void Costume(int selectNo){
		StartCoroutine ("CostumeProc", selectNo);
	}

	/// <summary>
	/// 衣装変更処理
	/// </summary>
	/// <param name="selectNo">衣装定義No</param>
	private IEnumerator CostumeProc(int selectNo){

		string cosName;

		//基本の体のImageを探す
		if (selectNo == 0) {
			cosName = "chara" + charaNo + "body";
			chara.transform.Find ("CharactorBody").gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> (Constant.CHARACTOR_BODY_PATH + cosName);

		} 
		//ダウンロードした体イメージを探す
		else {
			// Costume 0 comes from Resources and any other number from a downloaded PNG; for
			// example, charaNo 2 and selectNo 3 read streamingAssets/download/chara2body_3.png.
			string path = "file://" + Application.streamingAssetsPath + "/download/";
			cosName = "chara" + charaNo + "body_" + selectNo + ".png";		
			//ファイルがあるときのみ処理を呼ぶように
			if(File.Exists ( Application.streamingAssetsPath + "/download/" + cosName)){
				WWW www = new WWW (path + cosName);				
				// The coroutine yields once per frame until the load finishes, then builds the
				// sprite and disposes the request.
				while (!www.isDone) {
					yield return null;
				}
				chara.transform.Find ("CharactorBody").gameObject.GetComponent<Image> ().sprite = Common.GetSprite (www.textureNonReadable, cosName);				
				www.Dispose ();
			}
		}
	}

	/// <summary>
	/// グループボタンで異常動作を示す場合があった為全ボタン無効にする
	/// </summary>
	private void DisableAllButton(){
		// Every button in buttons is disabled for three seconds; each call schedules its own
		// EnableAllButton, so an earlier timer can re-enable buttons during a later call's wait.
		foreach (UnityEngine.UI.Button btn in buttons) {
			btn.enabled = false;
		}
		Invoke ("EnableAllButton", 3f);
	}

	/// <summary>
	/// 表情変更後 数秒後にボタンを有効にする
	/// </summary>
	private void EnableAllButton(){
		foreach(UnityEngine.UI.Button btn in buttons){
			btn.enabled = true;
		}
	}
    
	/// <summary>
	/// シェアボタンを押した際呼ぶ
	/// </summary>
    public void ShareProc()
    {
		// Close, share and the control groups are hidden first so that they do not appear in the
		// screenshot.
		btnClose.SetActive(false);
		btnShare.SetActive(false);
		SwichButton( false);
		StartCoroutine("Share");
    }

	/// <summary>
	/// シェアボタンを押した際呼ぶ
	/// </summary>
	private IEnumerator Share()
	{
		// This short wait lets the hidden UI render before the capture; the 0.5 s wait after
		// CaptureScreenshot gives the file time to be written, since the capture is saved after
		// the frame ends.
		yield return new WaitForSeconds(0.2f);

		// SE
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		if (GoogleAnalytics.instance) {
			GoogleAnalytics.instance.LogScreen ("ClickAlbumDetailTwitter");
		}

		string msg = string.Empty;
		string path = string.Empty;
		string url = string.Empty;

		// スクリーンショットを撮る
		ScreenCapture.CaptureScreenshot ("image.png");
		yield return new WaitForSeconds (0.5f);

		// The share reads image.png back from persistentDataPath.
		path = Application.persistentDataPath + "/image.png";
		msg = Constant.TWTSTRING_ALBUM1 + Constant.TWTSTRING2;
		url = Constant.TWITTER_URL_ANDROID;

		SocialConnector.SocialConnector.Share(msg, url, path);	



		Invoke("ShareEnd",0.2f);
	}

	/// <summary>
	/// シェアボタンのシェア後
	/// </summary>
	private void ShareEnd(){
		btnClose.SetActive(true);
		btnShare.SetActive(true);
		// Setting btnFlg to false and then calling HideProcess flips it back to true, so the
		// control groups reappear after sharing.
		btnFlg = false;
		HideProcess();
	}

	/// <summary>
	/// 表示切替ボタン押下時呼び出し
	/// </summary>
	public void HideProcess()
	{
		if (btnFlg) {
			btnFlg = false;
		} else {
			btnFlg = true;
		}

		SwichButton (btnFlg);
	}

	/// <summary>
	/// グループボタンのActive切り替え
	/// </summary>
	/// <param name="swichFlg">表示/非表示</param>
	private void SwichButton( bool swichFlg ){

		faceBtns.SetActive(swichFlg);
		reformBtns.SetActive(swichFlg);
		clothesBtns.SetActive(swichFlg);
	}


	/// <summary>
	/// 表情変チェンジングボタンのオン/オフ
	/// </summary>
	public void TapFaceBtnsTab(){
		faceBtnFlg = !faceBtnFlg;
		// Stopping any running tween first lets a tap in mid-slide reverse the group from where it
		// is; for example, the face group moves between y -94 and y 26.
		iTween.Stop (faceBtns);



		if( faceBtnFlg ){
			MoveTabSet (faceBtns,faceBtnsActivePosi);
		}
		else{
			MoveTabSet (faceBtns,faceBtnsNonActivePosi);
		}
	}
	/// <summary>
	/// 衣装変チェンジングボタンのオン/オフ
	/// </summary>
	public void TapClothBtnsTab(){
		clothBtnFlg = !clothBtnFlg;
		iTween.Stop (clothesBtns);



		if( clothBtnFlg ){
			MoveTabSet (clothesBtns,clothBtnsActivePosi);
		}
		else{
			MoveTabSet (clothesBtns,clothBtnsNonActivePosi);
		}
	}
	/// <summary>
	/// リフォームチェンジングボタンのオン/オフ
	/// </summary>
	public void TapReformBtnsTab(){
		reformBtnFlg = !reformBtnFlg;
		iTween.Stop (reformBtns);

		if( reformBtnFlg ){
			MoveTabSet (reformBtns,reformBtnsActivePosi);
		}
		else{
			MoveTabSet (reformBtns,reformBtnsNonActivePosi);
		}
	}

	/// <summary>
	/// タブメニューオプジェクト処理
	/// </summary>
	/// <param name="obj">対象オブジェクト</param>
	/// <param name="moveVec">移動位置</param>
	private void MoveTabSet( GameObject obj ,Vector2 moveVec )
	{
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT);

		// Only x and y are tweened, in local space and over 0.7 s.
		Hashtable args = new Hashtable();
		// Option用ウィンドウの座標を変更
		args.Add("x",moveVec.x);
		args.Add("y",moveVec.y);
		args.Add("time",0.7f);
		args.Add("islocal",true);
		iTween.MoveTo(obj, args);
	}
		
}
