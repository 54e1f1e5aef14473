/*
 * Runs a card-flip adventure as a small state machine held in step. StartAdventure prepares the
 * result data, deals a shuffled first set and calls NextStep, which lays the cards out and enables
 * clicks. Clicking a first-set card reveals its type and moves step to that type's second stage. A
 * click in the second stage applies the result, resets step to FIRST and calls NextStep after 2.5
 * seconds. When every first-set card has been opened, NextStep shows the result window instead of
 * dealing again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// AdventureProc クラス.
/// アドベンチャー(カードめくり)の進行.
/// </summary>
/// <description>
/// カードセット1(敵・強敵・宝箱・なし)を1枚ずつめくり、敵と宝箱はカードセット2で結果を決める.
/// カードセット1を全部めくると結果画面を出す.
/// </description>
public class AdventureProc : MonoBehaviour {

	/// <summary>
	/// アイテムの最大数(結果画面の表示枠)
	/// </summary>
	private const int MAX_ITEM = 3;

	/// <summary>
	/// カードセット1の絵・開始メッセージ・次のステップ(ADV_CARDSET_1_TYPE順)
	/// </summary>
	private static readonly string[] SET1_SPRITE = {
		Constant.ADV_CARDSPRITE_ENEMY, Constant.ADV_CARDSPRITE_BOSS, Constant.ADV_CARDSPRITE_TRESURE, Constant.ADV_CARDSPRITE_NONE
	};
	private static readonly string[] START_MESSAGE = {
		Constant.ADV_ACT_START_MESSAGE_ENEMY, Constant.ADV_ACT_START_MESSAGE_BOSS, Constant.ADV_ACT_START_MESSAGE_TREASURE, Constant.ADV_ACT_START_MESSAGE_NONE
	};
	/// <summary>
	/// Indexed by first-set card type. A none card maps back to FIRST, so the next NextStep deals
	/// no second set and simply redraws the first set.
	/// </summary>
	private static readonly Constant.ADV_STEP[] SET1_NEXT_STEP = {
		Constant.ADV_STEP.SECOND_BATTLE, Constant.ADV_STEP.SECOND_BOSS, Constant.ADV_STEP.SECOND_TREASURE, Constant.ADV_STEP.FIRST
	};

	/// <summary>
	/// カードセット2の絵(ADV_CARDSET_2_1_TYPE順、ADV_CARDSET_2_2_TYPE順)
	/// </summary>
	private static readonly string[] SET2_1_SPRITE = { Constant.ADV_CARDSPRITE_WIN, Constant.ADV_CARDSPRITE_LOSE };
	private static readonly string[] SET2_2_SPRITE = {
		Constant.ADV_CARDSPRITE_ITEM, Constant.ADV_CARDSPRITE_MONEY, Constant.ADV_CARDSPRITE_SCRAP, Constant.ADV_CARDSPRITE_TRAP
	};

	/// <summary>
	/// カード(ADV_CARDSET_COUNT枚)
	/// </summary>
	public Image[] cards;

	/// <summary>
	/// ミニキャラ
	/// </summary>
	public EventAction chara;

	/// <summary>
	/// エフェクト・結果画面のプレハブ
	/// </summary>
	public GameObject selectCardMsgPref;
	public GameObject startTextPref;
	public GameObject reverseEffectPref;
	public GameObject cardMoveEffectPref;
	public GameObject trapEffectPref;
	public GameObject resultWindowPref;

	private AdventureResultData resultData;
	private Constant.ADV_STEP step;
	/// <summary>
	/// Holds the type of each first-set card by position. opened marks flipped positions, and
	/// openCount counts them; NextStep compares openCount with ADV_CARDSET_COUNT to end the
	/// adventure.
	/// </summary>
	private int[] cardSet1;
	private bool[] opened;
	private int openCount;
	private int[] cardSet2;
	/// <summary>
	/// Set when cards are laid out and cleared by the first accepted click. Further clicks during
	/// effects or the 2.5 second delay are therefore ignored.
	/// </summary>
	private bool selectable;

	void Awake () {
		this.name = Constant.GO_ADV_PROC_WINDOW;
		resultData = GetComponent<AdventureResultData>();
	}

	/// <summary>
	/// アドベンチャー開始
	/// </summary>
	/// <param name="stage">女の子のステージ</param>
	/// <param name="objective">目的 0:モンスター討伐、1:宝探し</param>
	/// <param name="recruit">求人 0:力、1:知性、2:器用、3:美貌、4:風紀</param>
	public void StartAdventure(int stage, int objective, int recruit) {
		resultData.SetupAdvResultData(stage, objective, recruit);
		// The counts are given in type order (enemy, boss, treasure, none), so each card's value
		// is its index into SET1_SPRITE, START_MESSAGE and SET1_NEXT_STEP.
		cardSet1 = MakeCardSet(Constant.ADV_CARDSET_1_ENEMY_BASE, Constant.ADV_CARDSET_1_BOSS_BASE, Constant.ADV_CARDSET_1_TREASURE_BASE, Constant.ADV_CARDSET_1_NONE_BASE);
		opened = new bool[Constant.ADV_CARDSET_COUNT];
		step = Constant.ADV_STEP.FIRST;
		SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.ADVENTURE, true);
		NextStep();
	}

	/// <summary>
	/// 次のカードを並べる(全部めくったら結果画面)
	/// </summary>
	public void NextStep() {
		if (step == Constant.ADV_STEP.FIRST) {
			// Every first-set card is open, so the adventure ends here and no cards are laid out.
			if (openCount == Constant.ADV_CARDSET_COUNT) {
				Instantiate(resultWindowPref);
				return;
			}
			chara.StopJump();
			chara.ResetPosition();
			chara.WalkChara();
		} else if (step == Constant.ADV_STEP.SECOND_TREASURE) {
			// The 0 count deals no cards of the third type, so the treasure set holds only item,
			// money and trap cards.
			cardSet2 = MakeCardSet(Constant.ADV_CARDSET_2_2_ITEM_BASE, Constant.ADV_CARDSET_2_2_MONEY_BASE, 0, Constant.ADV_CARDSET_2_2_TRAP_BASE);
		} else {
			cardSet2 = MakeCardSet(Constant.ADV_CARDSET_2_1_VICTORY_BASE, Constant.ADV_CARDSET_2_1_LOSE_BASE);
			chara.ChangeStat(EventAction.STAT.ATTACK);
		}
		for (int i = 0; i < cards.Length; i++) {
			// In FIRST, already opened cards keep their type's face. All other cards, including
			// the whole second set, show the back.
			SetCard(i, step == Constant.ADV_STEP.FIRST && opened[i] ? SET1_SPRITE[cardSet1[i]] : Constant.ADV_CARDSPRITE_BACK);
		}
		Instantiate(selectCardMsgPref);
		selectable = true;
	}

	/// <summary>
	/// カード押下時に実行
	/// </summary>
	/// <param name="no">カード番号</param>
	public void OnClickCard(int no) {
		// Rejects clicks while cards are not selectable, and clicks on first-set cards already
		// opened.
		if (!selectable || (step == Constant.ADV_STEP.FIRST && opened[no])) {
			return;
		}
		selectable = false;
		Destroy(GameObject.Find("SelectCardMsg"));
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT_CARD);

		if (step == Constant.ADV_STEP.FIRST) {
			// カードセット1:何が出たかを表示し、AdvStartTextがNextStepを呼ぶ
			int type = cardSet1[no];
			opened[no] = true;
			openCount++;
			SetCard(no, SET1_SPRITE[type]);
			Instantiate(reverseEffectPref, cards[no].transform, false).GetComponentInChildren<ParticleSystem>().Play();
			Instantiate(startTextPref, transform, false).GetComponent<Text>().text = START_MESSAGE[type];
			chara.StopChara();
			step = SET1_NEXT_STEP[type];
			return;
		}

		// カードセット2:結果を反映する
		if (step == Constant.ADV_STEP.SECOND_TREASURE) {
			int type = cardSet2[no];
			// With MAX_ITEM (3) items already held, an item card becomes DUST. DUST matches no
			// case below, so nothing is added and only its card face changes.
			if (type == (int)Constant.ADV_CARDSET_2_2_TYPE.ITEM && resultData.items.Count >= MAX_ITEM) {
				type = (int)Constant.ADV_CARDSET_2_2_TYPE.DUST;
			}
			switch ((Constant.ADV_CARDSET_2_2_TYPE)type) {
			case Constant.ADV_CARDSET_2_2_TYPE.ITEM:
				resultData.TreasureItem();
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ITEM);
				break;
			case Constant.ADV_CARDSET_2_2_TYPE.MONEY:
				resultData.TreasureMoney();
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN);
				break;
			case Constant.ADV_CARDSET_2_2_TYPE.TRAP:
				resultData.TreasureTrap();
				SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_BAKUHA);
				Instantiate(trapEffectPref, transform, false);
				break;
			}
			SetCard(no, SET2_2_SPRITE[type]);
		} else if (cardSet2[no] == (int)Constant.ADV_CARDSET_2_1_TYPE.VICTORY) {
			if (step == Constant.ADV_STEP.SECOND_BOSS) {
				resultData.BattleBossWin();
			} else {
				resultData.BattleWin();
			}
			chara.Victory();
			SetCard(no, Constant.ADV_CARDSPRITE_WIN);
		} else {
			resultData.BattleLose();
			chara.Lose();
			SetCard(no, Constant.ADV_CARDSPRITE_LOSE);
		}
		Instantiate(cardMoveEffectPref, transform, false).GetComponent<CardMoveEffect>().MoveEffect(no);
		// Reset to FIRST before the delayed NextStep so that call lays out the first set again.
		step = Constant.ADV_STEP.FIRST;
		Invoke("NextStep", 2.5f);
	}

	/// <summary>
	/// 種類ごとの枚数でカードセットを作り、シャッフルする
	/// </summary>
	/// <param name="baseCounts">種類ごとの枚数(種類の順)</param>
	private int[] MakeCardSet(params int[] baseCounts) {
		// The array always has ADV_CARDSET_COUNT slots. If the counts add up to fewer, the
		// leftover slots stay 0, which is the first type. If they add up to more, index runs past
		// the end and throws.
		int[] set = new int[Constant.ADV_CARDSET_COUNT];
		int index = 0;
		for (int type = 0; type < baseCounts.Length; type++) {
			for (int i = 0; i < baseCounts[type]; i++) {
				set[index++] = type;
			}
		}
		// Fisher–Yates shuffle. The integer Random.Range excludes its upper bound, so i + 1 lets j
		// equal i. Example: counts (2, 1, 0, 1) on four slots give [0, 0, 1, 3] before the
		// shuffle.
		for (int i = set.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			int tmp = set[i];
			set[i] = set[j];
			set[j] = tmp;
		}
		return set;
	}

	/// <summary>
	/// カードの絵を変える
	/// </summary>
	private void SetCard(int no, string spriteName) {
		// The sprite is loaded by joining the card directory and the sprite name.
		cards[no].sprite = Resources.Load<Sprite>(Constant.ADV_CARDSPRITE_DIR + spriteName);
	}
}
