using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AlbumButtonEnding クラス.
/// エンディングボタン.
/// </summary>
public class AlbumButtonEnding : MonoBehaviour {

	private GameData gameData;


	/// <summary>
	/// 位置
	/// </summary>
	public Image imgButton;

	/// <summary>
	/// ヒントボタン位置
	/// </summary>
	public Image imgHint;

	/// <summary>
	/// ヒント位置のゲームオブジェクト
	/// </summary>
	public GameObject objHintButton;

	/// <summary>
	/// ヒント位置のスプライト
	/// </summary>
	public Sprite[] imgHintSprites;

	/// <summary>
	/// カードバック
	/// </summary>
	/// <description>
	/// 未読の際に表示する
	/// </description>
	public Sprite cardBackSprite;

	/// <summary>
	/// ヒント解放のウィンドウ
	/// </summary>
	public GameObject hintUnlockWindow;

	/// <summary>
	/// ヒントのウィンドウ
	/// </summary>
	public GameObject hintWindow;

	//ヒントボタンを押したかどう解放フラグ
	private bool unlockHint;

	//ボタンのナンバリング
	private int endingNo;

	/// <summary>
	/// オブジェクト(ゲーム開始直後)生成時実行
	/// </summary>
	void Awake()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
	}

	/// <summary>
	/// エンディングボタンを初期化する.
	/// </summary>
	/// <param name="no">ボタン位置</param>
	public void InitButton(int no){

		// The number in the name is parsed again by SelectThisButton, so the prefix must stay the
		// same.
		this.name = "btnEnding_" + no;
		endingNo = no;

		//ヒントが解放済であるか
		if (gameData.endingHint[endingNo]) {
			// The index must be within both endingHint and unlockEndingData.
			unlockHint = true;
		} else {
			unlockHint = false;
		}

		//エンディングを見ている時
		if (gameData.unlockEndingData[no]) {
			imgButton.sprite = Resources.Load<Sprite>( Constant.ALBUM_ENDING_FILE + no);
			this.GetComponent<Button>().enabled = true;
			// An ending already seen opens by button, so the hint lock is hidden.
			objHintButton.SetActive(false);
		} else {
			imgButton.sprite = cardBackSprite;
			this.GetComponent<Button>().enabled = false;
			// An unseen ending shows the card back and the button is off; only the hint lock can
			// be used.
			InitHintButton ();
		}
				
	}

	/// <summary>
	/// ヒントロック解除
	/// </summary>
	public void ChangeHintON(){

		unlockHint = true;
		// Sprite 1 means unlocked and sprite 0 means locked.
		imgHint.sprite = imgHintSprites [1];
		// Sets the flag in memory only. Saving is done elsewhere.
		gameData.endingHint[endingNo] = true;
	}

	/// <summary>
	/// ヒントボタン(錠前)の状態を初期化する.
	/// </summary>
	private void InitHintButton(){

		// 解放済
		if (unlockHint) {
			imgHint.sprite = imgHintSprites [1];
		}else {
			imgHint.sprite = imgHintSprites [0];
		}
	}

	/// <summary>
	/// ヒンボタン押下時に実行
	/// </summary>
	public void OnClickHint(){
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);

		//解放済であればヒントを表示
		if (unlockHint) {
			// A window that is already unlocked shows the hint. Otherwise the unlock window opens.
			GameObject hintObj = Instantiate (hintWindow);
			hintObj.GetComponent<HintWindow> ().InitWindow (endingNo);
		} 
		//未解放であれば解放確認のウィンドウを表示
		else {
			GameObject hintObj = Instantiate (hintUnlockWindow);
			hintObj.GetComponent<AlbumEndingHintUnlockWindow> ().InitWindow (endingNo);
		}
	}

	/// <summary>
	///選択中のボタンの処理
	/// </summary>
    public void SelectThisButton()
    {
		// The number comes from the name set in InitButton.
		int no = int.Parse( this.name.Replace("btnEnding_",string.Empty));
        // The message goes to the grandparent transform, which must handle SelectEndingButton.
        this.gameObject.transform.parent.parent.SendMessage("SelectEndingButton",no);
    }

}
