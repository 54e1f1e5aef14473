/*
 * Plays back an ending as a popup. ReplayEnding loads the localized ending row, sets its
 * background, and hands the message pages, with the girl's name filled in, to the typewriter on
 * the message box. When the typewriter runs out of pages it calls ShowEndingName, which turns the
 * box into a fading-in ending title and then removes the set. Awake names the object
 * "AlbumEndingReplaySet" because the typewriter finds it by that name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlbumEndingReplay : MonoBehaviour {

    public EndingData endingData;
    public GameObject messageBox;
    public Image endingBg;

    Text endingNameTxt;
    string endingName;
    string targetGirlName;

    GameObject game;
    GameData gameData;
    LocalizeData localize;

    void Awake() {
        this.name = "AlbumEndingReplaySet";
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        localize = game.GetComponent<LocalizeData>();
    }

    public void ReplayEnding(int no, string name) {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogEvent("AlbumReplayEnding", Constant.ENDING_NAME[no]);
        }

        targetGirlName = name;

        //Windowのテキストと背景を最初のものに
        EndingData.Param p = endingData.sheets[localize.localType].list[no];
        // The sheet is chosen by the current localization type and the row by the ending number.
        endingBg.sprite = Resources.Load<Sprite>("Ending/" + p.ending_background);
        endingName = p.end_message;
        // Each comma marks a page break, so "A,B,C" becomes three pages shown one per click.
        string[] replayString = p.message.Split(',');

        // Every "[娘]" in every page is replaced by the given name; a page without the placeholder
        // is copied unchanged.
        replayString = ChangeGirlName(replayString);

        messageBox.GetComponent<AlbumEndingReplayTypeWriter>().initMessage(replayString);
        messageBox.GetComponent<AlbumEndingReplayTypeWriter>().StartMessage();

    }

    //エンディングの内容に応じて、文中の名前を[娘]から変更
    private string[] ChangeGirlName(string[] text) {
        string[] changedText = new string[text.Length];
        for (int i = 0; i < text.Length; i++) {
            //名前変更
            changedText[i] = text[i].Replace("[娘]", targetGirlName);
        }
        return changedText;
    }

    //最後にエンディング名を表示
    public void ShowEndingName() {
        //messageBoxのボタンとしての機能を止める
        messageBox.GetComponent<Button>().enabled = false;

        //メッセージボックスの子のオブジェクトを切り替え
        messageBox.transform.Find("message").gameObject.SetActive(false);
        messageBox.transform.Find("endText").gameObject.SetActive(true);

        // The message text is hidden and the end text shown in its place before the title is
        // written into it.
        endingNameTxt = messageBox.transform.Find("endText").gameObject.GetComponent<Text>();
        endingNameTxt.text = endingName;
        // iTween drives a value from 0 to 1 over one second, calls FadeInEndingName at each step,
        // and sends DestroyWindow to this object when done.
        Hashtable hashTable = new Hashtable();
        hashTable.Add("from", 0.0f);
        hashTable.Add("to", 1.0f);
        hashTable.Add("time", 1.0f);
        hashTable.Add("onupdate", "FadeInEndingName");
        hashTable.Add("oncompletetarget", this.gameObject);
        hashTable.Add("oncomplete", "DestroyWindow");
        hashTable.Add("easetype", iTween.EaseType.linear);
        iTween.ValueTo(this.gameObject, hashTable);
    }

    private void FadeInEndingName(float value) {
        // The title is drawn in black and only its alpha changes, so it goes from invisible to
        // fully opaque.
        endingNameTxt.GetComponent<Text>().color = new Color(0.0f, 0.0f, 0.0f, value);
    }

    //リプレイを終了し、Windowを消す
    private IEnumerator DestroyWindow() {
        // 1秒間待機
        yield return new WaitForSeconds(1.0f);
        // This runs one second after the fade ends, so the title stays fully visible for that long
        // before the set is removed.
        Destroy(this.gameObject);
    }
}
