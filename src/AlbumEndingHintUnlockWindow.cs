/*
 * Confirms spending crystals to unlock one ending hint. The album sets the hint number through
 * InitWindow after creating the window. On Yes, the window either gives way to a
 * not-enough-crystals popup or deducts the cost, switches the matching ending button to show its
 * hint, saves, and swaps to the second button set so the result stays on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumEndingHintUnlockWindow : MonoBehaviour {

    GameData gameData;

    public GameObject notEnoughCrystalWindow;

    public Text lblText;
    public Text lblCrystalNum;
    //ボタンのスプライト変更用
    public GameObject crystalNumSet;
    public GameObject buttonSet1;
    public GameObject buttonSet2;

    private int hintNo;

    void Awake() {
        lblText.text = "解锁结局相关提示";
        this.name = "EndingHintUnlockWindow";
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
    }

    public void InitWindow(int no) {
        // Must be set before OnClickYes, which looks up the button object named "btnEnding_"
        // followed by this number.
        hintNo = no;
    }

    //必要クリスタル数を表示
    void Start() {
        lblCrystalNum.text = "x" + Constant.HINT_CRYSTAL;
    }

    //ヒントを解除する
    public void OnClickYes() {
        //クリスタルが足りなかったら失敗
        if (gameData.crystal < Constant.HINT_CRYSTAL) {
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
            Destroy(this.gameObject);
            //足りないとのウィンドウを出す
            GameObject.Instantiate(notEnoughCrystalWindow);
        }
        //クリスタルを消費し、解除フラグを立て、ヒント表示を出す
        else {
            SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT_CARD);
            // Save runs after both the deduction and ChangeHintON, so the saved data includes the
            // lower crystal count.
            gameData.crystal -= Constant.HINT_CRYSTAL;
            GameObject.Find("btnEnding_" + hintNo).GetComponent<AlbumButtonEnding>().ChangeHintON();
            gameData.Save();

            lblText.text = "解锁提示。";
            buttonSet1.SetActive(false);
            buttonSet2.SetActive(true);
        }

    }

    public void OnClickNo() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        Destroy(this.gameObject);
    }
}
