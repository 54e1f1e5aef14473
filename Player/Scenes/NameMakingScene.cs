using UnityEngine;
using UnityEngine.UI;

/// <summary>The NameMaking scene: the name field (banned words masked), random name, OK, the error window and the fade-in filter.</summary>
public static class NameMakingScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		Transform c = canvas.transform;
		NameMakingManager naming = canvas.AddComponent<NameMakingManager>();
		Ui.Image("NameBg", c, "NameMaking/name_bg");
		Ui.Text("Title", c, "请给女儿取个名字（2～10个字）");
		naming.nameIf = Ui.Input("nameInputField", c);
		naming.nameIf.gameObject.AddComponent<SensitiveWords>().InputField = naming.nameIf;
		Ui.Button("RandomButton", c, naming.SetRandomName);
		Ui.Button("OkButton", c, naming.PushNext);
		naming.filter = Ui.Image("filter", c, null);

		naming.nameErrorWindowPref = Ui.Prefab("NameErrorWindow");
		NameErrorWindow error = naming.nameErrorWindowPref.AddComponent<NameErrorWindow>();
		Ui.Text("Text", error.transform, "名字请输入2～10个字。");
		Ui.Button("YesButton", error.transform, error.SelectYes);
	}
}
