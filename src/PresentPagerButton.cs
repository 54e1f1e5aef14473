/*
 * Page buttons that move the birthday present list one page forward or back, reading the current
 * page from the EventBirthManager on the BirthEvent object found at Start.
 */
using UnityEngine;

public class PresentPagerButton : MonoBehaviour {

	EventBirthManager eventBirthManager;

	void Start () {
		eventBirthManager = GameObject.Find ("BirthEvent").GetComponent<EventBirthManager> ();
	}

	public void NextPage(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT);
		eventBirthManager.ViewItemList (eventBirthManager.presentPage + 1);
	}

	public void PreviousPage(){
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT);
		eventBirthManager.ViewItemList (eventBirthManager.presentPage - 1);
	}
}
