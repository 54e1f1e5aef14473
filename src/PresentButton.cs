/*
 * Shows or hides this button depending on whether GameData.itemList holds any event-reward item.
 * The check runs once at Start and again whenever another script calls CheckPresentItems, as
 * GoldRewardWindow does on close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class PresentButton : MonoBehaviour
{
    private GameData gameData;

    // Use this for initialization
    void Start()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        CheckPresentItems();
    }

    /// <summary>
    /// ボタン表示を統括
    /// </summary>
    public void CheckPresentItems()
    {
        List<SaveData.MyItemData> eventRewardList = new List<SaveData.MyItemData>();
        foreach (SaveData.MyItemData mydata in gameData.itemList)
        {
            if (mydata.itemDetail.item_type == (int)Constant.ENUM_ITEM_TYPE.EVENT_REWARD)
            {
                eventRewardList.Add(mydata);
            }
        }
        // With no event-reward item, including an empty item list, both Button and Image are
        // disabled, so the button neither draws nor reacts. A single reward item is enough to show
        // it.
        if (eventRewardList.Count > 0)
        {
            GetComponent<Button>().enabled = true;
            GetComponent<Image>().enabled = true;
        }
        else
        {
            GetComponent<Button>().enabled = false;
            GetComponent<Image>().enabled = false;
        }
    }

}
