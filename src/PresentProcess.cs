/*
 * Forwards a present choice to the BirthEvent object by message: PresentItem sends this button's
 * own GameObject, and PresentGold sends the amount stored by SetGold, which is 0 if it was never
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentProcess : MonoBehaviour {

	int presentGold;

	void Start () {
		transform.localScale = Vector3.one;
	}

	public void PresentItem(){
		GameObject.Find ("BirthEvent").SendMessage ("PresentItem",gameObject);
	}

	public void SetGold(int gold){
		presentGold = gold;
	}

	public void PresentGold(){
		GameObject.Find ("BirthEvent").SendMessage ("PresentGold", presentGold);
	}
}
