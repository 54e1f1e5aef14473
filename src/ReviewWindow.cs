using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ReviewWindow : MonoBehaviour
{

    private GameData gamedata;

    private bool nowReviewFlg;

    void Awake()
    {
        this.name = "ReviewWindow";
        transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        gamedata = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ReviewWindow");
        }
    }

    public void SelectNowReview()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        string path = string.Empty;
#if UNITY_ANDROID
        path = Constant.REVIEW_URL_ANDROID;
#elif UNITY_IOS
		path = Constant.REVIEW_URL_IOS;
#endif
        Application.OpenURL(path);
        transform.Find("btnNowReview").GetComponent<Button>().enabled = false;

        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("GoReviewSite");
        }
        StartCoroutine("AddReviewCrystal");
    }

    IEnumerator AddReviewCrystal()
    {
        if (nowReviewFlg == false)
        {
            nowReviewFlg = true;

            yield return new WaitForSeconds(0.3f);

            gamedata.crystal += 5;
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN);
            
            yield return new WaitForSeconds(1);

            //staticなので保存を呼ばなくてもデータ持ち越し可能だが、念のため
            gamedata.systemData.SetReviewFlg(true);

            FadeReviewButton();

            gamedata.SaveAllData();

            Destroy(this.gameObject);
        }
    }

    public void SelectAfterReview()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Destroy(this.gameObject);
    }

    public void SelectNoReview()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        gamedata.systemData.SetReviewFlg(true);
        FadeReviewButton();
        gamedata.SaveAllData();
        Destroy(this.gameObject);
    }

    private void FadeReviewButton()
    {
       GameObject.Find("ReviewInfo").SetActive(false);
    }
}
