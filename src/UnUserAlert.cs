/*
 * Message popup: it renames itself, moves under ui_popup_place, shows text set through SetMessge
 * and is destroyed at once by OK.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnUserAlert : MonoBehaviour
{
    public Text message;

    // Use this for initialization
    void Start()
    {
        this.name = "UnUserAlert";
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    // 外部からメッセージを注入する
    public void SetMessge(string text)
    {
        message.text = text;
    }

    public void SelectOK()
    {
        Destroy(this.gameObject);
    }
}
