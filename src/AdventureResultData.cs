using UnityEngine;
using System.Collections;

//アドベンチャーの結果を格納する
/// <summary>
/// AdventureResultData クラス.
/// アドベンチャーの結果を格納する.
/// </summary>
public class AdventureResultData : MonoBehaviour {

	/// <summary>
	/// 戦闘勝利時の増減(クレバー討伐)
	/// </summary>
	private const int ENEMY_WIN_MHUNT_STATUS = 20;

	/// <summary>
	/// 戦闘勝利時の増減(クレバー雑魚)
	/// </summary>
    private const int ENEMY_WIN_MHUNT_GOLD = 20;

	/// <summary>
	/// 戦闘勝利時の増減(スカルプ雑魚)
	/// </summary>
    private const int ENEMY_WIN_THUNT_STATUS = 5;

	/// <summary>
	/// 戦闘勝利時の増減(スカルプ雑魚)
	/// </summary>
    private const int ENEMY_WIN_THUNT_GOLD = 100;

	/// <summary>
	/// 戦闘勝利(ボス)時の増減(クレバー討伐)
	/// </summary>
    private const int BOSS_WIN_MHUNT_STATUS = 40;

	/// <summary>
	/// 戦闘勝利(ボス)時の増減(クレバー討伐)
	/// </summary>
    private const int BOSS_WIN_MHUNT_GOLD = 100;

	/// <summary>
	/// 戦闘勝利(ボス)時の増減(スカルプ討伐)
	/// </summary>
    private const int BOSS_WIN_THUNT_STATUS = 10;

	/// <summary>
	/// 戦闘勝利(ボス)時の増減(スカルプ討伐)
	/// </summary>
    private const int BOSS_WIN_THUNT_GOLD = 300;

	/// <summary>
	/// 宝箱時の増減(クレバー討伐)
	/// </summary>
    private const int TREASURE_MHUNT_STATUS = 10;

	/// <summary>
	/// 宝箱時の増減(スカルプ討伐)
	/// </summary>
    private const int TREASURE_THUNT_STATUS = 3;

	/// <summary>
	/// 宝箱(ゴールド)時の増減(クレバー討伐)
	/// </summary>
    private const int TREASURE_MHUNT_GOLD = 80;

	/// <summary>
	/// 宝箱(ゴールド)時の増減(スカルプ討伐)
	/// </summary>
    private const int TREASURE_THUNT_GOLD = 600;

	/// <summary>
	/// 戦闘敗北時の増減(疲れ+100)
	/// </summary>
    private const int LOSE_STATUS = 100;

	/// <summary>
	/// 宝箱(トラップ)時の増減(疲れ+100)
	/// </summary>
    private const int TRAP_STATUS = 100;

	/// <summary>
	/// ステータス変動
	/// </summary>
	public int changeStr; 		// 力の変動
	/// <summary>
	/// Only the stat matching recruitType grows. changeFat grows on losses and traps.
	/// </summary>
	public int changeInt;		// 知性の変動
	public int changeDex;		// 器用の変動
	public int changeApl;		// 美貌の変動
	public int changeMrl;		// 風紀の変動
	public int changeFat;		// 疲れの変動

	/// <summary>
	/// アドベンチャー結果
	/// </summary>
	public int battleCount;	// 戦闘回数
	public int win;				// 戦闘勝利数
	public int lose;			// 戦闘敗北数
	public int money;			// ゴールド増減
	public int chest;			// 宝箱を開けた回数

	/// <summary>
	/// 入手したアイテム
	/// </summary>
	public ArrayList items;	// アイテム取得リスト

	/// <summary>
	/// 女の子のステージ
	/// </summary>
	public int girlStage;

	/// <summary>
	/// アドベンチャーをするフィールド
	/// 0:クレバー討伐、1:スカルプ雑魚
	/// </summary>
	public int objectiveType; // 0:MonsterHunt, 1:TreasureHunt

	/// <summary>
	/// 女の子の属性
	/// 0:力属性、1:知性属性、2:器用属性、3;美貌属性、4:風紀属性
	/// </summary>
	public int recruitType;	// 力0 知性1 器用2 美貌3 風紀4

	/// <summary>
	/// アドベンチャーの結果初期化
	/// </summary>
	/// <param name="stage">女の子のステージ</param>
	/// <param name="objective">アドベンチャーをするフィールド 0:クレバー討伐、1:スカルプ雑魚</param>
	/// <param name="recruite">女の子の属性 0:力属性、1:知性属性、2:器用属性、3;美貌属性、4:風紀属性</param>
	public void SetupAdvResultData( int stage, int objective, int recruite)
	{
		// Every counter is reset and the item list replaced, so each adventure starts from zero.
		changeStr = 0;
		changeInt = 0;
		changeDex = 0;
		changeApl = 0;
		changeMrl = 0;
		changeFat = 0;

		battleCount = 0;
		win = 0;
		lose = 0;
		money = 0;
		chest = 0;

		items = new ArrayList();

		girlStage = stage;
		objectiveType = objective;
		recruitType = recruite;

	}

	/// <summary>
	/// 戦闘に勝利する
	/// </summary>
	public void BattleWin()
	{
		int status = 0;
		int money = 0;
		// Any objectiveType other than 0 uses the TreasureHunt values.
		if( objectiveType == 0 ){
			status = ENEMY_WIN_MHUNT_STATUS;
			money = ENEMY_WIN_MHUNT_GOLD;
		} else {
			status = ENEMY_WIN_THUNT_STATUS;
			money = ENEMY_WIN_THUNT_GOLD;
		}
		battleCount ++;
		win ++;
		AddChangeStatus( status );
		// this.money is needed because the local variable money hides the field.
		this.money += money;
	}

	/// <summary>
	/// ボス戦に勝利する
	/// </summary>
	public void BattleBossWin()
	{
		// For example, a boss win in MonsterHunt gives +40 to the recruited stat and +100 gold.
		int status = 0;
		int money = 0;
		if( objectiveType == 0 ){
			status = BOSS_WIN_MHUNT_STATUS;
			money = BOSS_WIN_MHUNT_GOLD;
		} else {
			status = BOSS_WIN_THUNT_STATUS;
			money = BOSS_WIN_THUNT_GOLD;
		}
		battleCount ++;
		win ++;
		AddChangeStatus( status );
		this.money += money;
	}
	
	/// <summary>
	/// 戦闘に負ける
	/// </summary>
	public void BattleLose()
	{
		battleCount ++;
		lose ++;
		// A loss gives only fatigue, 100 per loss, with no gold or stat gain.
		changeFat += LOSE_STATUS;
	}

	/// <summary>
	/// ゴールドの宝箱
	/// </summary>
	public void TreasureMoney()
	{
		int status = 0;
		int money = 0;
		if( objectiveType == 0 ){
			status = TREASURE_MHUNT_STATUS;
			money = TREASURE_MHUNT_GOLD;
		} else {
			status = TREASURE_THUNT_STATUS;
			money = TREASURE_THUNT_GOLD;
		}
		chest ++;
		// For example, in TreasureHunt a gold chest gives +3 to the recruited stat and +600 gold.
		AddChangeStatus( status );
		this.money += money;
	}

	/// <summary>
	/// アイテムの宝箱
	/// </summary>
	public void TreasureItem()
	{
		int status = 0;
		if( objectiveType == 0 ){
			status = TREASURE_MHUNT_STATUS;
		} else {
			status = TREASURE_THUNT_STATUS;
		}
		chest ++;
		AddChangeStatus( status );
		// The item depends on the girl's stage and on objectiveType.
		SaveData.MyItemData resultItem = GameObject.FindGameObjectWithTag ("GameData").GetComponent<ItemController> ().GetItemForAdventure (girlStage, objectiveType);
		items.Add (resultItem);
	}

	/// <summary>
	/// トラップの宝箱
	/// </summary>
	public void TreasureTrap()
	{
		chest ++;
		// A trap counts as an opened chest but only adds 100 fatigue.
		changeFat += TRAP_STATUS;
	}

	/// <summary>
	/// 変化したステータスを加える
	/// </summary>
	/// <param name="status">ステータス</param>
	private void AddChangeStatus(int status)
	{
		// A recruitType outside 0 to 4 matches no case, so the gain is dropped.
		switch (this.recruitType) {
		case 0:
			changeStr += status;
			break;
		case 1:
			changeInt += status;
			break;
		case 2:
			changeDex += status;
			break;
		case 3:
			changeApl += status;
			break;
		case 4:
			changeMrl += status;
			break;
		}
	}
}
