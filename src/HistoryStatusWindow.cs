/*
 * Popup that fills its labels from the history sheet's activeHistoryGirl once, in Start, and
 * destroys itself when closed. Awake finds the sheet by name and parents the popup under
 * ui_popup_place. activeHistoryGirl must be set before Start runs, because later changes are not
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class HistoryStatusWindow : MonoBehaviour {
	// インスタンス宣言
	private AlbumHistorySet albumSet;
	
	// オブジェクト系
	public Image charaImage;
	public Text txtName;
	public Text txtBirthYear;
	public Text txtBirthMonth;
	public Text txtAge;
	public Text txtHeight;
	public Text txtWeight;
	public Text txtBust;
	public Text txtWaist;
	public Text txtHip;
	public Text txtStr;
	public Text txtInt;
	public Text txtDex;
	public Text txtApl;
	public Text txtMrl;
	public Text txtFame;

	/// <summary>
	/// 標準処理：AWake
	/// </summary>
	void Awake () {
		albumSet = GameObject.Find(Constant.GO_ALBUM_HISTORY_WINDOW).GetComponent<AlbumHistorySet>();

		transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}
	
	/// <summary>
	/// 標準処理：Start
	/// </summary>
	void Start() {
		// The portrait file name ends in the two-digit step, so step 7 loads the file ending in
		// 07.
		charaImage.sprite = Resources.Load<Sprite>(Constant.ALBUM_FILE_HISTORY_CHARA +
			albumSet.activeHistoryGirl.step.ToString("00"));
		txtName.text = albumSet.activeHistoryGirl.name;
		txtBirthYear.text = albumSet.activeHistoryGirl.birthYear.ToString();
		txtBirthMonth.text = albumSet.activeHistoryGirl.birthMonth.ToString();
		txtAge.text = albumSet.activeHistoryGirl.age.ToString();
		// Body measurements show one decimal ("f1"), so 45 appears as 45.0; the stats below are
		// shown as whole numbers.
		txtHeight.text = albumSet.activeHistoryGirl.height.ToString("f1");
		txtWeight.text = albumSet.activeHistoryGirl.weight.ToString("f1");
		txtBust.text = albumSet.activeHistoryGirl.bust.ToString("f1");
		txtWaist.text = albumSet.activeHistoryGirl.waist.ToString("f1");
		txtHip.text = albumSet.activeHistoryGirl.hip.ToString("f1");
		txtStr.text = albumSet.activeHistoryGirl.strength.ToString();
		txtInt.text = albumSet.activeHistoryGirl.intelligence.ToString();
		txtDex.text = albumSet.activeHistoryGirl.dextality.ToString();
		txtApl.text = albumSet.activeHistoryGirl.appeal.ToString();
		txtMrl.text = albumSet.activeHistoryGirl.moral.ToString();
		txtFame.text = albumSet.activeHistoryGirl.renown.ToString();
	}

	/// <summary>
	/// ボタンイベント：ウィンドウを閉じる 2013/08/04
	/// </summary>
	public void CloseStatusWindw() {
		Destroy(gameObject);
	}
}
