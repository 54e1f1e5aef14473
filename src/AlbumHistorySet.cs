/*
 * Shows the family history album. It has a paged list of every girl in the save data, ten per page
 * split five and five across two containers. It also has a detail row for one selected girl with
 * her stage route, ending and year span, plus a frame marking that girl in the list. Two 1-based
 * cursors drive it: listPage for the list page and musumePage for the girl. Moving the girl cursor
 * moves the list to the page that holds her, and each change ends with MakeTargetList so the frame
 * follows. The selected girl's ending and name feed the replay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlbumHistorySet : MonoBehaviour {

    GameObject game;
    GameData gameData;

    /// <summary>
    /// Refers to the save data's girls list, read in order; element n is girl number n+1.
    /// </summary>
    ArrayList MUSUME_DATA_ARRY;

    const int MAX_LIST_INPAGE = 10;

    int maxListPage;
    int listPage;
    int musumePage;

    //履歴選択用
    public GameObject btnHistoryBack;
    public GameObject btnHistoryFoward;
    public GameObject btnMusumeBack;
    public GameObject btnMusumeFoward;

    public GameObject historyPlace1;
    public GameObject historyPlace2;
    public GameObject musumePlace;
    public GameObject endingPlace;
    public GameObject historyPlacePiece;
    public GameObject musumePlacePiece;
    public GameObject musumeEndingPiece;
    public Text historyBeforText;
    public Text historyAfterText;
    public Text musumeBeforText;
    public Text musumeAfterText;
    public Text charaName;
    string charaNameToEnding;
    int charaEndingNo;

    //現在表示しているキャラの選択肢番号を保持
    public SaveData.GirlsData activeHistoryGirl;

    //アルバムルートのエンドシーン
    public GameObject endingReviewPref;
    public GameObject statusWindowPref;

    void Awake() {
        this.name = Constant.GO_ALBUM_HISTORY_WINDOW;
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        MUSUME_DATA_ARRY = gameData.saveData.girlsArray;
        this.transform.SetParent(GameObject.Find("SetBase").transform, false);
    }

    void Start() {
        // With 23 girls this gives 3 pages. Both cursors start at the end, showing the last page
        // and the last girl.
        maxListPage = Mathf.CeilToInt(MUSUME_DATA_ARRY.Count / (float)MAX_LIST_INPAGE);
        listPage = maxListPage;
        musumePage = MUSUME_DATA_ARRY.Count;

        MakeHistoryList();
        MakeMusumeList();
        MakeTargetList();
    }

    //****** 履歴表示制御 ******//
    //リスト移動：小ページ方向 ＜
    public void TapHistoryBack() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        listPage--;
        // Wraps round, so going back from page 1 lands on the last page.
        if (listPage < 1) {
            listPage = maxListPage;
        }
        MakeHistoryList();
        MakeTargetList();
    }

    //リスト移動：大ページ方向 ＞
    public void TapHistoryFoward() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        listPage++;
        if (listPage > maxListPage) {
            listPage = 1;
        }
        MakeHistoryList();
        MakeTargetList();
    }

    //リスト移動：大ページ方向 ＜
    public void TapMusumeBack() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        //前回リストを削除
        foreach (Transform child in musumePlace.transform) {
            Destroy(child.gameObject);
        }

        musumePage--;
        if (musumePage < 1) {
            musumePage = MUSUME_DATA_ARRY.Count;
        }
        MakeMusumeList();
        
        // The list follows the girl. Girl 11 is on page ceil(11/10) = 2, so stepping back from 11
        // to 10 switches the list to page 1.
        if(Mathf.CeilToInt(musumePage / (float)MAX_LIST_INPAGE) != listPage) {
            listPage = Mathf.CeilToInt(musumePage / (float)MAX_LIST_INPAGE);
            if (listPage < 1) {
                listPage = maxListPage;
            }
            MakeHistoryList();
        }
        MakeTargetList();
        
    }

    //リスト移動：大ページ方向 ＞
    public void TapMusumeFoward() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        //前回リストを削除
        foreach (Transform child in musumePlace.transform) {
            Destroy(child.gameObject);
        }

        musumePage++;
        if (musumePage > MUSUME_DATA_ARRY.Count) {
            musumePage = 1;
        }
        // Here the list is rebuilt before the girl row, the reverse of TapMusumeBack; both orders
        // finish with MakeTargetList.
        if (Mathf.CeilToInt(musumePage / (float)MAX_LIST_INPAGE) != listPage) {
            listPage = Mathf.CeilToInt(musumePage / (float)MAX_LIST_INPAGE);
            if (listPage > maxListPage) {
                listPage = 1;
            }
            MakeHistoryList();
        }
        MakeMusumeList();
        MakeTargetList();
    }

    //娘を選択した場合の処理
    public void SelectMusume(int musumeNo) {
        // musumeNo is 1-based like musumePage. The list page does not change here, so the frame
        // appears only if this girl's row is already on the shown page.
        musumePage = musumeNo;
        MakeMusumeList();
        MakeTargetList();
    }

    void DestroyHistoryPlace() {
        //前回リストを削除
        // Hidden at once, so GameObject.Find in MakeTargetList sees the new rows of the same names.
        foreach (Transform child in historyPlace1.transform) {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }
        foreach (Transform child in historyPlace2.transform) {
            child.gameObject.SetActive(false);
            Destroy(child.gameObject);
        }
    }

    void DestoryMusumePlace() {
        //前回リストを削除
        foreach (Transform child in musumePlace.transform) {
            Destroy(child.gameObject);
        }
        //前回リストを削除
        foreach (Transform child in endingPlace.transform) {
            Destroy(child.gameObject);
        }
    }

    //children meで作る場合、Cloneが後から増えてくるのでBODYを別に用意
    void MakeHistoryList() {
        SaveData.GirlsData dataToRead;
        string name = string.Empty;
        int step = 0;

        //経歴開始・終了年の初期化
        int beginYear = 1300;
        // These values remain when the page has no rows.
        int endYear = 1300;

        DestroyHistoryPlace();

        for (int i = 0; i < MAX_LIST_INPAGE; i++) {
            // Page 2 covers indices 10 to 19.
            int dataNum = MAX_LIST_INPAGE * (listPage - 1) + i;
            if (dataNum >= MUSUME_DATA_ARRY.Count) {
                break;
            }

            dataToRead = (SaveData.GirlsData)MUSUME_DATA_ARRY[dataNum];

            name = dataToRead.name;
            step = dataToRead.step;

            GameObject targetListElement = (GameObject)Instantiate(historyPlacePiece);
            // Row names carry the zero-padded index, such as historyList_0012, which
            // MakeTargetList looks up.
            targetListElement.name = "historyList_" + (dataNum).ToString("0000");
            // The first five rows go into the first container and the rest into the second.
            if(i < 5) {
                targetListElement.transform.SetParent(historyPlace1.transform, false);
            }
            else {
                targetListElement.transform.SetParent(historyPlace2.transform, false);
            }
            // 背景セット
            targetListElement.transform.Find("charaBg")
                .GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + step);

            //名前を3文字に制限
            if (name.Length > 3) {
                // A name longer than three characters keeps its first three characters plus "...".
                name = name.Substring(0, 3) + "...";
            }
            targetListElement.transform.Find("name").GetComponent<Text>().text = name;

            //経歴リストの年代表示対応
            if(i == 0) {
                beginYear = dataToRead.birthYear;
                endYear = beginYear;
            }
            // After the loop, endYear holds the last row's end year. A zero end year falls back to
            // the first row's birth year, not this row's.
            endYear = dataToRead.endYear; ;

            if(endYear == 0) {
                endYear = beginYear;
            }
        }
        //ラインの上の経歴を作る
        historyBeforText.text = beginYear + "年";
        historyAfterText.text = endYear + "年";

    }

    //最初にListに選択したキャラを表示し、
    void MakeMusumeList() {
        // musumePage is 1-based, so girl 1 is element 0.
        activeHistoryGirl = (SaveData.GirlsData)MUSUME_DATA_ARRY[musumePage - 1];

        //短くするための変数Set
        int stepNum = activeHistoryGirl.step;
        int historyStage1 = activeHistoryGirl.stage_1;
        int historyStage2 = activeHistoryGirl.stage_2;
        int historyStage3 = activeHistoryGirl.stage_3;
        int ending = activeHistoryGirl.ending;

        //前回リストを削除
        DestoryMusumePlace();

        //娘の名前を表示
        charaName.text = activeHistoryGirl.name;
        //エンディングアルバム用に名前を保持
        charaNameToEnding = activeHistoryGirl.name;
        //エンディング番号を保持
        charaEndingNo = activeHistoryGirl.ending;

        //列の開始
        GameObject targetListElement = (GameObject)Instantiate(musumePlacePiece, musumePlace.transform, false);
        // The route begins with the stage-0 piece, placed before any chosen stages.
        targetListElement.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + 0);

        if (activeHistoryGirl.stage_1 != 0) {
            //始まりのルート
            GameObject targetListElement1 = (GameObject)Instantiate(musumePlacePiece, musumePlace.transform, false);
            targetListElement1.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + activeHistoryGirl.stage_1);
        }
        //二番目が存在すれば
        if (activeHistoryGirl.stage_2 != 0) {
            GameObject targetListElement1 = (GameObject)Instantiate(musumePlacePiece, musumePlace.transform, false);
            // Stage-2 sprites are offset by 5 and stage-3 sprites by 10, so stage_2 = 3 loads
            // stage sprite 8 and stage_3 = 3 loads 13. A stage of zero adds no piece.
            targetListElement1.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + (5 + activeHistoryGirl.stage_2));
        }
        //三番目があれば
        if (activeHistoryGirl.stage_3 != 0) {
            GameObject targetListElement2 = (GameObject)Instantiate(musumePlacePiece, musumePlace.transform, false);
            targetListElement2.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_STAGE_FILE + (10 + activeHistoryGirl.stage_3));
        }
        //エンディングnot99
        if (activeHistoryGirl.ending != 0 && activeHistoryGirl.ending != 99) {
            // Reached only when the ending is neither 0 nor 99. The piece goes into the ending
            // container, which DestoryMusumePlace also clears.
            GameObject targetListElement4 = (GameObject)Instantiate(musumeEndingPiece, endingPlace.transform, false);
            Debug.Log(Constant.ALBUM_ENDING_FILE + activeHistoryGirl.ending);
            targetListElement4.GetComponent<Image>().sprite = Resources.Load<Sprite>(Constant.ALBUM_ENDING_FILE + activeHistoryGirl.ending);
        }
        //ラインの上の経歴を作る
        musumeBeforText.text = activeHistoryGirl.birthYear + "年";
        // A zero end year is shown as the birth year, giving a one-year span.
        if (activeHistoryGirl.endYear == 0) {
            musumeAfterText.text = activeHistoryGirl.birthYear + "年";
        }
        else {
            musumeAfterText.text = activeHistoryGirl.endYear + "年";
        }
        
    }

    //選択した人をボタンに表示
    void MakeTargetList() {
        //見ている娘もわかるように
        foreach (Transform child in historyPlace1.transform) {
            // Every frame is switched off first, so only the selected girl's row ends up marked.
            child.Find("selectFrame").GetComponent<Image>().enabled = false;
        }
        foreach (Transform child in historyPlace2.transform) {
            child.Find("selectFrame").GetComponent<Image>().enabled = false;
        }

        // GameObject.Find only sees active objects; if the selected girl's row is not on the
        // current page, nothing is marked.
        if (GameObject.Find("historyList_" + (musumePage - 1).ToString("0000"))) {
            GameObject.Find("historyList_" + (musumePage - 1).ToString("0000")).transform.Find("selectFrame")
                .GetComponent<Image>().enabled = true;
        }
    }

    //開いていた人のステータスの表示：現在の能力や仲の良い人などの表示
    public void SelectOpenStatusWindow() {
        // Only creates the status window; nothing is passed to it here.
        GameObject targetWindow = (GameObject)GameObject.Instantiate(statusWindowPref);

    }

    public void StartEndingReplay() {
        GameObject replaySet = (GameObject)GameObject.Instantiate(endingReviewPref);
        // Replays the selected girl's ending with her name in place of "[娘]".
        replaySet.GetComponent<AlbumEndingReplay>().ReplayEnding(charaEndingNo, charaNameToEnding);

    }
}
