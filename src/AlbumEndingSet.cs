/*
 * Builds the paged ending album. Each page change clears the button holder, toggles the previous
 * and next arrows, and creates either one large centred button or five buttons, each given its
 * ending serial. Start also shows the percentage of unlocked endings. SelectEndingButton opens the
 * detail window and passes it the ending number by message.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumEndingSet : MonoBehaviour {

    GameObject game;
    GameData gameData;

    private int page;

    //ページ切り替え、エンディング選択
    public GameObject albEndingButon;
    public GameObject btnPrev;
    public GameObject btnNext;
    public GameObject endingDetailWindow;
    public Text lblComp;

    Vector2 POSITION_BUTTON_ONE = new Vector2(0.0f, 50.0f);
    /// <summary>
    /// Index 0 uses the same centre spot as single pages. Indices 1 to 4 form a two-by-two grid,
    /// with columns at x = -145 and 145 and rows at y = 125 and -40.
    /// </summary>
    Vector2[] POSITION_BUTTON_FIVE = new Vector2[5] {
        new Vector2(0.0f, 50.0f),
        new Vector2(-145.0f, 125.0f),
        new Vector2(-145.0f, -40.0f),
        new Vector2(145.0f, 125.0f),
        new Vector2(145.0f, -40.0f)
    };
    Vector2 SCALE_BASE = new Vector2(1.0f, 1.0f);

    void Awake() {
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        this.transform.SetParent(GameObject.Find("SetBase").transform, false);
        //safari対策。互換性処理に問題がある。自動実行されない
        lblComp.text = "0";
        page = 0;
    }

    void Start() {
        MakeEndingPage();
        int cnt = 0;
        for (int i = 0; i < gameData.unlockEndingData.Length; i++) {
            if (gameData.unlockEndingData[i]) cnt++;
        }
        // The result is rounded up, so 5 of 24 unlocked (20.83) shows as 21.
        lblComp.text = Mathf.CeilToInt(((float)cnt / gameData.unlockEndingData.Length) * 100).ToString();
    }

    public void SelectPrevButton() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        page--;
        MakeEndingPage();
    }

    public void SelectNextButton() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        page++;
        MakeEndingPage();
    }

    //Pageごとのアルバムを作成
    void MakeEndingPage() {
        Transform targetTransform;

        //前回リストを削除
        foreach (Transform child in GameObject.Find("endingBtnBase").transform) {
            // Destroy is deferred to the end of the frame, so the old buttons briefly sit beside
            // the new ones under the same parent.
            Destroy(child.gameObject);
        }

        //戻るボタンをPage1で除去
        if (page == 0) {
            btnPrev.SetActive(false);
        }
        else {
            btnPrev.SetActive(true);
        }

        //進むボタンをPage最終で除去
        if (page == Constant.ALB_MAX_ENDING_PAGE) {
            btnNext.SetActive(false);
        }
        else {
            btnNext.SetActive(true);
        }
        //メリバは常に1ページに大きく表示
        //honeymoonは常に1ページに大きく表示
        //True告白は常に1ページに大きく表示 ページ数変化 ページ:0, 4, 5, 7, 
        if (page == 0 || page == 4 || page == 5 || page == 7) {
            // Pages 0, 4, 5 and 7 hold one ending each, mapped below to serials 0, 16, 17 and 23.
            targetTransform = GameObject.Find("endingBtnBase").transform;
            GameObject btn = (GameObject)Instantiate(albEndingButon, targetTransform, false);
            btn.transform.localPosition = POSITION_BUTTON_ONE;
            int btnSerial = 0;

            switch (page) {
                case 0:
                    btnSerial = 0;
                    break;
                case 4:
                    btnSerial = 16;
                    break;
                case 5:
                    btnSerial = 17;
                    break;
                case 7:
                    btnSerial = 23;
                    break;
            }
            btn.GetComponent<AlbumButtonEnding>().InitButton(btnSerial);
        }
        else {
            //エンディングボタン作成
            for (int i = 0; i < 5; i++) {
                targetTransform = GameObject.Find("endingBtnBase").transform;
                GameObject btn = (GameObject)Instantiate(albEndingButon, targetTransform, false);
                btn.transform.localPosition = POSITION_BUTTON_FIVE[i];
                int btnSerial = 0;

                // Page 6 holds serials 18 to 22. Pages 1 to 3 start at (page-1)*5+1, so page 2
                // gives serials 6 to 10.
                if (page == 6) {
                    btnSerial = 18 + i;
                }
                else {
                    btnSerial = (page - 1) * 5 + (i + 1);
                }
                btn.GetComponent<AlbumButtonEnding>().InitButton(btnSerial);
            }
        }
    }

    //エンディングボタンをタッチで詳細ウィンドウ表示
    public void SelectEndingButton(int endingNo) {
        GameObject targetWindow = (GameObject)Instantiate(endingDetailWindow);
        // SetEnding is delivered by message to the new window, where AlbumEndingDetail receives
        // it.
        targetWindow.SendMessage("SetEnding", endingNo);
    }

}
