/*
 * Runs the options window. Start sets each sound toggle's icon and slider from PlayerPrefs flags
 * and gameData volumes. The tap handlers flip those flags and save them at once, while slider
 * changes only update gameData, which DestroyWindow saves. A reset goes through two ResetWindow
 * alerts that call back into this object by name; ProcReset then clears the data and loads the
 * NameMaking scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour {
    GameObject game;
    GameData gameData;

    public GameObject btnSound; // BGMアイコン
    public GameObject btnSe;    // SEアイコン
    public GameObject btnVoice; // ボイスアイコン
    public GameObject btnHelp;  // ヘルプページ表示アイコン
    public GameObject btnSerial;    // 引き継ぎ情報の表示アイコン
    public GameObject btnReset;     // リセットボタン
    public Sprite[] soundSprites;   // スプライトの配置
    public GameObject resetWindowPref;  // 初期化アラート画面
    public GameObject resetWindow2Pref;  // 初期化アラート２画面
    public GameObject serialWindowPref; // 引き継ぎ情報の表示画面
    public GameObject helpWindowPref;   // ヘルプ画面
    public GameObject transferWindowPref; // データ引き継ぎ互換ウィンドウ
    public GameObject bgmSlider, seSlider, voiceSlider;
    LocalizeData localize;
    bool reveiwFlg;
    int countVoiceChange;

    void Awake() {
        // ResetWindow finds this object with GameObject.Find on this name to send ViewSecondAlert
        // and ProcReset, so the name is required.
        this.name = Constant.GO_MAIN_OPTION_WINDOW;
        game = GameObject.FindGameObjectWithTag("GameData");
        gameData = game.GetComponent<GameData>();
        localize = game.GetComponent<LocalizeData>();
    }

    void Start() {
        // When no flag is stored, BGM and SE default to on (1) and voice defaults to off (0).
        // soundSprites[0] is the on icon and [1] the off icon, matching the tap handlers.
        if (PlayerPrefs.GetInt("pokega_sound_flg", 1) == 1) {
            btnSound.GetComponent<Image>().sprite = soundSprites[0];
            bgmSlider.SetActive(true);
        } else {
            btnSound.GetComponent<Image>().sprite = soundSprites[1];
            bgmSlider.SetActive(false);
        }
        if (PlayerPrefs.GetInt("pokega_se_flg", 1) == 1) {
            btnSe.GetComponent<Image>().sprite = soundSprites[0];
            seSlider.SetActive(true);
        } else {
            btnSe.GetComponent<Image>().sprite = soundSprites[1];
            seSlider.SetActive(false);
        }
        if (PlayerPrefs.GetInt("pokega_voice_flg", 0) == 1) {
            btnVoice.GetComponent<Image>().sprite = soundSprites[0];
            voiceSlider.SetActive(true);
        } else {
            btnVoice.GetComponent<Image>().sprite = soundSprites[1];
            voiceSlider.SetActive(false);
        }

        // Slider values are set before the listeners are added, so loading the stored volumes does
        // not fire the change handlers or play sounds.
        bgmSlider.GetComponent<Slider>().value = gameData.volumeBgm;
        seSlider.GetComponent<Slider>().value = gameData.volumeSe;
        voiceSlider.GetComponent<Slider>().value = gameData.volumeVoice;

        bgmSlider.GetComponent<Slider>().onValueChanged.AddListener(OnChangeVolumeBgm);
        seSlider.GetComponent<Slider>().onValueChanged.AddListener(OnChangeVolumeSe);
        voiceSlider.GetComponent<Slider>().onValueChanged.AddListener(OnChangeVolumeVoice);
    }

    /// <summary>
    /// BGMテストボタンのクリック
    /// </summary>
    public void TapBGMButton() {
        // Turning BGM off also stops the music, and turning it on restarts the main track; the SE
        // and voice toggles change only the flag and the UI.
        if (PlayerPrefs.GetInt("pokega_sound_flg", 1) == 1) {
            PlayerPrefs.SetInt("pokega_sound_flg", 0);
            SoundManager.Instance.StopBGM();
            btnSound.GetComponent<Image>().sprite = soundSprites[1];
            bgmSlider.SetActive(false);
        } else {
            PlayerPrefs.SetInt("pokega_sound_flg", 1);
            SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN, true);
            btnSound.GetComponent<Image>().sprite = soundSprites[0];
            bgmSlider.SetActive(true);
        }
        // Flags are saved right away, unlike volume changes, which wait for DestroyWindow.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// SEテストボタンのクリック
    /// </summary>
    public void TapSEButton() {
        if (PlayerPrefs.GetInt("pokega_se_flg", 1) == 1) {
            PlayerPrefs.SetInt("pokega_se_flg", 0);
            btnSe.GetComponent<Image>().sprite = soundSprites[1];
            seSlider.SetActive(false);
        } else {
            PlayerPrefs.SetInt("pokega_se_flg", 1);
            btnSe.GetComponent<Image>().sprite = soundSprites[0];
            seSlider.SetActive(true);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// VOICETESTボタンのクリック
    /// </summary>
    public void TapVOICEButton() {
        if (PlayerPrefs.GetInt("pokega_voice_flg", 0) == 1) {
            PlayerPrefs.SetInt("pokega_voice_flg", 0);
            btnVoice.GetComponent<Image>().sprite = soundSprites[1];
            voiceSlider.SetActive(false);
        } else {
            PlayerPrefs.SetInt("pokega_voice_flg", 1);
            btnVoice.GetComponent<Image>().sprite = soundSprites[0];
            voiceSlider.SetActive(true);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// HELPボタンのクリック
    /// </summary>
    public void TapHelpButton() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("OptionHelp");
        // The help, Twitter and mail handlers each open an external URL taken from Constant.
        Application.OpenURL(Constant.URL_HELP);
    }

    /// <summary>
    /// SERIALボタンのクリック
    /// </summary>
    public void TapSerial() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("OptionSerial");
        Instantiate(serialWindowPref);
    }

    /// <summary>
    /// RESETボタンのクリック
    /// </summary>
    public void TapReset() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("OptionReset");
        Instantiate(resetWindowPref);
    }

    /// <summary>
    /// データ引き継ぎ互換ボタンのクリック
    /// </summary>
    public void TapTransfer() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogScreen("Transfer");
        // The transfer window is created as a child of this window and keeps the prefab's local
        // layout.
        Instantiate(transferWindowPref, transform, false);
    }

    /// <summary>
    /// 2段アラート
    /// </summary>
    public void ViewSecondAlert() {
        // Instantiate runs ResetWindow.Awake first, which sets the stage to 0. The SendMessage
        // afterwards raises it to 1, so that window's Yes calls ProcReset.
        GameObject obj = Instantiate(resetWindow2Pref);
        obj.SendMessage("SetAlertStage", 1);
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void ProcReset() {
        // 初期化
        gameData.EndGirlData(99);
        // シーン移行処理
        UnityEngine.SceneManagement.SceneManager.LoadScene("NameMaking");
    }
    /// <summary>
    /// ツイッターリンク
    /// </summary>
    public void OpenTwitter() {
        Application.OpenURL(Constant.URL_TWITTER);
    }

    /// <summary>
    /// mail送信
    /// </summary>
    public void MailSupport() {
        Application.OpenURL(Constant.URL_MAIL);
    }

    /// <summary>
    /// BGMの変化
    /// </summary>
    /// <param name="vol"></param>
    public void OnChangeVolumeBgm(float vol) {
        gameData.volumeBgm = vol;
        // Each BGM slider event also calls PlayBGM for the main track, and each SE slider event
        // plays the select sound.
        SoundManager.Instance.PlayBGM(SoundManager.ENUM_BGM.MAIN, true);

        // firstVolumeFlg is set to true on the first change from any of the three sliders and is
        // never cleared in this class.
        if (!gameData.firstVolumeFlg) gameData.firstVolumeFlg = true;
    }

    /// <summary>
    /// SEの変化
    /// </summary>
    /// <param name="vol"></param>
    public void OnChangeVolumeSe(float vol) {
        gameData.volumeSe = vol;
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);

        if (!gameData.firstVolumeFlg) gameData.firstVolumeFlg = true;
    }

    /// <summary>
    /// Voiceの変化
    /// </summary>
    /// <param name="vol"></param>
    public void OnChangeVolumeVoice(float vol) {
        gameData.volumeVoice = vol;
        if (!gameData.firstVolumeFlg) gameData.firstVolumeFlg = true;
        // The counter belongs to this window instance and starts at 0 each time the window is
        // created; for example, the 4th, 8th and 12th events play the voice.
        countVoiceChange++;
        // Every change is stored; only every fourth one plays the voice.
        if(countVoiceChange == 4) {
            countVoiceChange = 0;
            SoundManager.Instance.PlayVoice(SoundManager.ENUM_VOICE.chara0cv_1);
        }
    }

    public void DestroyWindow() {
        // gameData is saved before closing so that slider volumes changed in this window are kept.
        gameData.Save();
        Destroy(this.gameObject);
    }
}
