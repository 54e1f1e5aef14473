/*
 * Plays background music, sound effects and character voices through AudioSources it adds to its
 * own GameObject. One source handles music. Pools of 16 sources each serve effects and voices, and
 * a new clip takes the first idle source in its pool. Every frame, Update pushes the shared
 * SoundVolume mute and volume values onto all sources, while the play methods copy the stored
 * volumes from GameData into that SoundVolume. PlayerPrefs flags switch each category on or off:
 * music and effects default to on, voices to off.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	//Scene
	public enum ENUM_BGM{
		/// <summary>
		/// Each value is used directly as an index into BGM, so the clip array must be in this
		/// order.
		/// </summary>
		MAIN, 
		ADVENTURE,
		SCHEDULEPROC,
		BATTLE,
		TITLE,
		OPENING,
		ENDING,
		EVENT_INDOOR,
		EVENT_TOWN,
		EVENT_BATTLE,
		EVENT_DANCE,
		EVENT_PRE_ENDING,
		EVENT_FOREST,
		EVENT_KNIGHT,
		EVENT_BAR,
	}

	public enum ENUM_SE{
		/// <summary>
		/// Each value indexes SE directly, so the clip array must follow this order.
		/// </summary>
		SCH_PEN,	//將來希望
		SCH_HANKO,	//スケジュール印押下
		ADV_ATTACK,	//戦闘画面で攻撃
		BUTTON,
		SELECT_CARD,
		SELECT,
		ADV_BAKUHA,	//アドベンチャー画面爆発
		COIN,
		ITEM,
	}

	/// <summary>
	/// There are five clips per character, so a value's index is character number × 5 + line
	/// number. For example, chara2cv_3 is 2 × 5 + 3 = 13. The Voice clip array must follow this
	/// order.
	/// </summary>
	public enum ENUM_VOICE{
		//テストボイス(0番)
		chara0cv_0,
		chara0cv_1,
		chara0cv_2,
		chara0cv_3,
		chara0cv_4,
		//小学生(1番)
		chara1cv_0,
		chara1cv_1,
		chara1cv_2,
		chara1cv_3,
		chara1cv_4,
		//中学生(2番)
		chara2cv_0,
		chara2cv_1,
		chara2cv_2,
		chara2cv_3,
		chara2cv_4,
		//中学生メガネ(3番)
		chara3cv_0,
		chara3cv_1,
		chara3cv_2,
		chara3cv_3,
		chara3cv_4,
		//高校生(4番)
		chara4cv_0,
		chara4cv_1,
		chara4cv_2,
		chara4cv_3,
		chara4cv_4,
		//大学生(5番)
		chara5cv_0,
		chara5cv_1,
		chara5cv_2,
		chara5cv_3,
		chara5cv_4,
		//OL(6番)
		chara6cv_0,
		chara6cv_1,
		chara6cv_2,
		chara6cv_3,
		chara6cv_4,
		//OLメガネ(7番)
		chara7cv_0,
		chara7cv_1,
		chara7cv_2,
		chara7cv_3,
		chara7cv_4,
		//事務w(8番)
		chara8cv_0,
		chara8cv_1,
		chara8cv_2,
		chara8cv_3,
		chara8cv_4,
		//事務w眼鏡(9番)
		chara9cv_0,
		chara9cv_1,
		chara9cv_2,
		chara9cv_3,
		chara9cv_4,
		//アイドル(10番)
		chara10cv_0,
		chara10cv_1,
		chara10cv_2,
		chara10cv_3,
		chara10cv_4,
		//ファッションリーダー(11番)
		chara11cv_0,
		chara11cv_1,
		chara11cv_2,
		chara11cv_3,
		chara11cv_4,
		//芸能アイドル(12番)
		chara12cv_0,
		chara12cv_1,
		chara12cv_2,
		chara12cv_3,
		chara12cv_4,
		//プリンセス(13番)
		chara13cv_0,
		chara13cv_1,
		chara13cv_2,
		chara13cv_3,
		chara13cv_4,
		//女神(14番)
		chara14cv_0,
		chara14cv_1,
		chara14cv_2,
		chara14cv_3,
		chara14cv_4,
		//ラスボス女神(15番)
		chara15cv_0,
		chara15cv_1,
		chara15cv_2,
		chara15cv_3,
		chara15cv_4,
	}

	//インスタンス
	protected static SoundManager instance;

	//BGM用Audio
	private AudioSource BGMsource;
	//SE用Audio
	private AudioSource[] SEsources = new AudioSource[16];
	//Voice用Audio
	private AudioSource[] VoiceSources = new AudioSource[16];
	//音楽データ
	public AudioClip[] BGM;
	public AudioClip[] SE;
	public AudioClip[] Voice;
	//音量
	public SoundVolume volume = new SoundVolume();

	/// <summary>
	/// Source of the saved volumes that are copied into volume whenever a clip starts.
	/// </summary>
	GameData gameData;

	public static SoundManager Instance {
		get{
			if(instance == null){
				// Finds the first SoundManager in the scene on first access and logs an error if
				// there is none.
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if(instance == null){
					Debug.LogError("SoundManager Instance Error");
				}
			}
			return SoundManager.instance;
		}
	}

	//==============================================
	// 標準関数[Awake].
	//==============================================
	void Awake () {
		// The count includes this object itself, so more than one means another SoundManager
		// already exists and this copy removes itself.
		GameObject[] obj = GameObject.FindGameObjectsWithTag("SoundManager");

		// An object tagged GameData with a GameData component must exist before this Awake runs.
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

		if (obj.Length > 1) {
			// Destroy takes effect at the end of the frame, so the rest of Awake still adds
			// sources to this copy.
			Destroy (gameObject);
		}else{
			DontDestroyOnLoad (gameObject);	//サウンドは常につけておきたい
		}
		//BGM用Sourceを作る
		BGMsource =  gameObject.AddComponent<AudioSource>();
		BGMsource.loop = true;
		//SE用Sourceを作る
		for(int i = 0;i < SEsources.Length;i++){
			SEsources[i] =  gameObject.AddComponent<AudioSource>();
		}
		//Voice用Sourceを作る
		for(int i = 0;i < VoiceSources.Length;i++){
			VoiceSources[i] =  gameObject.AddComponent<AudioSource>();
		}
	}

	//==============================================
	// 標準関数[Update].
	//==============================================
	void Update () {
		// Runs every frame, so a change to volume reaches every source on the next frame without
		// touching the sources directly.
		BGMsource.mute = volume.Mute;
		foreach (AudioSource source in SEsources) {
			source.mute = volume.Mute;
		}
		foreach (AudioSource source in VoiceSources) {
			source.mute = volume.Mute;
		}

		//音量を更新
		BGMsource.volume = volume.BGM;
		foreach(AudioSource source in SEsources){
			source.volume = volume.SE;
		}
		foreach(AudioSource source in VoiceSources){
			source.volume = volume.Voice;
		}
	}

	//==============================================
	// BGM再生
	//==============================================
	public void PlayBGM (ENUM_BGM bgmNo,bool loopFlg = true) {
		int tmpNo = (int)bgmNo;

		//BGM用フラグ
		if(PlayerPrefs.GetInt("pokega_sound_flg", 1) == 1){
			if(0>tmpNo || BGM.Length<=tmpNo){
				return;
			}
			//同じなら何もしない
			if(BGMsource.clip == BGM[tmpNo] && volume.BGM == gameData.volumeBgm){
				return;
			}
			//ループ再生か
			BGMsource.loop = loopFlg;
			//保存しておいた音量を入れておく
			volume.BGM = gameData.volumeBgm;
			//BGMを入れ替え
			BGMsource.Stop();
			BGMsource.clip = BGM[tmpNo];
			BGMsource.Play();
		}
	}

	//==============================================
	// BGM停止
	//==============================================
	public void StopBGM(){
		//音を停止
		BGMsource.Stop();
		// Clearing the clip lets a later PlayBGM with the same track start it again instead of
		// being skipped.
		BGMsource.clip = null;
	}

	//==============================================
	// SE再生
	//==============================================
	public void PlaySE(ENUM_SE seNo){
		//enumを変換
		int tmpNo = (int)seNo;
		if(PlayerPrefs.GetInt("pokega_se_flg", 1) == 1){
			//配列へのアクセスが正しいかを確かめる
			if(0>tmpNo || SE.Length<=tmpNo){
				return;
			}
			//sourceの空いている場所を検索
			foreach(AudioSource source in SEsources){
				//空いていればそこに新しいクリップを入れて再生
				if(!source.isPlaying){
					//音声を変更
					source.clip = SE[tmpNo];
					//保存しておいた値を入れておく
					volume.SE = gameData.volumeSe;
					//再生
					source.Play();
					// Returns after the first idle source. If all 16 are playing, the loop ends
					// and this effect is not played.
					return;
				}
			}
		}
	}

	//==============================================
	// SE停止
	//==============================================
	public void StopSE(){
		foreach(AudioSource source in SEsources){
			//音を停止
			source.Stop();
			// Stops every effect source and empties it, so each one counts as idle for the next
			// PlaySE.
			source.clip = null;
		}
	}

	//==============================================
	// Voice再生
	//==============================================
	public void PlayVoice(ENUM_VOICE voiceNo){
		//enumを変換
		int tmpNo = (int)voiceNo;
		// This flag defaults to 0, so voices stay silent until the preference has been set to 1.
		if(PlayerPrefs.GetInt("pokega_voice_flg", 0) == 1){
			//配列へのアクセスが正しいかを確かめる
			if(0>tmpNo || Voice.Length<=tmpNo){
				return;
			}
			//sourceの空いている場所を検索
			foreach(AudioSource source in VoiceSources){
				//空いていればそこに新しいクリップを入れて再生
				if(!source.isPlaying){
					//音声を変更
					source.clip = Voice[tmpNo];
					//保存しておいた値を入れておく
					volume.Voice = gameData.volumeVoice;
					//再生
					source.Play();
					// Like effects, a voice is dropped when all 16 voice sources are busy.
					return;
				}
			}
		}
	}

	//==============================================
	// Voice停止
	//==============================================
	public void StopVoice(){
		foreach(AudioSource source in VoiceSources){
			//音を停止
			source.Stop();
			source.clip = null;
		}
	}
}
