/*
 * Shows a yes/no popup for one bag item. SetSelectItme stores the item and picks equip or use
 * wording from its item_type. SelectOK forwards the stored item by message to the item window's
 * EquipItem or UseItem. Both buttons play a click and destroy the popup after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAlert : MonoBehaviour
{
    public Text text;
    SaveData.MyItemData selectItemData;

    // Use this for initialization
    void Start()
    {
        // Passing false keeps the prefab's local layout inside ui_popup_place.
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    // 選択したアイテムを保持し、装備か使用かのメッセージを設定
    public void SetSelectItme(SaveData.MyItemData itemData)
    {
        selectItemData = itemData;
        if (IsEquip())
        {
            text.text = "装备【" + itemData.itemDetail.item_name + "】嘛？";
        }
        else
        {
            text.text = "使用【" + itemData.itemDetail.item_name + "】嘛？";
        }
    }

    public void SelectOK()
    {
        // アイテムウィンドウの装備・使用処理へ渡す
        GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage(IsEquip() ? "EquipItem" : "UseItem", selectItemData);

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // The delay lets the button sound play before the popup object is destroyed.
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    public void SelectNO()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Invoke("DestroyWindow", Constant.SOUND_WAIT);
    }

    /// <summary>
    /// Needs SetSelectItme to have run first, because selectItemData stays null until then.
    /// </summary>
    bool IsEquip()
    {
        return selectItemData.itemDetail.item_type == (int)ItemManager.ItemType.equip;
    }

    void DestroyWindow()
    {
        Destroy(this.gameObject);
    }
}
