/*
 * Fetches a date and a date-time from two server URLs at start and caches the parsed values for
 * other code to read. Both requests run as concurrent coroutines. compFlg turns true only when the
 * date-time request succeeds, so callers poll it before reading GetDateTime. On a network error
 * the cached value stays at DateTime's default.
 */
using System;
using System.Collections;
using UnityEngine;

public class ServerTime : MonoBehaviour {
	private DateTime date;
	private DateTime date_time;

	//サーバ時間取得が完了したか
	public bool compFlg = false;

	// =========================================
	// シングルトンクラス
	// =========================================
	protected static ServerTime instance;

	/// <summary>
	/// Looks up the scene's ServerTime on first access and caches it; the result is null while none
	/// exists.
	/// </summary>
	public static ServerTime Instance{
		get{
			if (instance == null) {
				instance = (ServerTime)FindObjectOfType (typeof(ServerTime));
			}
			return ServerTime.instance;
		}
	}

	//==============================================
	// 標準関数[Start].
	//==============================================
	void Start () {
		// Both requests start in the same frame, and neither waits for the other.
		StartCoroutine(GetServerDate());
		StartCoroutine(GetServerDateTime());
	}

	//==============================================
	// 標準関数[IEnumerator].
	//==============================================
	public IEnumerator GetServerDate(){
		using(WWW www = new WWW(Constant.TIME_FROM_SERVER_URL)){
			//WWWの処理が完了するまで待機
			yield return www;
			//通信エラー確認
			if(!string.IsNullOrEmpty(www.error)){
				//サーバから正常なデータが読み込まれなかった場合の処理
				Debug.Log("error:"+www.error);

			} else{
				//サーバから正常にデータが取得できた場合の処理
				date = DateTime.Parse(www.text);

			}
		}
	}

	//==============================================
	// 標準関数[IEnumerator].
	//==============================================
	public IEnumerator GetServerDateTime(){
		using(WWW www = new WWW(Constant.DATE_TIME_FROM_SERVER_URL)){
			//WWWの処理が完了するまで待機
			yield return www;
			//通信エラー確認
			if(!string.IsNullOrEmpty(www.error)){
				//サーバから正常なデータが読み込まれなかった場合の処理
				Debug.Log("error:"+www.error);

			} else{
				//サーバから正常にデータが取得できた場合の処理
				date_time = DateTime.Parse(www.text);
				// Set only when this request succeeds; the outcome of the date request does not
				// affect it.
				compFlg = true;

			}
		}
	}

	//==============================================
	// 標準関数[Date]
	//==============================================
	public DateTime GetDate() {
		// Returns default(DateTime) until the date request has succeeded.
		return date;
	}

	//==============================================
	// 標準関数[Date_Time]
	//==============================================
	public DateTime GetDateTime() {
		// Returns default(DateTime) until compFlg has become true.
		return date_time;
	}
}
