/*
 * Shows, for one event, how much of each material is needed, how many the player holds and how
 * many are already spent, and lets the player spend one more with plus buttons. SetPopUpInfo must
 * run first, because it stores the event number and the held and needed counts that OnClickMatBtn
 * and SetPlusButtons read later. Spent counts always come from the shared
 * GameData.useEventMaterial table, keyed by event number.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;

public class ClothMaterialPopup : MonoBehaviour
{

    public Text eventNameTxt;
    public Text[] materialNameTxt;
    public Text[] materialPossNumTxt;
    public Text[] materialNeceNumTxt;
    public GameObject[] btnPlus;

    public ShinyEffectForUGUI m_shiny;

    public GameObject compObj;

    private int eventNo;

    private GameData gameData;

    private int[] possNum;

    private int[] neceNum;

    // Use this for initialization
    void Awake()
    {
        // Sets the GameObject name, which replaces the "(Clone)" suffix an instantiated prefab
        // would carry.
        this.name = "ClothMaterialPopup";

        gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
    }

    public void SetPopUpInfo(int no, string name, string[] materialName, int[] materialNecessaryNum, int[] materialPosessionNum, bool compFlg)
    {
        eventNo = no;
        possNum = materialPosessionNum;
        neceNum = materialNecessaryNum;
        eventNameTxt.text = name;
        // The label array sets the loop length, so the material name, count and text arrays must
        // each be at least this long.
        for (int i = 0; i < materialNameTxt.Length; i++)
        {
            materialNameTxt[i].text = materialName[i];
            materialPossNumTxt[i].text = materialPosessionNum[i].ToString();
            if (gameData.useEventMaterial.ContainsKey(eventNo))
            {
                // Shows spent/needed: 2 spent of 5 needed reads "2/5", and an event with no table
                // entry yet reads "0/5".
                materialNeceNumTxt[i].text = gameData.useEventMaterial[eventNo][i] + "/" + materialNecessaryNum[i];
            }
            else
            {
                materialNeceNumTxt[i].text = "0/" + materialNecessaryNum[i];
            }
        }

        SetPlusButtons();

        if (compFlg)
        {
            compObj.SetActive(true);
            m_shiny.Play();
        }
    }

    //素材プラス押下
    public void OnClickMatBtn(int matNo)
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        // Spending needs at least one held material and, once the event has an entry, fewer spent
        // than needed.
        if (possNum[matNo] > 0)
        {
            if (!gameData.useEventMaterial.ContainsKey(eventNo) ||
                (gameData.useEventMaterial.ContainsKey(eventNo) && gameData.useEventMaterial[eventNo][matNo] < neceNum[matNo]))
            {
                GameObject.FindGameObjectWithTag("ClothesWindow").GetComponent<KakinClothesWindow>().UseMaterialProc(eventNo, matNo);
                SetPlusButtons();
            }
        }
    }

    private void SetPlusButtons()
    {
        if (gameData.useEventMaterial.ContainsKey(eventNo))
        {
            for (int i = 0; i < neceNum.Length; i++)
            {
                // Hides the button once spent reaches needed, e.g. 5 - 5 = 0. Buttons are never
                // shown again here, and with no table entry nothing changes.
                if ((neceNum[i] - gameData.useEventMaterial[eventNo][i]) <= 0)
                {
                    btnPlus[i].SetActive(false);
                }
            }
        }
    }
}
