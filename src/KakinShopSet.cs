/*
 * Builds the paid-shop item list. Start gathers two special entries made in code plus every
 * item-sheet row with shop_type 2. The first special entry is ad removal, added only while
 * PlayerPrefs koukokuflg is 0; the second is a gold-for-crystal item. Start wraps each entry in
 * SaveData.MyItemData, and ViewShopItem instantiates one row per entry under scrollBase. Each row
 * carries its MyItemData in ShopItemData, which KakinShopManager reads when the row is bought.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class KakinShopSet : MonoBehaviour {
    public ItemData itemData;
    public GameObject equipItemList;   // 購入アイテムが想起時に生成
    public GameObject othreItemList;    // その他アイテムのプレハブ
    public GameObject scrollBase;
    public Sprite[] iconSprites;

    GameObject game;        // シングルトン　GameData
    GameData gameData;      // シングルトン
    LocalizeData localize;

    /// <summary>
    /// shopItemTmp collects the raw ItemData.Param entries; shopItem holds the wrapped MyItemData
    /// in the same order, which is also the display order.
    /// </summary>
    ArrayList shopItemTmp = new ArrayList();
    ArrayList shopItem = new ArrayList();

    void Awake() {
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
    }

    void Start () {
        // Resetting scale and position makes the set sit at its parent's origin, wherever it was
        // instantiated.
        transform.localScale = Vector3.one;
        transform.localPosition = Vector2.zero;
        // 広告削除アイテムの追加
        if (PlayerPrefs.GetInt("koukokuflg", 0) == 0) {
            ItemData.Param tmp = new ItemData.Param();
            // Code 999 is matched in KakinShopManager.BuyKakinItem, which sets koukokuflg to 1 so
            // this entry no longer appears.
            tmp.item_cd = 999;  // 設定特殊アイテム
            tmp.item_name = "部分广告消除！";
            tmp.description = "只要大打赏一点点开发资金给制作者就可以让广告减少啦！";
            tmp.crystal_price = 40;
            tmp.item_type = 1;
            tmp.icon = "item_adsense";
            shopItemTmp.Add(tmp);
        }
        // クリスタル購入アイテムの追加
        {
            ItemData.Param tmp = new ItemData.Param();
            tmp.item_cd = 998;  // 設定特殊アイテム (クリスタル購入
            tmp.item_name = "宝石购入(G)";
            tmp.description = "土豪玩家们，宝石可以用Gold购买啦！喜欢的服装就可以买买买啦！";
            // A crystal_price of 0 with a positive buying_price makes both this list and the
            // purchase logic treat the entry as a gold item.
            tmp.crystal_price = 0;
            tmp.buying_price = 20000;
            tmp.item_type = 1;
            tmp.icon = "item_buycrystal";
            shopItemTmp.Add(tmp);
        }
        // 商品化存在データを保存する。 shop_typeが2のもの
        for (int i = 0; i < itemData.sheets[0].list.Count; i++) {
            // Only the first sheet is scanned, and its rows are listed after the two special
            // entries.
            if (itemData.sheets[0].list[i].shop_type == 2) {
                shopItemTmp.Add(itemData.sheets[0].list[i]);
            }
        }

        // MyItemData形式に格納する
        for (int i = 0; i < shopItemTmp.Count; i++) {
            SaveData.MyItemData setData = new SaveData.MyItemData();
            // Each entry takes the gameData.uniqueItemNo value current while Start runs.
            setData.itemNo = gameData.uniqueItemNo;
            setData.itemDetail = shopItemTmp[i] as ItemData.Param;
            shopItem.Add(setData);
        }
        // ショップアイテムを表示する
        ViewShopItem();
    }

    /// <summary>
    /// 表示可能なアイテムを取得し、アイテム生成を行う
    /// </summary>
    private void ViewShopItem() {
        // アイテムの登録可能個数によりスクロールパネルの高さを調整する
        scrollBase.GetComponent<RectTransform>().sizeDelta = new Vector2(420, 100 * shopItem.Count);
        // The content height was just set to 100 per entry; for example, 5 entries give a 420 by
        // 500 scroll area.
        for (int i = 0; i < shopItem.Count; i++) {
            // アイテム種別によってプレハブを切り替える
            GameObject itemSet;
            // item_type 0 uses the equipment prefab, which shows five stat values. Anything else,
            // including both special entries (item_type 1), uses the other prefab, which shows a
            // description.
            if ((shopItem[i] as SaveData.MyItemData).itemDetail.item_type == 0) {
                itemSet = Instantiate(equipItemList);
                ViewEquipItemData(itemSet, shopItem[i] as SaveData.MyItemData);
            } else {
                itemSet = Instantiate(othreItemList);
                ViewOthreItemData(itemSet, shopItem[i] as SaveData.MyItemData);
            }
            itemSet.GetComponent<ShopItemData>().shopItem = shopItem[i] as SaveData.MyItemData;
            itemSet.name = "KakinItem_" + i.ToString();
            // SetParent with worldPositionStays false keeps the prefab's local layout inside the
            // scroll area.
            itemSet.transform.SetParent(scrollBase.transform, false);
        }
    }

    /// <summary>
    /// 装備アイテムのデータの表示
    /// </summary>
    /// <param name="itemListObj"></param>
    /// <param name="itemData"></param>
    private void ViewEquipItemData(GameObject itemListObj, SaveData.MyItemData itemData) {
        // 装備画像
        itemListObj.transform.Find("icon").GetComponent<Image>().sprite =
            Resources.Load<Sprite>(
                Constant.ICON_ITEM_DIR +
                itemData.itemDetail.icon
            );
        // 装備名
        itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
        // 確定値5種
        itemListObj.transform.Find("str_num").GetComponent<Text>().text = itemData.itemDetail.up_str.ToString();
        itemListObj.transform.Find("int_num").GetComponent<Text>().text = itemData.itemDetail.up_int.ToString();
        itemListObj.transform.Find("dex_num").GetComponent<Text>().text = itemData.itemDetail.up_dex.ToString();
        itemListObj.transform.Find("apl_num").GetComponent<Text>().text = itemData.itemDetail.up_apl.ToString();
        itemListObj.transform.Find("mrl_num").GetComponent<Text>().text = itemData.itemDetail.up_mrl.ToString();

        // Equipment rows always show crystal_price, with no gold branch.
        itemListObj.transform.Find("price").GetComponent<Text>().text = itemData.itemDetail.crystal_price.ToString();
    }

    /// <summary>
    /// その他アイテムのデータの表示
    /// </summary>
    /// <param name="itemListObj"></param>
    /// <param name="itemData"></param>
    private void ViewOthreItemData(GameObject itemListObj, SaveData.MyItemData itemData) {
        // 画像
        itemListObj.transform.Find("icon").GetComponent<Image>().sprite =
            Resources.Load<Sprite>(
                Constant.ICON_ITEM_DIR +
                itemData.itemDetail.icon
            );
        // 商品名
        itemListObj.transform.Find("itemName").GetComponent<Text>().text = itemData.itemDetail.item_name;
        // 説明
        itemListObj.transform.Find("description").GetComponent<Text>().text =
            itemData.itemDetail.description.ToString();
        // ゴールド購入チェック
        if (itemData.itemDetail.crystal_price == 0) {
            // A crystal_price of 0 marks a gold item, so iconSprites[1] and buying_price are
            // shown. Otherwise iconSprites[0] and crystal_price are shown; for example, the
            // ad-removal entry shows 40.
            itemListObj.transform.Find("imgPayIcon").GetComponent<Image>().sprite = iconSprites[1];
            itemListObj.transform.Find("price").GetComponent<Text>().text = itemData.itemDetail.buying_price.ToString();
        } else {
            itemListObj.transform.Find("imgPayIcon").GetComponent<Image>().sprite = iconSprites[0];
            itemListObj.transform.Find("price").GetComponent<Text>().text = itemData.itemDetail.crystal_price.ToString();
        }
    }
}
