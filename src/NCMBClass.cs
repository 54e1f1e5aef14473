/*
 * Moves save data between devices through an NCMB cloud class named TransferData. MakeTransferID
 * builds a ten-digit ID. BackupDataToNCMB then builds a ten-character code and uploads it and the
 * ID with each SAVE_KEYS entry present in PlayerPrefs. RestoreDataFromNCMB looks up that ID and
 * code and writes the first match back into PlayerPrefs. Each asynchronous callback sets its flag
 * and reports to a window found by name, so that window has to exist when the callback runs.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Net;
using NCMB;

public class NCMBClass : MonoBehaviour {
	private const string ID_CHARS = "0123456789";
	private const string CODE_CHARS = "0123456789abcdefghijklmnopqrstuvwxyz";
	// 引き継ぐセーブデータ(FileControllerのキー)
	private static readonly string[] SAVE_KEYS = {"PocketGirl", "PocketGirlMemory", "PocketGirlAdvParty", "PocketGirlSystem", "PocketGirlCrystal"};
	
	// データベースのバックアップ復元後の結果フラグ
	public int backupResultFlg = 0;		// 0=未処理　1=データ登録中　2=バックアップ成功　9=バックアップ失敗
	public int restoreResultFlg = 0;	// 0=未処理　1=NCMBから情報検索中　2=DLシリアル検索成功　3=DLシリアルが見つからない　8=回線エラー　9=その他のエラー
	

	/// <summary>
	/// DLシリアル用のランダム文字列生成
	/// </summary>
	public void MakeTransferID(){
        GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		StringBuilder id = new StringBuilder();
		while (id.Length < 10) id.Append(ID_CHARS[Random.Range(0, ID_CHARS.Length)]);
		gameData.dbTransferID = id.ToString();
		GameObject.Find("DataTransferWindow").GetComponent<DataTransferWindow>().SuccessMakeID();
	}
    
	
	/// <summary>
	/// DBバックアップ
	/// </summary>
	public void BackupDataToNCMB(){
		backupResultFlg = 0;
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		int codeLength = 10;
		StringBuilder code = new StringBuilder(codeLength);
		// 256 % 36 is 4, so limit is 252 and bytes 252 to 255 are discarded, which leaves every
		// character hit by exactly 7 byte values instead of favouring the first four.
		int limit = 256 - (256 % CODE_CHARS.Length);
		using (RandomNumberGenerator rng = RandomNumberGenerator.Create()){
			byte[] buffer = new byte[1];
			while (code.Length < codeLength){
				rng.GetBytes(buffer);
				if (buffer[0] >= limit) continue;
				code.Append(CODE_CHARS[buffer[0] % CODE_CHARS.Length]);
			}
		}
		gameData.dbTransferCode = code.ToString();
		gameData.SaveAllData();

		// ID・コードと共にセーブデータを登録
		backupResultFlg = 1;
		NCMBObject obj = new NCMBObject("TransferData");
		obj["transferID"] = gameData.dbTransferID;
		obj["transferCode"] = gameData.dbTransferCode;
		foreach (string key in SAVE_KEYS){
			if (PlayerPrefs.HasKey(key)) obj[key] = PlayerPrefs.GetString(key);
		}
		obj.SaveAsync((NCMBException e) => {
			backupResultFlg = (e == null) ? 2 : 9;
			DataTransferWindow window = GameObject.Find("DataTransferWindow").GetComponent<DataTransferWindow>();
			if (e == null) window.SuccessTransfer(); else window.DataTransferFailed();
		});
	}

		
	/// <summary>
	/// DBからデータを復元
	/// </summary>
	/// <param name="id">ダウンロードシリアル</param>
	public void RestoreDataFromNCMB(string id, string cd){		
		restoreResultFlg = 1;
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("TransferData");
		query.WhereEqualTo("transferID", id);
		query.WhereEqualTo("transferCode", cd);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
			if (e != null){
				// A connection failure shows up as an inner WebException (flag 8); any other error
				// gives 9.
				restoreResultFlg = (e.InnerException is WebException) ? 8 : 9;
			}else if (objList.Count == 0){
				restoreResultFlg = 3;
			}else{
				// 見つかったセーブデータをPlayerPrefsへ戻す(Title再読込時にGameData.Loadが読む)
				foreach (string key in SAVE_KEYS){
					// Deleting first clears any key absent from the cloud record instead of
					// keeping this device's value; only the first matching record is read.
					PlayerPrefs.DeleteKey(key);
					if (objList[0].ContainsKey(key)) PlayerPrefs.SetString(key, (string)objList[0][key]);
				}
				PlayerPrefs.Save();
				restoreResultFlg = 2;
			}
			RestoreWindow window = GameObject.Find("RestoreWindow").GetComponent<RestoreWindow>();
			if (restoreResultFlg == 2) window.SuccessRestore(); else window.FailedRestore();
		});
	}
}
