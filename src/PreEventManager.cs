/*
 * Runs the popup that lists the qualifying endings and turns the player's pick into the next
 * event. Each list row reports back by message, and the chosen ending is held in eventparam until
 * it is confirmed. SelectEventProcess then either starts that ending with endingEventFlg set, or
 * resumes the normal monthly check when eventparam is null.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PreEventManager : MonoBehaviour {

	public GameObject scrollBase;
	public GameObject preEventList;
	public GameObject preEventgAlert;
	
	EventController eventController;
	EventData.Param eventparam;

	void Awake () {
		eventController = GameObject.FindGameObjectWithTag ("GameManager").GetComponent<EventController> ();
	}
	
	void Start () {
		// Rows find this popup by the name "PreEvent".
		name = "PreEvent";
		transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
	}

	public void CreatePreEventList(ArrayList preEventArray){
		for (int i = 0; i < preEventArray.Count; i++) {
			var preEventUi = Instantiate (preEventList);
			preEventUi.transform.SetParent (scrollBase.transform,false);
			preEventUi.SendMessage ("SetEventParam",preEventArray[i] as EventData.Param);
		}
		// The extra row at the end is the choice to skip every ending.
		var preNotEventUi = Instantiate (preEventList);
		preNotEventUi.transform.SetParent (scrollBase.transform, false);
		preNotEventUi.SendMessage ("NotSelectList");
	}

	public void PreEventAlert(EventData.Param param){
		eventparam = param;
		var preEventAlertUi = Instantiate (preEventgAlert);
		preEventAlertUi.transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
		preEventAlertUi.SendMessage ("SetSelectEvent",eventparam);
	}

	public void PreEventNoSelectAlert(){
		eventparam = null;
		var preEventAlertUi = Instantiate (preEventgAlert);
		preEventAlertUi.transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
		preEventAlertUi.SendMessage ("SetNotSelectEvent");
	}

	public void SelectEventProcess(){
		if (eventparam != null) {
			eventController.endingEventFlg = true;
			eventController.EventOccurs (eventparam);
		}
		else {
			eventController.JudgeNextEvent();
		}
		// The popup is destroyed whichever branch runs.
		Destroy (gameObject);
	}

}
