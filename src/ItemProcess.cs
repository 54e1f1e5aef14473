/*
 * On Start, resets the local scale to one; SelectItem sends this GameObject as the "ItemProcess"
 * message to the main item window found by name.
 */
using UnityEngine;

public class ItemProcess : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.transform.localScale = new Vector3(1,1,1);
	}

	//アイテムの選択-------------------------------------
	public void SelectItem(){
		GameObject.Find(Constant.GO_MAIN_ITEM_WINDOW).SendMessage("ItemProcess",this.gameObject);
	}
}
