/*
 * Popup under ui_popup_place that shows the text passed to InitMessage and destroys itself on
 * TapClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardWindow : MonoBehaviour {
    public Text message;
    void Awake() {
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    public void InitMessage(string msg) {
        message.text = msg;
    }

    public void TapClose() {
        Destroy(this.gameObject);
    }

    void Update() {
    }
}
