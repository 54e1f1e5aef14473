using UnityEngine;
using System.Collections;

public class TwitterButton : MonoBehaviour
{
	private GameData gameData;
	public GameObject shareCrystalImgObj;
	private bool crystalClaim;
	private float timer;
	
	void Start ()
	{
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		CheckCrystalClaim();
	}

	private void CheckCrystalClaim(){
		if (System.DateTime.Now.Date > gameData.lastShareCrystalDay){
			shareCrystalImgObj.SetActive(true);
			crystalClaim = true;
		}else{
			shareCrystalImgObj.SetActive(false);
			crystalClaim = false;
		}
	}

	void Update ()
	{
		timer += Time.deltaTime;
		if (timer > 60){
			timer = 0;
			CheckCrystalClaim();
		}
	}

    public void Click_Share()
    {
        StartCoroutine("ShareProcess");
    }

    private IEnumerator ShareProcess()
    {
        if (GoogleAnalytics.instance)
        {
            GoogleAnalytics.instance.LogScreen("ClickMainTwitter");
        }
        CheckCrystalClaim();
        SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
        string msg = string.Empty;
        string path = string.Empty;
        string url = string.Empty;
        
		float compCnt = 0;
		for (int i = 0; i < gameData.itemCompAry.Length; i++)
		{
			if (gameData.itemCompAry[i])
				compCnt++;
		}
		float itemComp = Mathf.FloorToInt(compCnt / (float)gameData.itemCompAry.Length * 100);
		
		compCnt = 0;
		for (int i = 0; i < gameData.unlockEndingData.Length; i++)
		{
			if (gameData.unlockEndingData[i])
				compCnt++;
		}
		float endingComp = Mathf.CeilToInt(compCnt / (float)gameData.unlockEndingData.Length * 100);
		
		
        ScreenCapture.CaptureScreenshot("image.png");
        yield return new WaitForSeconds(0.5f);

        path = Application.persistentDataPath + "/image.png";
		msg = Constant.TWTSTRING_MAIN1+gameData.activeGirl.name+" |B:"+gameData.activeGirl.bust.ToString("n1")+"cm W:"+gameData.activeGirl.waist.ToString("n1")+"cm H:"+gameData.activeGirl.hip.ToString("n1")+"cm"+Constant.TWTSTRING_MAIN2+endingComp+Constant.TWTSTRING_MAIN3+Constant.TWTSTRING_MAIN4+itemComp+Constant.TWTSTRING_MAIN5+Constant.TWTSTRING2;
#if UNITY_ANDROID
        url = Constant.TWITTER_URL_ANDROID;
#elif UNITY_IOS
		url = Constant.TWITTER_URL_IOS;
#endif
        SocialConnector.SocialConnector.Share(msg, url, path);

		if (crystalClaim){
			SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN);
			gameData.crystal += 1;
			gameData.lastShareCrystalDay = System.DateTime.Now;
			gameData.SaveAllData();
			shareCrystalImgObj.SetActive(false);
			crystalClaim = false;
		}
    }
}
