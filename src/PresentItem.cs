/*
 * One row in the present window: either an owned item, whose click asks for confirmation, or the
 * give-nothing choice, whose click closes the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentItem : MonoBehaviour {

	public Image imgItemIcon;
	public Text txtItemName;

	long itemNo;
	bool closeFlg = false;

	public void SetNothing(){
		// The give-nothing row leaves itemNo at its default of 0, which OnClick never sends.
		name = "0";
		imgItemIcon.enabled = false;
		txtItemName.text = "不送礼物";
		closeFlg = true;
	}

	public void SetItem (SaveData.MyItemData itemData){
		itemNo = itemData.itemNo;
		// The icon sprite is loaded from Resources under Constant.ICON_ITEM_DIR.
		imgItemIcon.sprite = Resources.Load<Sprite>(Constant.ICON_ITEM_DIR + itemData.itemDetail.icon);
		txtItemName.text = itemData.itemDetail.item_name;
	}

	public void OnClick(){
		if (closeFlg) {
			SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
			GameObject.Find("PresentWindow").GetComponent<PresentWindow>().CloseWindow();
		} else {
			SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
			GameObject.Find("PresentWindow").GetComponent<PresentWindow>().PresentItem(itemNo);
		}
	}
}
