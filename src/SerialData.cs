using System.Collections;
using UnityEngine;

/// <summary>
/// シリアルコードデータ
/// </summary>
public class SerialData {
	/// <summary>
	/// シリアルコードテーブル
	/// </summary>
	public ArrayList serialCode;

	// アラートメッセージデフォルト
	public const string BADCODE_MESSAGE = "\r\nそのシリアルコードは存在しません。";
	// アラートメッセージデフォルト（取得済み）
	public const string GOTCODE_MESSAGE = "\r\nそのシリアルコードは使用済です。";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SerialData() {

		// テーブル初期化
		serialCode = new ArrayList();

		// シリアルコードを作成
		SerialDataBase ponGetData = new SerialDataBase();
		// 文字列
		ponGetData.key = "ポケガはじめました";
		// 報酬の型
		ponGetData.rewardType = (int)REWARD_TYPE.Crystal;
		// 報酬個数
		ponGetData.rewardItems = 10;
		// 取得時メッセージ
		ponGetData.rewardMessage = "感谢您的预约！\r\n\r\n获得了10颗宝石奖励！";

		// テーブルに追加
		serialCode.Add(ponGetData);
	}

	/// <summary>
	/// シリアルデータベース
	/// </summary>
	public class SerialDataBase {

		// 検索コード
		public string key;
		// 報酬の型
		public int rewardType;
		// 報酬のアイテム番号（アイテムのみ）
		public int rewardItemNo;
		// 報酬の数
		public int rewardItems;
		// 報酬取得時のメッセージ
		public string rewardMessage;
	}

	/// <summary>
	/// The numbers are stored in rewardType as ints, so changing them alters the meaning of
	/// existing entries.
	/// </summary>
	public enum REWARD_TYPE {
		Crystal = 0,
		Money = 1,
		Item = 2,
	}
}
