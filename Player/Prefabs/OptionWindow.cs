/*
 * Builds the options window and four popup templates, storing each on OptionManager. Each of the
 * three sound rows pairs a switch button with its own slider. The two switch sprites are loaded
 * once up front. The two reset windows come from one helper and carry the same object name, so
 * only their message and the field holding them tell them apart.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The options window (OptionManager) with its serial-code, transfer and two reset windows.</summary>
public static class OptionWindowPrefab
{
	/// <summary>Switches with their volume sliders, the links, serial, transfer, reset and close.</summary>
	public static GameObject Build()
	{
		GameObject window = Ui.Prefab("OptionWindow");
		OptionManager option = window.AddComponent<OptionManager>();
		Transform w = window.transform;
		Ui.Text("Title", w, "设置");
		// By the paths, index 0 is the on sprite and index 1 the off sprite.
		option.soundSprites = new[] { Resources.Load<Sprite>("Option/switch_on"), Resources.Load<Sprite>("Option/switch_off") };
		option.btnSound = Ui.Button("btnSound", w, option.TapBGMButton).gameObject;
		// Each slider follows its switch as a sibling under the window; the field keeps the
		// GameObject, not the Slider component.
		option.bgmSlider = Slider("bgmSlider", w);
		option.btnSe = Ui.Button("btnSe", w, option.TapSEButton).gameObject;
		option.seSlider = Slider("seSlider", w);
		option.btnVoice = Ui.Button("btnVoice", w, option.TapVOICEButton).gameObject;
		option.voiceSlider = Slider("voiceSlider", w);
		option.btnHelp = Ui.Button("btnHelp", w, option.TapHelpButton).gameObject;
		// The Twitter and mail buttons are wired but not stored, unlike help, serial and reset.
		Ui.Button("btnTwitter", w, option.OpenTwitter);
		Ui.Button("btnMail", w, option.MailSupport);
		option.btnSerial = Ui.Button("btnSerial", w, option.TapSerial).gameObject;
		Ui.Button("btnTransfer", w, option.TapTransfer);
		option.btnReset = Ui.Button("btnReset", w, option.TapReset).gameObject;
		Ui.Button("btnClose", w, option.DestroyWindow);

		option.serialWindowPref = SerialWindow();
		option.transferWindowPref = DataTransferWindowPrefab.Build();
		// The confirmation and the second, harsher warning share the ResetWindow name and builder,
		// so code that finds them by name cannot tell the two apart.
		option.resetWindowPref = ResetWindow("要重置游戏吗？");
		option.resetWindow2Pref = ResetWindow("现在的女儿将结束养成，并为新的女儿取名。真的要重置吗？");
		return window;
	}

	static GameObject Slider(string name, Transform parent)
	{
		// The slider is a bare node with a Slider component and no fill or handle children.
		return Ui.Node(name, parent).AddComponent<Slider>().gameObject;
	}

	static GameObject SerialWindow()
	{
		GameObject window = Ui.Prefab("SerialWindow");
		SerialWindow serial = window.AddComponent<SerialWindow>();
		Ui.Text("Text", window.transform, "请输入序列码。");
		serial.inpCode = Ui.Input("inpCode", window.transform);
		// The message text starts empty.
		serial.txtMessage = Ui.Text("txtMessage", window.transform, "");
		Ui.Button("OkButton", window.transform, serial.OnClickOK);
		Ui.Button("CloseButton", window.transform, serial.OnClickClose);
		return window;
	}

	static GameObject ResetWindow(string message)
	{
		// Every call gives the object the same name; only the message argument differs.
		GameObject window = Ui.Prefab("ResetWindow");
		ResetWindow reset = window.AddComponent<ResetWindow>();
		Ui.Text("Text", window.transform, message);
		Ui.Button("YesButton", window.transform, reset.SelectYes);
		Ui.Button("NoButton", window.transform, reset.SelectNo);
		return window;
	}
}
