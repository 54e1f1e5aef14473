using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AlbumButtonStage クラス.
/// ステージボタン.
/// </summary>
public class AlbumButtonStage : MonoBehaviour {
    /// <summary>
    /// ボタン押下時の処理
    /// </summary>
    public void SelectThisButton()
    {
		// The object name must be "btnStage_" followed by a number, or int.Parse throws.
		int no = int.Parse( this.name.Replace("btnStage_",string.Empty));
        this.gameObject.transform.parent.parent.SendMessage("SelectStageButton",no);
    }
}
