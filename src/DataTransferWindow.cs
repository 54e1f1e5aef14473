/*
 * Drives the data-backup dialog. The yes button asks the NCMB component for a transfer ID,
 * SuccessMakeID then starts the backup, and SuccessTransfer or DataTransferFailed reports the
 * outcome in txtMessage. Both outcomes hide the step-1 buttons and show the step-2 buttons, so the
 * dialog can only be closed after a result arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataTransferWindow : MonoBehaviour {
    private GameData gameData;
    private NCMBClass ncmbClass;
    public Text txtMessage;
    public GameObject btnsStep1;
    public GameObject btnsStep2;

    private bool backupFlg; // ボタンを経由した処理かどうか

    // Use this for initialization
    void Start () {
        // The fixed name replaces the "(Clone)" suffix that Unity gives instantiated objects.
        this.name = "DataTransferWindow";
        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
        ncmbClass = GameObject.FindGameObjectWithTag("NCMBManager").GetComponent<NCMBClass>();
    }

    /// <summary>
    /// 更新ボタン押下時
    /// </summary>
    public void OnClickYes() {
        backupFlg = true;
        ncmbClass.MakeTransferID();
    }

    /// <summary>
    /// 閉じるボタン押下時
    /// </summary>
    public void OnClickClose() {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// ID作成に成功したら、バックアップを開始する
    /// </summary>
    public void SuccessMakeID() {
        ncmbClass.BackupDataToNCMB();
    }

    /// <summary>
    /// 引き継ぎに成功したら文面を表示する
    /// </summary>
    public void SuccessTransfer() {
        System.Text.StringBuilder strb = new System.Text.StringBuilder();
        strb.Append("データのバックアップが成功しました。\r\n");
        // The ID and code are read from gameData, so they must already be filled in when this
        // runs; gameData.Save follows so they are kept.
        strb.Append("引き継ぎID：").Append(gameData.dbTransferID).Append("\r\n");
        strb.Append("引き継ぎコード：").Append(gameData.dbTransferCode).Append("\r\n");
        strb.Append("\r\n※引き継ぎID、引き継ぎコードは\r\n忘れずに控えてください。");
        txtMessage.text = strb.ToString();
        btnsStep1.SetActive(false);
        btnsStep2.SetActive(true);
        gameData.Save();
    }

    /// <summary>
    /// 引き継ぎに失敗したら文面を表示する
    /// </summary>
    public void DataTransferFailed() {
        System.Text.StringBuilder strb = new System.Text.StringBuilder();
        strb.Append("引き継ぎが失敗しました。\r\n再度引き継ぎを行ってください。");
        txtMessage.text = strb.ToString();
        btnsStep1.SetActive(false);
        btnsStep2.SetActive(true);
    }
}
