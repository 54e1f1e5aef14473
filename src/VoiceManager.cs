using UnityEngine;

public class VoiceManager : MonoBehaviour {
	private GameObject game;
	private GameData gameData;

	void Awake () {
		game = GameObject.FindGameObjectWithTag("GameData");

		gameData = game.GetComponent<GameData>();
	}

	/// <summary>
	/// 音声再生
	/// </summary>
	/// <param name="voiceType">Voice type.</param>
	/// voiceCount = 0 : 会話
	/// voiceCount = 1 : デート
	/// voiceCount = 2 : 告白 
	/// voiceCount = 3 : 一緒に寝る
	/// voiceCount = 4 : プレゼントロープレ
	/// <param name="probability">Probability.</param>
	public void PlayVoice(int voiceType,int probability){
		// Follows ENUM_VOICE's five-per-character layout, with step selecting the block. For
		// example, step 2 and voiceType 3 give 13.
		int audioNo = gameData.activeGirl.step * 5 + voiceType;
		// Gives 0 to 99, so a probability of 30 plays about 30% of the time, 0 never plays and 100
		// always plays.
		int rand = Random.Range(0,100);
		if(rand<probability){
			SoundManager.Instance.PlayVoice((SoundManager.ENUM_VOICE)audioNo);
		}
	}
}
