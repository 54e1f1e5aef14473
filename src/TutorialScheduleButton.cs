/*
 * Tutorial version of a schedule button, driven by press and release calls. Holding it for
 * DETAIL_VIEW_TIME seconds shows ScheduleDetail under buttonList_baito. Releasing after that hides
 * the filter, the detail and schedule_icon_kajiya, then advances the TutorialManager. Releasing
 * sooner only resets the hold. DisableButton greys the button and turns both handlers into no-ops.
 */
using UnityEngine;
using UnityEngine.UI;

//チュートリアル中のスケジュールボタンを制御するクラス
public class TutorialScheduleButton : MonoBehaviour
{

    private ScheduleManager schedule;
    //詳細表示がONになるまでの時間
    private const float DETAIL_VIEW_TIME = 0.6f;
    private float timer;
    private bool longtapFlg;
    //詳細表示されたかどうか
    private bool detailFlg;
    //バイトボタン無効化用フラグ
    private bool disableFlg;

    //開始時に実行
    void Start()
    {
        
    }

    //スケジュールボタンを押した時に実行
    public void ButtonDown()
    {
        if (disableFlg == true)
        {
            return;
        }
        longtapFlg = true;
        // Restarting at zero means each press measures its own hold time.
        timer = 0f;
    }

    public void DisableButton()
    {
        disableFlg = true;
        GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f, 1);
        GetComponent<Button>().enabled = false;
    }
    //ボタンを離した時に実行
    public void ButtonUp()
    {
        if (disableFlg == true)
        {
            return;
        }
        // The tutorial advances only on a release that follows a completed long hold.
        if (detailFlg)
        {
            GameObject.Find("buttonList_baito").transform.Find("filter").gameObject.SetActive(false);
            GameObject.Find("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive(false);
            GameObject.Find("buttonList_baito").transform.Find("schedule_icon_kajiya").gameObject.SetActive(false);

            GameObject.Find("TutorialSet").GetComponent<TutorialManager>().NextTutorial();
        }
        longtapFlg = false;
        detailFlg = false;
    }

    private void Update()
    {
        if (detailFlg)
        {
            return;
        }
        if (longtapFlg == true)
        {
            timer += Time.deltaTime;
            // Example: at 60 fps the detail appears around the 36th frame of holding, since 36 ×
            // 1/60 ≈ 0.6.
            if (timer >= DETAIL_VIEW_TIME)
            {
                GameObject.Find("buttonList_baito").transform.Find("ScheduleDetail").gameObject.SetActive(true);
                detailFlg = true;
            }
        }
    }
}
