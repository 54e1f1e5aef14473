/*
 * Drives the name entry screen. On start it fades the filter image out over one second with
 * iTween. The decide button trims the typed name and checks its length, then writes it into the
 * active girl of the object tagged GameData. After 0.3 seconds it logs an analytics event and
 * loads the main game scene. A random button fills the input field from a fixed list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class NameMakingManager : MonoBehaviour {

	public InputField nameIf;
    //名前が短すぎる時に出すウィンドウ
    public GameObject nameErrorWindowPref;
    //女の子の名前
    private string girlName;
    //フィルター
    public Image filter;

    //お嬢様の名前
    private readonly string[] randomName = { "爱丽丝", "樱", "由衣", "凛凛", "小爱", "有希", "露娜", "戴安娜", "玛利亚", "凌波", "蕾姆", "亚莉亚", "小唯", "优纪", "亚莉莎", "娜娜", "蕾依", "美杜莎", "夏树", "早纪", "美砂","未来","春香", "吹雪", "美美", "加奈子", "沙耶", "明日香", "菜奈"};

	// Use this for initialization
	void Start () {

        // iTween calls Filter every frame with a value going linearly from 1 to 0 over one second,
        // then calls DeleteFilter on this object when done.
        Hashtable param = new Hashtable();
        param.Add("from", 1.0f);
        param.Add("to", 0.0f);
        param.Add("time", 1.0f);
        param.Add("onupdate", "Filter");
        param.Add("oncompletetarget", gameObject);
        param.Add("oncomplete", "DeleteFilter");
        param.Add("easetype", iTween.EaseType.linear);

        iTween.ValueTo(gameObject, param);
	
	}
    //フィルターを削除する
    void DeleteFilter()
    {
        filter.gameObject.SetActive(false);
    }
    //フィルターの処理
    void Filter(float value)
    {
        filter.color = new Color(1f, 1f, 1f, value);
    }
	
	// 決定ボタンの処理
	public void PushNext(){
        //SE再生
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		girlName = nameIf.text.Trim();//女の子の名前を入力させる
        if (isCheckName(girlName) == false)//名前を確認
        {
            return;
        }
		GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl.name = this.girlName;
        Invoke("MoveNext",0.3f);
	}

    //名前をチェック
    private bool isCheckName(string name)
    {
        name = name.Trim();
        // Accepts 2 to 10 characters after trimming; for example a single character fails and
        // spawns the error window prefab.
        if (name.Length > 1 && name.Length <= 10)
        {
            return true;
        }
        else {
            Instantiate(nameErrorWindowPref);
            return false;
        }
    }

    // ランダムに名前をセットする
    public void SetRandomName() {
        nameIf.text = randomName[Random.Range(0, randomName.Length)];
    }

	void MoveNext(){

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogEvent("NameMaking",girlName);
        }
		SceneManager.LoadScene ("GameMain");

	}
}
