/*
 * Registers sixteen lazily built daughter prefabs with World.RegisterResource. Their keys run from
 * Constant.CHARA_PREFAB plus chara0 up to chara15. Every key's builder calls Build with its own
 * step, and all sixteen get the same layout: body and face images, three tap buttons and a tagged
 * message bubble.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The daughter's prefabs Prefabs/Chara/chara0..15: body and face images, the tap areas, the message bubble.</summary>
public static class Chara
{
	public const int Steps = 16;

	public static void Register()
	{
		for (int i = 0; i < Steps; i++)
		{
			// The loop variable is copied so that each lambda captures its own value. Without the
			// copy, every builder would read the shared i after the loop had ended, which is 16.
			int step = i;
			World.RegisterResource(Constant.CHARA_PREFAB + "chara" + step, () => Build(step));
		}
	}

	static GameObject Build(int step)
	{
		GameObject chara = Ui.Prefab("chara" + step);
		CharactorTap tap = chara.AddComponent<CharactorTap>();
		tap.tapData = Resources.Load<CharaTapData>("CharaTapData");
		tap.faceData = Resources.Load<CharaFaceData>("CharaFaceData");
		tap.charactorBaseBody = Ui.Image("CharactorBody", chara.transform, null);
		tap.charactorBaseFace = Ui.Image("CharactorFace", chara.transform, null);
		tap.anyButton = new[] {
			Ui.Button("HeadButton", chara.transform, tap.TapHead),
			Ui.Button("BustButton", chara.transform, tap.TapBust),
			Ui.Button("OtherButton", chara.transform, tap.TapOther),
		};

		GameObject message = Ui.Prefab("MessageSet");
		message.tag = "MessageSet";
		Ui.Image("msgBg", message.transform, "Chara/message_bg");
		Ui.Text("msgText", message.transform, "");
		tap.charaMessagePref = message;
		return chara;
	}
}
