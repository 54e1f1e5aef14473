/*
 * Serializable save state for one game: calendar, money, crystals, flags, item and shop lists,
 * unlock arrays, volumes and transfer credentials. The constructor fills in new-game defaults. It
 * creates one GirlsData and stores it both as girl and as the first element of girlsArray, so both
 * refer to the same object until one is reassigned. GirlsData holds the heroine's stats and stage
 * progress, and GetStage derives a growth stage from that progress. MyItemData pairs a unique
 * number with item details and an equipped flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// セーブデータクラス
/// </summary>
[Serializable]
public class SaveData {
	/// <summary>
	/// 冒険者一覧
	/// </summary>
	public ArrayList girlsArray;

	/// <summary>
	/// 主人公
	/// </summary>
	public GirlsData girl;

	/// <summary>
	/// 所持金
	/// </summary>
	public int money;

	/// <summary>
	/// MAX装備数
	/// </summary>
	public int maxCarry;
	// クリスタル
	public int crystal;
	// 年
	public int nowYear;
	// 月
	public int nowMonth;
	// 週
	public int nowWeek;
	// 初回起動フラグ
	public bool firstFlg;
	// チュートリアルフラグ：アドベンチャー
	public bool tutoFlg_adv;
	// チュートリアルフラグ：戦闘
	public bool tutoBattleFlg;
	// 持ち物
	public ArrayList itemArray;

	// 最後に生えた固有物品コード
	public int unqItemNo;
	// コンプ対象リスト
	public bool[] itemCompAry;
	// 購入した年月
	public string shopYearMonth;
	// 売り場の物品一覧
	public ArrayList shopItemArray;
	// シリアルコード入力リスト
	public bool[] serialGetAry;

	// クリスタルシェア
	public DateTime lastShareCrystalDay;
	// 具足リスト
	public bool[] reformAry;
	// 具足No
	public int reformNo;

	// 衣装リスト
	public bool[] costumeAry;
	// 衣装No
	public int costumeNo;

	// クリスタルムービー
	public DateTime crystalMovieTime;

	//引継ぎユーザID
	public string dbTransferID;
	//引継ぎコード
	public string dbTransferCode;

	//この端末は初回起動か？
	public bool firstVolumeFlg;
	//BGMのボリューム
	public float volumeBgm;
	//SEのボリューム
	public float volumeSe;
	//ボイスのボリューム
	public float volumeVoice;

	//エンディングリストデータ（ヒントを見たかどうか）
	public List<bool> endingHint;

	//衣装データリスト
	public List<ClothesData> clothesDataList;

	//エクストラが開く年月
	public int extraGetYear;
	public int extraGetMonth;

	//エンディング章解禁クエスト報酬アイテム使用状況
	/// <summary>
	/// key=エンディング番号8達成時にランダムで決定されたIndex
	/// value=... value[0]:第4章クエスト、value[1]:第5章クエスト
	/// </summary>
	public Dictionary<int, int[]> useEventMaterial;

	public SaveData() {
		nowYear = 1300;
		nowMonth = 1;
		nowWeek = 1;
		money = 100;
		// These true flags mark an unplayed save. FileDownLoader.OnClickNext sends firstFlg true
		// to the Opening scene.
		firstFlg = true;
		tutoFlg_adv = true;
		tutoBattleFlg = true;
		maxCarry = Constant.MAX_CARRY_ITEMS;
		// There is one completion flag per item, ITEM_ALL_COUNT in total.
		itemCompAry = new bool[Constant.ITEM_ALL_COUNT];
		girlsArray = new ArrayList();
		girl = new GirlsData();
		// The birth date equals the starting year and month, so the heroine's age is not derived
		// from these.
		girl.birthYear = nowYear;
		girl.birthMonth = nowMonth;
		// The same GirlsData instance goes in here, so edits through girl also show in
		// girlsArray[0].
		girlsArray.Add(girl);
		itemArray = new ArrayList();
		shopItemArray = new ArrayList();
		// The serial, reform and costume arrays all have a fixed length of 100. DebugManager
		// reallocates the reform and costume arrays at the same size.
		serialGetAry = new bool[100];
		// This is set one day before the moment the save is constructed.
		lastShareCrystalDay = DateTime.Now.AddDays(-1);
		reformAry = new bool[100];
		reformNo = 0;
		costumeAry = new bool[100];
		costumeNo = 0;
		crystal = 0;
		crystalMovieTime = new DateTime (2016, 1, 1);
		dbTransferID = string.Empty;
		dbTransferCode = string.Empty;
		firstVolumeFlg = false;
		volumeBgm = 0.5f;
		volumeSe = 0.5f;
		volumeVoice = 0.5f;
		endingHint = new List<bool>();
		// This adds one false hint flag per ending, so valid indices run from 0 to ENDING_NUM - 1.
		for(int i=0;i<Constant.ENDING_NUM;i++)
		{
			endingHint.Add(false);
		}
		clothesDataList = new List<ClothesData> ();
		extraGetYear = 0;
		extraGetMonth = 0;
		// Starts empty, and entries follow the key and value layout described above the field.
		useEventMaterial = new Dictionary<int, int[]> ();
	}

	/// <summary>
	/// 冒険者データ定義クラス
	/// </summary>
	[Serializable]
	public class GirlsData {
		// 終わりフラグ
		public bool endFlg;
		// 名前
		public string name;
		// 年齢
		public int age;
		// 誕生年
		public int birthYear;
		// 誕生月
		public int birthMonth;
		// 名声
		public int renown;
		// 筋力/魔力/器用/魅力/精神
		public int strength, intelligence, dextality, appeal, moral;
		// 身長/体重/バスト/ウェスト/ヒップ
		public float height, weight, bust, waist, hip;
		// ハート
		public int hart;
		// 疲労度
		public int fatigue;

		// 現在のステージ・ステップ
		public int step;

		// ステージ再生フラグ
		public int stage_1;
		public int stage_2;
		public int stage_3;

		// エンディング達成
		public int ending;

		// 特殊エンディング
		public int specialEnding;

		// 死亡年
		public int endYear;
		// 死亡月
		public int endMonth;
		// 装備番号（アプリ終了時の冒険者の装備）
		public long equipItemNo;
		// 装備名
		public string equipItemName;
		//装備の能力
		public int itemStr;
		public int itemInt;
		public int itemDex;
		public int itemApeal;
		public int itemMoral;
		//装備の増幅数値
		public int itemJobSuccess;
		public int itemLessonSuccess;
		public int itemRestSuccess;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public GirlsData() {
			// The stage fields and endFlg keep their default 0 and false, so a new heroine reports
			// STAGE0.
			name = string.Empty;
			age = 12;
			height = 140f;
			weight = 34f;
			bust = 50f;
			waist = 45f;
			hip = 50f;
			renown = 0;
			strength = 10;
			intelligence = 10;
			dextality = 10;
			appeal = 10;
			moral = 10;
			fatigue = 0;
			hart = 0;
			step = 0;
		}

		/// <summary>
		/// GROWTH_STAGE型でステージを取得する
		/// </summary>
		/// <returns></returns>
		public Constant.GROWTH_STAGE GetStage() {
			// The later stages are tested first, and only whether each value is non-zero matters.
			// For example, stage_1 5 with stage_3 2 gives STAGE3. DebugManager's stage 2 step 3
			// sets stage_2 to 3, which gives STAGE2 when stage_3 is 0.
			if (this.stage_3 != 0) {
				return Constant.GROWTH_STAGE.STAGE3;
			} else if (this.stage_2 != 0) {
				return Constant.GROWTH_STAGE.STAGE2;
			} else if (this.stage_1 != 0) {
				return Constant.GROWTH_STAGE.STAGE1;
			} else {
				return Constant.GROWTH_STAGE.STAGE0;
			}
		}
	}

	/// <summary>
	/// アイテム定義クラス
	/// </summary>
	[Serializable]
	public class MyItemData {
		// ユニーク番号
		public long itemNo;
		// アイテムデータ
		public ItemData.Param itemDetail;
		// 装備フラグ
		public bool equiped;

		/// <summary>
		/// The fields keep their defaults, 0, null and false, until the caller sets them.
		/// </summary>
		public MyItemData() {
		}
	}
}
