/*
 * Runs the tutorial overlay. Awake loads the text, one story per line. Start shows the story at
 * storyCount, so SetTutorialStoryCount has to run before Start. NextTutorial steps to the next
 * story. Once storyCount passes the last line, the tutorial clears tutoFlg_adv, saves and destroys
 * itself.
 */
using UnityEngine;

/// <summary>
/// チュートリアルの管理クラス（TutorialSet）
/// </summary>
public class TutorialManager : MonoBehaviour {

	//メッセージボックス
	public Typewriter messageBox;
	//バイトのスケジュールボタン（長押しのストーリーで表示）
	public GameObject buttonList_baito;

	//スケジュールボタンの長押しを待つストーリー
	const int SCHEDULE_STORY = 5;
	//冒険を待つストーリー（冒険の結果から28で再開）
	const int ADVENTURE_STORY = 27;

	string[] storyAry;
	int storyCount;

	void Awake () {
		//1行が1ストーリー、「,」でページ区切り
		storyAry = Resources.Load<TextAsset> ("TutorialText").text.Trim ().Split ('\n');
	}

	void Start () {
		ShowStory ();
	}

	/// <summary>
	/// 開始するストーリー（Startの前に呼ぶ）
	/// </summary>
	public void SetTutorialStoryCount(int count) {
		storyCount = count;
	}

	/// <summary>
	/// 次のストーリーへ
	/// </summary>
	public void NextTutorial() {
		storyCount++;
		ShowStory ();
	}

	/// <summary>
	/// 次のページへ
	/// </summary>
	public void NextStep() {
		// Only plays the page sound; turning the page happens elsewhere.
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT);
	}

	void ShowStory() {
		//最後のストーリーの後：チュートリアル終了
		if (storyCount >= storyAry.Length) {
			GameData gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
			gameData.saveData.tutoFlg_adv = false;
			gameData.Save ();
			Destroy (gameObject);
			return;
		}
		buttonList_baito.SetActive (storyCount == SCHEDULE_STORY);
		// The Trim strips a trailing carriage return left by splitting on '\n' only. The pages of
		// a story are then split on commas.
		messageBox.initMessage (storyAry [storyCount].Trim ().Split (','));
		//長押し・冒険を待つ間は文章の終わりで進めない
		if (storyCount == SCHEDULE_STORY || storyCount == ADVENTURE_STORY) {
			messageBox.StopTutoFlag ();
		} else {
			messageBox.InitTutoFlag ();
		}
		messageBox.StartMessage ();
	}
}
