/*
 * Types out a series of message pages one character at a time on the replay's message box.
 * initMessage stores the pages and rewinds to the first. StartMessage begins typing the current
 * page, and Update reveals characters on a timer. PushMsgBox either hurries the current page or
 * moves to the next; after the last page it asks the replay set, once, to show the ending name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AlbumEndingReplayTypeWriter : MonoBehaviour {

    //テキストにタイプライタ効果
    //クリックすると全体表示
    //クリックでメッセージボックスを開放

    public Text text;
    /// <summary>
    /// Seconds between revealed characters.
    /// </summary>
    public float stringTime;
    private string[] messageAry;
    private int part;
    private string allText;
    private float timer;
    private int i;
    private bool typewriteFlg;
    private bool arrowFlg;
    private bool endingFlg;

    void Awake() {
        typewriteFlg = false;
    }

    public void initMessage(string[] msgText) {
        messageAry = msgText;
        part = 0;
    }

    public void StartMessage() {
        allText = messageAry[part];
        text.text = string.Empty;
        i = 0;
        typewriteFlg = true;
        arrowFlg = false;
        // Stops the arrow blink from the previous page before typing starts again.
        iTween.Stop(this.gameObject);
    }

    void Update() {
        if (typewriteFlg) {
            //タイプ中のみカウント
            timer += Time.deltaTime;

            // One character appears per elapsed stringTime. The counter i runs from 0 up to the
            // page length, so a 3-character page takes four ticks (0, 1, 2, 3 characters) before i
            // passes the length.
            if (timer >= stringTime) {
                timer = 0.0f;
                text.text = allText.Substring(0, i);
                i++;
            }

            //文字を全て表示後
            if (i > allText.Length) {
                typewriteFlg = false;
                //矢印の点滅
                //allTextが全て表示された時の処理(矢印の点滅)
                Hashtable hashTable = new Hashtable();
                hashTable.Add("from", 0.0f);
                hashTable.Add("to", 1.0f);
                hashTable.Add("easetype", iTween.EaseType.linear);
                hashTable.Add("time", 1.0f);
                hashTable.Add("onupdate", "FadeArrow");
                hashTable.Add("looptype", iTween.LoopType.pingPong);
                // Ping-pong looping keeps FadeArrow receiving values between 0 and 1 until
                // StartMessage stops it.
                iTween.ValueTo(this.gameObject, hashTable);
            }
        }
    }

    void FadeArrow(float value) {
    }

    //文章を飛ばし、出力中なら一括表示。既に文章が出力された状態ならば次の文章を開始
    //最終行ならエンディング名を表示
    public void PushMsgBox() {
        if (typewriteFlg) {
            // Raising i to at least length minus 1 lets the next two ticks show all but the last
            // character and then the whole page, after which Update stops typing.
            i = System.Math.Max(i, allText.Length - 1);
            return;
        }
        arrowFlg = true;

        part++;
        if (part >= messageAry.Length) {
            // endingFlg keeps repeated clicks past the last page from calling ShowEndingName more
            // than once.
            if (!endingFlg) {
                endingFlg = true;
                GameObject.Find("AlbumEndingReplaySet").GetComponent<AlbumEndingReplay>().ShowEndingName();
            }
                
            return;
        }
        else {
            StartMessage();
        }

    }

}
