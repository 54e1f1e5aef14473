/*
 * Shows news text fetched by GetInfoForNetwork inside the TitleInfoPlace object. The first line of
 * the first response is stored under the startnewinfo PlayerPrefs key, and the remaining lines
 * become infoText. An error or blank response closes the window. A second request then picks the
 * buttons: non-empty text becomes the download address and shows closeButtonSet2, and anything
 * else shows closeButtonSet1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class TitleInfoWindow : MonoBehaviour 
{
	public GameObject closeButtonSet1;
	public GameObject closeButtonSet2;
	public Text	infoText;

	private string titleNewInfoFile;
	private string titleNewInfoUrlFile;
	private string downloadUrl;
	private bool newInfoUrlFlg;

	void Awake()
	{
		name = "TitleInfoWindow";
		transform.SetParent(GameObject.Find("TitleInfoPlace").transform, false);
	}

	void Start()
	{
		StartCoroutine("ShowStartInfo");
	}

	//起動時の新着情報があるかどうか
	private void ShowStartInfo()
	{
		titleNewInfoFile = string.Empty;
		titleNewInfoUrlFile = string.Empty;
		StartCoroutine(GetInfoForNetwork(titleNewInfoFile, titleNewInfoUrlFile));
	}
	private string START_NEWINFO_SAVEFILE = "startnewinfo";

	//ネットワークからファイルを取得する
	private IEnumerator GetInfoForNetwork(string newInfol, string  newInfoUrl)
	{
		WWW www = new WWW(newInfol);
		yield return www;

		bool isFlg = true;
		string data = string.Empty;
		if (!string.IsNullOrEmpty(www.error))
		{
			//取得エラー
			isFlg = false;
			OnClickClose();
		}

		if (isFlg)
		{
			if (www.text == null || www.text.Trim() == string.Empty)
			{
				//データ取得が正しくできていない場合
				isFlg = false;
				OnClickClose();
				yield break;
			}
			else
			{
				// Example: a response of head\nA\nB saves head and shows A and B, each followed by
				// \r\n.
				string[] tmp = www.text.Split("\n"[0]);
				PlayerPrefs.SetString (START_NEWINFO_SAVEFILE, tmp[0]);
				Debug.Log (tmp[0]);
				for (int i=1; i<tmp.Length; i++)
				{
					data += tmp[i] + "\r\n";
				}
				infoText.text = data;
			}
		}
		www = new WWW(newInfoUrl);
		yield return www;
		string info = www.text;

		if (!string.IsNullOrEmpty(www.error))
		{
			//取得エラー
			closeButtonSet1.SetActive(true);
		}
		else
		{
			if (info.Trim() != string.Empty)
			{
				//ダウンロード先URLがセットされていたらUpdateボタンを表示
				closeButtonSet2.SetActive(true);
				// Stored as received, untrimmed; OnClickDownload opens it, and it is only set when
				// closeButtonSet2 is shown.
				downloadUrl = info;
			}
			else
			{
				closeButtonSet1.SetActive(true);
			}
		}
	}

	//ダウンロード先開く
	public void OnClickDownload()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Application.OpenURL(downloadUrl);
	}

	//Closeボタン
	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		// Destroying the object also stops the coroutines running on it.
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () 
	{
	}	
}
