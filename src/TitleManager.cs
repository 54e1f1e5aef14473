/*
 * Runs the title scene. Awake caps the frame rate, and Start loads GameData, shows the version,
 * then either plays the splash coroutine or, with testFlg, goes straight to ViewTitle. ViewTitle
 * sets startFlg, which Update checks before opening the exit window on Back or Menu, and it starts
 * the blinking start image. The public button methods start the game or open the transfer and
 * reset windows, and ProcReset wipes PlayerPrefs and reloads GameData.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

public class TitleManager : MonoBehaviour 
{
	//ロゴスプラッシュ
	public GameObject logoSet;
	public GameObject logoBg;
	public GameObject logo;
	public GameObject attentionSet;

	//リセットウィンドウ
	public GameObject resetWindowPref;
	public GameObject resetEndMsgPref;

	//終了ウィンドウ
	public GameObject exitWindow;

	//引き継ぎ
	public GameObject restoreWindowPref;

    public Image startImg;
    private bool startFlg;

	//バージョンアップ促しウィンドウ
	public GameObject releaseVersionWindow;

	//テストフラグ
	public bool testFlg;
	public Text versionTxt;

	//Infoウィンドウ
	public GameObject InfoWindowPref;
	private string titleNewInfoFile;
	private string titleNewInfoUrlFile;
	private string START_NEWINFO_SAVEFILE = "startnewinfo";

	void Awake()
	{
		//GPUのリソースを占有しないように設定
		QualitySettings.vSyncCount = 0;
		// Setting vSyncCount to 0 lets targetFrameRate govern the rate instead of the display
		// refresh.
		Application.targetFrameRate = 25;
	}

    // Use this for initialization
    void Start () 
	{
		// GameData is loaded before anything else on the title screen, and again after a reset.
		GameObject.Find("GameData").GetComponent<GameData>().Load();
		startFlg = false;

		//バージョン情報
		versionTxt.text = "v" + Application.version;

		//ユニティちゃんのロゴアニメだけしてテスト用の文字を消すだけにする
		if (!testFlg)
		{
	        // The splash takes about 5 seconds, 3 before the attention fade and 2 for it, before
	        // ViewTitle runs.
	        StartCoroutine("ViewLogoSplash");
		}
		else
		{
			//そのままスタート
        	logoSet.SetActive(false);
			attentionSet.SetActive(false);
			ViewTitle();
		}
    }

	// Update is called once per frame
	void Update () 
	{ 
	    // Until ViewTitle runs, the Back and Menu keys are ignored, so the exit window cannot open
	    // during the splash.
	    if (startFlg == false)
	    {
	        return;
	    }
		
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            // Only one exit window: none is created while an active object named ExitWindow
            // exists.
            if (!GameObject.Find("ExitWindow"))
            {
                Instantiate(exitWindow);
            }
        }
	}

    //ロゴスプラッシュ
    private IEnumerator ViewLogoSplash()
    {
        Hashtable logoHash = new Hashtable();

        logoSet.SetActive(false);

        yield return new WaitForSeconds(3f);

        ShowStartInfo();

        //ここからTM表示
        // Attention alpha goes 1→0 over 2 s. The following 2 s wait matches it, so the set is
        // deactivated only once fully transparent.
        logoHash.Add("from", 1f);
        logoHash.Add("to", 0f);
        logoHash.Add("time", 2f);
        logoHash.Add("onupdate", "SplashAttention");
        logoHash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, logoHash);

        yield return new WaitForSeconds(2f);

        attentionSet.SetActive(false);

        //スタートメッセージ
        ViewTitle();
    }

    private void ViewTitle()
    {
		// Screen logging is skipped when no GoogleAnalytics instance exists.
		if (GoogleAnalytics.instance)
		{
			GoogleAnalytics.instance.LogScreen("Title");
		}

        startFlg = true;

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.TITLE, true);

        Hashtable valueHash = new Hashtable();
        valueHash.Add("from", 1f);
        valueHash.Add("to", 0f);
        valueHash.Add("time", 1.0f);
        // pingPong runs 1 to 0 in one second and back again, so BlinkStartImg fades the start
        // image out and in every 2 seconds, indefinitely.
        valueHash.Add("looptype", iTween.LoopType.pingPong);
        valueHash.Add("onupdate", "BlinkStartImg");
        valueHash.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(gameObject, valueHash);
    }

	//外側の装飾枠背景部
	private void SplashLogo(float value)
    {
		logo.GetComponent<Image>().color = new Color(1,1,1, value);
	}

	//内側のタップエリア枠背景部
	private void SplashLogoBg(float value)
	{
		logoBg.GetComponent<Image>().color = new Color(1,1,1, value);
	}

    //注意文
    private void SplashAttention(float value)
    {
		// Looks up the bg and Text children on every tween update; both fade together, with the
		// text staying black.
		GameObject bg = attentionSet.transform.Find("bg").gameObject;
		GameObject text = attentionSet.transform.Find("Text").gameObject;
		bg.GetComponent<Image>().color = new Color(1,1,1, value);
		text.GetComponent<Text>().color = new Color(0,0,0, value);
    }

	//Touch the screenの方
	private void BlinkStartImg(float value)
	{
		startImg.color = new Color(1, 1, 1, value);
	}

	// スタートボタン
	public void PushStart()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		SceneManager.LoadScene("Loading");
	}

	//起動時の新着情報があるかどうか
	private void ShowStartInfo()
	{
		titleNewInfoFile = string.Empty;
		titleNewInfoUrlFile = string.Empty;
	}

	//ネットワークからファイルを取得する
	private IEnumerator GetInfoForNetwork(string newInfoFileUrl)
	{
		WWW www = new WWW(newInfoFileUrl);
		yield return www;

		string data = string.Empty;
		bool isFlg = true;
		if (!string.IsNullOrEmpty(www.error))
		{
			//取得エラー
			isFlg = false;
		}

		if (isFlg)
		{
			if (www.text == null || www.text.Trim() == string.Empty)
			{
				//データ取得が正しくできていない場合
				isFlg = false;
			}
			else
			{
				isFlg = true;
				string[] tmp = www.text.Split("\n"[0]);
				data = tmp[0];
				if (tmp[0] != PlayerPrefs.GetString(START_NEWINFO_SAVEFILE, string.Empty))
				{
					ShowStartNewInfo();
				}
			}
		}
	}

	//起動時の新着情報ウィンドウ表示
	private void ShowStartNewInfo()
	{
		Instantiate(InfoWindowPref);
	}

	// 引き継ぎ
	public void OnClickRestore()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Instantiate(restoreWindowPref);
	}

	// リセット
	public void PushReset()
	{
		Instantiate(resetWindowPref);
	}

	/// <summary>
	/// Reached when TitleResetWindow sends ProcReset to the object named Canvas, so it runs only if
	/// this component is on that object.
	/// </summary>
	public void ProcReset()
	{
	    //全てのPLAYERPREFをなかったことにします
        PlayerPrefs.DeleteAll();
        // GameData.Load runs again after the wipe, as in Start.
        GameObject.Find("GameData").GetComponent<GameData>().Load();
        
        Instantiate(resetEndMsgPref);
	}

	//デバッグ遷移
	public void PushDebug()
	{
		Application.LoadLevel("DebugScene");
	}
}
