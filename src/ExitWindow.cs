/*
 * Exit confirmation popup placed under ui_popup_place; OK quits the application and No destroys
 * it.
 */
using UnityEngine;

public class ExitWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
        name = "ExitWindow";
        transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
	}

    public void SelectOk(){
        Application.Quit();
    }

    public void SelectNo(){
        Destroy(this.gameObject);
    }
}
