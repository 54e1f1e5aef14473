/*
 * Popup centred under ui_popup_place. Confirming calls EndGirlData(99) on the GameData-tagged
 * object's component, then loads the NameMaking scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TesterMessage : MonoBehaviour {

	void Awake()
	{
		transform.SetParent(GameObject.Find("ui_popup_place").transform,false);
		transform.localPosition = Vector2.zero;
	}

	//はい（次へ）
	public void SelectOK()
	{
		GameObject gameDataObj = GameObject.FindGameObjectWithTag("GameData");
		GameData gameDatas = gameDataObj.GetComponent<GameData>();
		gameDatas.EndGirlData(99);

		//名前入力
		Application.LoadLevel("NameMaking");
	}
}
