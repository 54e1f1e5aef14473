/*
 * Builds the clothes window as a tree of UI objects and writes each part into a field of its
 * KakinClothesWindow component, so that component works on these references. Separate templates
 * also hang off that component: the in-use mark, the per-costume button with its lock overlay, the
 * yes/no costume alert and the material popup that MaterialPopup builds. The not-enough-crystal
 * window is passed in rather than built here, so the caller decides which instance this window
 * shares with the others.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;

/// <summary>
/// The clothes window (KakinClothesWindow, tag ClothesWindow): the daughter's place behind two
/// curtains, a costume button per row of the clothes list, the price, the decide button, the
/// costume alert and the event material popup.
/// </summary>
public static class KakinClothesWindowPrefab
{
	/// <summary>
	/// Stores the caller's not-enough-crystal window as it is; passing the same object to several
	/// builders makes them all open one window.
	/// </summary>
	public static GameObject Build(GameObject notEnoughCrystalWindow)
	{
		GameObject window = Ui.Prefab("KakinClothesWindow");
		// Any lookup of the ClothesWindow tag finds this window, so renaming the tag breaks such
		// lookups.
		window.tag = "ClothesWindow";
		KakinClothesWindow clothes = window.AddComponent<KakinClothesWindow>();
		Transform w = window.transform;
		clothes.charactorPlace = Ui.Node("charactorPlace", w);
		clothes.curtainL = Ui.Image("curtainL", w, "Kakin/kakinWear_curtain_l").gameObject;
		clothes.curtainR = Ui.Image("curtainR", w, "Kakin/kakinWear_curtain_r").gameObject;
		clothes.scrollPlace = Ui.Node("scrollPlace", w).transform;
		clothes.frame = Ui.Image("frame", w, "Kakin/kakinWear_frame").gameObject;
		// The frame exists from the start but begins hidden.
		clothes.frame.SetActive(false);
		clothes.crystal = Ui.Image("priceSet", w, "Kakin/icon_crystal").gameObject;
		// The number is a child of the price icon, so hiding the crystal object hides the number
		// with it.
		clothes.crystalNum = Ui.Text("crystalNum", clothes.crystal.transform, "");
		// Only the decide button is kept in a field; the return button is wired to its handler and
		// not referenced again here.
		clothes.decideBtn = Ui.Button("btnDecide", w, clothes.DecideButtonProcess).gameObject;
		Ui.Button("btnReturn", w, clothes.ReturnKakinselect);
		clothes.notEnoughCrystalWindow = notEnoughCrystalWindow;

		clothes.costumeUsing = Ui.Prefab("using");
		Ui.Image("usingImg", clothes.costumeUsing.transform, "Kakin/kakinWear_using");

		// The KakinClothesButton component is added before the inner button so that
		// OnClickCostumeBtn can be bound to this very instance.
		clothes.cosutumeBtnPref = Ui.Prefab("CostumeButton");
		KakinClothesButton button = clothes.cosutumeBtnPref.AddComponent<KakinClothesButton>();
		Transform b = clothes.cosutumeBtnPref.transform;
		Button costumeBtn = Ui.Button("costumeBtn", b, button.OnClickCostumeBtn);
		// The icon is the Image on the clickable button object itself, not a separate child.
		button.iconImg = costumeBtn.GetComponent<Image>();
		Ui.Node("frameplace", b);
		// lock_place has no sprite of its own, and lockMark is its child, so hiding lock_place
		// hides the mark too.
		button.lockImg = Ui.Image("lock_place", b, null);
		Ui.Image("lockMark", button.lockImg.transform, "Kakin/kakinWear_lock");
		button.lockImg.gameObject.SetActive(false);

		clothes.costumeAlert = Ui.Prefab("KakinClothesAlert");
		KakinClothesAlert alert = clothes.costumeAlert.AddComponent<KakinClothesAlert>();
		alert.text = Ui.Text("Text", clothes.costumeAlert.transform, "");
		Ui.Button("YesButton", clothes.costumeAlert.transform, alert.SelectOK);
		Ui.Button("NoButton", clothes.costumeAlert.transform, alert.SelectNO);

		clothes.clothMaterialPopupPref = MaterialPopup();
		return window;
	}

	/// <summary>The event's three materials: name, held, used/needed, a plus button each; the set-complete mark.</summary>
	static GameObject MaterialPopup()
	{
		GameObject popup = Ui.Prefab("ClothMaterialPopup");
		popup.tag = "ClothMaterialPopup";
		ClothMaterialPopup material = popup.AddComponent<ClothMaterialPopup>();
		Transform p = popup.transform;
		material.eventNameTxt = Ui.Text("eventName", p, "");
		// The four arrays are parallel: index i in each belongs to the same material row, and the
		// loop fills all four at that index.
		material.materialNameTxt = new Text[3];
		material.materialPossNumTxt = new Text[3];
		material.materialNeceNumTxt = new Text[3];
		material.btnPlus = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Transform row = Ui.Node("material" + i, p).transform;
			material.materialNameTxt[i] = Ui.Text("name", row, "");
			material.materialPossNumTxt[i] = Ui.Text("possNum", row, "");
			material.materialNeceNumTxt[i] = Ui.Text("neceNum", row, "");
			// The row index goes to Ui.Button together with the handler, so one OnClickMatBtn
			// serves all three plus buttons.
			material.btnPlus[i] = Ui.Button("btnPlus" + i, row, material.OnClickMatBtn, i).gameObject;
		}
		material.compObj = Ui.Image("comp", p, "Kakin/kakinWear_comp").gameObject;
		// The shine effect sits on the complete mark itself and starts hidden along with it.
		material.m_shiny = material.compObj.AddComponent<ShinyEffectForUGUI>();
		material.compObj.SetActive(false);
		return popup;
	}
}
