using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AlbumButtonItem クラス.
/// アイテムボタン.
/// </summary>
public class AlbumButtonItem : MonoBehaviour {

    /// <summary>
    /// ボタン押下時の処理
    /// </summary>
    public void SelectThisButton()
    {
		// The object name must be "btnItem_" followed by a number, or int.Parse throws.
		int no = int.Parse( this.name.Replace("btnItem_",string.Empty));
        this.gameObject.transform.parent.parent.SendMessage("SelectItemButton",no);
    }

}
