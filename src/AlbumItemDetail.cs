/*
 * A popup that shows one item's picture, name and description. It parents itself under the popup
 * area, gets its data from SetItem, and closes itself on request. It resolves the item code into a
 * sprite through the item controller on the object named "GameData".
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumItemDetail : MonoBehaviour {

    ItemController itemController;

    public Image itemImg;
    public Text itemTxt;
    public Text nameTxt;

    void Awake() {
        this.name = Constant.GO_ALBUM_DETAIL_WINDOW;
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        itemController = GameObject.Find("GameData").GetComponent<ItemController>();

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("AlbumItemDetail");
        }
    }

    //ItemListから、アイテムを呼びだし表示
    public void SetItem(ItemData.Param itemDetail) {
        itemImg.sprite = itemController.GetItemSpriteFromCD(itemDetail.item_cd);
        nameTxt.text = itemDetail.item_name;
        itemTxt.text = itemDetail.description;
    }

    //windowを消す
    public void CloseItemDetail() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Destroy(this.gameObject);
    }
}
