/*
 * Button handlers that request a reward video from the GameAdManager singleton, each passing a
 * finish callback and a shared failure callback. Finishing the adventure video makes adventuring
 * available at once and removes its reward window and button. Finishing the gold video puts a
 * reward item in the bag, saves, and shows that item in the gold reward window. A failure shows a
 * toast through GameManager.
 */
using UnityEngine;

/// <summary>
/// RewardMovieManager クラス.
/// リワード動画の視聴と報酬.
/// </summary>
public class RewardMovieManager : MonoBehaviour {

	/// <summary>
	/// 冒険のリワード動画(視聴後すぐに冒険できる)
	/// </summary>
	public void OnClickShowMovie_Adventure() {
		com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.ShowVideo(FinishMovie_Adventure, FailedMovie);
	}

	/// <summary>
	/// ゴールドのリワード動画(視聴後にアイテムを獲得)
	/// </summary>
	public void OnClickShowMovie_Gold() {
		com.norriria.gameworks.SingletonMono<GameAdManager>.Instance.ShowVideo(FinishMovie_Gold, FailedMovie);
	}

	/// <summary>
	/// 冒険のチャージを終わらせる
	/// </summary>
	private void FinishMovie_Adventure() {
		GameData gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		// UIManager's charge check reads this flag, so the countdown button switches off on its
		// next frame.
		gameData.advAvailableFlg = true;
		gameData.SaveAdvParty();
		Destroy(GameObject.Find("AdvRewardWindow"));
		Destroy(GameObject.Find("AdvRewardButton"));
	}

	/// <summary>
	/// 報酬のアイテムをバッグに入れて表示する
	/// </summary>
	private void FinishMovie_Gold() {
		GameObject game = GameObject.FindGameObjectWithTag("GameData");
		ItemController itemController = game.GetComponent<ItemController>();
		SaveData.MyItemData item = itemController.GetItemForReward();
		itemController.LootItemToBag(item);
		game.GetComponent<GameData>().Save();
		GameObject.Find("GoldRewardWindow").GetComponent<GoldRewardWindow>().ChangeReward(item.itemDetail.item_name, item.itemDetail.icon);
	}

	/// <summary>
	/// 動画を再生できなかった
	/// </summary>
	private void FailedMovie() {
		GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast("视频播放失败，请稍后再试");
	}
}
