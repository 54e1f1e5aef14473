/*
 * Downloads and verifies game assets at startup, then hands off to the next scene. Start shows a
 * no-network panel or chains ServerCheck into GetDownLoadFileInfo. That chain reads a base URL,
 * probes the server, fetches a list of "name,checksum" lines and starts one WriteFileData
 * coroutine per file, all running at the same time. Each file is saved under persistentDataPath
 * and checked by MD5, with up to three attempts; only successes increment procCounter. Update
 * animates the progress bar until every file has succeeded, then voice loading runs, PlayerPrefs
 * "DownLoad" is set and NextScene arms OnClickNext. Failures show the serverOut or errorAlert
 * panel and stop the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// アセットダウンロード管理クラス
/// </summary>
public class FileDownLoader : MonoBehaviour 
{
	/// <summary>
	/// DONTDESTORYの入ったゲームオブジェクト
	/// </summary>
	GameObject game;

	/// <summary>
	/// ゲームデータ情報
	/// </summary>
	private GameData gameData;

	/// <summary>
	/// サウンドマネジャー
	/// </summary>
	private SoundManager sound;

	/// <summary>
	/// ファイル取得名
	/// </summary>
	private string[] fileName;

	/// <summary>
	/// ファイルチェック
	/// </summary>
	private string[] fileCheck;

	/// <summary>
	/// ファイルチェックトライ数
	/// </summary>
	private int[] checkCounter;

	/// <summary>
	/// 処理ファイルの数
	/// </summary>
	private int procCounter;

	/// <summary>
	/// 更新が必要かどうかのフラグ
	/// </summary>
	private bool updateFlg;

	/// <summary>
	/// ギア
	/// </summary>
	public GameObject gear;

	/// <summary>
	/// NowLoadingの文字
	/// </summary>
	public Image nowLoading;

	/// <summary>
	/// ロード画面暗転用
	/// </summary>
	public GameObject fade;

	/// <summary>
	/// ファイルダウンロード進捗
	/// </summary>
	public Image fill;

	/// <summary>
	/// PUSH STARTの文字
	/// </summary>
	public GameObject lblPushStart;

	/// <summary>
	/// ネットワーク不通
	/// </summary>
	public GameObject networkOutSet;

	/// <summary>
	/// ダウンロード失敗
	/// </summary>
	public GameObject errorAlert;

	/// <summary>
	/// サーバー不通
	/// </summary>
	public GameObject serverOut;

	/// <summary>
	/// ダウンロード情報
	/// </summary>
	private string[] downloadInfo;

	/// <summary>
	/// ダウンロードパス
	/// </summary>
	private string downloadPath;

	/// <summary>
	/// チェック
	/// </summary>
	private bool downloadFlg;

	/// <summary>
	/// ダウンロード進捗
	/// </summary>
	private float downloadProgress;

	/// <summary>
	/// 次へ行くフラグ
	/// </summary>
	private bool nextFlg;

	/// <summary>
	/// 開始
	/// </summary>
	void Awake() {
		// Needs an object tagged GameData to exist before this Awake runs.
		game = GameObject.FindGameObjectWithTag("GameData");
		gameData = game.GetComponent<GameData>();
		sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
		// nextFlg keeps OnClickNext inert until NextScene has run.
		this.nextFlg = false;
	}

	/// <summary>
	/// 開始
	/// </summary>
	void Start() {
		this.name = "FileDownLoad";

		// Reachability is checked only once. When it is unreachable, only the panel appears and no
		// download coroutine starts.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Instantiate(networkOutSet);
		} else {
			StartCoroutine("ServerCheck");
		}
	}

	/// <summary>
	/// ダウンロードサーバーと接続確認
	/// </summary>
	/// <returns></returns>
	private IEnumerator ServerCheck() {
		// The body of this response is the base URL that prefixes every later request. Yielding a
		// WWW waits until it finishes.
		WWW www_download_file = new WWW(Constant.DOWNLOAD_SERVER);
		yield return www_download_file;

		if (!string.IsNullOrEmpty(www_download_file.error)) {
			Instantiate(this.serverOut);
			yield break;
		}
		// An empty or whitespace-only body is handled like a network error.
		if (www_download_file.text == null || www_download_file.text.Trim() == string.Empty) {
			Instantiate(this.serverOut);
			yield break;
		}

		// The text is stored untrimmed and concatenated directly with each relative name.
		this.downloadPath = www_download_file.text;

		WWW www = new WWW(this.downloadPath + Constant.SERVER_CHECK);
		yield return www;

		// Only the error of the probe request is checked. Its body is ignored.
		if (!string.IsNullOrEmpty(www.error)) {
			Instantiate(this.serverOut);
			yield break;
		}

		StartCoroutine("GetDownLoadFileInfo");
	}

	/// <summary>
	/// ファイルデータのプロセス
	/// </summary>
	/// <returns></returns>
	private IEnumerator GetDownLoadFileInfo() {
		WWW www = new WWW(this.downloadPath + Constant.DOWNLOAD_INFO_FILE_ZIP);
		yield return www;

		if (!string.IsNullOrEmpty(www.error)) {
			Instantiate(this.serverOut);
		} else {
			if (www.text == null || www.text.Trim() == string.Empty) {
				Instantiate(this.serverOut);
			} else {
				string str = www.text;
				// Each line is "name,checksum"; empty lines are skipped, and a line without a comma
				// has no checksum, so its file fails the check.
				string[] files = str.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
				// These four arrays run parallel, indexed by the position of the file in the
				// listing.
				this.fileName = new string[files.Length];
				this.fileCheck = new string[files.Length];
				this.checkCounter = new int[files.Length];
				this.downloadInfo = new string[files.Length];
				for (int i = 0; i < files.Length; i++) {
					string[] fileData = files[i].Split(',');
					// The name comes from the server and becomes part of a local path, which
					// IsInsideFolder checks before writing.
					this.fileName[i] = fileData [0];
					this.fileCheck[i] = fileData.Length > 1 ? fileData [1] : string.Empty;
					// Every file coroutine starts in the same frame. They all write the shared
					// downloadProgress, so the bar shows whichever file reported last.
					StartCoroutine("WriteFileData", i);
				}
				// updateFlg starts the progress bar in Update.
				this.updateFlg = true;
			}
		}
	}

	/// <summary>
	/// サーバーからダウンロードしてきたファイルを保存データに保存する
	/// </summary>
	/// <returns></returns>
	private IEnumerator WriteFileData(int procNo) {

		// Once any file starts, Update switches the bar from its own slow fill to the reported
		// progress. No shown code resets this flag.
		this.downloadFlg = true;

		// 保存先（保存データフォルダの中に限る）
		string file = Application.persistentDataPath + "/" + this.fileName[procNo];
		// A name such as "../x" resolves outside the save folder and is refused. The alert is
		// created only if no object named DownLoadError exists, the name that panel gives itself
		// in its Start.
		if (!IsInsideFolder(Application.persistentDataPath, file)) {
			if (!GameObject.Find("DownLoadError")) {
				Instantiate(errorAlert);
			}
			yield break;
		}

		// ファイルダウンロード
		WWW www = new WWW(this.downloadPath + this.fileName[procNo]);
		// Progress is sampled once per frame until the request finishes, then once more so the
		// final value is recorded.
		while (!www.isDone) {
			this.downloadProgress = www.progress;
			yield return null;
		}
		this.downloadProgress = www.progress;

		// ファイル保存
		System.IO.File.WriteAllBytes(file, www.bytes);

		// Worked example: the first and second mismatches raise the counter to 1 and 2 and restart
		// the full download. The third mismatch reaches 3, shows the alert and stops. procCounter
		// never reaches the file count after that, so Update never completes.
		if (!CheckFile(file, procNo)) {
			this.checkCounter[procNo]++;
			if (this.checkCounter[procNo] == 3) {
				if (!GameObject.Find("DownLoadError")) {
					Instantiate(errorAlert);
				}
				yield break;
			}
			// The retry is a new coroutine, and this one ends here. The file on disk is
			// overwritten on the next attempt.
			StartCoroutine("WriteFileData", procNo);
		} else {
			this.procCounter++;
		}
	}

	/// <summary>
	/// パスがフォルダの中にあるかどうかチェックする
	/// </summary>
	/// <param name="baseDir"></param>
	/// <param name="path"></param>
	/// <returns></returns>
	private bool IsInsideFolder(string baseDir, string path) {
		char sep = System.IO.Path.DirectorySeparatorChar;
		// Adding one trailing separator makes "/data/app" match "/data/app/x" but not
		// "/data/appX/x".
		string root = System.IO.Path.GetFullPath(baseDir).TrimEnd(sep, System.IO.Path.AltDirectorySeparatorChar) + sep;
		// GetFullPath resolves ".." segments before the prefix test. The Ordinal comparison is
		// case-sensitive.
		string full = System.IO.Path.GetFullPath(path);
		return full.StartsWith(root, StringComparison.Ordinal);
	}

	/// <summary>
	/// ファイルの中身がmd5とあっているかどうかチェックする
	/// </summary>
	/// <param name="file"></param>
	/// <param name="procNo"></param>
	/// <returns></returns>
	private bool CheckFile(string file, int procNo) {
		bool flg;
		MD5CryptoServiceProvider hash = new MD5CryptoServiceProvider();
		System.IO.FileStream hashFromFile = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		byte[] ret = hash.ComputeHash(hashFromFile);
		// BitConverter prints uppercase hex pairs joined by dashes. With the dashes removed this
		// gives 32 uppercase characters, and the listing checksum must match that case exactly,
		// because Equals compares ordinally.
		string hashFromFileStr = System.BitConverter.ToString(ret).Replace("-","");

		// ハッシュを出力
		this.downloadInfo[procNo] = this.fileName[procNo] + "," + hashFromFileStr;

		if (hashFromFileStr.Equals(this.fileCheck[procNo])) {
			flg = true;
		} else {
			flg = false;
		} 
		hashFromFile.Close();

		return flg;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update() {
		if (this.updateFlg) {
			if (this.downloadFlg) {
				this.fill.fillAmount = this.downloadProgress;
			} else {
				// Before any file coroutine runs, the bar grows by 0.01 each frame. With an empty
				// listing, procCounter 0 equals the length 0, so completion fires after about 100
				// frames.
				this.fill.fillAmount += 0.01f;
			}
			// The gear turns 3 degrees clockwise about Z every frame while the bar is active.
			this.gear.transform.Rotate(0, 0, -3);

			// 完了
			if (this.procCounter == this.fileName.Length && this.fill.fillAmount >= 1) {
				// Clearing updateFlg first makes the completion branch fire only once.
				this.updateFlg = false;
				StartCoroutine("SetVoiceData");
			}
		}
	}

	//ローディング演出
	private IEnumerator LoadingAction() {
		// フェードインして白幕を描画
		Hashtable hash = new Hashtable();
		hash.Add ("x", 200f);
		hash.Add ("time", 2.0f);
		hash.Add ("islocal", true);
		hash.Add ("easetype", iTween.EaseType.linear);
		// The fade image slides to local x 200 over two seconds at a constant speed.
		iTween.MoveTo(fade, hash);
		yield return new WaitForSeconds (2);

		// 文字をフェードアウト
		Hashtable hashNow = new Hashtable();
		hashNow.Add ("from", 1.0f);
		hashNow.Add ("to", 0.0f);
		hashNow.Add ("time", 1.0f);
		hashNow.Add ("looptype", iTween.LoopType.none);
		hashNow.Add ("onupdate", "BlinkStartImg");
		hashNow.Add ("easetype", iTween.EaseType.linear);
		// ValueTo calls BlinkStartImg each frame with an alpha going from 1 to 0 over one second.
		iTween.ValueTo(this.gameObject, hashNow);

		yield return new WaitForSeconds (2);

		this.fade.transform.localPosition = new Vector3 (-10, 0, 0);
		this.fade.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
		this.nowLoading.color = new Color(1, 1, 1, 1f);
		// After the positions and colours are reset, the coroutine starts itself again, so the
		// sequence repeats until the object is destroyed.
		StartCoroutine("LoadingAction");
	}

	/// <summary>
	/// ボイスデータ読み込み
	/// </summary>
	public void SetVoice() {
		StartCoroutine("SetVoiceData");
	}

	/// <summary>
	/// ボイスデータ読み込み
	/// </summary>
	/// <returns></returns>
	public IEnumerator SetVoiceData() {
		// This works the same way as the voice loading in DebugManager, except that completion
		// records a flag and calls NextScene instead of loading a scene.
		sound.Voice = new AudioClip[Enum.GetNames(typeof(SoundManager.ENUM_VOICE)).Length];
		for (int i = 0; i < sound.Voice.Length; i++) {
			yield return StartCoroutine("SetVoiceDataProc", i);
		}

		// The flag is written only after every voice slot has been tried.
		PlayerPrefs.SetInt("DownLoad", 1);

		NextScene();
	}

	/// <summary>
	/// ボイスデータ読み込み:プロセス
	/// </summary>
	/// <param name="procNo"></param>
	/// <returns></returns>
	private IEnumerator SetVoiceDataProc(int procNo) {
		//保存場所の取得：パス
		string path = "file://" + Application.streamingAssetsPath + "/download/";
		// A missing voice file leaves its slot null, and loading continues with the next slot.
		if (System.IO.File.Exists(Application.streamingAssetsPath + "/download/" + Constant.CHARACTOR_VOICE_NAME[procNo])) {
			WWW www = new WWW(path + Constant.CHARACTOR_VOICE_NAME[procNo]);
			while (!www.isDone) {
				yield return null;
			}
			sound.Voice[procNo] = www.GetAudioClip (false);
			www.Dispose ();
		}

	}

	/// <summary>
	/// NowLoadingの文字を点滅させる
	/// </summary>
	/// <param name="value"></param>
	private void BlinkStartImg(float value) {
		this.nowLoading.color = new Color(1, 1, 1, value);
	}

	/// <summary>
	/// 次のシーンに順番に行くための下準備
	/// </summary>
	public void NextScene() {
		this.nextFlg = true;
		this.gear.SetActive(false);
		this.nowLoading.enabled=false;
		this.lblPushStart.SetActive(true);

		Hashtable hashNow = new Hashtable();
		hashNow.Add("from", 1.0f);
		hashNow.Add("to", 0.0f);
		hashNow.Add("time", 1.0f);
		hashNow.Add("onupdate", "BlinkPushStart");
		// With pingPong the alpha swings from 1 to 0 and back every second, so PUSH START keeps
		// blinking.
		hashNow.Add("looptype", iTween.LoopType.pingPong);
		hashNow.Add("easetype", iTween.EaseType.linear);
		iTween.ValueTo(this.gameObject, hashNow);
	}

	/// <summary>
	/// PUSH STARTを点滅させる
	/// </summary>
	/// <param name="value"></param>
	private void BlinkPushStart(float value) {
		this.lblPushStart.GetComponent<Image>().color = new Color(1, 1, 1, value);
	}

	/// <summary>
	/// 次のシーンへ行くための呼び出し
	/// </summary>
	public void OnClickNext() {
		// Clicks before NextScene are ignored.
		if (!this.nextFlg) {
			return;
		}

		// This looks up GameData by object name, unlike the tag lookup in Awake. firstFlg is true
		// in a fresh SaveData, so a first run goes to Opening.
		if (GameObject.Find("GameData").GetComponent<GameData>().saveData.firstFlg) {
			UnityEngine.SceneManagement.SceneManager.LoadScene("Opening");
		} else {
			UnityEngine.SceneManagement.SceneManager.LoadScene("GameMain");
		}
	}



	//完了時
	private void onLoadFinish(string appID) {

	}

	//読み込みエラー
	private void onLoadError(string appID, string errorCode) {
		// Only the error code is logged, and appID is unused.
		Debug.Log(errorCode);
	}

	//再生失敗
	private void onPlayError(string appID, string errorCode) {
		Debug.Log(errorCode);
	}

	//再生開始時
	private void onPlayStart(string appId) {
		Debug.Log("CM開始");
	}

	//広告終了
	private void DestroyNativeAd() {
		Destroy (GameObject.Find ("AdfurikunMovieNativeAdViewUtility"));
	}
}
