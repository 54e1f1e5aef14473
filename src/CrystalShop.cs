using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.Purchasing;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;
using com.norriria.gameworks;

/// <summary>
/// クリスタルショップ
/// </summary>
public class CrystalShop : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// ゲームデータ
    /// </summary>
    private GameData gameData;

    /// <summary>
    /// 通信中プリファブ
    /// </summary>
    public GameObject loadFilter;

    /// <summary>
    /// Unity IAP objects
    /// </summary>
    private static IStoreController m_StoreController;

    /// <summary>
    /// Kept static so every later shop instance reuses one store connection; Awake then skips
    /// initialization and shows the cached prices.
    /// </summary>
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// 購入ボタンの説明テキスト
    /// </summary>
    public Text[]  priceTexts;

    /// <summary>
    /// ジェムをもらうボタン
    /// </summary>
    public GameObject movieCrystalSet;

    //報酬ウィンドウのプレハブ
    public GameObject crystalRewardWindow;
  
    /// <summary>
    /// Unix seconds as a string, read from PlayerPrefs key "time111".
    /// </summary>
    string oldTime;

    /// <summary>
    /// Unix seconds as a string, from GetTimeStamp.
    /// </summary>
    string newTime;

    /// <summary>
    /// Passed to the Google Play configuration in InitializePurchasing.
    /// </summary>
    private static string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    /// <summary>
    /// Cross-store product IDs; OnClickPurchase and ProcessPurchase match on these exact strings.
    /// </summary>
    private static string crystal_10 = "crystal_10";
    private static string crystal_55 = "crystal_55";
    private static string crystal_120 = "crystal_120";
    private static string crystal_400 = "crystal_400";
    private static string crystal_600 = "crystal_600";
    private static string crystal_1400 = "crystal_1400";
    /// <summary>
    /// Google Play IDs, paired with the crystal_* IDs in InitializePurchasing.
    /// </summary>
    private static string productName_10 = "crystal_x10";
    private static string productName_55 = "crystal_x55";
    private static string productName_120 = "crystal_x120";
    private static string productName_400 = "crystal_x400";
    private static string productName_600 = "crystal_x600";
    private static string productName_1400 = "crystal_x1400";
    /// <summary>
    /// App Store IDs, paired with the same crystal_* IDs.
    /// </summary>
    private static string productName_10_ios = "pokega_crystal_x10";
    private static string productName_55_ios = "pokega_crystal_x55";
    private static string productName_120_ios = "pokega_crystal_x120";
    private static string productName_400_ios = "pokega_crystal_x400";
    private static string productName_600_ios = "pokega_crystal_x600";
    private static string productName_1400_ios = "pokega_crystal_x1400";

    /// <summary>
    /// クリスタル購入六個のボタン
    /// </summary>
    /// <param name="no">番号</param>
    public void OnClickPurchase(int no)
    {
        string productid = string.Empty;

        // no 0 to 5 maps to the six products in ascending crystal count.
        switch (no)
        {
            case 0:
                productid = crystal_10;
                break;
            case 1:
                productid = crystal_55;
                break;
            case 2:
                productid = crystal_120;
                break;
            case 3:
                productid = crystal_400;
                break;
            case 4:
                productid = crystal_600;
                break;
            case 5:
                productid = crystal_1400;
                break;
        }

        BuyProductID (productid);
    }

    private void Awake()
    {
        // Set to the shared constant so other code can find this window by name.
        name = Constant.GO_MAIN_CRYSTALSHOP;
        gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
        // worldPositionStays false keeps the prefab's local layout under the popup root.
        transform.SetParent (GameObject.Find ("ui_popup_place").transform, false);
    
        // Runs before the store setup, so the video button state does not wait on purchasing.
        CheckCrystalMovieButton ();

        // Only the first shop opened in a session initializes; loadFilter stays up until
        // OnInitialized.
        if (m_StoreController == null)
		{
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
		else
		{
            SetPurchasePrice();
            loadFilter.SetActive(false);
        }
    }

	// Update is called once per frame
	void Update () {
	    
	}

    // Conduct the Initialization
    public void InitializePurchasing()
    {
        // Guards against a second Initialize while the static references are already set.
        if (IsInitialized())
        { return; }

        // Create a builder
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // Google Play receipts are checked against this key.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(publicKey);

        // Each product has one cross-store ID and a separate ID per store, chosen by the running
        // store.
        builder.AddProduct(crystal_10, ProductType.Consumable, new IDs(){{productName_10,GooglePlay.Name},{productName_10_ios,AppleAppStore.Name}});
        builder.AddProduct(crystal_55, ProductType.Consumable, new IDs(){{productName_55,GooglePlay.Name},{productName_55_ios,AppleAppStore.Name}});
        builder.AddProduct(crystal_120, ProductType.Consumable, new IDs(){{productName_120,GooglePlay.Name},{productName_120_ios,AppleAppStore.Name}});
        builder.AddProduct(crystal_400, ProductType.Consumable, new IDs(){{productName_400,GooglePlay.Name},{productName_400_ios,AppleAppStore.Name}});
        builder.AddProduct(crystal_600, ProductType.Consumable, new IDs(){{productName_600,GooglePlay.Name},{productName_600_ios,AppleAppStore.Name}});
        builder.AddProduct(crystal_1400, ProductType.Consumable, new IDs(){{productName_1400,GooglePlay.Name},{productName_1400_ios,AppleAppStore.Name}});

        // Asynchronous; the result arrives in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    // Purchaseを実行する
    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        try{
            if (IsInitialized())
            {
                // ... look up the Product reference with the general product identifier and the Purchasing 
                // system's products collection.
                Product product = m_StoreController.products.WithID(productId);

                // If the look up found a product for this device's store and that product is ready to be sold ... 
                if (product != null && product.availableToPurchase)
                {
                    // ... buy the product. Expect ProcessPurchase(Purchase:PurchaseEventArgs) or OnPurchaseFailed(UnityEngine.PurchasingproductID, PurchaseFailureReason) to be called.
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // The result comes back later in ProcessPurchase or OnPurchaseFailed, not from
                    // this call.
                    m_StoreController.InitiatePurchase(product);
                }
                // ... report the product look-up failure situation  
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // ... report the fact Purchasing has not succeeded initializing 
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
            }
        }catch(Exception e){
            Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer 
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.

            apple.RestoreTransactions((result) => {
                                         
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                   
            });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }

    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
        //ここでプライスを更新する
        for(int i = 0; i < controller.products.all.Length; i++)
			gameData.crystalPrice_platform[i] = controller.products.all[i].metadata.localizedPriceString;

        //値段文字を更新する
        SetPurchasePrice();
        loadFilter.SetActive(false);
    }


    /// <summary>
    /// The controller stays null here, so the next Awake calls InitializePurchasing again.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Grants crystals by ordinal match on the cross-store ID; the five larger packs also log an
    /// analytics event.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (string.Equals(args.purchasedProduct.definition.id, crystal_10, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // クリスタル10個
            gameData.crystal = gameData.crystal + 10;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, crystal_55, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("課金", "クリスタル55個");
             // クリスタル55個
            gameData.crystal = gameData.crystal + 55;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, crystal_120, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("課金", "クリスタル120個");
             // クリスタル120個
            gameData.crystal = gameData.crystal + 120;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, crystal_400, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("課金", "クリスタル400個");
            	// クリスタル400個
            gameData.crystal = gameData.crystal + 400;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, crystal_600, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("課金", "クリスタル600個");
            // クリスタル600個
            gameData.crystal = gameData.crystal + 600;
        }
        else if (string.Equals(args.purchasedProduct.definition.id, crystal_1400, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            if (GoogleAnalytics.instance) GoogleAnalytics.instance.LogEvent("課金", "クリスタル1400個");
            // クリスタル1400個
            gameData.crystal = gameData.crystal + 1400;
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        // Saved before Complete is returned. After Complete the store treats the consumable as
        // delivered and does not redeliver it on the next launch.
        gameData.Save();
        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // 購入失敗の場合
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    
    /// <summary>
    /// 値段表示設定
    /// </summary>
    private void SetPurchasePrice()
    {
        //クリスタルの値段を更新する
        for (int i = 0; i < gameData.crystalPrice_platform.Length; i++)
        {
            // priceTexts needs at least as many entries as crystalPrice_platform. Entry i holds
            // the price of products.all[i], as written in OnInitialized.
            priceTexts[i].text = gameData.crystalPrice_platform[i];
        }
    }

	/// <summary>
	/// クリスタルで動画を見るボタンチェック
	/// </summary>
	private void CheckCrystalMovieButton()
    {
		// Hidden first; it is shown again only when no time is stored or when the countdown ends.
		obj.SetActive (false);
		//获取记录的时间信息，如果没有则返回空字符
		oldTime = PlayerPrefs.GetString("time111");

        //获取当前系统时间
        newTime = GetTimeStamp();

        if (oldTime != string.Empty)//读取记录的时间
        {
            //获取旧的时间
            UnityEngine.Debug.Log("hahahahahhaha");

            // Within this class the key is written only with GetTimeStamp output, so both strings
            // are whole seconds.
            long oldtime = long.Parse(oldTime);
			long savetime = long.Parse(newTime);

			// Elapsed seconds since the last rewarded video, e.g. 1000 gives a 2600-second
			// countdown.
			time = savetime - oldtime;
			UnityEngine.Debug.Log(oldtime);
			UnityEngine.Debug.Log(savetime);
			UnityEngine.Debug.Log(time);

			//计时开始
			StartCoroutine(CountDown (time));
		}
		else
		{
			obj.SetActive (true);
		}
    }

    /// <summary>
    /// Formats seconds as minutes and seconds, e.g. 125 gives "剩余2分钟5秒".
    /// </summary>
    public static string SecondToHour(long time)
    {
        int iHour = 0, iMin = 0, iSec = 0;
        // Convert.ToInt32 throws OverflowException outside the int range.
        iSec = System.Convert.ToInt32(time);

        if (iSec >= 60)
        {
            iMin = iSec / 60;
            iSec = iSec % 60;
        }
        // From CountDown the value is at most 3600, so iMin is at most 60 and this branch is not
        // taken.
        if (iMin > 60)
        {
            iHour = iMin / 60;
            iMin = iMin % 60;
        }

        return "剩余" + iMin + "分钟" + iSec + "秒";

    }

    /// <summary>
    /// 计时
    /// </summary>
    IEnumerator CountDown(long time)
	{
		// One-hour cooldown. If more than 3600 seconds have passed, count starts negative, the
		// loop is skipped and the button shows at once.
		long count = 3600L - time;
		Debug.Log (count);
		while(count >= 0)
        {
            // The wait comes before the text update, so the first value appears after one second.
            // A count of N takes about N+1 seconds in all.
            yield return new WaitForSeconds(1);

			info.text = SecondToHour(count);
		    count--;
        }

		info.text = string.Empty;
		obj.SetActive (true);
    }

    /// <summary>
    /// Tapjoyオファーウォールを起動
    /// </summary>
    public void OnClickTapjoy()
    {
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        GameObject.FindGameObjectWithTag ("AdManager").GetComponent<TapjoyManager> ().ShowOfferWall ();
    }

    //現在のUnixタイムスタンプを取得する
    public string GetTimeStamp()
    {
        // Convert.ToInt64 rounds TotalSeconds to nearest, e.g. 100.6 becomes "101".
        TimeSpan ts =  DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds).ToString();
    }

    public Text info;
    /// <summary>
    /// Elapsed seconds between the stored time and now.
    /// </summary>
    private long time;
    public GameObject obj;

    /// <summary>
    /// 獲得ボタン
    /// </summary>
    public void OnClickMovieCrystal()
    {

		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        // Only the first callback grants the reward and starts the cooldown.
        SingletonMono<GameAdManager>.Instance.ShowVideo(() => {
            Debug.Log("播放视频广告成功");
            // Must be stored before CrystalReward, whose CheckCrystalMovieButton reads it back and
            // starts the full 3600-second countdown.
            PlayerPrefs.SetString("time111", GetTimeStamp());
            CrystalReward();
        }, () => {
            Debug.Log("播放视频广告失败");
        });
    }

    public void ShowCrystalRewardWindow()
    {
        // Portrait is set before the window is instantiated.
        Screen.orientation = ScreenOrientation.Portrait;
        Instantiate (crystalRewardWindow);
    }

    public void CrystalReward()
    {
        // Forces portrait after the video ad returns.
        Screen.orientation = ScreenOrientation.Portrait;
        //ジェムをもらうボタンを調べる
        CheckCrystalMovieButton();
        
        // クリスタル3個
		gameData.crystal = gameData.crystal + 3;
      
        //動画視聴日を記録する
        gameData.crystalMovieTime = System.DateTime.Today;
        
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.SELECT);
        GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().ShowToast("获得了3个宝石");
        // Saved after both the crystal count and crystalMovieTime change, so one save covers both.
        gameData.Save();
    }
    //閉じるボタン
    public void OnClickClose()
    {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        DestroyWindow();
    }

    //タップしたら閉じる
    public void DestroyWindow()
    {
        Destroy(gameObject);
    }
}
