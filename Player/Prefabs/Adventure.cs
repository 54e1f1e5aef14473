/*
 * Builds the adventure screens as a chain of prefabs, each stored in a field of the one before it.
 * AdventureWindow makes the party list and stores the card window from ProcWindow. ProcWindow
 * stores the result window from ResultWindow, and ResultWindow stores the tutorial from
 * Tutorial.Build. Building the party window therefore builds the whole chain at once. Row, Effect
 * and Particles are small helpers that the builders share. Each builder returns the root object so
 * that its caller can assign it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The adventure's prefabs: the party window (AdventureWindow) and the card adventure it starts
/// (AdventureProcWindow with the cards, the mini character and the effects).
/// </summary>
public static class AdventurePrefabs
{
	/// <summary>The six recruit parties (name, objective, recruit) and Close.</summary>
	public static GameObject AdventureWindow()
	{
		GameObject window = Ui.Prefab("AdventureWindow");
		AdventureManager manager = window.AddComponent<AdventureManager>();
		Ui.Text("title", window.transform, "招募中的队伍");
		// The three arrays are sized by Constant.MAX_PARTY and filled by the same index in the
		// loop. Slot i of every array and the argument i given to OnClickParty therefore all
		// belong to one party row.
		manager.txtPartyName = new Text[Constant.MAX_PARTY];
		manager.txtObjective = new Text[Constant.MAX_PARTY];
		manager.txtRecruit = new Text[Constant.MAX_PARTY];
		for (int i = 0; i < Constant.MAX_PARTY; i++)
		{
			// Object names count from 1 (party1, party2, …), but the value passed to OnClickParty
			// counts from 0. The first row is named party1 and passes 0.
			Transform party = Ui.Button("party" + (i + 1), window.transform, manager.OnClickParty, i).transform;
			manager.txtPartyName[i] = Ui.Text("partyName", party, "");
			manager.txtObjective[i] = Ui.Text("objective", party, "");
			manager.txtRecruit[i] = Ui.Text("recruit", party, "");
		}
		Ui.Button("CloseButton", window.transform, manager.DestroyWindow);
		// The card window prefab is built again on every call to AdventureWindow, together with
		// the result window and the tutorial beneath it.
		manager.advProcWindowPref = ProcWindow();
		return window;
	}

	/// <summary>The twelve cards, the mini character under actionSet, and the effect prefabs.</summary>
	static GameObject ProcWindow()
	{
		GameObject window = Ui.Prefab("AdventureProcWindow");
		window.AddComponent<AdventureResultData>();
		AdventureProc proc = window.AddComponent<AdventureProc>();
		proc.cards = new Image[Constant.ADV_CARDSET_COUNT];
		// The loop bound is the array length, so the card count follows
		// Constant.ADV_CARDSET_COUNT. Card i is named card(i+1), passes i to OnClickCard, and
		// stores its Image in cards[i].
		for (int i = 0; i < proc.cards.Length; i++)
			proc.cards[i] = Ui.Button("card" + (i + 1), window.transform, proc.OnClickCard, i).GetComponent<Image>();

		// miniChara sits under actionSet, and actionSet sits under the window. Only the mini
		// character is kept, through the EventAction added to it.
		GameObject chara = Ui.Node("miniChara", Ui.Node("actionSet", window.transform).transform);
		proc.chara = chara.AddComponent<EventAction>();
		proc.chara.charaImg = Ui.Image("charaImg", chara.transform, null);
		// Effect sets only the vanish time, 0.3 seconds here. The Image and its sprite are added
		// to the returned object on the next line.
		proc.chara.effectPrefs = Effect("AttackEffect", 0.3f);
		proc.chara.effectPrefs.AddComponent<Image>().sprite = Resources.Load<Sprite>("Adventure/attack_effect");

		proc.selectCardMsgPref = Ui.Prefab("SelectCardMsg");
		proc.selectCardMsgPref.AddComponent<Image>().sprite = Resources.Load<Sprite>("Adventure/select_card_msg");
		proc.selectCardMsgPref.AddComponent<SelectCardMsg>();
		proc.startTextPref = Effect("AdvStartText", 2f);
		proc.startTextPref.AddComponent<Text>();
		proc.startTextPref.AddComponent<AdvStartText>();
		proc.reverseEffectPref = Ui.Prefab("ReverseEffect");
		// Particles creates the particle child inside this same prefab. That child becomes the
		// ReverseEffect's effect, so the effect and its script travel together.
		proc.reverseEffectPref.AddComponent<ReverseEffect>().effect = Particles(proc.reverseEffectPref);
		proc.cardMoveEffectPref = Ui.Prefab("CardMoveEffect");
		proc.cardMoveEffectPref.AddComponent<CardMoveEffect>().effect = Particles(proc.cardMoveEffectPref);
		proc.trapEffectPref = Ui.Prefab("TrapEffect");
		proc.trapEffectPref.AddComponent<Image>().sprite = Resources.Load<Sprite>("Adventure/trap_effect");
		proc.trapEffectPref.AddComponent<TrapEffect>();
		proc.resultWindowPref = ResultWindow();
		return window;
	}

	/// <summary>The result window (AdventureResult): the stat changes, the counts, the gold, the items in
	/// ItemSetPlace (itemSet rows), Close; its tutorialSet is the tutorial's prefab.</summary>
	static GameObject ResultWindow()
	{
		GameObject window = Ui.Prefab("AdventureResultWindow");
		AdventureResult result = window.AddComponent<AdventureResult>();
		Transform t = window.transform;
		Ui.Text("title", t, "冒险结果");
		// The five stat rows take their labels from Constant values. The fatigue, count, gold and
		// chest rows below use literal labels.
		result.txtStr = Row(t, "txtStr", Constant.ADV_RECRUIT_FIG);
		result.txtInt = Row(t, "txtInt", Constant.ADV_RECRUIT_MAG);
		result.txtDex = Row(t, "txtDex", Constant.ADV_RECRUIT_RNG);
		result.txtApl = Row(t, "txtApl", Constant.ADV_RECRUIT_BRD);
		result.txtMrl = Row(t, "txtMrl", Constant.ADV_RECRUIT_CLR);
		result.txtFat = Row(t, "txtFat", "疲劳");
		result.txtBattleCount = Row(t, "txtBattleCount", "战斗次数");
		result.txtWin = Row(t, "txtWin", "胜利");
		result.txtLose = Row(t, "txtLose", "失败");
		result.txtMoney = Row(t, "txtMoney", "金币");
		result.txtChest = Row(t, "txtChest", "宝箱");
		Ui.Node("ItemSetPlace", t);
		result.itemSet = Ui.Prefab("itemSet");
		Ui.Image("itemIcon", result.itemSet.transform, null);
		Ui.Text("itemName", result.itemSet.transform, "");
		Ui.Button("CloseButton", t, result.CloseAdventure);
		result.tutorialSet = Tutorial.Build();
		return window;
	}

	/// <summary>
	/// The label Text is named name plus "Label", and the empty value Text is nested under it with
	/// the bare name. Only the value Text is returned for the script to fill; the label is reached
	/// only by its name.
	/// </summary>
	static Text Row(Transform parent, string name, string label)
	{
		return Ui.Text(name, Ui.Text(name + "Label", parent, label).transform, "");
	}

	/// <summary>
	/// Adds an EffectManager with the given vanish time. Callers add the visible component to the
	/// returned object afterwards.
	/// </summary>
	static GameObject Effect(string name, float vanishTime)
	{
		GameObject effect = Ui.Prefab(name);
		effect.AddComponent<EffectManager>().vanishTime = vanishTime;
		return effect;
	}

	/// <summary>
	/// Creates a child named "effect" under the given prefab, with a ParticleSystem whose duration
	/// is set to 1.5 seconds.
	/// </summary>
	static GameObject Particles(GameObject parent)
	{
		GameObject effect = Ui.Node("effect", parent.transform);
		effect.AddComponent<ParticleSystem>().duration = 1.5f;
		return effect;
	}
}
