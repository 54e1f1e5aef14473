/*
 * Confirmation popup for picking an ending. The caller sets the text for either a chosen ending or
 * no ending. Yes plays a click, calls SelectEventProcess on the PreEventManager of the object
 * named PreEvent, and closes the popup; No only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// エンディング選択の確認アラート（PreEventManagerが開く）
/// </summary>
public class PreEventAlert : MonoBehaviour {

	public Text text;

	public void SetSelectEvent(EventData.Param param){
		text.text = "要迎接【" + param.event_name + "】的结局吗？";
	}

	public void SetNotSelectEvent(){
		text.text = "不迎接特殊结局，继续养育女儿吗？";
	}

	/// <summary>
	/// はい：選んだエンディング（または通常のイベント判定）へ
	/// </summary>
	public void SelectYes(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
		GameObject.Find ("PreEvent").GetComponent<PreEventManager> ().SelectEventProcess ();
		Destroy (gameObject);
	}

	public void SelectNo(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.BUTTON);
		Destroy (gameObject);
	}
}
