/*
 * Confirmation dialog for the costume window. SetMsg fills in the prompt for either wearing or
 * buying a costume, and SelectOK tells the window named GO_MAIN_KAKINCLOTHES_WINDOW to act on it.
 * The decideFlg stored by SetMsg chooses both the prompt and the message SelectOK sends, so SetMsg
 * must run before a button is pressed. Both buttons close the dialog after a sound delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinClothesAlert : MonoBehaviour
{
    public Text text;
    bool decideFlg;

    // Use this for initialization
    void Start()
    {
        // Passing false keeps the prefab's local layout under the popup holder instead of its
        // world position.
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    public void SetMsg(int selectNo,bool flg)
    {

        //決定押下
        decideFlg = flg;
        // This lookup requires selectNo to be a valid index into clothesDataList, or it throws.
        string str = ClothesManager.Instance.clothesDataList[selectNo].cosutumeName;
        if (decideFlg == true)
        {
            string costumeName = string.Empty;
            // Numbers 0 to 9 get a fixed label, and any other number leaves the label empty.
            switch (selectNo)
            {
                case 0:	//デフォルトコスチューム
                    costumeName = "默认";
                    break;
                case 1:	//ゴスロリ
                    costumeName = "哥特萝莉";
                    break;
                case 2:	//制服
                    costumeName = "制服";
                    break;
                case 3:	//和服
                    costumeName = "和服";
                    break;
                case 4:	//ドレス
                    costumeName = "舞会";
                    break;
                case 5:	//ウエディング
                    costumeName = "婚纱";
                    break;
                case 6:	//エプロン
                    costumeName = "围裙";
                    break;
                case 7:
                    costumeName = "衬衫";
                    break;
                case 8:	//猫耳服
                    costumeName = "猫";
                    break;
                case 9:	//水着
                    costumeName = "泳装";
                    break;
            }
            this.transform.Find("Text").GetComponent<Text>().text = "服装要改变成" + "\r\n" + "【" + costumeName + "】" + "\r\n" + "吗？";

            // Only the wear prompt sets the font size, so the buy prompt keeps whatever size the
            // Text already has.
            this.transform.Find("Text").GetComponent<Text>().fontSize = 25;
        }
        else
        {
            Debug.Log(selectNo);
            string costumeName = string.Empty;
            switch (selectNo)
            {
                case 0:	//デフォルトコスチューム
                    costumeName = "默认";
                    break;
                case 1:	//ゴスロリ
                    costumeName = "哥特萝莉";
                    break;
                case 2:	//制服
                    costumeName = "制服";
                    break;
                case 3:	//和服
                    costumeName = "和服";
                    break;
                case 4:	//ドレス
                    costumeName = "舞会";
                    break;
                case 5:	//ウエディング
                    costumeName = "婚纱";
                    break;
                case 6:	//エプロン
                    costumeName = "围裙";
                    break;
                case 7:
                    costumeName = "衬衫";
                    break;
                case 8:	//猫耳服
                    costumeName = "猫";
                    break;
                case 9:	//水着
                    costumeName = "泳装";
                    break;
            }

            // The buy prompt adds a red line using rich text color markup.
            this.transform.Find("Text").GetComponent<Text>().text = "用宝石交换" + "\r\n" + "【" + costumeName + "】" + "吗？" + "\r\n" + "\r\n" + "<color=\"red\">※如果删除游戏客户端，购买的服装都会消失喔。</color>";
        }
    }

    //OKボタン押下
    public void SelectOK()
    {
        if (decideFlg == true)
        {
            // SendMessage calls SetCostume or BuyCostume by name, so renaming those methods on the
            // window gives no compile error.
            GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW).SendMessage("SetCostume");
        }
        else
        {
            GameObject.Find(Constant.GO_MAIN_KAKINCLOTHES_WINDOW).SendMessage("BuyCostume");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // Invoke also finds DestroyWindow by name and runs it after SOUND_WAIT seconds.
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    //CANCELボタン押下
    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    //ウィンドウを閉じる処理
    void DestroyWindow()
    {
        Destroy(this.gameObject);
    }
}
