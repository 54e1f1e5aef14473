/*
 * Places this button under CENTERUI. Each press plays the button sound and then hands the click to
 * the UIManager found through the UI tag.
 */
using UnityEngine;

/// <summary>
/// アドベンチャーの広告ボタンを制御するクラス
/// </summary>
public class AdventureRewardButton : MonoBehaviour
{

    void Start()
    {
        //シーン遷移でもDestoryさせないで常にシーン上にあるボタンとして扱う
        this.name = "AdvRewardButton";
        // Passing false keeps the button's local layout values under the new parent, not its world
        // position.
        transform.SetParent(GameObject.Find("CENTERUI").transform, false);
    }

    public void OnClickButton()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        GameObject.FindGameObjectWithTag("UI").GetComponent<UIManager>().OnClickAdvRewardButton();
    }
}
