/*
 * Shows a character portrait whose body and face images fade in, with the face and body sprites
 * chosen from the active girl's step or from a character number set for the album. Taps on the
 * head, bust or other areas and a random timer in Update all lead to the same reaction: a
 * temporary face through ChangeFace, a timed message, a voice chance and, for taps, a chance of
 * heart change. actionFlg is the shared busy state, and while it is set further taps and timer
 * reactions are ignored. SetCharaNo must run after Awake and before Start, because Awake resets
 * albumFlg and Start reads it to pick the costume.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class CharactorTap : MonoBehaviour {

	public CharaTapData tapData = null;
	public CharaFaceData faceData = null;
	private SaveData.GirlsData girl;
	public Image charactorBaseBody = null;
	public Image charactorBaseFace = null;
	public Button[] anyButton;

	private UIManager ui;
	private GameData gameData;
	private VoiceManager voice;

	/// <summary>
	/// Used both as the voice probability passed on taps and as the heart-gain threshold in
	/// ProcHartUpDown.
	/// </summary>
	private const int TAP_PROBABILITY = 40;
	/// <summary>
	/// Voice probability passed by the timer-driven face change in Update.
	/// </summary>
	private const int AUTO_PROBABILITY = 50;

	public GameObject charaMessagePref;

	//顔のランダム変更処理
	private float randomFaceChangeTime;
	/// <summary>
	/// Lower and upper bound, in seconds, of the random wait between automatic face changes.
	/// </summary>
	private float[] faceChangeTimer = new float[]{ 20.0f, 50.0f};
	//判定用時間
	private float timer = 0f;

	//データ群
	private ArrayList tapDatas;
	private ArrayList faceDatas;

	//現在のステップ
	private int girlStep;

	//行動中を知る
	private bool actionFlg = false;

	/// <summary>
	/// 99 means no album character is set, so ChangeFace and ChangeBaseFace build sprite paths from
	/// girlStep instead of charaNo.
	/// </summary>
	private int charaNo = 99;

	/// <summary>
	/// Gates the random timer in Update; only SetCharaNo clears it, so album characters never
	/// change face on their own.
	/// </summary>
	private bool autoFaceChange = false;
	private bool albumFlg = false;

	private int costumeNo;

	/// <summary>
	/// Seconds a reaction face stays before ChangeFace restores the base face.
	/// </summary>
	private float changeTime = 3f;

	void  Awake(){
		//親を規定の場所へ変更
		transform.SetParent(GameObject.Find("CharactorSet").transform, false);
		ui = GameObject.FindGameObjectWithTag ("UI").GetComponent<UIManager> ();
		autoFaceChange = true;
		albumFlg = false;
	}

	/// <summary>
	/// Switches to album mode: the face is shown at once, taps are ignored and the costume comes
	/// from cosNo in Start.
	/// </summary>
	public void SetCharaNo( int no, int cosNo ){
		charaNo = no;
		costumeNo = cosNo;
		autoFaceChange = false;
		albumFlg = true;
		charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + charaNo + "_" + 0);
	}

	void Start () {
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		girl = gameData.activeGirl;

		voice = GameObject.FindGameObjectWithTag ("SoundManager").GetComponent<VoiceManager> ();

		//ランダム時間の初期設定
		randomFaceChangeTime = UnityEngine.Random.Range(faceChangeTimer[0], faceChangeTimer[1]);

		//初期処理
		SetNowStepTapData ();
		// Both filters rebuild their lists from girl.step, so girl must be assigned first, as done
		// above.
		SetNowStepFaceData ();
		// Album mode dresses charaNo in the given costume, while normal mode uses the girl's step
		// and GameData's current costume.
		if (albumFlg) {
			ChangeCostume (charaNo, costumeNo);
		} else {
			ChangeCostume (girlStep, gameData.costumeNo);
		}

		//フェードイン処理
		Hashtable ht = new Hashtable();
		// iTween animates 0 to 1 over 0.4 s, calling FadeChara with each value, then InitChara on
		// this object when done.
		ht.Add("from", 0f);
		ht.Add("to", 1.0f);
		ht.Add("time", 0.4f);
		ht.Add("onupdate", "FadeChara");
		ht.Add ("oncompletetarget", gameObject);
		ht.Add ("oncomplete", "InitChara");
		iTween.ValueTo(gameObject, ht);

		// Sets the resting face: face 5 when tired, otherwise face 0.
		ChangeBaseFace ();
	}

	//キャラの動きの演出
	public void FadeChara(float value)	{
		// Only alpha changes, so both images stay untinted while fading.
		charactorBaseBody.color = new Color (1.0f, 1.0f, 1.0f, value);
		charactorBaseFace.color = new Color (1.0f, 1.0f, 1.0f, value);
	}

	//表示を終了
	void InitChara(){
		//名前を変更
		name = "chara";
	}

	//キャラのフェードアウト時に呼ぶ処理
	public void FadeOutChara(){
		// Buttons are disabled first so no tap can start a reaction during the 0.4 s fade before
		// VanishChara destroys the object.
		for (int i = 0; i < anyButton.Length; i++) {
			anyButton [i].enabled = false;
		}
		Hashtable ht = new Hashtable();
		ht.Add("from", 1f);
		ht.Add("to", 0.0f);
		ht.Add("time", 0.4f);
		ht.Add("onupdate", "FadeChara");
		ht.Add ("oncompletetarget", gameObject);
		ht.Add ("oncomplete", "VanishChara");
		iTween.ValueTo(gameObject, ht);
	}

	//キャラの削除
	void VanishChara(){
		Destroy(gameObject);
	}

	//Tapのステップのデータ取り出し
	public void SetNowStepTapData(){
		// Keeps only tap rows whose step matches the girl's current step; call again after the
		// step changes, since the list is not refreshed otherwise.
		tapDatas = new ArrayList ();
		girlStep = girl.step;
		for (int i = 0; i < tapData.sheets [0].list.Count; i++) {
			if (tapData.sheets [0].list [i].step == girlStep) {
				tapDatas.Add (tapData.sheets [0].list [i]);
			}
		}
	}

	//faceのステップのデータ取り出し
	public void SetNowStepFaceData(){
		faceDatas = new ArrayList ();
		girlStep = girl.step;
		for (int i = 0; i < faceData.sheets [0].list.Count; i++) {
			if (faceData.sheets [0].list [i].step == girlStep) {
				faceDatas.Add (faceData.sheets [0].list [i]);
			}
		}
	}

	//表情が変わる処理
	private Coroutine faceCoroutine = null;
	/// <summary>
	/// Stopping the previous coroutine keeps its pending timer from restoring the base face early
	/// over the new one.
	/// </summary>
	public void ChangePresentFace(int faceNo){
		if (faceCoroutine != null) {
			StopCoroutine (faceCoroutine);
		}
		faceCoroutine = StartCoroutine (ChangeFace (faceNo));

		PlayVoice (faceNo, TAP_PROBABILITY);
	}

	//タップ処理
	public void TapHead(){
		// Ignored while a reaction is running or in album mode; the flag is set here at once so a
		// second tap in the same frame is also rejected.
		if (actionFlg || albumFlg) return;
		actionFlg = true;
		ArrayList targetData = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++){
			CharaTapData.Param tData = (CharaTapData.Param)tapDatas [i];
			if (tData.place == (int)Constant.TAP_PLACE.HEAD) {
				targetData.Add (tData);
			}
		}

		// Integer Random.Range excludes the upper bound, so with 3 head rows the index is 0, 1 or
		// 2; at least one head row must exist for the current step, or index 0 is out of range.
		CharaTapData.Param tapTarget = (CharaTapData.Param)targetData [UnityEngine.Random.Range(0,targetData.Count)];

		faceCoroutine = StartCoroutine (ChangeFace (tapTarget.face));

		StartCoroutine (ViewMessage (tapTarget.message));

		PlayVoice (tapTarget.face, TAP_PROBABILITY);
		// loveflg 1 gives a chance to gain a heart, 2 a chance to lose, and any other value leaves
		// hearts alone.
		if (tapTarget.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapTarget.loveflg == 2) {
			ProcHartUpDown (1);
		}

	}

	/// <summary>
	/// Same flow as TapHead, but choosing among the bust rows.
	/// </summary>
	public void TapBust(){
		if (actionFlg || albumFlg) return;
		actionFlg = true;
		ArrayList targetData = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++){
			CharaTapData.Param tData = (CharaTapData.Param)tapDatas [i];
			if (tData.place == (int)Constant.TAP_PLACE.BUST) {
				targetData.Add (tData);
			}
		}

		CharaTapData.Param tapTarget = (CharaTapData.Param)targetData [UnityEngine.Random.Range(0,targetData.Count)];

		faceCoroutine = StartCoroutine (ChangeFace (tapTarget.face));

		StartCoroutine (ViewMessage (tapTarget.message));

		PlayVoice (tapTarget.face, TAP_PROBABILITY);
		if (tapTarget.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapTarget.loveflg == 2) {
			ProcHartUpDown (1);
		}
	}

	/// <summary>
	/// Same flow as TapHead, but choosing among the other-area rows.
	/// </summary>
	public void TapOther(){
		if (actionFlg || albumFlg) return;
		actionFlg = true;
		ArrayList targetData = new ArrayList ();
		for (int i = 0; i < tapDatas.Count; i++){
			CharaTapData.Param tData = (CharaTapData.Param)tapDatas [i];
			if (tData.place == (int)Constant.TAP_PLACE.OTHER) {
				targetData.Add (tData);
			}
		}

		CharaTapData.Param tapTarget = (CharaTapData.Param)targetData [UnityEngine.Random.Range(0,targetData.Count)];

		faceCoroutine = StartCoroutine (ChangeFace (tapTarget.face));

		StartCoroutine (ViewMessage (tapTarget.message));

		PlayVoice (tapTarget.face, TAP_PROBABILITY);
		if (tapTarget.loveflg == 1) {
			ProcHartUpDown (0);
		}
		if (tapTarget.loveflg == 2) {
			ProcHartUpDown (1);
		}
	}

	//メッセージの表示
	IEnumerator ViewMessage(string message){
		// The bubble is parented under CharactorSet, not under this character, so it is found and
		// faded by name and tag instead.
		GameObject messageSet = (GameObject)Instantiate (charaMessagePref);
		messageSet.name = "MessageSet";
		messageSet.transform.SetParent (GameObject.Find("CharactorSet").transform, false);
		messageSet.transform.Find ("msgText").GetComponent<Text> ().text = message;
		// The bubble stays fully visible for 3 s, then fades over 0.5 s.
		yield return new WaitForSeconds (3);
		//フェードアウト処理
		Hashtable ht = new Hashtable();
		ht.Add("from", 1f);
		ht.Add("to", 0.0f);
		ht.Add("time", 0.5f);
		ht.Add("onupdate", "FadeMessage");
		ht.Add ("oncompletetarget", gameObject);
		ht.Add ("oncomplete", "VanishMessage");
		// The fade callbacks run on this character object, not on the bubble.
		iTween.ValueTo(gameObject, ht);
	}

	///メッセージのフェード処理
	private void FadeMessage(float value){
		// Both objects must still exist; without this check the callback would throw after the
		// bubble is gone.
		if (GameObject.Find ("msgBg") && GameObject.Find ("msgText")) {
			GameObject.Find ("msgBg").GetComponent<Image> ().color = new Color (0.0f, 0.0f, 0.0f, value);
			GameObject.Find ("msgText").GetComponent<Text> ().color = new Color (1.0f, 1.0f, 1.0f, value);
		}
	}

	/// メッセージ自身の削除
	void VanishMessage(){
		// Removes every object tagged MessageSet, so any other bubble still on screen goes too.
		GameObject[] targetObj = GameObject.FindGameObjectsWithTag ("MessageSet");
		foreach (var obj in targetObj) {
			Destroy (obj);
		}
	}

	//時間差で戻る
	IEnumerator ChangeFace(int faceNo){
		// Timeline: the face shows for changeTime (3 s), the base face returns, and one more
		// second passes before actionFlg clears, so the next reaction can start about 4 s after
		// this one.
		actionFlg = true;
		if (charaNo == 99) {
			charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + girlStep + "_" + faceNo);
		} else {
			charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + charaNo + "_" + faceNo);
		}
		yield return new WaitForSeconds (changeTime);
		ChangeBaseFace ();
		yield return new WaitForSeconds (1);
		actionFlg = false;
	}

	void Update(){
		//チュートリアルorオートフェイスチェンジがオフの場合はキャラがランダムで表情変えないように
		if (!GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().saveData.tutoFlg_adv && autoFaceChange) {
			timer += Time.deltaTime;
			//指定時間経ったら
			if (timer > randomFaceChangeTime) {
				//初期化
				timer = 0.0f;
				// When busy, the timer restarts but the old interval is kept, so the next attempt
				// waits that same full interval again.
				if(actionFlg || albumFlg){
					return;
				}
				// A new 20–50 s interval is drawn only when a change actually happens.
				randomFaceChangeTime = UnityEngine.Random.Range(faceChangeTimer[0], faceChangeTimer[1]);

				//表情変更処理
				ArrayList targetData = new ArrayList ();
				// Any face row for the current step can be picked; the list must not be empty.
				for (int i = 0; i < faceDatas.Count; i++){
					CharaFaceData.Param tData = (CharaFaceData.Param)faceDatas [i];
					targetData.Add (tData);
				}

				CharaFaceData.Param tapTarget = (CharaFaceData.Param)targetData [UnityEngine.Random.Range(0,targetData.Count)];

				faceCoroutine = StartCoroutine ("ChangeFace", tapTarget.face);

				StartCoroutine ("ViewMessage", tapTarget.message);

				// Voice type 0 is always used here, whatever face was picked.
				PlayVoice (0, AUTO_PROBABILITY);
			}

		}
	}

	//タップエリアによってのハートの色変更の処理
	private void ProcHartUpDown(int type){
		// Range(0, 101) returns 0–100, so r <= 40 hits 41 of 101 values, about 40.6 %.
		if (type == 0) {
			//40%の確率でハートがあがる
			int r = UnityEngine.Random.Range (0, 101);
			if (r <= TAP_PROBABILITY) {
				ui.ActionAddHart (1);
			}
		} else {
			//60%の確率でハートが減る
			int r = UnityEngine.Random.Range (0, 101);
			// r <= 60 hits 61 of 101 values, about 60.4 %, and costs two hearts.
			if (r <= 60) {
				ui.ActionAddHart (-2);
			}
		}
	}

	//顔を変える関数
	public void ChangeBaseFace(){
		// Album characters always rest on face 0; the active girl uses face 5 once fatigue reaches
		// DANGER_FATIGUE.
		if (charaNo == 99) {
			if (girl.fatigue >= Constant.DANGER_FATIGUE) {
				//疲れていたら
				charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + girlStep + "_5");
			} else {
				charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + girlStep + "_0");
			}
		} else {
			charactorBaseFace.sprite = Resources.Load<Sprite>(Constant.CHARA_GRAPHIC_FACE + charaNo + "_0");
		}
	}

	//アルバム用の表情変更
	public void AlbumChangeFace(int faceNo){
		// Like ChangePresentFace but with no voice; ChangeFace still sets actionFlg for its
		// duration.
		if (faceCoroutine != null) {
			StopCoroutine (faceCoroutine);
		}
		faceCoroutine = StartCoroutine ("ChangeFace", faceNo);
	}

	//衣装を変更する関数
	public void ChangeCostume(int step, int cosNo){
		StartCoroutine (ChangeCostumeProc (step, cosNo));
	}

	//衣装を変えるコルーチン
	IEnumerator ChangeCostumeProc(int step, int cosNo){
		// Costume 0 uses the bundled body; for example, step 2 with costume 3 first shows bundled
		// "chara2body_3", then swaps in download/chara2body_3.png when that file exists.
		string cosName;
		//通常衣装は
		if (cosNo == 0) {
			cosName = "chara" + step + "body";
			charactorBaseBody.sprite = Resources.Load<Sprite> (Constant.CHARACTOR_BODY_PATH + cosName);
		} else {
			cosName = "chara" + step + "body_" + cosNo;
			charactorBaseBody.sprite = Resources.Load<Sprite> (Constant.CHARACTOR_BODY_PATH + cosName);
			string path = "file://" + Application.streamingAssetsPath + "/download/";
			cosName = "chara" + step + "body_" + cosNo +".png";
			//ファイルの存在を調べる
			if(System.IO.File.Exists (Application.streamingAssetsPath + "/download/" + cosName)){
				WWW textWWW = new WWW (path + cosName);
				// Polls once per frame until the download finishes, then replaces the bundled
				// sprite.
				while (!textWWW.isDone) {
					yield return null;
				}
				charactorBaseBody.sprite = Common.GetSprite (textWWW.textureNonReadable, cosName);
			}
		}
	}

	//音声を再生する
	private void PlayVoice(int voiceType, int probability){
		//お出かけ or アドベンチャー or チュートリアル中だったら
		if (GameObject.Find (Constant.GO_MAIN_SCHEDULE_WINDOW) ||
			GameObject.Find ("ScheduleProc") ||
			GameObject.Find ("ScheduleResult") ||
			GameObject.Find (Constant.GO_MAIN_STATUS_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_ADVENTURE_WINDOW) ||
			GameObject.Find (Constant.GO_ADV_PROC_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_ALBUM_WINDOW) ||
			GameObject.Find (Constant.GO_ALBUM_DETAIL_WINDOW) ||
			GameObject.Find (Constant.GO_ALBUM_ENDING_WINDOW) ||
			GameObject.Find (Constant.GO_ALBUM_ITEM_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_ALBUM_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_ITEM_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_SHOP_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_KAKINSELECT_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_KAKINSHOP_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_KAKINREFORM_WINDOW) ||
			GameObject.Find (Constant.GO_MAIN_KAKINCLOTHES_WINDOW) ||
			GameObject.FindGameObjectWithTag ("Tutorial") ||
			GameObject.FindGameObjectWithTag ("Event") ||
			GameObject.FindGameObjectWithTag ("EventBattle") ||
			GameObject.FindGameObjectWithTag ("EventDance")) {
			// Voice is skipped whenever any listed window or an object tagged Tutorial or Event*
			// exists in the scene.
			return;
		}

		// The probability is handed on to VoiceManager, which decides whether to play.
		voice.PlayVoice(voiceType, probability);
	}
}
