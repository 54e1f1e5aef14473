/*
 * Holds game-wide values as static fields and nested enums: server and download addresses,
 * resource path pieces, sound keys, window names, display text, and tuning numbers for jobs,
 * lessons, adventures and character sizes. The class has no methods, so nothing here runs, and
 * other code reads the members directly. Const members are compiled into their callers, while the
 * non-readonly statics get their values from static initializers and can still be reassigned at
 * runtime. Several arrays and enums form groups whose lengths or member orders agree, so changing
 * one member of a group calls for matching changes in the others.
 */
using UnityEngine;

/// <summary>
/// 定数定義クラス
/// </summary>
public class Constant : MonoBehaviour {
	
	#region データファイルのドメイン
	/// <summary>
	/// Static initializers run in textual order, so this must stay above the two time endpoints
	/// built from it; declared below them, they would concatenate a null and get only the path.
	/// </summary>
	public static string DATA_DOMAIN = "http://php.gamehost.example";
    public static string TIME_FROM_SERVER_URL = DATA_DOMAIN + "/PocketGirl/time.php";
    public static string DATE_TIME_FROM_SERVER_URL = DATA_DOMAIN + "/PocketGirl/date_time.php";
    #endregion

    #region Twitter投稿　つぶやき内容
    /// <summary>
    /// The numbered fragments carry their own spacing, and each rate label (MAIN2, MAIN4) is
    /// followed by a fragment holding only a percent sign, which leaves a gap for a number between
    /// each pair.
    /// </summary>
    public static string TWTSTRING_MAIN1 = "养育中 ";
	public static string TWTSTRING_MAIN2 = " 结局达成率 ";
	public static string TWTSTRING_MAIN3 = "% ";
	public static string TWTSTRING_MAIN4 = " 道具收集率 ";
	public static string TWTSTRING_MAIN5 = "% ";
	public static string TWTSTRING_MAIN = "我的女儿 ";
	public static string TWTSTRING_ALBUM1 = "我再养这么可爱的女儿喔♪大家一起来玩口袋少女吧！ ";
	public static string TWTSTRING2 = " #口袋少女 ";
	
	//Twitterリンク
	public static string TWITTER_URL_ANDROID = "";
	public static string TWITTER_URL_IOS = "";
	
	//レビューリンク
	public static string REVIEW_URL_ANDROID = "";
	public static string REVIEW_URL_IOS = "";
	#endregion

	//情報取得ファイル名
	public const string NEW_INFO_FILE_UNITY = "";
	public const string NEW_INFO_FILE_ANDROID = "";
	public const string NEW_INFO_FILE_IOS = "";

	//広告取得ファイル名
	public const string KOUKOKU_DESC_FILE_UNITY = "";
	public const string KOUKOKU_DESC_FILE_ANDROID = "";
	public const string KOUKOKU_DESC_FILE_IOS = "";

	//広告URL取得ファイル名
	public const string KOUKOKU_URL_FILE_UNITY = "";
	public const string KOUKOKU_URL_FILE_ANDROID = "";
	public const string KOUKOKU_URL_FILE_IOS = "";

	//タイトル画面新着情報
	public const string TITLE_NEW_INFO_UNITY = "";
	public const string TITLE_NEW_INFO_ANDROID = "";
	public const string TITLE_NEW_INFO_IOS = "";
	
	//タイトル画面新着URL
	public const string TITLE_NEW_URL_UNITY = "";
	public const string TITLE_NEW_URL_ANDROID = "";
	public const string TITLE_NEW_URL_IOS = "";
	
	// 各設定項目のSaveデータFlagName
	public const string BGM_FLG_NAME = "pokega_sound_flg";
	public const string SE_FLG_NAME = "pokega_se_flg";
	public const string VOICE_FLG_NAME = "pokega_voice_flg";

	/// <summary>
	/// Twelve labels whose month in parentheses runs 1 to 12 across indexes 0 to 11, so a one-based
	/// month m is looked up at m - 1, e.g. month 4 at index 3.
	/// </summary>
	public static string[] WORD_MONTH = {"白羊月(1月)", "金牛月(2月)", "双子月(3月)", "巨蟹月(4月)", "狮子月(5月)", "处女月(6月)", "天枰月(7月)", "天蝎月(8月)", "人马月(9月)", "摩羯月(10月)", "水瓶月(11月)", "双鱼月(12月)"};

	//能力値の最大値、最小値定数
	public static int MAX_STATUS           = 1000;
	/// <summary>
	/// Used as bounds, these give ability values a span of -999 to 1000, which is not symmetric
	/// around zero; DANGER_FATIGUE sits at 800, inside it.
	/// </summary>
	public static int MIN_STATUS           = -999;
	public static int DANGER_FATIGUE       = 800;

	//シーン数
	public static int STAGE_NUM            = 3;
	public static int STAGE_TYPE           = 5;
	/// <summary>
	/// Equals the 24 entries of ENDING_NAME, whose last entry is the bad ending, so adding an
	/// ending means changing both.
	/// </summary>
	public static int ENDING_NUM           = 24;
	public static int ITEM_ALL_COUNT       = 102;
	public static int ITEM_KAKIN_COUNT     = 5;

	//BGM
	public const string BGM_INDOOR        = "indoor";
	public const string BGM_TOWN          = "town";
	public const string BGM_CHURCH        = "church";
	public const string BGM_CASINO        = "casino";
	public const string BGM_HOME          = "home";
	public const string BGM_BATTLE        = "battle";
	public const string BGM_DANCE         = "dance";
	/// <summary>
	/// The value is "ending", not "pre_ending", so a search for this track's key must use the value
	/// rather than the field name.
	/// </summary>
	public const string BGM_PRE_ENDING    = "ending";
	public const string BGM_CASTLE        = "castle";
	public const string BGM_FOREST        = "forest";
	public const string BGM_KNIGHT        = "knight";
	public const string BGM_BAR           = "bar";
	public const string BGM_SEA           = "sea";

	//SE再生待ち時間
	public static float SOUND_WAIT         = 0.1f;

	//アイコン画像ファイル名
	public static string ICON_SCHEDULE_DIR = "ScheduleBtn/";

	//キャラ画像ファイル名
   public static string CHARA_DIR          = "Charactor/";
   /// <summary>
   /// Directory values end in a slash so a file stem can follow directly; e.g. CHARA_DIR +
   /// CHARA_GRAPHIC_FACE + "2" gives "Charactor/Face/face_2".
   /// </summary>
   public static string CHARA_GRAPHIC_NAME = "chara_";
   public static string CHARA_GRAPHIC_FACE = "Face/face_";

	//冒険カード画像ファイル名
   public static string ADV_CARDSPRITE_DIR   = "AdventureCard/";
   public static string ADV_CARDSPRITE_BACK  = "adventure_card_back";
   public static string ADV_CARDSPRITE_ENEMY = "adventure_card_enemy";
   public static string ADV_CARDSPRITE_BOSS  = "adventure_card_strongEnemy";
   public static string ADV_CARDSPRITE_TRESURE = "adventure_card_treasure";
   public static string ADV_CARDSPRITE_ITEM  = "adventure_card_item";
   public static string ADV_CARDSPRITE_LOSE  = "adventure_card_lose";
   public static string ADV_CARDSPRITE_MONEY = "adventure_card_money";
   public static string ADV_CARDSPRITE_SCRAP = "adventure_card_scrap";
   public static string ADV_CARDSPRITE_TRAP  = "adventure_card_trap";
   public static string ADV_CARDSPRITE_WIN   = "adventure_card_win";
   public static string ADV_CARDSPRITE_NONE  = "adventure_card_none";

	//キャラ用プレハブファイル名
   public static string CHARA_PREFAB = "Prefabs/Chara/";

  //エンディングファイル名
   public static string ENDING_GRAPHIC_DIR = "Ending/";
   public static string ENDING_GRAPHIC_NAME = "ending_";

  //ギャラリー表示用ファイル名
   public static string ALBUM_STAGE_FILE = "AlbumStage/album_stage_";
   public static string ALBUM_ENDING_FILE = "AlbumEnding/album_photo_ed";
   public static string ALBUM_FILE_SILHOUET = "_s";
   public static string ALBUM_FILE_ENDING = "Ending/ED_";
   public static string ALBUM_FILE_HISTORY_CHARA = "AlbumHistory/album_History_popup_chara";
   public static string ICON_ITEM_DIR = "ItemIcon/";
   /// <summary>
   /// At 10 per page, the 102 items of ITEM_ALL_COUNT fill 10 full pages plus a last page holding
   /// 2.
   /// </summary>
   public static int PAGE_ITEM_NUM  = 10;

	//言語設定
	public static int LOCALIZE_JA    = 0;
	public static int LOCALIZE_EN    = 0;

	//プレイシーンウィンドウファイル名
   public static string GO_MAIN_SCHEDULE_WINDOW = "ScheduleWindow";
   /// <summary>
   /// Window names are plain strings, and name lookups such as the GameObject.Find calls in
   /// NCMBClass match the exact string, so a renamed window has to be renamed wherever its name is
   /// compared.
   /// </summary>
   public static string GO_MAIN_STATUS_WINDOW = "StatusWindow";
   public static string GO_MAIN_ALBUM_WINDOW = "AlbumWindow";
   public static string GO_MAIN_OPTION_WINDOW = "OptionWindow";
   public static string GO_MAIN_ADVENTURE_WINDOW = "AdventureWindow";
   public static string GO_MAIN_ITEM_WINDOW   = "ItemWindow";
   public static string GO_MAIN_SHOP_WINDOW   = "ShopWindow";
   public static string GO_MAIN_KAKINSHOP_WINDOW = "KakinShopWindow";
   public static string GO_MAIN_KAKINSELECT_WINDOW    = "KakinSelectWindow";
   public static string GO_MAIN_KAKINREFORM_WINDOW    = "KakinReformWindow";
   public static string GO_MAIN_KAKINCLOTHES_WINDOW    = "KakinClothesWindow";

	public static string GO_SCHEDULE_DETAIL_WINDOW = "ScheduleDetailWindow";
	public static string GO_SCHEDULE_ALART_WINDOW = "ScheduleSubmitAlert";
	public static string GO_ALBUM_DETAIL_WINDOW = "AlbumDetailWindow";
	public static string GO_ALBUM_ENDING_WINDOW = "AlbumEndingDetailWindow";
	public static string GO_ALBUM_ITEM_WINDOW = "AlbumItemDetailWindow";
	public static string GO_ALBUM_HISTORY_WINDOW = "AlbumHistoryWindow";
	public static string GO_ADV_PROC_WINDOW = "AdventureProcWindow";
	public static string GO_MAIN_CRYSTALSHOP = "CrystalShopWindow";
	
	/// <summary>
	/// Confirmation text warning that high fatigue may lower the success rate of work and study,
	/// and asking whether to go ahead.
	/// </summary>
	public static string MSG_OVER_FATIGUE = "※疲劳度太高了，打工和学习的成功率可能会下降。可以进行么？";

	//キャラミニアイコン
   public static string PROC_SCHEDULE_CHARA_DIR   = "MiniChara/Schedule/";
   public static string PROC_SCHEDULE_CHARA_FILE  = "chara";

   /// <summary>
   /// Fifteen places take values 0 (HOUSE) to 14 (BREAD); the PLACE_ vectors below list one
   /// position per member in the same order, but they are separate fields, so a new place needs
   /// both a member and a vector.
   /// </summary>
   public enum PROC_SCHEDULE_PLACE {
	   HOUSE,HUNTING,SMITH,PUB,MAGIC,CASINO,MAINSTREET,BACKSTREET,CASTLE,TRANING,CHURCH,COMPOUND,CINEMA,SEA,BREAD
   };

   /// <summary>
   /// Vector2 is a struct held in a non-readonly static field, so reading it yields a copy, while
   /// assigning through the field, e.g. PLACE_HOUSE.x = 0, changes it for every later reader.
   /// </summary>
   public static Vector2 PLACE_HOUSE       = new Vector2(153f, 240f);
   public static Vector2 PLACE_HUNTING     = new Vector2(66f, 250f);
   public static Vector2 PLACE_SMITH       = new Vector2(180f, -120f);
   public static Vector2 PLACE_PUB         = new Vector2(-60f, -260f);
   public static Vector2 PLACE_MAGIC       = new Vector2(170f, -220f);
   public static Vector2 PLACE_CASINO      = new Vector2(-145f, -100f);
   public static Vector2 PLACE_MAINSTREET  = new Vector2(-30f, -150f);
   public static Vector2 PLACE_BACKSTREET  = new Vector2(-170f, -245f);
   public static Vector2 PLACE_CASTLE      = new Vector2(-27f, 120f);
   public static Vector2 PLACE_TRANING     = new Vector2(83f, 160f);
   public static Vector2 PLACE_CHURCH      = new Vector2(73f, 35f);
   public static Vector2 PLACE_COMPOUND    = new Vector2(-160f, 150f);
   public static Vector2 PLACE_CINEMA      = new Vector2(-105f, 40f);
   public static Vector2 PLACE_SEA         = new Vector2(-50f, 280f);
   public static Vector2 PLACE_BREAD       = new Vector2(65f, -125f);

	//能力値ポップアップウィンドウのメッセージ定数
   public static string UPDOWN_STR            = "【腕力】";
   /// <summary>
   /// Bracketed stat labels for the change popup, in the order strength, intelligence, agility,
   /// charm, morality, fatigue, money.
   /// </summary>
   public static string UPDOWN_INT            = "【智力】";
   public static string UPDOWN_DEX            = "【敏捷力】";
   public static string UPDOWN_APL            = "【魅力】";
   public static string UPDOWN_MOR            = "【道德观】";
   public static string UPDOWN_FAT            = "【疲劳度】";
   public static string UPDOWN_REW            = "【资金】";

	//バイトの成功結果
   public static string RESULT_GREAT      = "大成功！";
   public static string RESULT_SUCCESS    = "成功！";
   public static string RESULT_FAILED    = "失败！";
   public static int DICE_PERFECT            = 5;
   /// <summary>
   /// Result multipliers: a great job doubles money and raises the stat change by half, and a
   /// failure halves both; e.g. a base of 40 becomes 80 or 20 for money and 60 or 20 for stats.
   /// Lessons use the same 1.5 and 0.5 factors.
   /// </summary>
   public static float GREAT_JOB_MONEY       = 2;
   public static float FAILED_JOB_MONEY      = 0.5f;
   public static float GREAT_JOB_STATUS      = 1.5f;
   public static float FAILED_JOB_STATUS     = 0.5f;
   public static float GREAT_LESSON_STATUS   = 1.5f;
   public static float FAILED_LESSON_STATUS  = 0.5f;
   
   public static float ADV_CHARGE_TIME       = 3600.0f;
   public static string ADV_CHARGE_TIME_DATA = string.Empty;

   public static int ADV_RESET_TIME          = 1;

   public static int MAX_PARTY               = 6;

   //冒険の目的
   public static string ADV_OBJECTIVE_MONSTER  = "讨伐怪物";
   public static string ADV_OBJECTIVE_TREASURE = "寻找宝藏";
   /// <summary>
   /// COUNT is not an objective but the number of members before it, here 2, so it can serve as a
   /// length or loop bound and has to stay last.
   /// </summary>
   public enum ADV_OBJECTIVE_TYPE {
	   MONSTER, TREASURE, COUNT
   };

   //冒険詳細画面背景類
   //募集者比率文字色
   public static Color ADV_RECRUIT_COLOR_FIG = new Color(1.0f, 0, 0, 1.0f);
   /// <summary>
   /// Channels are 0 to 1 floats with full alpha, as UnityEngine.Color expects, not 0 to 255; e.g.
   /// the BRD color 0.93, 0.51, 0.93 is about 237, 130, 237 in 8-bit values.
   /// </summary>
   public static Color ADV_RECRUIT_COLOR_MAG = new Color(0, 0.75f, 1.0f, 1.0f);
   public static Color ADV_RECRUIT_COLOR_RNG = new Color(0, 1.0f, 0, 1.0f);
   public static Color ADV_RECRUIT_COLOR_BRD = new Color(0.93f, 0.51f, 0.93f, 1.0f);
   public static Color ADV_RECRUIT_COLOR_CLR = new Color(1.0f, 1.0f, 0, 1.0f);
   //募集者ラベル文字列
   public static string ADV_RECRUIT_FIG = "腕力";
   public static string ADV_RECRUIT_MAG = "智力";
   public static string ADV_RECRUIT_RNG = "敏捷力";
   public static string ADV_RECRUIT_BRD = "魅力";
   public static string ADV_RECRUIT_CLR = "道德";
   /// <summary>
   /// FIG to CLR follow the same order as the five colors and five labels above, the labels reading
   /// strength, intelligence, agility, charm and morality, and COUNT is 5.
   /// </summary>
   public enum ADV_RECRUIT_TYPE {
	   FIG,MAG,RNG,BRD,CLR,COUNT
   };
	//カードセット1
   public static int ADV_CARDSET_1_ENEMY_BASE    = 5;
   public static int ADV_CARDSET_1_BOSS_BASE     = 1;
   public static int ADV_CARDSET_1_TREASURE_BASE = 5;
   public static int ADV_CARDSET_1_NONE_BASE     = 1;
   /// <summary>
   /// ENEMY, BOSS, TREASURE and NONE follow the order of the four base counts above, and COUNT is
   /// 4.
   /// </summary>
   public enum ADV_CARDSET_1_TYPE {
	   ENEMY,BOSS,TREASURE,NONE,COUNT
   };

	//カードセット2　内訳１種類目
   public static int ADV_CARDSET_2_1_VICTORY_BASE = 8;
   public static int ADV_CARDSET_2_1_LOSE_BASE    = 4;
   public enum ADV_CARDSET_2_1_TYPE {
	   VICTORY,LOSE,COUNT
   };

	//カードセット2　内訳２種類目
   public static int ADV_CARDSET_2_2_ITEM_BASE    = 5;
   public static int ADV_CARDSET_2_2_MONEY_BASE   = 5;
   public static int ADV_CARDSET_2_2_TRAP_BASE    = 2;
   public enum ADV_CARDSET_2_2_TYPE {
	   ITEM,MONEY,DUST,TRAP,COUNT
   };
   /// <summary>
   /// Each group of base counts above sums to this: 5 + 1 + 5 + 1 in set 1, 8 + 4 in set 2 part 1,
   /// and 5 + 5 + 2 in set 2 part 2, so changing a base moves that group's total away from 12.
   /// </summary>
   public static int ADV_CARDSET_COUNT  = 12;

	//メッセージ
   public static string ADV_ACT_START_MESSAGE_ENEMY    = "敌人出现！";
   /// <summary>
   /// Opening lines for the four set 1 outcomes: enemy appears, strong enemy appears, treasure
   /// chest appears, nothing here.
   /// </summary>
   public static string ADV_ACT_START_MESSAGE_BOSS     = "强敌出现！";
   public static string ADV_ACT_START_MESSAGE_TREASURE = "宝箱出现！";
   public static string ADV_ACT_START_MESSAGE_NONE     = "什么都没有・・・";

   public static int[] ADV_ACT_BATTLEARROW_ENEMY  = {4,7};
   /// <summary>
   /// Two-element arrays with the smaller value first; the strong pair, 8 and 13, lies wholly above
   /// the ordinary pair, 4 and 7.
   /// </summary>
   public static int[] ADV_ACT_BATTLEARROW_STRONG = {8,13};

	//EXCELファイル名
   public static string SHEET_STAGE = "stageSheet";
   public static string SHEET_ENDING = "endingSheet";

	//アルバムページ総数
   public static int ALB_MAX_STAGE_PAGE = 3;
   public static int ALB_MAX_ENDING_PAGE = 7;

	//アルバム画面に表示する文字列
   public static string[] ALB_AGE_STRINGS = { "12岁～13岁", "14岁～16岁", "17岁～19岁", "20岁～21岁"};

	//エンディング名
   public static string[] ENDING_NAME = {"村民","骑士","魔法师","吟游诗人","司祭","侦探","将军","魔道士","模特","司教","游侠","圣骑士","宫廷魔术师","舞姫","大司教","刺客","公主","女王", "屠龙剑士","魔王","勇者","大盗贼","冒险家","BAD END"};

	//キャラクター最大・最小情報
   public static int MIN_GIRL_HEIGHT = 100;
   public static int MAX_GIRL_HEIGHT = 250;

   public static int MIN_GIRL_WEIGHT = 25;
   public static int MAX_GIRL_WEIGHT = 150;

   public static int MIN_GIRL_BUST   = 40;
   public static int MAX_GIRL_BUST   = 130;

   public static int MIN_GIRL_WAIST  = 30;
   public static int MAX_GIRL_WAIST  = 100;

   public static int MIN_GIRL_HIP    = 40;
   public static int MAX_GIRL_HIP    = 130;

	//最大アイテム所持数
   public static int MAX_CARRY_ITEMS = 10;

	//ゲーム内で使用する対戦相手の人名変換用配列
   public static string[] OPPONENT_NAME = {"爱丽丝","尼古拉斯","莉莉丝","杰西卡","戴丽雅","露西亚","蒂法尼亚","美杜莎","戴安娜","拉克丝"};

	//ヘルプURL
   public static string URL_HELP = "";

	//TwitterURL

   public static string URL_TWITTER = "";

	//お問い合わせメールURL
    public static string URL_MAIL = "問い合わせ先のメアド" + WWW.EscapeURL("ポケットガール～永久の錬金術師～問い合わせ");

	//アプリレビューURL
    public static string IOS_REVIEW = "";

    //広告取得
    public static string AD_CTRL = "";	//Androidの広告取得ファイル名
    public static string AD_VIEW_COUNT = ""; //Androidの広告画面切り替えタイミング取得ファイル名
    public static string AD_ADV_VIEW_COUNT = ""; //Androidの広告バナー表示個数取得ファイル名
    public static string AD_CTRL_IOS = "";	//iOSの広告取得ファイル名
    public static string AD_VIEW_COUNT_IOS = ""; //iOSの広告画面切り替えタイミング取得ファイル名
    public static string AD_ADV_VIEW_COUNT_IOS = ""; //iOSの広告バナー表示個数取得ファイル名
    
    //広告レートフラグ
    public static string AD_NONE = "0";
    /// <summary>
    /// Ad flags are digit strings, so an int flag has to be converted before comparing, e.g.
    /// 0.ToString() equals AD_NONE.
    /// </summary>
    public static string AD_SURUPASS = "1";
    public static string AD_ADMOB = "2";
	public static string AD_IMOBILE = "3";
	public static string AD_NEND = "4";
	public static string AD_ADFURI = "5";

	//バナー広告表示フラグ
	public static string AD_BANNER_ADGENE = "0";
	/// <summary>
	/// Banner flags reuse the digits "0" and "1" of the ad rate flags with other meanings, so
	/// values from the two sets are not interchangeable.
	/// </summary>
	public static string AD_BANNER_ADMOB = "1";

	//background時間帯
    public static int TIME_ASA_START = 6;
    /// <summary>
    /// Hours on a 24-hour clock in which neighbouring bands share a boundary hour, so with
    /// start-inclusive, end-exclusive tests hour 12 falls in the HIRU band, not ASA. Night wraps
    /// past midnight, so it is split into 19 to 24 and 0 to 6.
    /// </summary>
    public static int TIME_ASA_END = 12;
    
    public static int TIME_HIRU_START = 12;
    public static int TIME_HIRU_END = 16;
    
    public static int TIME_YUUGATA_START = 16;
    public static int TIME_YUUGATA_END = 19;
    
    public static int TIME_YORU_START1 = 19;
    public static int TIME_YORU_END1 = 24;
    public static int TIME_YORU_START2 = 0;
    public static int TIME_YORU_END2 = 6;

    //部屋の背景テーマ
    public static string[] REFORM_BG_IMG_NAME 
        = { "event_bg_home", "event_bg_home_1", "event_bg_home_2", "event_bg_home_3", "event_bg_home_4", "event_bg_home_5", "event_bg_home_6"
        };

    //部屋の背景表示管理
    public static string[] REFORM_BG_NAME
        = { "默认", "洋房", "哥特风", "和风", "现代", "未来", "猫咪咖啡厅"
        };

    /// <summary>
    /// Folder prefix for the stems in REFORM_BG_IMG_NAME; that array and REFORM_BG_NAME hold 7
    /// entries each, so an index valid in one is valid in the other, e.g. index 0 gives
    /// "event_bg_home" and the default name.
    /// </summary>
    public static string REFROM_IMG_PATH = "Event/BackGround/";

	//着せ替え画像フォルダ名
	public static string KAKIN_IMG_PATH = "Kakin/";

	//着せ替え画像(体)
    public static string[,] COSTUME_IMG_NAME
        = { { "chara0body", "chara0body_1", "chara0body_2", "chara0body_3", "chara0body_4", "chara0body_5", "chara0body_6", "chara0body_7", "chara0body_8" },
            { "chara1body", "chara1body_1", "chara1body_2", "chara1body_3", "chara1body_4", "chara1body_5", "chara1body_6", "chara1body_7", "chara1body_8" },
            { "chara2body", "chara2body_1", "chara2body_2", "chara2body_3", "chara2body_4", "chara2body_5", "chara2body_6", "chara2body_7", "chara2body_8" },
            { "chara3body", "chara3body_1", "chara3body_2", "chara3body_3", "chara3body_4", "chara3body_5", "chara3body_6", "chara3body_7", "chara3body_8" },
            { "chara4body", "chara4body_1", "chara4body_2", "chara4body_3", "chara4body_4", "chara4body_5", "chara4body_6", "chara4body_7", "chara4body_8" },
            { "chara5body", "chara5body_1", "chara5body_2", "chara5body_3", "chara5body_4", "chara5body_5", "chara5body_6", "chara5body_7", "chara5body_8" },
            { "chara6body", "chara6body_1", "chara6body_2", "chara6body_3", "chara6body_4", "chara6body_5", "chara6body_6", "chara6body_7", "chara6body_8" },
            { "chara7body", "chara7body_1", "chara7body_2", "chara7body_3", "chara7body_4", "chara7body_5", "chara7body_6", "chara7body_7", "chara7body_8" },
            { "chara8body", "chara8body_1", "chara8body_2", "chara8body_3", "chara8body_4", "chara8body_5", "chara8body_6", "chara8body_7", "chara8body_8" },
            { "chara9body", "chara9body_1", "chara9body_2", "chara9body_3", "chara9body_4", "chara9body_5", "chara9body_6", "chara9body_7", "chara9body_8" },
            { "chara10body", "chara10body_1", "chara10body_2", "chara10body_3", "chara10body_4", "chara10body_5", "chara10body_6", "chara10body_7", "chara10body_8" },
            { "chara11body", "chara11body_1", "chara11body_2", "chara11body_3", "chara11body_4", "chara11body_5", "chara11body_6", "chara11body_7", "chara11body_8" },
            { "chara12body", "chara12body_1", "chara12body_2", "chara12body_3", "chara12body_4", "chara12body_5", "chara12body_6", "chara12body_7", "chara12body_8" },
            { "chara13body", "chara13body_1", "chara13body_2", "chara13body_3", "chara13body_4", "chara13body_5", "chara13body_6", "chara13body_7", "chara13body_8" },
            { "chara14body", "chara14body_1", "chara14body_2", "chara14body_3", "chara14body_4", "chara14body_5", "chara14body_6", "chara14body_7", "chara14body_8" },
            { "chara15body", "chara15body_1", "chara15body_2", "chara15body_3", "chara15body_4", "chara15body_5", "chara15body_6", "chara15body_7", "chara15body_8" }
        };

	//着せ替え表示管理(体)
    public static string[] COSTUME_NAME
        = { "默认", "哥特萝莉", "制服", "和服", "晚礼服", "婚纱", "围裙", "白衬衫", "猫" };

    //CharaCheckerの画像フォルダ
    public static string CHARACTOR_BODY_PATH = "body/";

	//ダウンロードファイルパス
    public static string DOWNLOAD_PATH = "http://www.gamehost.example/static/game/PocketGirl/";

	//ダウンロードファイルリスト
    public static string DOWNLOAD_INFO_FILE = "download_info.txt";

	//ダウンロード圧縮ファイルリスト
    public static string DOWNLOAD_INFO_FILE_ZIP = "download_info_zip.txt";

	//ダウンロードボイスファイルリスト
	public static string DOWNLOAD_INFO_VOICE_FILE = "download_info_voice.txt";

	//ダウンロード前Check情報
    public static string SERVER_CHECK = "server_check.txt";

	//ダウンロードサーバー
    public static string DOWNLOAD_SERVER = "http://www.gamehost.example/static/game/PocketGirl/download/";

	//引き継ぎシリアルコードファイル
    public static string SERIAL_CODE_FILE_ANDROID = "http://www.gamehost.example/static/game/PocketGirl/serial_code_android.txt";
    /// <summary>
    /// The costume image table above has 16 rows of 9 stems, row r for character r and column c for
    /// outfit c, and COSTUME_NAME also has 9 entries; e.g. [3, 5] is "chara3body_5".
    /// </summary>
    public static string SERIAL_CODE_FILE_IOS = "http://www.gamehost.example/static/game/PocketGirl/serial_code_ios.txt";

	//各キャラのボイスファイル
    public static string[] CHARACTOR_VOICE_NAME 
        = {"chara0cv_0.mp3", "chara0cv_1.mp3", "chara0cv_2.mp3",  "chara0cv_3.mp3",  "chara0cv_4.mp3",
           "chara1cv_0.mp3", "chara1cv_1.mp3", "chara1cv_2.mp3",  "chara1cv_3.mp3",  "chara1cv_4.mp3",
           "chara2cv_0.mp3", "chara2cv_1.mp3", "chara2cv_2.mp3",  "chara2cv_3.mp3",  "chara2cv_4.mp3",
           "chara3cv_0.mp3", "chara3cv_1.mp3", "chara3cv_2.mp3",  "chara3cv_3.mp3",  "chara3cv_4.mp3",
           "chara4cv_0.mp3", "chara4cv_1.mp3", "chara4cv_2.mp3",  "chara4cv_3.mp3",  "chara4cv_4.mp3",
           "chara5cv_0.mp3", "chara5cv_1.mp3", "chara5cv_2.mp3",  "chara5cv_3.mp3",  "chara5cv_4.mp3",
           "chara6cv_0.mp3", "chara6cv_1.mp3", "chara6cv_2.mp3",  "chara6cv_3.mp3",  "chara6cv_4.mp3",
           "chara7cv_0.mp3", "chara7cv_1.mp3", "chara7cv_2.mp3",  "chara7cv_3.mp3",  "chara7cv_4.mp3",
           "chara8cv_0.mp3", "chara8cv_1.mp3", "chara8cv_2.mp3",  "chara8cv_3.mp3",  "chara8cv_4.mp3",
           "chara9cv_0.mp3", "chara9cv_1.mp3", "chara9cv_2.mp3",  "chara9cv_3.mp3",  "chara9cv_4.mp3",
           "chara10cv_0.mp3","chara10cv_1.mp3","chara10cv_2.mp3", "chara10cv_3.mp3", "chara10cv_4.mp3",
           "chara11cv_0.mp3","chara11cv_1.mp3","chara11cv_2.mp3", "chara11cv_3.mp3", "chara11cv_4.mp3",
           "chara12cv_0.mp3","chara12cv_1.mp3","chara12cv_2.mp3", "chara12cv_3.mp3", "chara12cv_4.mp3",
           "chara13cv_0.mp3","chara13cv_1.mp3","chara13cv_2.mp3", "chara13cv_3.mp3", "chara13cv_4.mp3",
           "chara14cv_0.mp3","chara14cv_1.mp3","chara14cv_2.mp3", "chara14cv_3.mp3", "chara14cv_4.mp3",
           "chara15cv_0.mp3","chara15cv_1.mp3","chara15cv_2.mp3", "chara15cv_3.mp3", "chara15cv_4.mp3"
        };

	//ヒントを見るために必要なクリスタル
	public static int HINT_CRYSTAL = 5;

    /// <summary>
    /// The voice list above is flat: 16 characters times 5 clips gives 80 names, so character c's
    /// clip k is at c * 5 + k, e.g. c = 2, k = 3 gives index 13, "chara2cv_3.mp3".
    /// </summary>
    public static string CLOTHES_DATA_FILE = "http://www.gamehost.example/static/game/PocketGirl/clothes_data.txt";

    //Event情報を取得しだすステージタイミング
    public static int CLOTH_EVENT_ITEM_DROP_STAGE = 10;

	//Event情報が取得できない現象が発生した時に当たる除外EventNo
    public static int CLOTH_EVENT_NOT_EVENT_NO = 9999;

	//Eventアイテムにレアアイテムが出る確率
    public static int CLOTH_EVENT_RARE_RATE = 5;

	//お知らせURL
    public static string URL_INFO = "http://php.gamehost.example/PocketGirl/pocketgirl_info.html";

	/// <summary>
    /// 成長段階定義
	/// </summary>
	public enum GROWTH_STAGE{
		/// <summary>
		/// Members take the default values 0 to 4 in declaration order, so inserting one shifts
		/// every later value, and a stored integer would then name a different stage.
		/// </summary>
		STAGE0,	//誕生～赤ちゃん
		STAGE1,	//幼女
		STAGE2,	//女子高生
		STAGE3,	//成人
		STAGE4,	//熟女
	};

	/// <summary>
	/// スケジュールアイコンのタイプ
	/// </summary>
	public enum SCHEDULE_ICON_TYPE{
		JOB,	//アルバイトタイプ
		LESSON,	//レッスンタイプ
		REST	//休息タイプ
	};

	/// <summary>
	/// 能力値のタイプ
	/// </summary>
	public enum STATUS_TYPE{
		/// <summary>
		/// Values start at 1, so an int cast used as a zero-based index leaves slot 0 unused or
		/// needs 1 subtracted, e.g. DEX (3) at index 2.
		/// </summary>
		STR = 1,	//腕力
		INT = 2,	//知力
		DEX = 3,	//敏捷力
		APL = 4,	//魅力
		MRL = 5		//道徳観
	};

	/// <summary>
	/// ショップ画面タイプ
	/// </summary>
	public enum SHOP_TYPE{
		BUY,	//購入
		SELL	//売却
	};

	/// <summary>
	/// 冒険ステップ
	/// </summary>
	public enum ADV_STEP{
		FIRST,			//第1ステップ（カードをめくろう！）
		SECOND_BATTLE,	//第２ステップ（戦闘）
		SECOND_BOSS,	//第２ステップ（ボス戦）
		SECOND_TREASURE	//第2ステップ（宝箱）
	};


	/// <summary>
	/// スケジュール詳細画面アイコンタップ位置
	/// </summary>
	public enum TAP_PLACE{
		HEAD,	//顔
		BUST,	//胸
		OTHER	//おへそ以外
	}

	// 目的タイプ
	public enum ADV_CARD_TYPE{
		/// <summary>
		/// Same four members in the same order as ADV_STEP, so both map FIRST to 0 through
		/// SECOND_TREASURE to 3, but they are distinct types and converting between them needs a
		/// cast.
		/// </summary>
		FIRST,			// 第1ステップ（カードを捲ろう！）
		SECOND_BATTLE,	// 第2ステップ（戦闘）
		SECOND_BOSS,	// 第2ステップ（ボス戦）
		SECOND_TREASURE	// 第2ステップ（宝箱）
	}

	/// <summary>
	/// アイテムタイプ
	/// </summary>
	public enum ENUM_ITEM_TYPE{
		/// <summary>
		/// Only 2 has a name here; any other int cast to this type is still a valid value, just
		/// without a member name.
		/// </summary>
		EVENT_REWARD = 2	//イベント報酬
	}

	/// <summary>
	/// 1回目処理成功タイプ
	/// </summary>
	public enum SUCCESS_TYPE{
		/// <summary>
		/// GREAT, SUCCESS and FAILED follow the order of the three RESULT_ strings, and COUNT, at
		/// 3, gives their number.
		/// </summary>
		GREAT,	//大成功
		SUCCESS,//成功
		FAILED,	//失敗
		COUNT	//要素数
	}
}
