/*
 * Confirmation dialog for taking off the active girl's equipped item. SelectOK clears the equipped
 * flag on the bag item whose itemNo matches and zeroes the girl's equip number, name and item stat
 * bonuses. It then asks ItemManager to redraw its list, and both buttons close the dialog after a
 * sound delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class TakeOffAlert : MonoBehaviour
{
    public Text text;
    SaveData.MyItemData selectItemData;

    GameObject game;
    GameData gameData;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);

        // gameData is set only in Start, so SelectOK relies on Start having run.
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
    }

    public void SelectOK()
    {

        //装備しているアイテム情報を初期化
        if (gameData.activeGirl.equipItemNo != 0)
        {
            for (int i = 0; i < gameData.itemList.Count; i++)
            {
                if (gameData.activeGirl.equipItemNo == (gameData.itemList[i] as SaveData.MyItemData).itemNo)
                {
                    (gameData.itemList[i] as SaveData.MyItemData).equiped = false;
                    // Stops at the first bag item whose number matches.
                    break;
                }
            }
        }
        // These resets run even when nothing was equipped, which leaves the girl with zero bonuses
        // either way.
        gameData.activeGirl.equipItemNo = 0;
        gameData.activeGirl.equipItemName = string.Empty;

        //ステータス上昇値を初期化
        gameData.activeGirl.itemStr = 0;
        gameData.activeGirl.itemInt = 0;
        gameData.activeGirl.itemApeal = 0;
        gameData.activeGirl.itemMoral = 0;
        gameData.activeGirl.itemDex = 0;

        //リストを再度描画させます。
        GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).GetComponent<ItemManager>().AfterTakeOffItemList();

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    void DestroyWindow()
    {
        Destroy(this.gameObject);
    }
}
