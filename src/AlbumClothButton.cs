using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AlbumClothButton クラス.
/// 衣装変更ボタン.
/// </summary>
public class AlbumClothButton : MonoBehaviour {

	/// <summary>
	/// 配置用の仮スプライト
	/// </summary>
	public Image btnImg;

	private int costumeNo;

	/// <summary>
	/// ボタンデータを設定する
	/// </summary>
	/// <param name="spr">スプライト</param>
	/// <param name="cosNo">ボタン位置</param>
	public void SetButtonData(Sprite spr,int cosNo){
		btnImg.sprite = spr;
		// costumeNo is the costume number from clothesDataList, not the button's index.
		costumeNo = cosNo;
	}

	/// <summary>
	/// 衣装変更ボタン押下時ボタン配置
	/// </summary>
	public void OnClickClothBtn(){
		// Needs an object tagged AlbumDetail in the scene.
		GameObject.FindGameObjectWithTag ("AlbumDetail").GetComponent<AlbumDetail> ().Costume (costumeNo);
	}
}
