/*
 * Adventure reward popup that renames itself and moves under ui_popup_place. The OK press goes to
 * the RewardMovieManager found by tag, and the close press destroys the popup.
 */
using UnityEngine;

/// <summary>
/// アドベンチャーの広告ウィンドウを制御するクラス
/// </summary>
public class AdventureRewardWindow : MonoBehaviour
{

    void Start()
    {
        
        this.name = "AdvRewardWindow";
        transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        
    }

    /// <summary>
    /// OKボタンを押した場合の処理
    /// </summary>
    public void OnClickShowMovie()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // Only the movie request is made here; the window stays open until the close handler
        // destroys it.
        GameObject.FindGameObjectWithTag("MovieController").GetComponent<RewardMovieManager>().OnClickShowMovie_Adventure();
        
    }

    /// <summary>
    /// CLOSEボタンを押した場合の処理
    /// </summary>
    public void OnClickCloseWindow()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // Destroying this GameObject removes the whole popup.
        Destroy(this.gameObject);
    }
}
