/*
 * Manages the player's bag and picks random drops. Bag state lives in the GameData on the same
 * GameObject: itemList holds owned items, uniqueItemNo numbers them and itemCompAry marks item
 * codes that have been looted. A drop is built in three steps. The code finds the cloth events
 * whose month-day window contains the server date, then rolls each event's material rate to maybe
 * pick one. It then builds a candidate list for ReturnRandomItemFromList, which can swap an event
 * item for a rare one still in its drop window. The remaining methods are lookups into the item
 * and event sheets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ItemController : MonoBehaviour
{
    public ItemData itemData;
    public ClothEventData clothEventData;
    public ClothEventTran clothEventTran;

    /// <summary>
    /// RenewNowItem and LootItemToBag refresh this from GameData.itemList, while bag counts are
    /// read through gameData itself.
    /// </summary>
    ArrayList itemAry;
    GameData gameData;

    // Use this for initialization
    void Start()
    {
        // GameData must sit on this same GameObject, and the public methods need Start to have run
        // first.
        gameData = GetComponent<GameData>();
    }

    //現在の所持アイテム数を取得
    public int GetItemCountInBag()
    {
        RenewNowItem();
        return gameData.itemList.Count;
    }

    //gameDataの中から現在のアイテム所持品配列を更新
    private void RenewNowItem()
    {
        itemAry = gameObject.GetComponent<GameData>().itemList;
    }

    //アイテムが上限値をオーバーしているか否か
    public bool IsItemMax()
    {
        // Returns false once the bag holds maxCarry or more and true while there is room, so 20
        // items with maxCarry 20 gives false.
        if (GetItemCountInBag() >= gameData.maxCarry) return false;

        return true;
    }

    //アイテムをゲットできるか否か
    public bool IsLootItemToBag(int itemCount)
    {
        // Checks whether the bag can take itemCount more. With 18 held, 3 looted and maxCarry 20,
        // 21 > 20 gives false, while landing exactly on maxCarry is allowed.
        if (GetItemCountInBag() + itemCount > gameData.maxCarry) return false;

        return true;
    }

    //ゲットしたアイテムをバックに格納。
    public void LootItemToBag(SaveData.MyItemData item)
    {
        itemAry = gameObject.GetComponent<GameData>().itemList;
        // The counter is incremented before it is assigned, so each looted item gets the number
        // after the last one handed out.
        gameData.uniqueItemNo++;
        item.itemNo = gameData.uniqueItemNo;

        itemAry.Add(item);

        // item_cd counts from 1 and itemCompAry from 0, so code 1 marks slot 0. Here the flag is
        // only ever set, never cleared.
        if (gameData.itemCompAry[item.itemDetail.item_cd - 1] == false)
        {
            gameData.itemCompAry[item.itemDetail.item_cd - 1] = true;
        }
    }

    //冒険で使用するアイテム入手
    public SaveData.MyItemData GetItemForAdventure(int girlStage, int objectiveType)
    {

        //サーバー時間を取得
        StartCoroutine(ServerTime.Instance.GetServerDateTime());

        // The server time coroutine just above is started without waiting for it, so the windows
        // below use whatever ServerTime.GetDateTime returns in this same frame.
        ArrayList dropItemArr = new ArrayList();

        List<ClothEventData.Param> eventList = new List<ClothEventData.Param>();

        foreach (ClothEventData.Param clothEvent in clothEventData.sheets[0].list)
        {
            //クリスマスなどイベント期間かどうかを確認し、配列に格納
            DateTime date = ServerTime.Instance.GetDateTime();
            string year = date.ToString("yyyy");
            // The range strings hold four digits, with characters 0-1 as the month and 2-3 as the
            // day. Both bounds take the server date's year, and the window includes its start day
            // but excludes its end day.
            DateTime start = new DateTime(int.Parse(year), int.Parse(clothEvent.core_range_befor.Substring(0, 2)), int.Parse(clothEvent.core_range_befor.Substring(2, 2)));
            DateTime end = new DateTime(int.Parse(year), int.Parse(clothEvent.core_range_after.Substring(0, 2)), int.Parse(clothEvent.core_range_after.Substring(2, 2)));
            if (start <= date && date < end)
            {
                eventList.Add(clothEvent);
            }
        }

        //取得素材率計算
        int eventNo = Constant.CLOTH_EVENT_NOT_EVENT_NO;
        for (int i = 0; i < eventList.Count; i++)
        {
            // Range(0, 100) gives 0 to 99, so a rate of 30 hits when rand is 0 to 29, a 30 in 100
            // chance. The first event to hit wins, so list order favours earlier events.
            var rand = UnityEngine.Random.Range(0, 100);
            if (rand < eventList[i].material_drop_rate)
            {
                eventNo = eventList[i].event_no;
                break;
            }
        }

        // No event won the roll, so the candidates are ordinary stage items.
        if (eventNo == Constant.CLOTH_EVENT_NOT_EVENT_NO)
        {
            //素材アイテムなしの場合
            foreach (ItemData.Param item in itemData.sheets[0].list)
            {
                // objectiveType 0 takes every item with drop_stage at or below girlStage, and any
                // other value takes only that exact stage. Both add the non-rare items whose stage
                // is CLOTH_EVENT_ITEM_DROP_STAGE.
                if (objectiveType == 0)
                {
                    if (item.drop_stage <= girlStage ||
                        (item.drop_stage == Constant.CLOTH_EVENT_ITEM_DROP_STAGE && !item.rare_flg))
                    {
                        SaveData.MyItemData drop = new SaveData.MyItemData();
                        drop.itemDetail = item;
                        dropItemArr.Add(drop);
                    }
                }
                else
                {
                    if (item.drop_stage == girlStage ||
                        (item.drop_stage == Constant.CLOTH_EVENT_ITEM_DROP_STAGE && !item.rare_flg))
                    {
                        SaveData.MyItemData drop = new SaveData.MyItemData();
                        drop.itemDetail = item;
                        dropItemArr.Add(drop);
                    }
                }
            }
        }
        else
        {
            //素材アイテムありの場合
            foreach (ItemData.Param item in itemData.sheets[0].list)
            {
                // With an event chosen, only its non-rare items are candidates, and its rare ones
                // can come only through GetEventItemInPeriod.
                if (item.event_no == eventNo && !item.rare_flg)
                {
                    SaveData.MyItemData drop = new SaveData.MyItemData();
                    drop.itemDetail = item;
                    dropItemArr.Add(drop);
                }
            }
        }
        // ReturnRandomItemFromList needs at least one candidate, so the sheet must hold a match
        // for the chosen branch.
        return ReturnRandomItemFromList(dropItemArr);
    }

    /// <summary>
    /// Follows the same flow as GetItemForAdventure without the stage filter: when no event wins,
    /// every non-rare item in the sheet is a candidate.
    /// </summary>
    public SaveData.MyItemData GetItemForReward()
    {

        //サーバー時間を取得
        StartCoroutine(ServerTime.Instance.GetServerDateTime());

        ArrayList dropItemArr = new ArrayList();

        List<ClothEventData.Param> eventList = new List<ClothEventData.Param>();

        foreach (ClothEventData.Param clothEvent in clothEventData.sheets[0].list)
        {
            //クリスマスなどイベント期間かどうかを確認し、配列に格納
            DateTime date = ServerTime.Instance.GetDateTime();
            string year = date.ToString("yyyy");
            DateTime start = new DateTime(int.Parse(year), int.Parse(clothEvent.core_range_befor.Substring(0, 2)), int.Parse(clothEvent.core_range_befor.Substring(2, 2)));
            DateTime end = new DateTime(int.Parse(year), int.Parse(clothEvent.core_range_after.Substring(0, 2)), int.Parse(clothEvent.core_range_after.Substring(2, 2)));
            if (start <= date && date < end)
            {
                eventList.Add(clothEvent);
            }
        }

        //取得素材率計算
        int eventNo = Constant.CLOTH_EVENT_NOT_EVENT_NO;
        for (int i = 0; i < eventList.Count; i++)
        {
            // Uses the same first-hit roll as GetItemForAdventure, so events earlier in the sheet
            // take precedence.
            var rand = UnityEngine.Random.Range(0, 100);
            if (rand < eventList[i].material_drop_rate)
            {
                eventNo = eventList[i].event_no;
                break;
            }
        }

        if (eventNo == Constant.CLOTH_EVENT_NOT_EVENT_NO)
        {
            //素材アイテムなしの場合
            foreach (ItemData.Param item in itemData.sheets[0].list)
            {
                if(!item.rare_flg){
                    SaveData.MyItemData drop = new SaveData.MyItemData();
                    drop.itemDetail = item;
                    dropItemArr.Add(drop);
                }
            }
        }
        else
        {
            //素材アイテムありの場合
            foreach (ItemData.Param item in itemData.sheets[0].list)
            {
                if (item.event_no == eventNo && !item.rare_flg)
                {
                    SaveData.MyItemData drop = new SaveData.MyItemData();
                    drop.itemDetail = item;
                    dropItemArr.Add(drop);
                }
            }
        }
        return ReturnRandomItemFromList(dropItemArr);
    }

    private SaveData.MyItemData ReturnRandomItemFromList(ArrayList list)
    {
        // Range(0, list.Count) excludes list.Count and so gives a valid index. An empty list makes
        // this Range(0, 0), which returns 0, and indexing an empty ArrayList throws.
        SaveData.MyItemData data = list[UnityEngine.Random.Range(0, list.Count)] as SaveData.MyItemData;

        //選出したアイテムがイベントアイテムの場合、レア時期かどうかを確認
        if (data.itemDetail.event_no != Constant.CLOTH_EVENT_NOT_EVENT_NO &&
            UnityEngine.Random.Range(0, 100) < Constant.CLOTH_EVENT_RARE_RATE)
        {
            data = GetEventItemInPeriod(data);
        }

        return data;
    }

    private SaveData.MyItemData GetEventItemInPeriod(SaveData.MyItemData selectedItem)
    {

        // Falls back to the already chosen item when no rare item of the event is inside its
        // window.
        SaveData.MyItemData returnItem = selectedItem;
        //選択したアイテムのイベント番号を取得
        int eventNo = selectedItem.itemDetail.event_no;
        //サーバー時間を取得
        DateTime date = ServerTime.Instance.GetDateTime();
        string year = date.ToString("yyyy");

        List<SaveData.MyItemData> list = new List<SaveData.MyItemData>();
        foreach (ItemData.Param item in itemData.sheets[0].list)
        {
            if (item.event_no == eventNo && item.rare_flg)
            {

                // Rare items carry their own month-day window in drop_range_befor and
                // drop_range_after, parsed like the event window.
                DateTime start = new DateTime(int.Parse(year), int.Parse(item.drop_range_befor.Substring(0, 2)), int.Parse(item.drop_range_befor.Substring(2, 2)));
                DateTime end = new DateTime(int.Parse(year), int.Parse(item.drop_range_after.Substring(0, 2)), int.Parse(item.drop_range_after.Substring(2, 2)));

                if (start <= date && date < end)
                {
                    SaveData.MyItemData drop = new SaveData.MyItemData();
                    drop.itemDetail = item;
                    list.Add(drop);
                }
            }
        }

        // Picks uniformly among the rare items whose window holds the server date.
        if (list.Count > 0)
        {
            returnItem = list[UnityEngine.Random.Range(0, list.Count)];
        }

        return returnItem;
    }

    //アイテムアイコンの取得
    public Sprite GetItemSprite(long no)
    {
        string iconName = string.Empty;

        // Matches on the bag's unique itemNo rather than the item code, and the first hit supplies
        // the icon name.
        foreach (SaveData.MyItemData item in gameData.itemList)
        {
            if (item.itemNo == no)
            {
                iconName = item.itemDetail.icon;
                break;
            }
        }
        return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + iconName);
    }

    public Sprite GetItemSpriteFromCD(int no)
    {

        string iconName = string.Empty;

        // Matches on item_cd in the item sheet, so this works for items the player does not own.
        foreach (ItemData.Param item in itemData.sheets[0].list)
        {
            if (item.item_cd == no)
            {
                iconName = item.icon;
                break;
            }
        }
        return Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + iconName);
    }

    //アイテムデータ
    public ItemData.Param GetItemData(int itemNo)
    {
        // Indexes the sheet list by position rather than by matching item_cd, and an out-of-range
        // index throws.
        return itemData.sheets[0].list[itemNo];
    }

    //イベント名を取得
    public string GetEventName(int eventNo)
    {
        foreach (ClothEventData.Param item in clothEventData.sheets[0].list)
        {
            if (item.event_no == eventNo)
            {
                return item.event_name;
            }
        }
        return string.Empty;
    }

    //イベント期間を取得
    public string GetEventPriod(int eventNo)
    {
        string retStr = string.Empty;
        foreach (ClothEventData.Param item in clothEventData.sheets[0].list)
        {
            // There is no break, so when several rows share the event number the last one sets the
            // text.
            if (item.event_no == eventNo)
            {
                // int.Parse drops leading zeros, so a month field of 05 shows as 5. The result
                // starts with a newline before the parenthesised range.
                retStr = "\n(" + int.Parse(item.core_range_befor.Substring(0, 2)) + "/" + int.Parse(item.core_range_befor.Substring(2, 2)) + "～" + int.Parse(item.core_range_after.Substring(0, 2)) + "/" + int.Parse(item.core_range_after.Substring(2, 2)) + "期間限定)";
            }
        }
        return retStr;
    }

    //イベント管理データを取得
    public List<ClothEventTran.Param> GetClothEventData(int eventNo)
    {

        List<ClothEventTran.Param> returnData = new List<ClothEventTran.Param>();
        // Collects every row for the event in sheet order, and an unknown event gives an empty
        // list.
        foreach (ClothEventTran.Param item in clothEventTran.sheets[0].list)
        {
            if (item.event_no == eventNo)
            {
                returnData.Add(item);
            }
        }
        return returnData;
    }

    //item_cdからアイテムの所持数を取得
    public int GetItemDataCount(int itemNo)
    {
        int tmpCount = 0;
        // Counts bag entries whose item_cd equals the argument, so two copies of one code return
        // 2.
        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            SaveData.MyItemData dataItem = (SaveData.MyItemData)gameData.itemList[i];
            if (dataItem.itemDetail.item_cd == itemNo)
            {
                tmpCount++;
            }
        }
        return tmpCount;
    }
}
