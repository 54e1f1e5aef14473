/*
 * Reward board shown after the day's stamp. It picks the icon for the day index and plays the text
 * animation. It accepts close only once the animation flag is set, about 1.2 s later, and then
 * closes the LoginBonus card as well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoginBonusFront : MonoBehaviour {
    bool animeFlg;
    public Sprite[] bonusImages;    // スプライトの配置
    public Image icon;
    public Animator textAnime;

    void Awake() {
        this.transform.SetParent(GameObject.Find("Set_UI").transform, false);
    }
    public void SetToDayBonus(int day) {
        icon.sprite = bonusImages[day];
        StartCoroutine("ProcAnimetion");
    }

    /// <summary>
    /// 演出アニメーション
    /// </summary>
    /// <returns></returns>
    IEnumerator ProcAnimetion() {
        yield return new WaitForSeconds(0.2f);
        textAnime.SetTrigger("Animation");
        yield return new WaitForSeconds(1f);
        animeFlg = true;
    }

    public void CloseLoginBonus() {
        if(animeFlg) {
            GameObject.Find("LoginBonusSet").GetComponent<LoginBonus>().DestroyBonusWindow();
            Destroy(this.gameObject);
        }
    }
}
