/*
 * Confirmation popup for the item shop. One of the two SetBuy methods stores the item and words
 * the prompt for crystals or gold; BuyKakinItemOK sends BuyKakinItem with that item to the window
 * named Constant.GO_MAIN_KAKINSHOP_WINDOW. Either answer plays the button sound and destroys the
 * popup after Constant.SOUND_WAIT.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinShopAlert : MonoBehaviour {

	public Text text;

	/// <summary>
	/// Set by either SetBuy method and must be set before BuyKakinItemOK runs.
	/// </summary>
	SaveData.MyItemData selectItemData;

	void Start() {
		// オブジェクトをポップアップの場所に配置
		this.transform.SetParent( GameObject.Find( "ui_popup_place" ).transform, false );
	}

	/// <summary>
	/// メッセージの変更
	/// </summary>
	/// <param name="itemData">Item data.</param>
	public void SetBuyItemMsg( SaveData.MyItemData itemData ) {
		// The prompt asks about paying with crystals.
		selectItemData = itemData;
		this.transform.Find( "Text" ).GetComponent<Text>().text = "是否用宝石来换\r\n【" + itemData.itemDetail.item_name + "】\r\n？";
	}

	/// <summary>
	/// Same as SetBuyItemMsg except that the prompt asks about paying with gold.
	/// </summary>
	public void SetBuyItemWithGoldMsg( SaveData.MyItemData itemData ) {
		selectItemData = itemData;
		this.transform.Find( "Text" ).GetComponent<Text>().text = "是否用金币购买\r\n【" + itemData.itemDetail.item_name + "】\r\n？";
	}

	/// <summary>
	/// はい
	/// </summary>
	public void BuyKakinItemOK() {
		// The same message is sent for crystal and gold prompts; the shop window gets only the
		// item.
		GameObject.Find( Constant.GO_MAIN_KAKINSHOP_WINDOW ).SendMessage( "BuyKakinItem", selectItemData );
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		Invoke( "DestroyWindow", Constant.SOUND_WAIT );
	}

	/// <summary>
	/// いいえ
	/// </summary>
	public void SelectNO() {
		SoundManager.Instance.PlaySE( SoundManager.ENUM_SE.BUTTON );
		Invoke( "DestroyWindow", Constant.SOUND_WAIT );
	}

	/// <summary>
	/// Invoked after Constant.SOUND_WAIT so the button sound can start first.
	/// </summary>
	void DestroyWindow() {
		Destroy( this.gameObject );
	}
}
