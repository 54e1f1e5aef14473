/*
 * Shows the totals of a finished adventure held in AdventureResultData and, when the close button
 * is pressed, applies them to the active girl, the player's money and the bag. Awake attaches the
 * window under the adventure process window and finds its helpers, and Start fills the texts and
 * item rows from the result data. CloseAdventure then commits the result, rebuilds the recruit
 * parties, runs either the tutorial or the ad flow, saves everything, and destroys the process
 * window along with this window inside it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// AdventureResult クラス.
/// アドベンチャー結果画面の処理.
/// </summary>
public class AdventureResult : MonoBehaviour
{
    // アイテムコントローラ
    ItemController itemController;

	/// <summary>
	/// ステータス変動.
	/// </summary>
	public Text txtStr, txtInt, txtDex, txtApl, txtMrl, txtFat;

	/// <summary>
	/// バトル回数
	/// </summary>
	public Text txtBattleCount;

	/// <summary>
	/// 戦闘勝利回数
	/// </summary>
	public Text txtWin;

	/// <summary>
	/// 戦闘敗北回数
	/// </summary>
    public Text txtLose;

	/// <summary>
	/// 獲得ゴールド
	/// </summary>
    public Text txtMoney;

	/// <summary>
	/// 宝箱を開けた回数
	/// </summary>
    public Text txtChest;

	/// <summary>
	/// アイテムセット用のセットオブジェクト
	/// </summary>
    public GameObject itemSet;

	/// <summary>
	/// アイテム表示位置
	/// </summary>
    private Vector2[] itemSetPosition = new Vector2[3]{
		new Vector2(0,0f), new Vector2(0,-70f),new Vector2(0,-140f)
	};

	/// <summary>
	/// チュートリアル用のセットオブジェクト
	/// </summary>
	public GameObject tutorialSet;

	/// <summary>
	/// ゲームプレイ回数
	/// </summary>
	/// <description>
	/// 一定回数ごとにゲーム終了時に広告表示させる
	/// </description>
    private static int gameCount;

	/// <summary>
	/// アドベンチャーの結果
	/// </summary>
    private AdventureResultData resultData;


	/// <summary>
	/// オブジェクト(ゲーム開始直後)生成時実行
	/// </summary>
    void Awake()
    {
        this.name = "AdventureResultWindow";

		// Parenting with worldPositionStays false keeps the prefab's local layout inside the
		// process window, and it also means that destroying that window in CloseAdventure removes
		// this one.
		this.transform.SetParent(GameObject.Find(Constant.GO_ADV_PROC_WINDOW).transform, false);
        itemController = GameObject.FindGameObjectWithTag("GameData").GetComponent<ItemController>();
        // The result data lives on the process window, so that window and its filled
        // AdventureResultData must exist before this object wakes.
        resultData = GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureResultData>();

     }
	/// <summary>
	/// ゲーム開始(Update が実行される直前)
	/// </summary>
    void Start()
    {
        txtStr.text = resultData.changeStr.ToString();
        txtInt.text = resultData.changeInt.ToString();
        txtDex.text = resultData.changeDex.ToString();
        txtApl.text = resultData.changeApl.ToString();
        txtMrl.text = resultData.changeMrl.ToString();
        txtFat.text =resultData.changeFat.ToString();
        txtBattleCount.text = resultData.battleCount.ToString();
        txtWin.text = resultData.win.ToString();
        txtLose.text = resultData.lose.ToString();
        txtMoney.text = resultData.money.ToString();
        txtChest.text = resultData.chest.ToString();

        // One row is built per looted item; itemSetPosition has three slots, so indexes 0, 1 and 2
        // land at y 0, -70 and -140, and the item list must stay within three entries.
        for (int index = 0; index < resultData.items.Count; index++)
        {
            SaveData.MyItemData resultItem = resultData.items[index] as SaveData.MyItemData;
            GameObject item = Instantiate(itemSet);
            item.transform.SetParent(GameObject.Find("ItemSetPlace").transform, false);
            item.transform.localPosition = itemSetPosition[index];
            item.transform.Find("itemIcon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + resultItem.itemDetail.icon);
            item.transform.Find("itemName").GetComponent<Text>().text = resultItem.itemDetail.item_name;
        }

    }

	/// <summary>
	/// 獲得した結果をステータスに反映する
	/// </summary>
    private void ReflectStatus()
	{
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData> ();

		// The changes go straight onto the active girl's data; only the upper bound MAX_STATUS is
		// applied, so a value five under the cap plus a change of 20 ends at exactly MAX_STATUS,
		// and no lower bound is applied.
		SaveData.GirlsData target = gameData.activeGirl;

		target.strength += resultData.changeStr;
		if( target.strength > Constant.MAX_STATUS ){
			target.strength = Constant.MAX_STATUS;
		}
		target.intelligence += resultData.changeInt;
		if( target.intelligence > Constant.MAX_STATUS ){
			target.intelligence = Constant.MAX_STATUS;
		}
		target.dextality += resultData.changeDex;
		if( target.dextality > Constant.MAX_STATUS ){
			target.dextality = Constant.MAX_STATUS;
		}
		target.appeal += resultData.changeApl;
		if( target.appeal > Constant.MAX_STATUS ){
			target.appeal = Constant.MAX_STATUS;
		}
		target.moral += resultData.changeMrl;
		if( target.moral > Constant.MAX_STATUS ){
			target.moral = Constant.MAX_STATUS;
		}
		target.fatigue += resultData.changeFat;
		if( target.fatigue > Constant.MAX_STATUS ){
			target.fatigue = Constant.MAX_STATUS;
		}
		gameData.money += resultData.money;

		// Each item goes to the bag through ItemController, in the order it was looted.
		for (int index = 0; index < resultData.items.Count; index++)
		{
			SaveData.MyItemData item = resultData.items[index] as SaveData.MyItemData;
			itemController.LootItemToBag(item);
		}
	}

	/// <summary>
	/// Close Adventureボタン押下時に実行
	/// </summary>
    public void CloseAdventure()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("CloseAdventure");

        }

		// Status and loot are applied before the party list is replaced and before SaveAllData
		// runs at the end, so the save includes them.
		ReflectStatus ();
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData> ();
        // Outside the adventure tutorial the adventure becomes unavailable and the close time is
        // stored; during the tutorial neither value is touched.
        if (!gameData.saveData.tutoFlg_adv)
        {
            gameData.advAvailableFlg = false;
            gameData.advLastDate = System.DateTime.Now;
        }


        // A fresh empty list is what lets MakeAdventureParty, as written in AdventureParty, see
        // zero parties and generate a new set.
        gameData.saveAdvPartyData.partys = new System.Collections.ArrayList();
        GameObject.FindGameObjectWithTag("GameManager").SendMessage("MakeAdventureParty");
		GameObject.Find ("GameManager").SendMessage ("ChangeBtnAdvToCharge");

		// チュートリアル進行中であればチュートリアルのオブジェクトをセットし直す
		if (GameObject.Find("TutorialSet")){
			Destroy(GameObject.Find("Set_UI").transform.Find("TutorialSet").gameObject);
			GameObject tutoObj  = Instantiate (tutorialSet);
			tutoObj.name = "TutorialSet";
			tutoObj.transform.SetParent(GameObject.Find("Set_UI").transform,false);
			tutoObj.transform.localPosition = new Vector2(0f,0f);
			tutoObj.GetComponent<TutorialManager>().SetTutorialStoryCount(28);
		} 
		// チュートリアル進行中でなければ一定回数ごとにインステを表示させ、ビデオリワード広告を表示させる
		else {
            // gameCount is static, so it keeps counting across result windows; with InstCounter 3,
            // the first two closes show no interstitial, and the third shows one and resets the
            // count to 0.
            gameCount++;
            Debug.Log((gameCount + "hdaidhiwadjawidjwaihfoiashdilawjdlkawdjkawlkjdilsjfoilsadmiawod"));
            if (GameAdManager.InstCounter == gameCount)
            {
                com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.ShowInterstitial();
                gameCount = 0;
            }
            if (PlayerPrefs.GetInt("koukokuflg", 0) == 0)
            {
                Debug.Log("インステ");

            }

            // The movie reward offer runs on every close outside the tutorial, whatever the
            // interstitial count is.
            GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().ShowMovieReward_Adventure();
		}

        gameData.SaveAllData ();

        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN,true);
		GameObject.FindGameObjectWithTag("PresentButton").GetComponent<PresentButton> ().CheckPresentItems ();
       // Destroying the process window also destroys this result window, which has been its child
       // since Awake, so this line must stay last.
       Destroy(GameObject.Find(Constant.GO_ADV_PROC_WINDOW) );
    }
}
