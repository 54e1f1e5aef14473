/*
 * Drives an item window with four tabbed sheets (all items, equipment, consumables, other), each
 * built from a prefab under scrollBase. Start creates the sheets, sorts gameData.itemList into
 * per-type lists with CreateItemTypeList, and draws one page of rows per sheet. Every change to
 * the item list must be followed by CreateItemTypeList and then the view calls, because the typed
 * views read those cached lists. Each row is named after its itemNo, and ItemProcess parses that
 * name back to find the item and open an equip, take-off, use or refusal dialog. Tab buttons slide
 * sheets in and out with iTween and swap tab sprites, while the window itself slides in on Start
 * and can slide out and destroy itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static SaveData;

public class ItemManager : MonoBehaviour
{
    // アイテムシートの各タブが持つ小窓
    public GameObject AllItemSet;
    /// <summary>
    /// MakefourSheets finds objects named &lt;type&gt;ItemScrollBase and &lt;type&gt;ItemScroll by
    /// name after instantiating each of these prefabs, so each prefab must contain active objects
    /// with exactly those names.
    /// </summary>
    public GameObject EquipItemSet;
    public GameObject UseItemSet;
    public GameObject OtherItemSet;

    // 表示用アイテムリストに一つのアイテムを生成するための情報
    public ItemData itemData;
    /// <summary>
    /// Equipment rows use the stat row prefab; every other type, including consumables and event
    /// materials, uses otherItemList.
    /// </summary>
    public GameObject equipItemList;
    public GameObject otherItemList;

    // ページングボタン以下
    public GameObject previousPageBtn;
    public GameObject nextPageBtn;

    // スクロール
    private GameObject allItemScrollBase;
    /// <summary>
    /// Set by MakefourSheets. CreateScrollBase resizes each scroll base and toggles its previous
    /// and next children. Each ...Scroll object is the parent that holds that sheet's rows.
    /// </summary>
    private GameObject equipItemScrollBase;
    private GameObject useItemScrollBase;
    private GameObject otherItemScrollBase;
    private GameObject allItemScroll;
    private GameObject equipItemScroll;
    private GameObject useItemScroll;
    private GameObject otherItemScroll;

    // ダイアログ
    public GameObject equipAlert;
    public GameObject useAlert;
    public GameObject takeOffAlert;
    public GameObject unUserAlert;
    /// <summary>
    /// Filled by JudgeUseItem with the reason from the last failing check and shown by ItemProcess
    /// in the refusal dialog.
    /// </summary>
    private string unUseMessage = string.Empty;

    /// <summary>
    /// Sheets enter from local y 900 toward y -12 and leave toward y -900, and each slide lasts
    /// WINDOW_MOVE_SPEED seconds.
    /// </summary>
    private const float POSITION_ACTIVE_X = 0.0f;
    private const float POSITION_PASSIVE_X_L = -500.0f;
    private const float POSITION_PASSIVE_X_R = 500.0f;
    private const float POSITION_PASSIVE_Y_UPPER = 900.0f;
    private const float POSITION_PASSIVE_Y_BOTTOM = -900.0f;
    private const float WINDOW_MOVE_SPEED = 0.3f;
    /// <summary>
    /// Size of one row in UI units. CreateScrollBase multiplies the height by the number of rows on
    /// the page.
    /// </summary>
    private const float SIZE_ITEM_WIDTH = 420f;
    private const float SIZE_ITEM_HEIGHT = 100f;

    // ボタンイメージ以下
    public Image allItemButtonImage;
    public Image equipItemButtonImage;
    public Image useItemButtonImage;
    public Image otherItemButtonImage;

    public Sprite[] allItemSprites;
    public Sprite[] equipItemSprites;
    public Sprite[] useItemSprites;
    public Sprite[] otherItemSprites;

    private GameObject game;
    private ItemController itemController;
    private GameData gameData;
    private GameManager gameManager;
    /// <summary>
    /// Parent of the four instantiated sheets. It is not the same object as the per-sheet scroll
    /// bases that CreateScrollBase resizes.
    /// </summary>
    public Transform scrollBase;

    /// <summary>
    /// Indices into the tab sprite arrays: element 0 is the selected look and element 1 the
    /// unselected one, so each array needs at least two sprites.
    /// </summary>
    private const int TAB_ON = 0;
    private const int TAB_OFF = 1;

    private LocalizeData localize;

    /// <summary>
    /// The sheet currently in front. Each SelectWindow method compares against it so that a tap on
    /// the tab already shown does nothing more.
    /// </summary>
    private ACTIVE_SHEET activeSheet;

    //アクティブなシートのゲームオブジェクト
    private GameObject sheet_all;
    //アクティブなシートのゲームオブジェクト
    private GameObject sheet_equip;
    //アクティブなシートのゲームオブジェクト
    private GameObject sheet_use;
    //アクティブなシートのゲームオブジェクト
    private GameObject sheet_othre;

    // ページングのページ数以下
    public int allItemPage = 1;
    /// <summary>
    /// Pages are one-based. The view methods store the page they draw, so redraws after getting,
    /// using or equipping an item stay on the same page.
    /// </summary>
    public int equipItemPage = 1;
    public int useItemPage = 1;
    public int othreItemPage = 1;

    // スクロール位置が初回以外リセットされないようにフラグ以下
    private bool allItemFirstflg = true;
    /// <summary>
    /// Each flag is cleared on the first draw of its sheet. Afterwards every redraw moves that
    /// scroll base to y 200. On the first draw the typed sheets keep their prefab position, and the
    /// all sheet is set to y -14.
    /// </summary>
    private bool equipItemFirstflg = true;
    private bool useItemFirstflg = true;
    private bool otherItemFirstflg = true;

    //使用アイテムの使用上限チェック
    private bool unUseFlg;

    //装備アイテムだけのリスト
    private ArrayList equipItemArray;
    //使用アイテムだけのリスト
    private ArrayList useItemArray;
    //その他だけのリスト
    private ArrayList otherItemArray;


    /// <summary>
    /// Runs before Start, so the GameData-tagged object (with LocalizeData, GameData and
    /// ItemController) and the GameManager-tagged object must exist when this window appears. If
    /// either is missing, FindGameObjectWithTag returns null and the GetComponent call on it
    /// throws.
    /// </summary>
    private void Awake()
    {
        name = Constant.GO_MAIN_ITEM_WINDOW;
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();
        gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
    }

    /// <summary>
    /// The order matters. MakefourSheets fills the scroll fields that the views use, and
    /// CreateItemTypeList must build the typed lists before ViewItemList reads them. Only the all
    /// sheet is slid in; the other three stay at their prefab positions until a tab is chosen.
    /// </summary>
    private void Start()
    {
        activeSheet = ACTIVE_SHEET.ALL;
        MakefourSheets();
        FadeInSheet(sheet_all);
        CreateItemTypeList();
        ViewAllItemList(allItemPage);
        ViewItemList(ItemType.equip, equipItemPage);
        ViewItemList(ItemType.useItem, useItemPage);
        ViewItemList(ItemType.other, othreItemPage);

        FadeInWindow();
    }

    // ウィンドウを閉じたら呼ばれるコールバック
    private void DestroyWindow()
    {
        // FadeOutWindow calls this by name through iTween's oncomplete, so renaming it stops the
        // window from being destroyed after it slides out.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// GameObject.Find searches active objects by name across the whole scene. Each lookup relies
    /// on the sheet just instantiated holding an active object with that exact name, and on no
    /// other active object sharing it.
    /// </summary>
    private void MakefourSheets()
    {
        sheet_all = Instantiate(AllItemSet, scrollBase, false);
        allItemScrollBase = GameObject.Find("allItemScrollBase");
        allItemScroll = GameObject.Find("allItemScroll");

        sheet_equip = Instantiate(EquipItemSet, scrollBase, false);
        equipItemScrollBase = GameObject.Find("equipItemScrollBase");
        equipItemScroll = GameObject.Find("equipItemScroll");

        sheet_use = Instantiate(UseItemSet, scrollBase, false);
        useItemScrollBase = GameObject.Find("useItemScrollBase");
        useItemScroll = GameObject.Find("useItemScroll");

        sheet_othre = Instantiate(OtherItemSet, scrollBase, false);
        otherItemScrollBase = GameObject.Find("otherItemScrollBase");
        otherItemScroll = GameObject.Find("otherItemScroll");
    }

    // アイテムをゲットする
    public void GetItem()
    {
        // アイテム所持数はMax以下だったらアイテムゲット
        if (itemController.IsItemMax())
        {
            // アイテムリストに一つのアイテムを設定する
            MyItemData oneItem = new MyItemData();

            // Reached only when itemController.IsItemMax() returns true. The shared counter is
            // increased before it is used, so the new item gets a number one past the last one
            // handed out. Rows and ItemProcess rely on these numbers to tell items apart.
            gameData.uniqueItemNo++;
            oneItem.itemNo = gameData.uniqueItemNo;
            // New items start unequipped. The random pick below uses Random.Range with int bounds,
            // whose upper bound is exclusive, so the index runs from 0 to Count - 1 of the first
            // sheet of itemData.
            oneItem.equiped = false;
            //itemDataからランダムに選出する
            oneItem.itemDetail = itemData.sheets[0].list[Random.Range(0, itemData.sheets[0].list.Count)];

            // 実際のデータに一つのアイテムを追加
            gameData.itemList.Add(oneItem);
            // Saved right after the add, so the new item and the advanced uniqueItemNo are stored
            // together.
            gameData.Save();

            // アイテムリストを表示
            CreateItemTypeList();
            // The typed lists are rebuilt first because the views page through them. Each sheet
            // then redraws at its stored page.
            ViewAllItemList(allItemPage);
            ViewItemList(ItemType.equip, equipItemPage);
            ViewItemList(ItemType.useItem, useItemPage);
            ViewItemList(ItemType.other, othreItemPage);
        }
    }

    /// <summary>
    /// Builds three new lists from gameData.itemList, keeping its order. The lists hold the same
    /// MyItemData references as itemList (the as casts require a reference type), so a field change
    /// such as equiped shows in both. Event materials join the other list. An item_type that
    /// matches none of the four values appears only on the all sheet.
    /// </summary>
    public void CreateItemTypeList()
    {
        equipItemArray = new ArrayList();
        useItemArray = new ArrayList();
        otherItemArray = new ArrayList();

        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            if ((gameData.itemList[i] as MyItemData).itemDetail.item_type == ((int)ItemType.equip))
            {
                equipItemArray.Add(gameData.itemList[i]);
            }
            else if ((gameData.itemList[i] as MyItemData).itemDetail.item_type == ((int)ItemType.useItem))
            {
                useItemArray.Add(gameData.itemList[i]);
            }
            // otherに増えた
            else if ((gameData.itemList[i] as MyItemData).itemDetail.item_type == ((int)ItemType.other)
                || (gameData.itemList[i] as MyItemData).itemDetail.item_type == ((int)ItemType.eventMaterial))
            {
                otherItemArray.Add(gameData.itemList[i]);
            }
        }
    }

    public void ViewAllItemList(int page)
    {
        // 前表示したアイテムのオブジェクトを消去
        foreach (Transform equipItemObj in allItemScroll.transform)
        {
            // Destroy is deferred to the end of the frame, so the old rows are still children
            // while the new ones are added, and they are gone before rendering.
            Destroy(equipItemObj.gameObject);
        }

        allItemPage = page;
        // 取得したアイテムのすべての数
        CreateScrollBase(allItemScrollBase, allItemScroll, page, gameData.itemList.Count);

        // Draws indices PAGE_ITEM_NUM*(page-1) through PAGE_ITEM_NUM*page-1. For example, with a
        // page size of 10, page 3 of 23 items draws indices 20 to 22. The loop runs to the end of
        // the list, and the inner test skips everything past the page.
        for (int i = Constant.PAGE_ITEM_NUM * (page - 1); i < gameData.itemList.Count; i++)
        {
            if (i < Constant.PAGE_ITEM_NUM * page)
            {
                CreateItemListObject(allItemScroll, gameData.itemList[i] as MyItemData);
            }
        }

        if (!allItemFirstflg)
        {
            // Every redraw after the first sets y 200, so a page change or an item change returns
            // the scroll base to the same spot.
            allItemScrollBase.transform.localPosition = new Vector2(0, 200);
        }
        else
        {
            allItemFirstflg = false;
            allItemScrollBase.transform.localPosition = new Vector2(0, -14);
        }
    }

    /// <summary>
    /// Chooses the sheet's objects and list from the type and records the page. Any other value,
    /// such as eventMaterial, falls through to the equipment sheet. Here the scroll-base position
    /// is set before CreateScrollBase resizes it, while ViewAllItemList sets it afterward.
    /// </summary>
    public void ViewItemList(ItemType itemType, int page)
    {
        GameObject _scrollBase;
        GameObject _scroll;
        ArrayList _array;
        switch (itemType)
        {
            case ItemType.equip:
                _scrollBase = equipItemScrollBase;
                _scroll = equipItemScroll;
                _array = equipItemArray;
                equipItemPage = page;
                if (!equipItemFirstflg)
                {
                    _scrollBase.transform.localPosition = new Vector2(0, 200);
                }
                else
                {
                    equipItemFirstflg = false;
                }
                break;
            case ItemType.useItem:
                _scrollBase = useItemScrollBase;
                _scroll = useItemScroll;
                _array = useItemArray;
                useItemPage = page;
                if (!useItemFirstflg)
                {
                    _scrollBase.transform.localPosition = new Vector2(0, 200);
                }
                else
                {
                    useItemFirstflg = false;
                }
                break;
            case ItemType.other:
                _scrollBase = otherItemScrollBase;
                _scroll = otherItemScroll;
                _array = otherItemArray;
                othreItemPage = page;
                if (!otherItemFirstflg)
                {
                    _scrollBase.transform.localPosition = new Vector2(0, 200);
                }
                else
                {
                    otherItemFirstflg = false;
                }
                break;
            default:
                _scrollBase = equipItemScrollBase;
                _scroll = equipItemScroll;
                _array = equipItemArray;
                equipItemPage = page;
                if (!equipItemFirstflg)
                {
                    _scrollBase.transform.localPosition = new Vector2(0, 200);
                }
                else
                {
                    equipItemFirstflg = false;
                }
                break;
        }

        // 前表示したアイテムのオブジェクトを消去
        foreach (Transform equipItemObj in _scroll.transform)
        {
            Destroy(equipItemObj.gameObject);
        }

        // Sized from the typed list's count, not from the whole inventory.
        CreateScrollBase(_scrollBase, _scroll, page, _array.Count);

        for (int i = Constant.PAGE_ITEM_NUM * (page - 1); i < _array.Count; i++)
        {
            if (i < Constant.PAGE_ITEM_NUM * page)
            {
                CreateItemListObject(_scroll, _array[i] as MyItemData);
            }
        }

    }

    /// <summary>
    /// Sizes the frame (scrollBase) and the row area (scroll), and toggles the frame's previous and
    /// next children. With a page size of 10 and 23 items: page 1 gets a 1050-high frame, a
    /// 1000-high row area and only next. Page 2 gets 1100 and 1000 with both buttons. Page 3 holds
    /// 23 - 20 = 3 rows, so it gets 350 and 300 with only previous.
    /// </summary>
    private void CreateScrollBase(GameObject scrollBase, GameObject scroll, int page, int itemNum)
    {
        if (page == 1)
        {
            if (itemNum > Constant.PAGE_ITEM_NUM)
            {
                scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * Constant.PAGE_ITEM_NUM + 50);
                scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * Constant.PAGE_ITEM_NUM);
                scrollBase.transform.Find("previous").gameObject.SetActive(false);
                scrollBase.transform.Find("next").gameObject.SetActive(true);
            }
            else
            {
                // With a page size or fewer items, including zero, the frame height equals the
                // rows' height and both paging buttons are hidden.
                scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * itemNum);
                scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * itemNum);
                scrollBase.transform.Find("previous").gameObject.SetActive(false);
                scrollBase.transform.Find("next").gameObject.SetActive(false);
            }
            // On page 1 the row area sits at y 0 inside the frame.
            scroll.transform.localPosition = Vector2.zero;
        }
        else
        {
            // More items follow this page only when the count exceeds PAGE_ITEM_NUM*page. A count
            // of exactly that many makes this the last page, so next is hidden.
            if (itemNum > Constant.PAGE_ITEM_NUM * page)
            {
                scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * Constant.PAGE_ITEM_NUM + SIZE_ITEM_HEIGHT);
                scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * Constant.PAGE_ITEM_NUM);
                scrollBase.transform.Find("previous").gameObject.SetActive(true);
                scrollBase.transform.Find("next").gameObject.SetActive(true);
            }
            else
            {
                // Rows on the last page are the count minus the rows on earlier pages, for example
                // 23 - 10*2 = 3, plus 50 units in the frame.
                scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * (itemNum - (Constant.PAGE_ITEM_NUM * (page - 1))) + 50);
                scroll.GetComponent<RectTransform>().sizeDelta = new Vector2(SIZE_ITEM_WIDTH, SIZE_ITEM_HEIGHT * (itemNum - (Constant.PAGE_ITEM_NUM * (page - 1))));
                scrollBase.transform.Find("previous").gameObject.SetActive(true);
                scrollBase.transform.Find("next").gameObject.SetActive(false);
            }
            // Pages after the first offset the rows to y -50 instead of 0.
            scroll.transform.localPosition = new Vector2(0, -50);
        }
    }

    /// <summary>
    /// Names the row with itemNo so that ItemProcess can find the item again from the clicked row.
    /// SetParent with false keeps the prefab's local layout under the new parent instead of its
    /// world position.
    /// </summary>
    private void CreateItemListObject(GameObject scrollBase, MyItemData itemData)
    {
        // ウィンドウのプレハブから、以下でインスタンスを生成している
        GameObject itemListObj;

        // 生成されたゲームオブジェクトを名前の変更とスクロールビューの親要素にViewport→Contentで入れる
        if (itemData.itemDetail.item_type == (int)ItemType.equip)
        {
            itemListObj = Instantiate(equipItemList);
            ViewEquipItemData(itemListObj, itemData);

        }
        else
        {
            itemListObj = Instantiate(otherItemList);
            ViewOthreItemData(itemListObj, itemData);
        }
        itemListObj.name = itemData.itemNo.ToString();
        itemListObj.transform.SetParent(scrollBase.transform, false);
    }
    /// <summary>
    /// Fills the row's named children from itemDetail. Icons load from Resources under
    /// Constant.ICON_ITEM_DIR, so icon must be a path relative to that folder. The equipped
    /// marker's Image is enabled only for an equipped item; otherwise the prefab's own setting
    /// stands.
    /// </summary>
    private void ViewEquipItemData(GameObject itemListObj, MyItemData itemData)
    {
        itemListObj.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
        itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
        itemListObj.transform.Find("str_num").GetComponent<Text>().text = itemData.itemDetail.up_str.ToString();
        itemListObj.transform.Find("int_num").GetComponent<Text>().text = itemData.itemDetail.up_int.ToString();
        itemListObj.transform.Find("dex_num").GetComponent<Text>().text = itemData.itemDetail.up_dex.ToString();
        itemListObj.transform.Find("apl_num").GetComponent<Text>().text = itemData.itemDetail.up_apl.ToString();
        itemListObj.transform.Find("mrl_num").GetComponent<Text>().text = itemData.itemDetail.up_mrl.ToString();

        if (itemData.equiped)
        {
            itemListObj.transform.Find("equiped").GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// Uses the same icon and name children as equipment rows, plus the description text.
    /// </summary>
    private void ViewOthreItemData(GameObject itemListObj, MyItemData itemData)
    {
        itemListObj.transform.Find("icon").GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
        itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
        itemListObj.transform.Find("description").GetComponent<Text>().text = itemData.itemDetail.description.ToString();

    }

    /// <summary>
    /// Maps a stored type number to a label. eventMaterial and unknown values give an empty string.
    /// </summary>
    public string GetItemType(int itemType)
    {
        switch (itemType)
        {
            case ((int)ItemType.equip):
                return "Equip";
            case ((int)ItemType.useItem):
                return "UseItem";
            case ((int)ItemType.other):
                return "Other";
        }
        return string.Empty;
    }

    /// <summary>
    /// Called with a clicked row whose name is the itemNo set by CreateItemListObject. int.Parse
    /// throws if the object has any other name.
    /// </summary>
    public void ItemProcess(GameObject obj)
    {
        int tmpNo = int.Parse(obj.name);

        // GetItemData returns null when no item has this number, and the switch below reads from
        // the result directly, so the row must match an item still in gameData.itemList.
        MyItemData tmpItem = GetItemData(tmpNo);

        switch (tmpItem.itemDetail.item_type)
        {
            case ((int)ItemType.equip):
                // For an already equipped item, the take-off dialog shows
                // activeGirl.equipItemName, the name stored by EquipItem.
                if (tmpItem.equiped)
                {
                    GameObject alert = Instantiate(takeOffAlert);
                    alert.GetComponent<TakeOffAlert>().text.text = "取下【" + gameData.activeGirl.equipItemName + "】嘛？";
                }
                else
                {
                    // Unequipped items open the equip dialog, with the chosen item handed to it.
                    Instantiate(equipAlert).GetComponent<ItemAlert>().SetSelectItme(tmpItem);
                }
                break;

            case ((int)ItemType.useItem):
                // JudgeUseItem only sets unUseFlg and unUseMessage. The flag is read and reset
                // here so the next item starts unblocked.
                JudgeUseItem(tmpItem);
                if (unUseFlg)
                {
                    GameObject alert = Instantiate(unUserAlert);
                    alert.GetComponent<UnUserAlert>().SetMessge(unUseMessage);
                    unUseFlg = false;
                }
                else
                {
                    // An item that passes every check opens the use dialog.
                    Instantiate(useAlert).GetComponent<ItemAlert>().SetSelectItme(tmpItem);
                }
                break;

            // Other items do nothing when tapped. Event materials reach the default case and do
            // nothing either.
            case ((int)ItemType.other):
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Linear search by itemNo that returns the first match, or null if none matches. The int from
    /// ItemProcess widens to long for the comparison.
    /// </summary>
    private MyItemData GetItemData(long itemNo)
    {
        MyItemData tmpItem = null;

        // アイテムリストから選択されたアイテムの番号を取得
        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            if (itemNo == (gameData.itemList[i] as MyItemData).itemNo)
            {
                tmpItem = gameData.itemList[i] as MyItemData;
                break;
            }
        }
        return tmpItem;
    }

    /// <summary>
    /// Applies each nonzero effect of the item to activeGirl or gameData, removes the item, redraws
    /// two sheets and sends message to GameManager's ShowToast. Each effect overwrites message, so
    /// only the last applied effect's text is shown. For example, an item that changes both height
    /// and bust shows only the bust text.
    /// </summary>
    private void UseItem(MyItemData useItem)
    {
        // 砥石の場合は、疲労度が0の時使えない
        // 疲労度が0の状態で、使用アイテムに疲労度を回復して効果をもつアイテムの場合は、ダイアログを表示しUseItemAlert
        string message = string.Empty;
        if (useItem.itemDetail.rst_fatigue != 0)
        {
            // rst_fatigue is added, so a negative value lowers fatigue. The result is clamped at
            // 0, and the message shows the item's magnitude. For example, fatigue 5 with
            // rst_fatigue -20 ends at 0 and reports 20.
            gameData.activeGirl.fatigue += useItem.itemDetail.rst_fatigue;
            // 疲労度が0以下にならないためここ
            if (gameData.activeGirl.fatigue < 0)
            {
                gameData.activeGirl.fatigue = 0;
            }
            message = "疲劳度" + Mathf.Abs(useItem.itemDetail.rst_fatigue) + "回复";
        }

        if (useItem.itemDetail.height != 0)
        {
            // 身高
            gameData.activeGirl.height += useItem.itemDetail.height;
            // The sign chooses the text, so a positive change gets an explicit plus and a negative
            // one prints its own minus. The same pattern repeats for weight, bust, waist and hip.
            if (useItem.itemDetail.height > 0)
            {
                message = "身高+" + useItem.itemDetail.height;
            }
            else
            {
                message = "身高" + useItem.itemDetail.height;
            }
        }

        if (useItem.itemDetail.weight != 0)
        {
            // 体重
            gameData.activeGirl.weight += useItem.itemDetail.weight;
            if (useItem.itemDetail.weight > 0)
            {
                message = "体重+" + useItem.itemDetail.weight;
            }
            else
            {
                message = "体重" + useItem.itemDetail.weight;
            }
        }

        if (useItem.itemDetail.bust != 0)
        {
            // 胸围
            gameData.activeGirl.bust += useItem.itemDetail.bust;
            if (useItem.itemDetail.bust > 0)
            {
                message = "胸围+" + useItem.itemDetail.bust;
            }
            else
            {
                message = "胸围" + useItem.itemDetail.bust;
            }
        }

        if (useItem.itemDetail.waist != 0)
        {
            // 腰围
            gameData.activeGirl.waist += useItem.itemDetail.waist;
            if (useItem.itemDetail.waist > 0)
            {
                message = "腰围+" + useItem.itemDetail.waist;
            }
            else
            {
                message = "腰围" + useItem.itemDetail.waist;
            }
        }

        if (useItem.itemDetail.hip != 0)
        {
            // 臀围
            gameData.activeGirl.hip += useItem.itemDetail.hip;
            if (useItem.itemDetail.hip > 0)
            {
                message = "臀围+" + useItem.itemDetail.hip;
            }
            else
            {
                message = "臀围" + useItem.itemDetail.hip;
            }
        }

        // Sets advLastDate to ADV_RESET_TIME hours before the current time.
        if (useItem.itemDetail.rst_adventure_cd)
        {
            // 冒险再访问解禁
            gameData.advLastDate = System.DateTime.Now.AddHours(-1 * Constant.ADV_RESET_TIME);
            message = "可以去冒险了";
        }

        if (useItem.itemDetail.bug_size != 0)
        {
            // maxCarry grows by bug_size, and the message prints it after a plus sign.
            gameData.maxCarry += useItem.itemDetail.bug_size;
            message = "背包最大容量+" + useItem.itemDetail.bug_size;
        }

        // アイテムの減少
        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            // Removes only the first entry with this itemNo and stops, so the index shift caused
            // by RemoveAt never affects the loop.
            if (useItem.itemNo == (gameData.itemList[i] as MyItemData).itemNo)
            {
                gameData.itemList.RemoveAt(i);
                break;
            }
        }

        // アイテムリストを再描画
        CreateItemTypeList();
        // The typed lists are rebuilt from the shortened itemList. Then only the all and
        // consumable sheets are redrawn, at their stored pages.
        ViewAllItemList(allItemPage);
        ViewItemList(ItemType.useItem, useItemPage);
        // SendMessage calls a method named ShowToast on the GameManager's object. If no component
        // there has it, Unity logs an error by default.
        gameManager.SendMessage("ShowToast", message);
    }

    // 使用アイテムの使用が禁止状態のチェック
    private void JudgeUseItem(MyItemData useItem)
    {
        // 砥石の場合は、疲労度が0の時使えない
        // 疲労度が0の状態で、使用アイテムに疲労度を回復して効果をもつアイテムの場合は、ダイアログを表示しUseItemAlert
        if (useItem.itemDetail.rst_fatigue != 0 && gameData.activeGirl.fatigue == 0)
        {
            // Fatigue items are refused at fatigue 0, whatever the sign of rst_fatigue. unUseFlg
            // is only ever set here, never cleared, so ItemProcess must reset it. Every failing
            // check overwrites unUseMessage, so the reason from the last failure is the one shown.
            unUseFlg = true;
            unUseMessage = "疲劳度为0的时候【" + useItem.itemDetail.item_name + "】无法使用。";
        }

        if (useItem.itemDetail.height != 0)
        {
            // 身高
            float tmpHeight = gameData.activeGirl.height + useItem.itemDetail.height;
            // Checks the value after applying the change against the constant limits. For example,
            // a height of 150 with an item of -5 becomes 145 and is refused if MIN_GIRL_HEIGHT is
            // above 145. A result exactly on a limit passes. Weight, bust, waist and hip follow
            // the same rule.
            if (tmpHeight < Constant.MIN_GIRL_HEIGHT)
            {
                unUseFlg = true;
                unUseMessage = "身高" + Constant.MIN_GIRL_HEIGHT + "cm以下的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
            else if (tmpHeight > Constant.MAX_GIRL_HEIGHT)
            {
                unUseFlg = true;
                unUseMessage = "身高" + Constant.MAX_GIRL_HEIGHT + "cm以上的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
        }

        if (useItem.itemDetail.weight != 0)
        {
            // 体重
            float tmpWeight = gameData.activeGirl.weight + useItem.itemDetail.weight;
            if (tmpWeight < Constant.MIN_GIRL_WEIGHT)
            {
                unUseFlg = true;
                unUseMessage = "体重" + Constant.MIN_GIRL_WEIGHT + "kg以下的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
            else if (tmpWeight > Constant.MAX_GIRL_WEIGHT)
            {
                unUseFlg = true;
                unUseMessage = "体重" + Constant.MAX_GIRL_WEIGHT + "kg以上的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
        }

        if (useItem.itemDetail.bust != 0)
        {
            // 胸围
            float tmpBust = gameData.activeGirl.bust + useItem.itemDetail.bust;
            if (tmpBust < Constant.MIN_GIRL_BUST)
            {
                unUseFlg = true;
                unUseMessage = "胸围" + Constant.MIN_GIRL_BUST + "cm以下的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
            else if (tmpBust > Constant.MAX_GIRL_BUST)
            {
                unUseFlg = true;
                unUseMessage = "胸围" + Constant.MAX_GIRL_BUST + "cm以上的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
        }

        if (useItem.itemDetail.waist != 0)
        {
            // 腰围
            float tmpWaist = gameData.activeGirl.waist + useItem.itemDetail.waist;
            if (tmpWaist < Constant.MIN_GIRL_WAIST)
            {
                unUseFlg = true;
                unUseMessage = "腰围" + Constant.MIN_GIRL_WAIST + "cm以下的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
            else if (tmpWaist > Constant.MAX_GIRL_WAIST)
            {
                unUseFlg = true;
                unUseMessage = "腰围" + Constant.MAX_GIRL_WAIST + "cm以上的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
        }

        if (useItem.itemDetail.hip != 0)
        {
            // 臀围
            float tmpHip = gameData.activeGirl.hip + useItem.itemDetail.hip;
            if (tmpHip < Constant.MIN_GIRL_HIP)
            {
                unUseFlg = true;
                unUseMessage = "臀围" + Constant.MIN_GIRL_HIP + "cm以下的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
            else if (tmpHip > Constant.MAX_GIRL_HIP)
            {
                unUseFlg = true;
                unUseMessage = "臀围" + Constant.MAX_GIRL_HIP + "cm以上的时候【" + useItem.itemDetail.item_name + "】无法使用。";
            }
        }

        // Finds the object named Set_UI and refuses the item while that object's UIManager
        // btnAdvTime is disabled.
        if (useItem.itemDetail.rst_adventure_cd
            && !GameObject.Find("Set_UI").GetComponent<UIManager>().btnAdvTime.enabled)
        {
            // 冒险再访问解禁
            unUseFlg = true;
            unUseMessage = "因为已经可以去冒险了【" + useItem.itemDetail.item_name + "】无法使用。";
        }
    }

    /// <summary>
    /// Clears equiped on the item numbered in activeGirl.equipItemNo, skipping this when that
    /// number is 0. It then marks the chosen item and copies its name and five stat bonuses to
    /// activeGirl. Because the typed lists share these objects with itemList, the redraw needs no
    /// CreateItemTypeList call first.
    /// </summary>
    private void EquipItem(MyItemData euipItem)
    {
        // 装備していたアイテムが存在したとき、装備フラグを外す
        if (gameData.activeGirl.equipItemNo != 0)
        {
            for (int i = 0; i < gameData.itemList.Count; i++)
            {
                if (gameData.activeGirl.equipItemNo == (gameData.itemList[i] as MyItemData).itemNo)
                {
                    (gameData.itemList[i] as MyItemData).equiped = false;
                    break;
                }
            }
        }

        // 装備したアイテムのデータを取得
        MyItemData tmpItem = GetItemData(euipItem.itemNo);

        // 装備を変更
        tmpItem.equiped = true;
        gameData.activeGirl.equipItemNo = tmpItem.itemNo;
        gameData.activeGirl.equipItemName = tmpItem.itemDetail.item_name;
        gameData.activeGirl.itemStr = tmpItem.itemDetail.up_str;
        gameData.activeGirl.itemInt = tmpItem.itemDetail.up_int;
        gameData.activeGirl.itemApeal = tmpItem.itemDetail.up_apl;
        gameData.activeGirl.itemMoral = tmpItem.itemDetail.up_mrl;
        gameData.activeGirl.itemDex = tmpItem.itemDetail.up_dex;

        // アイテムリストを再描画
        ViewAllItemList(allItemPage);
        // Both sheets that show equipment are redrawn so the equipped marker moves to the new
        // item.
        ViewItemList(ItemType.equip, equipItemPage);
    }

    /// <summary>
    /// Redraws the all and equipment sheets at their stored pages. Like EquipItem, it relies on the
    /// shared MyItemData references rather than rebuilding the typed lists.
    /// </summary>
    public void AfterTakeOffItemList()
    {
        // アイテムリストを再描画
        ViewAllItemList(allItemPage);
        ViewItemList(ItemType.equip, equipItemPage);
    }

    /// <summary>
    /// Places the sheet at y 900 first so it always slides down from the same place, then tweens
    /// its local y to -12 over WINDOW_MOVE_SPEED seconds. x is set to 0 and is not tweened.
    /// </summary>
    private void FadeInSheet(GameObject obj)
    {
        obj.transform.localPosition = new Vector2(POSITION_ACTIVE_X, POSITION_PASSIVE_Y_UPPER);
        Hashtable table = new Hashtable();
        table.Add("y", -12f);
        table.Add("time", WINDOW_MOVE_SPEED);
        table.Add("easetype", iTween.EaseType.easeInOutExpo);
        table.Add("islocal", true);
        iTween.MoveTo(obj, table);
    }

    /// <summary>
    /// Only y is tweened, to -900, so the sheet leaves downward from wherever it currently is.
    /// </summary>
    private void FadeOutSheet(GameObject obj)
    {
        Hashtable table = new Hashtable();
        table.Add("y", POSITION_PASSIVE_Y_BOTTOM);
        table.Add("time", WINDOW_MOVE_SPEED);
        table.Add("easetype", iTween.EaseType.easeInOutExpo);
        table.Add("islocal", true);
        iTween.MoveTo(obj, table);
    }

    /// <summary>
    /// MoveFrom places the window at local y 900 and animates it back to its current position, so
    /// the window drops in from above.
    /// </summary>
    private void FadeInWindow()
    {
        Hashtable table = new Hashtable();
        table.Add("y", POSITION_PASSIVE_Y_UPPER);
        table.Add("time", WINDOW_MOVE_SPEED);
        table.Add("easetype", iTween.EaseType.easeInOutExpo);
        table.Add("islocal", true);
        iTween.MoveFrom(this.gameObject, table);
    }

    /// <summary>
    /// Slides the window down to y -900, after which iTween calls DestroyWindow on this object by
    /// name.
    /// </summary>
    private void FadeOutWindow()
    {
        Hashtable table = new Hashtable();
        table.Add("y", POSITION_PASSIVE_Y_BOTTOM);
        table.Add("time", WINDOW_MOVE_SPEED);
        table.Add("easetype", iTween.EaseType.easeInOutExpo);
        table.Add("oncompletetarget", this.gameObject);
        table.Add("oncomplete", "DestroyWindow");
        table.Add("islocal", true);
        iTween.MoveTo(this.gameObject, table);
    }

    /// <summary>
    /// Analytics and the select sound fire on every tap, before the early return for the tab
    /// already in front. The other three sheets slide out and this one slides in, then the tab
    /// sprites are swapped so that only this tab uses TAB_ON.
    /// </summary>
    public void SelectWindowAll()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ItemAll");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

        if (activeSheet == ACTIVE_SHEET.ALL)
        {
            return;
        }

        FadeOutSheet(sheet_equip);
        FadeOutSheet(sheet_use);
        FadeOutSheet(sheet_othre);
        FadeInSheet(sheet_all);
        activeSheet = ACTIVE_SHEET.ALL;

        allItemButtonImage.sprite = allItemSprites[TAB_ON];
        equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
        useItemButtonImage.sprite = useItemSprites[TAB_OFF];
        otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
    }

    /// <summary>
    /// Same pattern as SelectWindowAll, bringing the equipment sheet to the front.
    /// </summary>
    public void SelectWindowEquip()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ItemEquip");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

        if (activeSheet == ACTIVE_SHEET.EQUIP)
        {
            return;
        }

        FadeOutSheet(sheet_all);
        FadeOutSheet(sheet_use);
        FadeOutSheet(sheet_othre);
        FadeInSheet(sheet_equip);
        activeSheet = ACTIVE_SHEET.EQUIP;

        allItemButtonImage.sprite = allItemSprites[TAB_OFF];
        equipItemButtonImage.sprite = equipItemSprites[TAB_ON];
        useItemButtonImage.sprite = useItemSprites[TAB_OFF];
        otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
    }

    /// <summary>
    /// Same pattern as SelectWindowAll, bringing the consumable sheet to the front.
    /// </summary>
    public void SelectWindowUse()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ItemUse");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

        if (activeSheet == ACTIVE_SHEET.USE)
        {
            return;
        }
        FadeOutSheet(sheet_all);
        FadeOutSheet(sheet_equip);
        FadeOutSheet(sheet_othre);
        FadeInSheet(sheet_use);
        activeSheet = ACTIVE_SHEET.USE;

        allItemButtonImage.sprite = allItemSprites[TAB_OFF];
        equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
        useItemButtonImage.sprite = useItemSprites[TAB_ON];
        otherItemButtonImage.sprite = otherItemSprites[TAB_OFF];
    }

    /// <summary>
    /// Same pattern as SelectWindowAll, bringing the other sheet to the front.
    /// </summary>
    public void SelectWindowOthre()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ItemOther");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

        if (activeSheet == ACTIVE_SHEET.OTHER)
        {
            return;
        }

        FadeOutSheet(sheet_all);
        FadeOutSheet(sheet_equip);
        FadeOutSheet(sheet_use);
        FadeInSheet(sheet_othre);
        activeSheet = ACTIVE_SHEET.OTHER;

        allItemButtonImage.sprite = allItemSprites[TAB_OFF];
        equipItemButtonImage.sprite = equipItemSprites[TAB_OFF];
        useItemButtonImage.sprite = useItemSprites[TAB_OFF];
        otherItemButtonImage.sprite = otherItemSprites[TAB_ON];
    }

    /// <summary>
    /// Counts exact type matches in itemList. Passing other therefore leaves event materials out,
    /// unlike the other sheet, which includes them.
    /// </summary>
    private int GetItemCount(ItemType itemType)
    {
        int tmpCount = 0;
        for (int i = 0; i < gameData.itemList.Count; i++)
        {
            if ((gameData.itemList[i] as MyItemData).itemDetail.item_type == (int)itemType)
            {
                tmpCount += 1;
            }
        }
        return tmpCount;
    }

    /// <summary>
    /// The order sets the stored int values: equip 0, useItem 1, other 2, eventMaterial 3.
    /// </summary>
    public enum ItemType
    {
        equip,      // 装備
        useItem,    // 消費
        other,      // その他
        /// <summary>
        /// CreateItemTypeList files this type under the other sheet, but GetItemType returns no
        /// label for it.
        /// </summary>
        eventMaterial,//イベント素材
    }

    /// <summary>
    /// One value per tab, stored in activeSheet to track which sheet is in front.
    /// </summary>
    private enum ACTIVE_SHEET
    {
        ALL,
        EQUIP,
        USE,
        OTHER,
    }

}
