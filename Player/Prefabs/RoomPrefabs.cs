/*
 * Builds three room templates, each returned for the caller to store: the toast, the seven-stamp
 * login card and the review prompt. The card also owns its front board through
 * LoginBonus.todayBonusWindowPref, so one call to LoginBonus yields both templates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The room's prefabs: the toast, the login bonus stamp card and board, the review window.</summary>
public static class RoomPrefabs
{
	public static GameObject Toast()
	{
		GameObject toast = Ui.Prefab("Toast");
		ToastMessage message = toast.AddComponent<ToastMessage>();
		message.toastBg = Ui.Image("toastBg", toast.transform, "Main/toast_bg");
		message.toastMessage = Ui.Text("toastMessage", toast.transform, "");
		return toast;
	}

	public static GameObject LoginBonus()
	{
		GameObject card = Ui.Prefab("LoginBonus");
		LoginBonus bonus = card.AddComponent<LoginBonus>();
		Ui.Image("card", card.transform, "LoginBonus/card");
		// Names count from one while the array counts from zero: loginBonus[0] is stamp1 and
		// loginBonus[6] is stamp7.
		bonus.loginBonus = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject stamp = Ui.Image("stamp" + (i + 1), card.transform, "LoginBonus/stamp").gameObject;
			stamp.AddComponent<Animator>();
			// Every stamp starts hidden, with its own Animator.
			stamp.SetActive(false);
			bonus.loginBonus[i] = stamp;
		}

		GameObject board = Ui.Prefab("LoginBonusFront");
		LoginBonusFront front = board.AddComponent<LoginBonusFront>();
		front.bonusImages = new Sprite[7];
		// The same one-based naming holds for the sprites: bonusImages[0] loads
		// LoginBonus/bonus_1.
		for (int i = 0; i < 7; i++) front.bonusImages[i] = Resources.Load<Sprite>("LoginBonus/bonus_" + (i + 1));
		front.icon = Ui.Image("icon", board.transform, null);
		// The Animator goes on the text object, and the field keeps the Animator rather than the
		// Text.
		front.textAnime = Ui.Text("text", board.transform, "今日登录奖励").gameObject.AddComponent<Animator>();
		Ui.Button("CloseButton", board.transform, front.CloseLoginBonus);
		bonus.todayBonusWindowPref = board;
		return card;
	}

	public static GameObject ReviewWindow()
	{
		GameObject window = Ui.Prefab("ReviewWindow");
		ReviewWindow review = window.AddComponent<ReviewWindow>();
		Ui.Text("Text", window.transform, "喜欢这个游戏吗？评价后可获得5个宝石！");
		Ui.Button("btnNowReview", window.transform, review.SelectNowReview);
		Ui.Button("btnAfterReview", window.transform, review.SelectAfterReview);
		Ui.Button("btnNoReview", window.transform, review.SelectNoReview);
		return window;
	}
}
