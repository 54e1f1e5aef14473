using UnityEngine;
using UnityEngine.UI;

public class AlbumDebug : MonoBehaviour {

	private GameData gameData;
	private GameManager gameManager;

	// Use this for initialization
	void Start() {
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}

	// 押したらフラグオン
	public void PushDebug() {
		// Bounds are fixed at STAGE_NUM by STAGE_TYPE rather than read from the array, so a smaller
		// unlockStageData would throw.
		for (int i = 0; i < Constant.STAGE_NUM; i++) {
			for (int j = 0; j < Constant.STAGE_TYPE; j++) {
				gameData.unlockStageData[i, j] = true;
			}
		}
		// Marks every item as collected and logs each index it sets.
		for (int i = 0; i < gameData.itemCompAry.Length; i++) {
			Debug.Log(i);
			gameData.itemCompAry[i] = true;
		}
		for (int i = 0; i < gameData.unlockEndingData.Length; i++) {
			gameData.unlockEndingData[i] = true;
		}
		for (int i = 0; i < gameData.costumeAry.Length; i++) {
			gameData.costumeAry[i] = true;
		}
		for (int i = 0; i < gameData.reformAry.Length; i++) {
			gameData.reformAry[i] = true;
		}
		// Plays the select sound as feedback once all flags are set.
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
	}
}
