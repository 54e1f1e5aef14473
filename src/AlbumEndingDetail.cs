/*
 * Shows one unlocked ending in a popup. Awake parents it under the popup area. It receives its
 * ending number through SetEnding, and it can close itself or spawn a replay set that plays that
 * ending. SetEnding must run before ReplayEnding, because the replay uses the stored number.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumEndingDetail : MonoBehaviour {

    public Image spriteEnding;
    public Text title;
    public GameObject endingReplaySet;

    private int endingNo;

    void Awake() {
        this.name = Constant.GO_ALBUM_ENDING_WINDOW;
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("AlbumEndingDetail");
        }
    }

    //エンディングリストから、クリアしたエンディングを呼びだし表示
    public void SetEnding(int no) {
        // Ending numbers are padded to two digits, so ending 7 loads the sprite path that ends in
        // "07".
        Sprite _img = Resources.Load<Sprite>(Constant.ALBUM_FILE_ENDING + no.ToString("00"));
        spriteEnding.sprite = _img;
        title.text = Constant.ENDING_NAME[no];
        Resources.UnloadAsset(_img);
        endingNo = no;
    }

    //windowを消す
    public void CloseAlbumDetail() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Destroy(this.gameObject);
    }

    //エンディングリプレイ開始
    //床：エンディング最初の背景を表示
    //ウィンドウ：１文目を表示。ウィンドウをクリックで次へ
    //以下繰り返し
    public void ReplayEnding() {
        GameObject targetSet = GameObject.Instantiate(endingReplaySet); 
        // Passing "娘" makes the replay replace its "[娘]" placeholder with that same word rather
        // than with a girl's name.
        targetSet.GetComponent<AlbumEndingReplay>().ReplayEnding(endingNo, "娘");

    }
}
