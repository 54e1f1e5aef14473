/*
 * Gold reward button under CENTERUI. A press fires the Animator's Open trigger and notifies the
 * UIManager. CloseBox is called from elsewhere to fire Close.
 */
using UnityEngine;

public class GoldRewardButton : MonoBehaviour {

    void Start()
    {
        //シーン遷移でもDestoryさせないで常にシーン上にあるボタンとして扱う
        this.name = "GoldRewardButton";
        transform.SetParent(GameObject.Find("CENTERUI").transform, false);
    }

    public void OnClickButton()
    {
        GetComponent<Animator>().SetTrigger("Open");
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().OnClickGoldRewardButton();
    }

    public void CloseBox()
    {
        GetComponent<Animator>().SetTrigger("Close");
    }
}
