using System;

/// <summary>
/// クリスタル所持数　保存データクラス
/// </summary>
[Serializable]
public class SaveCrystalData {
	/// <summary>
	/// クリスタル所持数
	/// </summary>
	public int crystal;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SaveCrystalData() {
		// A new save starts with no crystals.
		this.crystal = 0;
	}

	/// <summary>
	/// クリスタルを設定する
	/// </summary>
	/// <param name="num"></param>
	public void SetCrystal(int num) {
		// No range check is made; a negative count is stored as given.
		this.crystal = num;
	}

	/// <summary>
	/// クリスタルを取得する
	/// </summary>
	/// <returns></returns>
	public int GetCrystal() {
		return this.crystal;
	}
}
