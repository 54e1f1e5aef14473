using UnityEngine;
using UnityEngine.UI;

/// <summary>The Opening scene: the field the four scenes' pictures are placed in, the front filter, the scrolling story text with its filter, and skip.</summary>
public static class OpeningScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		Transform c = canvas.transform;
		OpeningManager opening = canvas.AddComponent<OpeningManager>();
		opening.imgField = Ui.Node("imgField", c);
		opening.imgOpeningBg = Pictures("OpeningBg1", "OpeningBg2", "OpeningBg3", "OpeningBg4");
		opening.imgOpeningScn3Objs = Pictures("Wood1", "Wood2", "Wood3");
		opening.imgOpeningScn4Objs = Pictures("Desk", "Book", "Dark");
		opening.frontFilter = Ui.Image("frontFilter", c, null);
		opening.openingString = Ui.Text("openingString", c,
			"很久很久以前，\n在一个宁静的小镇上，\n住着一位年轻的冒险者。\n\n某天，他在森林深处\n发现了一个熟睡的女婴。\n\n他决定收养她，\n把她抚养成人。\n\n从今天起，\n你就是她的父亲。");
		opening.stringFilter = Ui.Image("stringFilter", c, null).gameObject;
		Ui.Button("SkipButton", c, opening.SkipOpening);
	}

	/// <summary>Picture prefabs (an Image each), named after their art in Opening/.</summary>
	static GameObject[] Pictures(params string[] names)
	{
		GameObject[] prefabs = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			prefabs[i] = Ui.Prefab(names[i]);
			prefabs[i].AddComponent<Image>().sprite = Resources.Load<Sprite>("Opening/" + names[i]);
		}
		return prefabs;
	}
}
