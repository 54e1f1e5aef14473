using UnityEngine;

/// <summary>
/// ショップの商品一行が持つアイテム情報
/// </summary>
public class ShopItemData : MonoBehaviour {

	//この行で売っているアイテム
	public SaveData.MyItemData shopItem;
}
