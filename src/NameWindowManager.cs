/*
 * A confirmation window that reparents itself under Canvas and shows the text of the object named
 * nameInputField. OK stores that name in the GameData active girl and loads the main game scene;
 * cancel only destroys the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class NameWindowManager : MonoBehaviour {

    private NameMakingManager nameMaking;
    public Text nametxt;
    /// <summary>
    /// Read once in Start, so edits made to the input field after the window opens are not picked
    /// up.
    /// </summary>
    private string girlName = string.Empty;

	// Use this for initialization
	void Start () {
        //オブジェクトの名前を変更します。
        this.name = "NameWindow";
        //親オブジェクトを変更します。
        this.transform.SetParent(GameObject.Find("Canvas").transform,false);
        //親オブジェクトからコンポーネントを拾う
        nameMaking = GameObject.Find("Canvas").GetComponent<NameMakingManager>();

        //私から飛んできた名前を入れる
        girlName = GameObject.Find("nameInputField").GetComponent<InputField>().text;
        //表示させる
        nametxt.text = girlName;
	}
	//下のOKボタンを押した場合の処理
	public void PushNameWindowSubmit() {
        //おじょうさまの名前を入力させる
		GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ().activeGirl.name = this.girlName;
        //ゲームを始める
		Application.LoadLevel ("GameMain");

	}

	//下のキャンセルボタンを押した場合の処理
	public void PushNameWindowCancel() {
        //このウィンドウを削除
		Destroy (gameObject);
	}
}
