/*
 * Sets up a new game directly from typed-in values. Awake makes sure a GameData object exists and
 * caches the SoundManager. StartGame resets GameData through New, then overwrites the calendar,
 * the heroine's stats, money and crystals with numbers parsed from the input fields. It also
 * clears the tutorial and first-run flags and can unlock one stage step. It then loads the voice
 * clips one after another and opens GameMain. Any empty or non-numeric field makes int.Parse or
 * float.Parse throw, which stops StartGame before the voice loading starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour {
	/// <summary>
	/// ゲームデータを保持している情報
	/// </summary>
	public GameObject gameData;
	/// <summary>
	/// サウンドマネジャー
	/// </summary>
	private SoundManager sound;

	// スタート年
	public InputField ifYear;
	// スタート月
	public InputField ifMonth;
	// スタート週
	public InputField ifWeek;
	// 誕生年
	public InputField ifBirthYear;
	// 誕生月
	public InputField ifBirthMonth;
	// 名前
	public InputField ifName;
	// 年齢
	public InputField ifAge;
	// 身長
	public InputField ifHeight;
	// 体重
	public InputField ifWeight;
	// バスト
	public InputField ifBust;
	// ウェスト
	public InputField ifWaist;
	// ヒップ
	public InputField ifHip;
	// 名声
	public InputField ifRenown;
	// 筋力
	public InputField ifStr;
	// 魔力
	public InputField ifInt;
	// 器用
	public InputField ifDex;
	// 魅力
	public InputField ifApeal;
	// 精神
	public InputField ifMoral;
	// 疲労度
	public InputField ifFatigue;
	// 所持金
	public InputField ifMoney;
	// ステージ
	public InputField ifStage;
	// ステップ
	public InputField ifStep;
	// クリスタル
	public InputField ifCrystal;
	// 特殊エンディング
	public InputField ifSpeEnd;


	public void Awake() {
		if (GameObject.FindGameObjectWithTag("GameData") == null) {
			// The prefab is copied only when no object tagged GameData exists, so the tag lookup
			// in StartGame finds exactly the existing object or this copy.
			Instantiate(this.gameData);
		}
		// A SoundManager-tagged object must already be in the scene, or GetComponent is called on
		// null.
		sound = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
	}

	/// <summary>
	/// 開始
	/// </summary>
	public void StartGame() {
		GameData data = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		// データの初期化
		data.New();

		// スタート年
		data.year = int.Parse(this.ifYear.text);
		// スタート月
		data.month = int.Parse(this.ifMonth.text);
		// スタート週
		data.week = int.Parse(this.ifWeek.text);
		// 誕生年
		data.activeGirl.birthYear = int.Parse(this.ifBirthYear.text);
		// 誕生月
		data.activeGirl.birthMonth = int.Parse(this.ifBirthMonth.text);
		// 名前
		data.activeGirl.name = this.ifName.text;
		// 年齢
		data.activeGirl.age = int.Parse(this.ifAge.text);
		// 身長
		data.activeGirl.height = float.Parse(this.ifHeight.text);
		// 体重
		data.activeGirl.weight = float.Parse(this.ifWeight.text);
		// バスト
		data.activeGirl.bust = float.Parse(this.ifBust.text);
		// ウェスト
		data.activeGirl.waist = float.Parse(this.ifWaist.text);
		// ヒップ
		data.activeGirl.hip = float.Parse(this.ifHip.text);
		// 名声
		data.activeGirl.renown = int.Parse(this.ifRenown.text);
		// 筋力
		data.activeGirl.strength = int.Parse(this.ifStr.text);
		// 魔力
		data.activeGirl.intelligence = int.Parse(this.ifInt.text);
		// 器用
		data.activeGirl.dextality = int.Parse(this.ifDex.text);
		// 魅力
		data.activeGirl.appeal = int.Parse(this.ifApeal.text);
		// 精神
		data.activeGirl.moral = int.Parse(this.ifMoral.text);
		// 疲労度
		data.activeGirl.fatigue = int.Parse(this.ifFatigue.text);
		//  所持金
		data.money = int.Parse(this.ifMoney.text);
		// クリスタル
		data.crystal = int.Parse(this.ifCrystal.text);

		// チュートリアル関係
		data.saveData.tutoFlg_adv = false;
		// Clearing firstFlg marks this save as past its first run.
		data.saveData.firstFlg = false;

		// ステージ解放設定
		int stage = int.Parse(this.ifStage.text);
		// Stage and step are both 1-based. Zero in either field skips the unlock block entirely.
		int temp_step = int.Parse(this.ifStep.text);
		int step = 0;

		// Worked example: stage 2, step 3 sets stage_2 to 3, step to 5 + 3 = 8 and
		// unlockStageData[1, 2]. A step below 1 or beyond the array's second dimension throws
		// IndexOutOfRangeException.
		if (temp_step != 0 && stage != 0) {
			switch (stage) {
			case 1:
				data.activeGirl.stage_1 = temp_step;
				step = temp_step;
				data.unlockStageData[0, temp_step - 1] = true;
				break;
			case 2:
				data.activeGirl.stage_2 = temp_step;
				step = 5 + temp_step;
				data.unlockStageData[1, temp_step - 1] = true;
				break;
			case 3:
				data.activeGirl.stage_3 = temp_step;
				step = 10 + temp_step;
				data.unlockStageData[2, temp_step - 1] = true;
				break;
			}
			// A stage other than 1 to 3 matches no case, so step is written as 0.
			data.activeGirl.step = step;
		}

		// 特殊エンディング
		data.activeGirl.specialEnding = int.Parse(this.ifSpeEnd.text);

		// 装備リスト（reformAry）のサイズを初期化しないと、ロード時にサイズが0になるため、初期化しておく。
		data.reformAry = new bool[100];
		data.costumeAry = new bool[100];

		// The coroutine is started by name, so the string must match the method name exactly.
		StartCoroutine("SetVoiceData");
	}

	private IEnumerator SetVoiceData() {
		// There is one slot per ENUM_VOICE name, so slot i lines up with that enum's order and
		// with CHARACTOR_VOICE_NAME[i].
		sound.Voice = new AudioClip[Enum.GetNames(typeof(SoundManager.ENUM_VOICE)).Length];
		for (int i = 0; i < sound.Voice.Length; i++) {
			// Yielding the inner coroutine waits for each clip before the next one starts, so the
			// scene only loads after every slot has been tried.
			yield return StartCoroutine("SetVoiceDataProc", i);
		}

		SceneManager.LoadScene("GameMain");
	}

	private IEnumerator SetVoiceDataProc(int procNo) {
		//保存場所の取得：パス
		string path = "file://" + Application.streamingAssetsPath + "/download/";
		if (System.IO.File.Exists(Application.streamingAssetsPath + "/download/" + Constant.CHARACTOR_VOICE_NAME[procNo])) {
			WWW www = new WWW(path + Constant.CHARACTOR_VOICE_NAME[procNo]);
			while (!www.isDone) {
				yield return null;
			}
			sound.Voice[procNo] = www.GetAudioClip (false);
			// The clip is taken out before Dispose releases the request.
			www.Dispose ();
		}
	}
}
