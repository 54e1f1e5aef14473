// Stand-in for the ad plug-in's GameAdManager (interstitials and reward videos): it shows
// nothing, counts the interstitials it was asked to show, and reports every video as watched so the reward
// code runs.
using System;
using UnityEngine;

public class GameAdManager : com.norriria.gameworks.SingletonMono<GameAdManager>
{
	/// <summary>Games between two interstitials.</summary>
	public static int InstCounter = 3;

	public int interstitialsShown;

	public void ShowInterstitial()
	{
		interstitialsShown++;
		Debug.Log("Ad: interstitial");
	}

	public void ShowVideo(Action onFinished, Action onFailed)
	{
		Debug.Log("Ad: reward video watched");
		onFinished();
	}
}
