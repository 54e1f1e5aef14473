/*
 * Moves a small character sprite through walking, attacking, victory and defeat by swapping
 * sprites on charaImg and moving the object with iTween. Start loads the sprites once from
 * Resources, using the active girl's step. Callers set the state through ChangeStat, WalkChara,
 * StopChara, Victory and Lose. Update animates the walk and attack loops on timers, while victory
 * and defeat run their own coroutines. Each strike chains AttackAnimation, an iTween completion
 * call to Attack, and a tween back to the retreat position.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// イベントキャラの動的
/// </summary>
public class EventAction : MonoBehaviour
{
    /// <summary>
    /// Update handles only STOP, WALK and ATTACK; the other states leave the current sprite alone.
    /// STOP is the default value, so a new instance starts stopped.
    /// </summary>
    public enum STAT
    {
        STOP,
        WALK,
        ATTACK,
        DOWN,
        VICTORY,
        LOSE,
        TREASURE,
    }

    private const string MINI_CHARA_RESORCE_PATH = "MiniChara/Adventure/";

    private const string DASH = "_b_07";               // ダッシュ
    private const string ATTACK = "_b_15";           // アタック
    private const string VICTORY = "_b_01";             // 勝利
    private const string LOSE = "_b_02";                  // 負け

    /// <summary>
    /// Suffixes for the four walk frames; spriteWalk must have the same length because InitSprite
    /// indexes both with one counter.
    /// </summary>
    private readonly string[] WALK = new string[]    // 歩く
    {
        "_b_08",
        "_b_09",
        "_b_10",
        "_b_11"
    };

    /// <summary>
    /// 戦闘時キャラの位置
    /// </summary>
    private float[] attackCharaPosiX = new float[]
    {
        -100f,   // 戦闘終了時のキャラ
		-30f      // 戦闘開始時のキャラ
	};

    /// <summary>
    /// この位置から歩き始める
    /// </summary>
    private Vector2 startPosition = new Vector2(-103.2f, -44.2f);

    /// <summary>
    /// 歩きスピード計算
    /// </summary>
    private float attackTime = 1f;
    /// <summary>
    /// Seconds per walk frame, so one loop of four frames takes 0.8 seconds; attackTime gives one
    /// strike per second.
    /// </summary>
    private float walkTime = 0.2f;


    private float attackTimer;
    private float walkTimer;

    /// <summary>
    /// ステータス
    /// </summary>
    private STAT status;

    //---------------------------//

    /// <summary>
    /// キャラ立ち絵のイメージ
    /// </summary>
    public Image charaImg;

    /// <summary>
    /// ダッシュの時のSprite
    /// </summary>
    private Sprite spriteDash;

    /// <summary>
    /// 歩きのSpriteを格納した配列
    /// </summary>
    private Sprite[] spriteWalk = new Sprite[4];

    /// <summary>
    /// アタックの時のSprite
    /// </summary>
    private Sprite spriteAttack;

    /// <summary>
    /// ヤラレた時のSprite
    /// </summary>
    private Sprite spriteBack;

    /// <summary>
    /// 勝ちの時のSprite
    /// </summary>
    private Sprite spriteVictory;

    /// <summary>
    /// 負けの時のSprite
    /// </summary>
    private Sprite spriteLose;

    /// <summary>
    /// ゲームデータ
    /// </summary>
	private GameData gameData;

    // キャラ情報
    private string girlStep;
    /// <summary>
    /// Index of the walk frame on screen; it is advanced before use, so starting from 0 the first
    /// frame shown is index 1.
    /// </summary>
    private int walkflg;

    /// <summary>
    /// 攻撃エフェクト
    /// </summary>
    public GameObject effectPrefs;

    //---------------------------//
    // Use this for initialization
    void Start()
    {
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();

        InitSprite();
        walkTimer = 0;
    }

    /// <summary>
    /// 画像を読み込んで格納
    /// </summary>
    private void InitSprite()
    {
        // 選択しているキャラの情報 "01"
        girlStep = gameData.activeGirl.step.ToString("00");

        for (int i = 0; i < spriteWalk.Length; i++)
        {
            // With step 1 the key is "MiniChara/Adventure/01_b_08", because the step is formatted
            // as two digits.
            spriteWalk[i] = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + WALK[i]);
        }

        spriteDash = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + DASH);
        spriteAttack = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + ATTACK);
        // Loads the first walk frame's file, so spriteBack and spriteWalk[0] are the same image.
        spriteBack = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + WALK[0]);
        spriteVictory = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + VICTORY);
        spriteLose = Resources.Load<Sprite>(MINI_CHARA_RESORCE_PATH + girlStep + LOSE);
    }

	/// <summary>
	/// キャラのステータスを変更
	/// </summary>
	/// <param name="argStat"></param>
	public void ChangeStat(STAT argStat)
	{
		status = argStat;
	}

    // Update is called once per frame
    void Update()
    {

		// The timer counts from the start of each dash. A strike takes about 0.5 s (0.1 s dash,
		// 0.1 s wait, 0.1 s hit, 0.2 s return), so it ends before the next one-second trigger.
		if (status == STAT.ATTACK)
        {
            attackTimer += Time.deltaTime;

            //アタックアニメーション
            if (attackTimer >= attackTime)
            {
                attackTimer = 0;
                AttackAnimation();
            }
        }

        if (status == STAT.WALK)
        {
            walkTimer += Time.deltaTime;
            //歩きアニメーション
            if (walkTimer >= walkTime)
            {
                walkTimer = 0;
                walkflg++;

                if (walkflg >= spriteWalk.Length)
                {
                    walkflg = 0;
                }
                SetSprite(spriteWalk[walkflg]);
            }
        }

        // Set again every frame, so while stopped any sprite set elsewhere is replaced by the
        // second walk frame on the next frame.
        if (status == STAT.STOP)
        {
            SetSprite(spriteWalk[1]);
        }
    }

    /// <summary>
    /// 位置リセット時
    /// </summary>
    public void ResetPosition()
    {
        // Resets only position, sprite and timers; status and walkflg keep their values.
        transform.localPosition = startPosition;
        SetSprite(spriteWalk[0]);

        walkTimer = 0;
        attackTimer = 0;
    }

    /// <summary>
    /// 戦闘開始位置
    /// </summary>
    public void MoveStartPoint()
    {
        SetSprite(spriteBack);
        // Stops any dash or return tween still running, so it does not compete with the move to x
        // -100.
        iTween.Stop(gameObject);
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        hash.Add("time", 0.5f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// アタック開始位置
    /// </summary>
    private void AttackAnimation()
    {
        SetSprite(spriteDash);
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[1]);
        hash.Add("time", 0.1f);
        // When the 0.1 second dash to x -30 ends, iTween calls Attack by name, so renaming Attack
        // breaks the strike.
        hash.Add("oncompletetarget", gameObject);
        hash.Add("oncomplete", "Attack");
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// キャラストップ
    /// </summary>
    public void StopChara()
    {
        status = STAT.STOP;
    }

    /// <summary>
    /// 勝利モーション
    /// </summary>
    public void Victory()
    {
		status = STAT.VICTORY;
        iTween.Stop(gameObject);

        MoveStartPoint();
        attackTimer = 0;
        // StartCoroutine runs PauseVictory up to its first wait at once, so the victory sprite
        // replaces the retreat sprite from MoveStartPoint in the same call. Resetting attackTimer
        // makes a later attack wait a full second.
        StartCoroutine("PauseVictory");
    }

    /// <summary>
    /// 勝利モーション
    /// </summary>
    /// <returns></returns>
    IEnumerator PauseVictory()
    {
        SetSprite(spriteVictory);
        yield return new WaitForSeconds(1);

        Hashtable hash = new Hashtable();
        hash.Add("time", 0.2f);
        hash.Add("y", 14f);
        hash.Add("islocal", true);
        // Bounces only the image child between its current height and local y 14 every 0.2 seconds
        // until StopJump, leaving the parent's x tween alone.
        hash.Add("looptype", iTween.LoopType.pingPong);
        iTween.MoveTo(charaImg.gameObject, hash);
    }

    /// <summary>
    /// キャラは飛ばない
    /// </summary>
    public void StopJump()
    {
        iTween.Stop(charaImg.gameObject);
        // Keeps the child's x and sets y back to 0, wherever the bounce was stopped.
        charaImg.gameObject.transform.localPosition = new Vector2(charaImg.gameObject.transform.localPosition.x, 0);
    }

    /// <summary>
    /// キャラウォーキング
    /// </summary>
    public void WalkChara()
	{
		status = STAT.WALK;
	}

    /// <summary>
    /// 負けの時
    /// </summary>
    public void Lose()
    {
        status = STAT.LOSE;
        iTween.Stop(gameObject);

        MoveStartPoint();

        StartCoroutine("PauseLose");
    }

    /// <summary>
    /// 負けモーション
    /// </summary>
    /// <returns></returns>
    IEnumerator PauseLose()
    {
        SetSprite(spriteLose);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// 攻撃モーション
    /// </summary>
    IEnumerator Attack()
    {
        yield return new WaitForSeconds(0.1f);

        SetSprite(spriteAttack);

        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.ADV_ATTACK);

        //エフェクトをかける
        GameObject effect = (GameObject)Instantiate(effectPrefs, GameObject.Find("actionSet").transform, false);
        effect.transform.localScale = new Vector3(100, 100, 1);
        effect.transform.localPosition = new Vector2(0,-56);

        yield return new WaitForSeconds(0.1f);

        SetSprite(spriteBack);
        Hashtable hash = new Hashtable();
        hash.Add("x", attackCharaPosiX[0]);
        hash.Add("time", 0.2f);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("islocal", true);
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// スタートのポイントに戻る
    /// </summary>
    public void MoveStartPosition()
    {
        Hashtable hash = new Hashtable();
        hash.Add("x", startPosition.x);
        hash.Add("time", 2f);
        hash.Add("islocal", true);
        hash.Add("easetype", iTween.EaseType.linear);
        hash.Add("oncompletetarget", gameObject);
        // After two seconds walking back to x -103.2, StopChara sets STOP, and Update then holds
        // the second walk frame.
        hash.Add("oncomplete", "StopChara");
        iTween.MoveTo(gameObject, hash);
    }

    /// <summary>
    /// キャラを変更する
    /// </summary>
    /// <param name="sprite">Sprite.</param>
    private void SetSprite(Sprite sprite)
    {
        charaImg.sprite = sprite;
        // Resizes the image to each sprite's own pixel size, so frames of different sizes are not
        // stretched.
        charaImg.SetNativeSize();
    }
}
