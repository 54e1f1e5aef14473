/*
 * Page buttons for the item window, covering the all-items, equipment, usable and other lists.
 * Each handler plays the select sound and asks the ItemManager to show the page one after or one
 * before that list's current page. Current page numbers are read from the manager's own fields
 * each time, so every click starts from the manager's latest page.
 */
using UnityEngine;
using UnityEngine.UI;


public class PagerButton : MonoBehaviour {
	
	private ItemManager itemManager;
	private int nowPage;

	// Use this for initialization
	void Start () {
		// Needs a GameObject named ItemWindow that carries an ItemManager, and the handlers need
		// Start to have run before any click.
		this.itemManager = GameObject.Find ("ItemWindow").GetComponent<ItemManager>();
	}

	//すべてのアイテムのページ送り~~~~~~~~~~~~~~~~~~~~~~~~~~~
	public void NextAllItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		// No range check happens here, so the page passed can fall below the first or past the
		// last, and ItemManager receives it as is.
		this.itemManager.ViewAllItemList(this.itemManager.allItemPage + 1);
	}
	public void NextEquipItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.equip, this.itemManager.equipItemPage + 1);
	}
	public void NextUseItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.useItem, this.itemManager.useItemPage + 1);
	}
	public void NextOthreItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.other, this.itemManager.othreItemPage + 1);
	}

	//----------------------------------------------
	//すべてのアイテムのページ戻る
	public void PreviousAllItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewAllItemList(this.itemManager.allItemPage - 1);
	}
	//装備品のページ戻る
	public void PreviousEquipItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.equip, this.itemManager.equipItemPage - 1);
	}
	//道具品のページ戻る
	public void PreviousUseItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.useItem, this.itemManager.useItemPage - 1);
	}
	//その他のページ戻る
	public void PreviousOthreItemPage(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
		this.itemManager.ViewItemList(ItemManager.ItemType.other, this.itemManager.othreItemPage - 1);
	}
}
