/*
 * Builds the paged item album with fifteen buttons per page. A collected item's button shows its
 * sprite and can be clicked; any other shows a card back and is disabled. Start also shows the
 * collection percentage. SelectItemButton looks up an item by code and sends its row to a new
 * detail window.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumItemsSet : MonoBehaviour {
    GameObject game;
    GameData gameData;
    ItemController itemController;

    public ItemData itemData;
    private int page;
    const int ITEMS_IN_PAGE = 15;
    int maxPage;

    //ページ切り替え、アイテム選択
    public GameObject albItemButon;
    public GameObject btnPrev;
    public GameObject btnNext;
    public Sprite cardBackSprite;
    public GameObject itemDetailWindow;
    public Text lblComp;

    void Awake() {
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        itemController = game.GetComponent<ItemController>();
        this.transform.SetParent(GameObject.Find("SetBase").transform, false);
        //safari対策。互換性処理に問題がある。自動実行されない
        lblComp.text = "0";
        page = 0;
    }

    void Start() {
        MakeItemPage();
        float cnt = 0;
        for (int i = 0; i < gameData.itemCompAry.Length; i++) {
            if (gameData.itemCompAry[i]) cnt++;
        }
        // The result is rounded down, so 7 of 30 collected shows 23.
        lblComp.text = Mathf.FloorToInt((cnt / gameData.itemCompAry.Length) * 100).ToString();
    }

    public void SelectPrevButton() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        page--;
        MakeItemPage();
    }

    public void SelectNextButton() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        page++;
        MakeItemPage();
    }

    //Pageごとのアルバムを作成
    void MakeItemPage() {
        Transform targetTransform;

        //前回リストを削除
        foreach (Transform child in GameObject.Find("itemBtnBase").transform) {
            Destroy(child.gameObject);
        }

        //戻るボタンをPage1で除去
        if (page == 0) {
            btnPrev.SetActive(false);
        }
        else {
            btnPrev.SetActive(true);
        }

        // The last page index comes from the row count: 31 items give (31-1)/15 = 2, so pages run
        // from 0 to 2 and the last holds one item.
        maxPage = Mathf.FloorToInt((itemData.sheets[0].list.Count - 1) / ITEMS_IN_PAGE);
        //進むボタンをPage最終で除去
        if (page == maxPage) {
            btnNext.SetActive(false);
        }
        else {
            btnNext.SetActive(true);
        }

        // Page 1 covers rows 15 to 29. Indices past the end of the list are skipped, which leaves
        // the last page partly filled.
        for (int i = page * ITEMS_IN_PAGE; i < page * ITEMS_IN_PAGE + ITEMS_IN_PAGE ; i++) {
            if(i < itemData.sheets[0].list.Count) {
                targetTransform = GameObject.Find("itemBtnBase").transform;
                GameObject btn = (GameObject)Instantiate(albItemButon, targetTransform, false);
                // Row i gets item code i + 1 for its name and sprite, while its collected flag is
                // read from itemCompAry[i].
                btn.name = "btnItem_" + (i + 1);
                if (gameData.itemCompAry[i]) {
                    btn.GetComponent<Image>().sprite = itemController.GetItemSpriteFromCD(i + 1);
                    btn.GetComponent<Button>().enabled = true;
                }
                else {
                    btn.GetComponent<Image>().sprite = cardBackSprite;
                    btn.GetComponent<Button>().enabled = false;
                }

            }
        }

    }

    //アイテムボタンをタッチで詳細ウィンドウ表示
    public void SelectItemButton(int itemCd) {
        GameObject targetWindow = (GameObject)Instantiate(itemDetailWindow);
        ItemData.Param detailData = null;
        // Linear search by item code; if no row matches, null is sent to the window.
        for(int i = 0; i < itemData.sheets[0].list.Count; i++) {
            if (itemData.sheets[0].list[i].item_cd == itemCd) {
                detailData = itemData.sheets[0].list[i];
                break;
            }
        }

        // Sent by message, so the window's SetItem receives the row.
        targetWindow.SendMessage("SetItem", detailData);
    }

}
