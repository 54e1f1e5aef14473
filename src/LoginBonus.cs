/*
 * Runs the seven-day login bonus stamp card. On start, ProcLoginBonus compares today with the date
 * stored in PlayerPrefs, grants the day's money or crystals at once, and records the new date and
 * count. ViewLoginBonusCard then shows earlier stamps, a delayed Invoke chain stamps today's card,
 * and LoginBonusFront opens to show the reward. If there is no new day, or the stored date lies in
 * the future, the window closes straight away.
 */
using UnityEngine;

public class LoginBonus : MonoBehaviour {
    GameData game;
    bool animationEndFlg;   // 演出が終わったか
    bool procFlg;           // 処理中判定

    // 固着記録の演出
    public GameObject[] loginBonus;
    public GameObject todayBonusWindowPref;
    /// <summary>
    /// Days 1 to 6 add money; the seventh value is added to crystals instead.
    /// </summary>
    int[] BONUS_NUM = { 500, 1000, 2000, 3000, 4000, 5000, 3 };

    // 表示された最終ボーナス番号
    int activeBonusNo;

    void Awake() {
        // LoginBonusFront finds this object by the name "LoginBonusSet" to close it, so the name
        // must stay.
        this.name = "LoginBonusSet";
        // Set_UIの子要素に入る
        this.transform.SetParent(GameObject.Find("Set_UI").transform, false);
    }

    void Start () {
        game = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        // ログインボーナスによる変数判定
        ProcLoginBonus();
	}

    /// <summary>
    /// ログインボーナスの処理
    /// </summary>
    private void ProcLoginBonus() {
        int lastYear = PlayerPrefs.GetInt("lastYear", 0);
        int lastMonth = PlayerPrefs.GetInt("lastMonth");
        int lastDay = PlayerPrefs.GetInt("lastDay");
        int lastWeek = PlayerPrefs.GetInt("lastWeek");
        // lastYear is 0 only when no login has been stored, so the first login starts at day 1.
        if(lastYear == 0) {
            // 初情報処理
            ViewLoginBonusCard(1);
            LoginBonus_1();
        } else {
            // 日付確認処理 0時になったら加算
            int today_y = System.DateTime.Now.Year;
            int today_m = System.DateTime.Now.Month;
            int today_d = System.DateTime.Now.Day;
            // DayOfWeek formatted with "d" gives its number, from 0 for Sunday through 6 for
            // Saturday.
            int today_w = System.Int32.Parse(System.DateTime.Now.DayOfWeek.ToString("d"));

            System.DateTime lastDateTime = new System.DateTime(lastYear, lastMonth, lastDay);
            // 最終ログイン日が進んでいる場合は、処理を行わずに抜ける。
            if (System.DateTime.Now < lastDateTime) {
                this.DestroyBonusWindow();
                return;
            }

            // Any difference in year, month or day counts as a new day; the same date falls to the
            // else branch, which closes the window.
            if (lastDay != today_d || lastMonth != today_m || lastYear != today_y) {

                System.DateTime dt1 = new System.DateTime(lastYear, lastMonth, lastDay, 0, 0, 0);
                System.DateTime dt2 = new System.DateTime(today_y, today_m, today_d, 0, 0, 0);
                System.TimeSpan ts = dt2.Subtract(dt1);
                // Both dates are taken at midnight, so the gap counts whole calendar days. For
                // example, a last login on the 1st and today on the 8th gives 7, which restarts at
                // day 1.
                if ((int)ts.TotalDays >= 7) {
                    // 7日以上ログインしていない場合は、ボーナス値をリセット
                    ViewLoginBonusCard(1);
                    LoginBonus_1();
                } else {
                    // リセット期間内
                    if (lastWeek == 0 || (today_w < lastWeek) && today_w != 0) {
                        // 週をまたいだ
                        ViewLoginBonusCard(1);
                        LoginBonus_1();
                    } else {
                        // 前日からの記録
                        int bonusCount = PlayerPrefs.GetInt("BonusCount");
                        // The next card is the stored count plus one. A stored 7 gives 8, which
                        // matches no case, so nothing is granted or shown.
                        switch (bonusCount + 1) {
                            case 2:
                            ViewLoginBonusCard(2);
                            LoginBonus_2();
                            break;
                            case 3:
                            ViewLoginBonusCard(3);
                            LoginBonus_3();
                            break;
                            case 4:
                            ViewLoginBonusCard(4);
                            LoginBonus_4();
                            break;
                            case 5:
                            ViewLoginBonusCard(5);
                            LoginBonus_5();
                            break;
                            case 6:
                            ViewLoginBonusCard(6);
                            LoginBonus_6();
                            break;
                            case 7:
                            ViewLoginBonusCard(7);
                            LoginBonus_7();
                            break;
                        }
                    }
                }
            } else {
                // 再度ログインした場合
                this.DestroyBonusWindow();
            }
        }
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public void DestroyBonusWindow() {
        // カメラのフェードイン演出
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().FadeStartFilter();
        // The camera fades back in before the card is removed; LoginBonusFront also calls this
        // when its close button is accepted.
        Destroy(this.gameObject);
    }

    /// <summary>
    /// ハンコ音を鳴らす
    /// </summary>
    private void SoundHanko() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SCH_HANKO);
    }
    /// <summary>
    /// スタンプアニメーションの開始まで
    /// </summary>
    /// <param name="bonusCount"></param>
    private void ViewLoginBonusCard(int bonusCount) {
        // 表示させた最終番号
        activeBonusNo = bonusCount;
        // 既存のスタンプを表示させる
        for (int i = 0; i < bonusCount - 1; i++) {
            // Earlier stamps appear at once without animation. For example, day 4 shows indexes 0
            // to 2 immediately, and index 3 is animated after 1.5 s.
            ActivedHanko(i);
        }
        Invoke("AnimationHanko", 1.5f);
    }

    /// <summary>
    /// 実際のハンコスタンプアニメーション
    /// </summary>
    private void AnimationHanko() {
        // activeBonusNo is 1-based while loginBonus is 0-based. The stamp sound follows 0.5 s
        // later and the reward board 2 s later, both called by name through Invoke, so these
        // method names must not change.
        GameObject todayBonus = loginBonus[activeBonusNo-1];
        Invoke("SoundHanko", 0.5f);
        todayBonus.SetActive(true);
        todayBonus.GetComponent<Animator>().SetTrigger("Active");
        Invoke("OpenTodayBoard", 2f);
    }

    /// <summary>
    /// ボーナスの詳細を表示する
    /// </summary>
    private void OpenTodayBoard() {
        GameObject setObj = Instantiate(todayBonusWindowPref);
        // This passes the 0-based day index, which LoginBonusFront uses to pick its sprite.
        setObj.GetComponent<LoginBonusFront>().SetToDayBonus(activeBonusNo - 1);
    }

    /// <summary>
    /// 表示する演出を変更する
    /// </summary>
    /// <param name="dayNo"></param>
    private void ActivedHanko(int dayNo) {
        GameObject animationHanko = loginBonus[dayNo];
        animationHanko.SetActive(true);
    }

    #region ログインボーナスの詳細処理
    public void LoginBonus_1() {
        game.money = game.money + BONUS_NUM[0];
        SetPlayerprefs(1);
    }

    public void LoginBonus_2() {
        game.money = game.money + BONUS_NUM[1];
        SetPlayerprefs(2);
    }

    public void LoginBonus_3() {
        game.money = game.money + BONUS_NUM[2];
        SetPlayerprefs(3);
    }

    public void LoginBonus_4() {
        game.money = game.money + BONUS_NUM[3];
        SetPlayerprefs(4);
    }

    public void LoginBonus_5() {
        game.money = game.money + BONUS_NUM[4];
        SetPlayerprefs(5);
    }

    public void LoginBonus_6() {
        game.money = game.money + BONUS_NUM[5];
        SetPlayerprefs(6);
    }

    public void LoginBonus_7() {
        game.crystal = game.crystal + BONUS_NUM[6];
        SetPlayerprefs(7);
    }

    /// <summary>
    /// 記録情報の登録
    /// </summary>
    /// <param name="bonusCount"></param>
    private void SetPlayerprefs(int bonusCount) {
        // Stores today's date, weekday number and the reached count, which ProcLoginBonus reads
        // next time, then saves all game data.
        PlayerPrefs.SetInt("lastYear", System.DateTime.Now.Year);
        PlayerPrefs.SetInt("lastMonth", System.DateTime.Now.Month);
        PlayerPrefs.SetInt("lastDay", System.DateTime.Now.Day);
        PlayerPrefs.SetInt("lastWeek", System.Int32.Parse(System.DateTime.Now.DayOfWeek.ToString("d")));
        PlayerPrefs.SetInt("BonusCount", bonusCount);
        game.SaveAllData();
    }

    #endregion
}
