/*
 * Handles purchases in the paid-item shop window. BuyKakinItemProcess checks the clicked row's
 * price against the player's gold or crystals and opens a confirmation alert. BuyKakinItem then
 * charges the price and applies the item: ad removal, a crystal, bag space or a bag item. It then
 * refreshes the crystal label and saves. ReturnKakinselect slides this window out and the
 * selection list back in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class KakinShopManager : MonoBehaviour {
    public GameObject shortageAlert;   // 金銭不足アラート
    public GameObject buyAlert;        // 購入確認アラート
    public GameObject crystalNotEnoughWindow;

    GameObject game;        // シングルトン　GameData
    GameData gameData;      // シングルトン
    public GameObject kakinAppCSet;
    public GameObject networkOutSet;
    public GameObject koukokuRestartWindow;
    LocalizeData localize;
    ItemController itemController; // シングルトン

    void Awake() {
        this.name = Constant.GO_MAIN_KAKINSHOP_WINDOW;
        game = GameObject.FindGameObjectWithTag("GameData");
        localize = game.GetComponent<LocalizeData>();
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();
    }

    void Start () {
		// With no network, a notice window is spawned at start; NetworkOutWindow's close button
		// leaves the shop through UIManager.Click_Menu8.
		if(Application.internetReachability == NetworkReachability.NotReachable) {
            Instantiate(networkOutSet);
        }
	}

    /// <summary>
    /// 有料アイテムの購入を試みる
    /// </summary>
    public void BuyKakinItemProcess(GameObject itemSet ) {
        SaveData.MyItemData shopItem = itemSet.GetComponent<ShopItemData>().shopItem;
        Debug.Log(shopItem.itemDetail.buying_price);
        // 購入情報確認値によって、宝石、ゴールド双方で購入できる値段を分割する。
        if (shopItem.itemDetail.buying_price > 0) {
            // ゴールドアイテム
            // 所持金が足りているか
            if (gameData.money < shopItem.itemDetail.buying_price) {
                // Example: 15000 gold against a buying_price of 20000 lands here, and the purchase
                // stops before any confirmation.
                GameObject obj_al = Instantiate(shortageAlert);
                obj_al.GetComponent<KakinShopAlert>().text.text = "金钱不足";
                return;
            }
            // Any positive buying_price is treated as a gold item, including the 998 crystal entry
            // that KakinShopSet prices at 20000 gold.
            Instantiate(buyAlert).GetComponent<KakinShopAlert>().SetBuyItemWithGoldMsg(shopItem);
        } else {
            // 宝石アイテム
            // 所持宝石が足りているか
            if (gameData.crystal < shopItem.itemDetail.crystal_price) {
                Instantiate(crystalNotEnoughWindow);
                return;
            }
            // アイテム所持数が足りているか
            if (!itemController.IsItemMax()) {
                GameObject obj_al = Instantiate(shortageAlert);
                obj_al.GetComponent<KakinShopAlert>().text.text = "道具已满。";
                return;
            }
            Instantiate(buyAlert).GetComponent<KakinShopAlert>().SetBuyItemMsg(shopItem);
        }
    }

    /// <summary>
    /// アラートYesで
    /// </summary>
    public void BuyKakinItem(SaveData.MyItemData itemData) {
        // This uses the same split as BuyKakinItemProcess: a positive buying_price charges gold,
        // and anything else charges crystal_price. No balance check is repeated here.
        if (itemData.itemDetail.buying_price > 0) {
            gameData.money -= itemData.itemDetail.buying_price;
        } else {
            gameData.crystal -= itemData.itemDetail.crystal_price;
        }
        switch(itemData.itemDetail.item_cd) {
        case 999:
            // 広告削除コマンド
            PlayerPrefs.SetInt("koukokuflg", 1);
            // With koukokuflg set to 1, KakinShopSet leaves the ad-removal entry out of the list
            // the next time it builds.
            PlayerPrefs.Save();
            break;
        case 998:
            // クリスタル購入
            gameData.crystal++;
            string msg1 = "宝石＋１";
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast(msg1);
            break;
        case 98:
            // 背負い袋容量拡張
            gameData.maxCarry += itemData.itemDetail.bug_size;
            string msg2 = "背包容量增加+" + itemData.itemDetail.bug_size.ToString();
            GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast(msg2);
            break;
        default:
            // Ordinary items enter the bag as a new MyItemData sharing the same itemDetail; itemNo
            // is not copied.
            itemController.LootItemToBag(new SaveData.MyItemData { itemDetail = itemData.itemDetail });
            break;
        }

        if (GoogleAnalytics.instance) {
            GoogleAnalytics.instance.LogEvent(
            "課金アイテム",
            itemData.itemDetail.item_name);
        }
        // The crystal label is refreshed for every purchase, since both the gold and crystal paths
        // can change the crystal count.
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().crystal.text = gameData.crystal.ToString();
        gameData.SaveAllData();
        // This runs after SaveAllData, so the ad-removal state is stored before the restart notice
        // appears and the UI receives Click_Menu8.
        if (itemData.itemDetail.item_cd == 999) {
            Instantiate(koukokuRestartWindow);
            GameObject.FindGameObjectWithTag("UI").SendMessage("Click_Menu8");
        }
    }

    private void DestroyWindow() {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// 戻る
    /// </summary>
    public void ReturnKakinselect() {
        // Two tweens run in parallel over 0.2 s. This window moves to local x 448 and then
        // destroys itself through the "DestroyWindow" callback name, which must match the private
        // method. Meanwhile the selection list returns to x 0.
        GameObject KakinList = GameObject.Find(Constant.GO_MAIN_KAKINSELECT_WINDOW);
        Hashtable ht = new Hashtable();
        ht.Add("x", 448f);
        ht.Add("time", 0.2f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.linear);
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("oncomplete", "DestroyWindow");
        iTween.MoveTo(this.gameObject, ht);

        ht = new Hashtable();
        ht.Add("x", 0f);
        ht.Add("time", 0.2f);
        ht.Add("islocal", true);
        ht.Add("easetype", iTween.EaseType.linear);
        iTween.MoveTo(KakinList, ht);
    }
}
