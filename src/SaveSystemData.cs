using System;

/// <summary>
/// システムデータクラス
/// </summary>
[Serializable]
public class SaveSystemData 
{
	/// <summary>
	/// オートセーブ
	/// </summary>
	private bool autoSave;

	/// <summary>
	/// サウンドをONにするか
	/// </summary>
	private bool sound;

	/// <summary>
	/// レビューを行ったか
	/// </summary>
	private bool reviewFlg;

	/// <summary>
	/// reviewFlg is not set here and so starts as false.
	/// </summary>
	public SaveSystemData() {
		autoSave = true;
		sound = true;
	}

	/// <summary>
	/// オートセーブをONにするか取得する
	/// </summary>
	/// <returns></returns>
	public bool GetAutoSave() {
		return this.autoSave;
	}

	/// <summary>
	/// サウンドをONにするか取得する
	/// </summary>
	/// <returns></returns>
	public bool GetSoundFlg() {
		return this.sound;
	}

	/// <summary>
	/// オートセーブをONにするか設定する
	/// </summary>
	/// <param name="flg"></param>
	public void SetAutoSave(bool flg) {
		// Only the flag is stored; nothing is saved here.
		this.autoSave = flg;
	}

	/// <summary>
	/// サウンドをONにするか設定する
	/// </summary>
	/// <param name="flg"></param>
	public void SetSoundFlg(bool flg) {
		this.sound = flg;
	}

	/// <summary>
	/// レビューを行ったかを設定する
	/// </summary>
	/// <param name="flg"></param>
	public void SetReviewFlg(bool flg) {
		this.reviewFlg = flg;
	}

	/// <summary>
	/// レビューを行ったかを取得する
	/// </summary>
	/// <returns></returns>
	public bool GetReviewFlg() {
		return this.reviewFlg;
	}
}
