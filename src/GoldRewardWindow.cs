/*
 * Gold reward popup that moves under ui_popup_place and asks RewardMovieManager to play the movie
 * on OK. ChangeReward then swaps windowSet1 for windowSet2, writes the message and loads the item
 * icon after a short delay. Closing refreshes the PresentButton before the popup is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// ゴールド報酬の広告ウィンドウを制御するクラス
/// </summary>
public class GoldRewardWindow : MonoBehaviour
{
    /// <summary>
    /// Fixed prefix placed before the reward text, starting with a line break.
    /// </summary>
    private const string msg = "\r\n获得♪";

    public Text rewardMsg;
    public Image imgIcon;
    public GameObject windowSet1;
    public GameObject windowSet2;

    void Start()
    {
        this.name = "GoldRewardWindow";
        transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
    }

    /// <summary>
    /// OKボタンを押した場合の処理
    /// </summary>
    public void OnClickShowMovie()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        GameObject.FindGameObjectWithTag("MovieController").GetComponent<RewardMovieManager>().OnClickShowMovie_Gold();
    }

    /// <summary>
    /// アイテム番号から指定し、報酬表示をかえる
    /// </summary>
    public void ChangeReward(string strMsg,string strIconName)
    {
        windowSet1.SetActive(false);
        windowSet2.SetActive(true);
        rewardMsg.text = msg + strMsg;
        StartCoroutine(SetIcon(Constant.ICON_ITEM_DIR + strIconName));
    }

    IEnumerator SetIcon(string str)
    {
        yield return new WaitForSeconds(0.1f);
        // Sets the icon to opaque white so the loaded sprite shows in its own colours.
        imgIcon.color = new Color(1, 1, 1, 1);
        imgIcon.sprite = Resources.Load<Sprite>(str);
    }

    /// <summary>
    /// CLOSEボタンを押した場合の処理
    /// </summary>
    public void OnClickCloseWindow()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // Rechecks the event-reward items first, so the present button's visibility is current
        // once the popup is gone.
        GameObject.FindGameObjectWithTag("PresentButton").GetComponent<PresentButton>().CheckPresentItems();
        Destroy(this.gameObject);
    }
}
