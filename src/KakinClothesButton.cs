/*
 * One costume button: SetButtonData puts the same sprite on both images and stores the costume
 * number that a click sends to KakinClothesWindow.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakinClothesButton : MonoBehaviour
{

    public Image iconImg;

    public Image lockImg;

    private int costumeNo;

    public void SetButtonData(Sprite icon, int cosNo)
    {
        iconImg.sprite = icon;
        lockImg.sprite = icon;
        costumeNo = cosNo;
    }

    public void OnClickCostumeBtn()
    {
        GameObject.FindGameObjectWithTag("ClothesWindow").GetComponent<KakinClothesWindow>().SelectButton(costumeNo);
    }
}
