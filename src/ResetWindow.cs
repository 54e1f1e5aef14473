/*
 * Yes/no confirmation used twice for a data reset. At stage 0, Yes asks the option window for the
 * second alert; at stage 1, it runs ProcReset. Either answer then destroys this window.
 */
using UnityEngine;

public class ResetWindow : MonoBehaviour {
    int alertStage;
    void Awake() {
        this.name = "ResetWindow";
        this.transform.SetParent(GameObject.Find("ui_popup_place").transform, false);
        alertStage = 0;
    }

    public void SetAlertStage(int no) {
        alertStage = no;
    }
    public void SelectYes() {
        if (alertStage == 1) {
            // The option window is found by name, so it must be open and must have been named by
            // OptionManager.Awake.
            GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).SendMessage("ProcReset");
        } else {
            GameObject.Find(Constant.GO_MAIN_OPTION_WINDOW).SendMessage("ViewSecondAlert");
        }
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        DestroyWindow();
    }

    public void SelectNo() {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        DestroyWindow();
    }

    /// <summary>
    /// 親要素からウィンドウを閉じる
    /// </summary>
    private void DestroyWindow() {
        Destroy(this.gameObject);
    }
}
