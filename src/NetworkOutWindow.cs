/*
 * No-network notice placed under ui_popup_place; closing it destroys the notice and leaves the
 * shop through UIManager.Click_Menu8.
 */
using UnityEngine;

public class NetworkOutWindow : MonoBehaviour {
    void Awake() {
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    /// <summary>
    /// 閉じてショップを終了する
    /// </summary>
    public void CloseKakin() {
        Destroy(this.gameObject);
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().Click_Menu8();
    }
}
