/*
 * Builds the room reform window with one background image per entry of Constant.REFORM_BG_NAME,
 * each holding a select button and a name label. The images and buttons go into two parallel
 * arrays on KakinReformWindow. The lock, the in-use mark and the alert are separate templates, not
 * children of the window.
 */
using UnityEngine;

/// <summary>The room reform window (KakinReformWindow): seven backgrounds, their locks, the frame, the using mark, the decide button, the alert.</summary>
public static class KakinReformWindowPrefab
{
	public static GameObject Build(GameObject notEnoughCrystalWindow)
	{
		GameObject window = Ui.Prefab("KakinReformWindow");
		KakinReformWindow reform = window.AddComponent<KakinReformWindow>();
		Transform w = window.transform;
		// The count comes from REFORM_BG_NAME, but REFORM_BG_IMG_NAME is read with the same index,
		// so it needs at least that many entries or the loop throws.
		int count = Constant.REFORM_BG_NAME.Length;
		reform.reformList = new GameObject[count];
		reform.reformBtn = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			reform.reformList[i] = Ui.Image("BgSelectSet_" + i, w, Constant.REFROM_IMG_PATH + Constant.REFORM_BG_IMG_NAME[i]).gameObject;
			// Each button is a child of its own background and receives the index i, so
			// reformList[i] and reformBtn[i] describe the same background.
			reform.reformBtn[i] = Ui.Button("btnBg" + i, reform.reformList[i].transform, reform.SelectButton, i).gameObject;
			Ui.Text("name", reform.reformList[i].transform, Constant.REFORM_BG_NAME[i]);
		}
		reform.decideBtn = Ui.Button("btnDecide", w, reform.DecideButtonProcess).gameObject;
		Ui.Button("btnReturn", w, reform.ReturnKakinselect);
		reform.frame = Ui.Image("frame", w, "Kakin/kakinRoom_frame").gameObject;
		reform.frame.SetActive(false);

		// The lock template holds its image and a crystalnum text that starts empty.
		reform.lockImg = Ui.Prefab("lock");
		Ui.Image("lockImg", reform.lockImg.transform, "Kakin/kakinRoom_lock");
		Ui.Text("crystalnum", reform.lockImg.transform, "");
		reform.useImg = Ui.Prefab("using");
		Ui.Image("usingImg", reform.useImg.transform, "Kakin/kakinRoom_using");
		reform.notEnoughCrystalWindow = notEnoughCrystalWindow;

		reform.reformAlert = Ui.Prefab("KakinReformAlert");
		KakinReformAlert alert = reform.reformAlert.AddComponent<KakinReformAlert>();
		alert.text = Ui.Text("Text", reform.reformAlert.transform, "");
		Ui.Button("YesButton", reform.reformAlert.transform, alert.SelectOK);
		Ui.Button("NoButton", reform.reformAlert.transform, alert.SelectNO);
		return window;
	}
}
