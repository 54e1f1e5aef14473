/*
 * Builds the debug start screen: a canvas whose DebugManager gets one labelled input field per
 * starting value, and a start button. The defaults are read from a freshly constructed SaveData
 * and its girl record, so the fields show what a new save holds. Stage and step are the exception
 * and start at a literal 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The DebugScene scene: DebugManager's 24 input fields, filled with a new game's values, its
/// gameData prefab (made when no GameData exists) and the start button.
/// </summary>
public static class DebugScene
{
	public static void Build()
	{
		GameObject canvas = Ui.Node("Canvas", null);
		DebugManager debug = canvas.AddComponent<DebugManager>();
		Transform c = canvas.transform;
		GameObject gameData = Ui.Prefab("GameData");
		gameData.tag = "GameData";
		// The field takes whatever Persistent.AddGameData returns, not necessarily the object
		// built on the line above.
		debug.gameData = Persistent.AddGameData(gameData);

		// The new SaveData is read only for default values and is not kept.
		SaveData start = new SaveData();
		SaveData.GirlsData girl = start.girl;
		debug.ifYear = Field(c, "ifYear", "开始年", start.nowYear);
		debug.ifMonth = Field(c, "ifMonth", "开始月", start.nowMonth);
		debug.ifWeek = Field(c, "ifWeek", "开始周", start.nowWeek);
		debug.ifBirthYear = Field(c, "ifBirthYear", "出生年", girl.birthYear);
		debug.ifBirthMonth = Field(c, "ifBirthMonth", "出生月", girl.birthMonth);
		debug.ifName = Field(c, "ifName", "名字", girl.name);
		debug.ifAge = Field(c, "ifAge", "年龄", girl.age);
		debug.ifHeight = Field(c, "ifHeight", "身高", girl.height);
		debug.ifWeight = Field(c, "ifWeight", "体重", girl.weight);
		debug.ifBust = Field(c, "ifBust", "胸围", girl.bust);
		debug.ifWaist = Field(c, "ifWaist", "腰围", girl.waist);
		debug.ifHip = Field(c, "ifHip", "臀围", girl.hip);
		debug.ifRenown = Field(c, "ifRenown", "名声", girl.renown);
		debug.ifStr = Field(c, "ifStr", "力量", girl.strength);
		debug.ifInt = Field(c, "ifInt", "魔力", girl.intelligence);
		debug.ifDex = Field(c, "ifDex", "器用", girl.dextality);
		debug.ifApeal = Field(c, "ifApeal", "魅力", girl.appeal);
		debug.ifMoral = Field(c, "ifMoral", "精神", girl.moral);
		debug.ifFatigue = Field(c, "ifFatigue", "疲劳度", girl.fatigue);
		debug.ifMoney = Field(c, "ifMoney", "金钱", start.money);
		// Stage and step have no SaveData source here, so both fields show "0".
		debug.ifStage = Field(c, "ifStage", "阶段", 0);
		debug.ifStep = Field(c, "ifStep", "步骤", 0);
		debug.ifCrystal = Field(c, "ifCrystal", "宝石", start.crystal);
		debug.ifSpeEnd = Field(c, "ifSpeEnd", "特殊结局", girl.specialEnding);
		Ui.Button("StartButton", c, debug.StartGame);
	}

	/// <summary>An input field with its label, holding the value as typed text.</summary>
	static InputField Field(Transform parent, string name, string label, object value)
	{
		// Fields and labels are placed in call order, so the screen lists them in the order Build
		// calls Field.
		InputField field = Ui.Input(name, parent);
		Ui.Text("label", field.transform, label);
		// The value is shown as its ToString text, for example an int 0 becomes "0"; a null value
		// throws here.
		field.text = value.ToString();
		return field;
	}
}
