/*
 * One row of the ending list: it shows either an ending name or the skip choice and, when clicked,
 * asks the PreEvent popup for the matching confirmation alert.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreEventProcess : MonoBehaviour {
	
	public Text preEventText;
	EventData.Param eventParam;
	bool preEventFlg;

	void Awake () {
	}
	
	void Start () {
		transform.localScale = Vector3.one;
	}

	public void SetEventParam(EventData.Param param){
		eventParam = param;
		preEventFlg = true;
		preEventText.text = eventParam.event_name;
	}
	public void SelectEvent(){
		// preEventFlg is false only for the skip row.
		if (preEventFlg) {
			GameObject.Find("PreEvent").SendMessage ("PreEventAlert",eventParam);
		} else {
			GameObject.Find("PreEvent").SendMessage ("PreEventNoSelectAlert");
		}
	}
	public void NotSelectList(){
		preEventFlg = false;
		preEventText.text = "特殊エンディング用イベントを見ない";
	}

}
