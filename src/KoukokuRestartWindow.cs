/*
 * Notice popup that attaches itself under ui_popup_place; on close it plays the button sound and
 * destroys itself.
 */
using UnityEngine;

public class KoukokuRestartWindow : MonoBehaviour {
    // Use this for initialization
    void Start () {
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    public void CloseWindow() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Destroy(this.gameObject);
    }
}
