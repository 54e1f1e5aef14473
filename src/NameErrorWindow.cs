using UnityEngine;

/// <summary>
/// Popup shown for a rejected name. It attaches itself to Canvas without keeping its world
/// position, and removes itself when confirmed.
/// </summary>
public class NameErrorWindow : MonoBehaviour {
	// Use this for initialization
	void Start () {
        //オブジェクトの名前を変更します。
        this.name = "NameErrorWindow";
        //親オブジェクトを変更します。
        this.transform.SetParent(GameObject.Find("Canvas").transform,false);
	}

    // 「はい」ボタンを押したとき
    public void SelectYes()
    {
        //SEボタンを鳴らす
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        //このウィンドウを削除する
        Destroy(gameObject);
    }
}
