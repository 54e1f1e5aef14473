using System;
using System.Collections;

/// <summary>
/// 依頼パーティ情報 保存データクラス
/// </summary>
[Serializable]
public class SaveAdvPartyData {

	// 初回フラグ
	public bool fistPartyFlg;

	/// <summary>
	/// パーティリスト
	/// </summary>
	public ArrayList partys;

	/// <summary>
	/// 有効フラグ
	/// </summary>
	public bool advAvailableFlg;

	/// <summary>
	/// 終了日時
	/// </summary>
	public DateTime lastAdvTime;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SaveAdvPartyData() {
		// The list starts empty, so code reading parties must handle a count of zero.
		this.partys = new ArrayList();
		this.fistPartyFlg = false;
	}

	/// <summary>
	/// 依頼パーティー情報定義クラス
	/// </summary>
	[Serializable]
	public class PartyData {

		/// <summary>
		/// パーティ詳細情報コード
		/// </summary>
		public AdvPartyData.Param partyDetail;

		/// <summary>
		/// 目的番号
		/// </summary>
		public int objective;

		/// <summary>
		/// 求人番号
		/// </summary>
		public int recruit;

		/// <summary>
		/// 目的名文字列取得
		/// </summary>
		/// <returns></returns>
		public String GetObjectiveString() {

			String temp = String.Empty;

			// Objective values outside 0 and 1 fall to default and return an empty string rather
			// than throwing.
			switch (this.objective) {
				// モンスター討伐
				case 0:
					temp = Constant.ADV_OBJECTIVE_MONSTER;
					break;
				// 宝
				case 1:
					temp = Constant.ADV_OBJECTIVE_TREASURE;
					break;
				default:
					break;
			}

			return temp;
		}

		/// <summary>
		/// 求人文字列取得
		/// </summary>
		/// <returns></returns>
		public String GetRecruitString() {

			String temp = String.Empty;

			// Recruit values outside 0 to 4 return an empty string, so callers should treat empty
			// as unknown.
			switch (this.recruit) {
				// 戦士
				case 0:
					temp = Constant.ADV_RECRUIT_FIG;
					break;
				// 魔道士
				case 1:
					temp = Constant.ADV_RECRUIT_MAG;
					break;
				// 狩人
				case 2:
					temp = Constant.ADV_RECRUIT_RNG;
					break;
				// 吟遊詩人
				case 3:
					temp = Constant.ADV_RECRUIT_BRD;
					break;
				// 聖職者
				case 4:
					temp = Constant.ADV_RECRUIT_CLR;
					break;
				default:
					break;
			}

			return temp;
		}


		/// <summary>
		/// 求人番号を返却する
		/// </summary>
		/// <returns></returns>
		public int GetRecruit() {
			// Returns the raw number, unlike GetRecruitString, so out-of-range values pass through
			// unchanged.
			return this.recruit;
		}
	}
}
