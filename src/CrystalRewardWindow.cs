/*
 * Popup placed under ui_popup_place; closing it calls CrystalReward on the CrystalShop, then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrystalRewardWindow : MonoBehaviour {

	// Use this for initialization
	void Awake (){
		name = "CrystalRewardWindow";
		transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
	}

	public void OnClickClose(){
		GameObject.Find (Constant.GO_MAIN_CRYSTALSHOP).GetComponent<CrystalShop> ().CrystalReward ();
		Destroy (gameObject);

	}

}
