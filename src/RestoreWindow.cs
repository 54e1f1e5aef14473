/*
 * Transfer dialog under the Canvas. Pressing transfer sends the trimmed ID and code to the
 * NCMBClass found on the NCMBManager-tagged object. The public success and failure methods set the
 * message and swap uiSet1 for uiSet2. restoreFlg then decides whether Close reloads the Title
 * scene or only destroys the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class RestoreWindow : MonoBehaviour 
{
	private NCMBClass ncmbClass;
	public Text txtMessage;
	public InputField inpID;
	public InputField inpCD;
	public GameObject uiSet1;
	public GameObject uiSet2;
	/// <summary>
	/// True only after SuccessRestore; FailedRestore clears it again, so a later failure makes
	/// Close just destroy the dialog.
	/// </summary>
	private bool restoreFlg;


	/// <summary>
	/// Awake runs on instantiation, so parenting and the NCMBClass lookup are done before any
	/// button can be pressed.
	/// </summary>
	void Awake()
	{
		name = "RestoreWindow";
		transform.SetParent(GameObject.Find("Canvas").transform, false);

		ncmbClass = GameObject.FindGameObjectWithTag("NCMBManager").GetComponent<NCMBClass>();
	}

	//引き継ぎボタン押下時
	public void OnClickTransfer()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		ncmbClass.RestoreDataFromNCMB(inpID.text.Trim(), inpCD.text.Trim());
	}

	//Close押下
	public void OnClickClose()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);

		if (restoreFlg == true)
		{
			SceneManager.LoadScene("Title");
		}
		else
		{
			Destroy(gameObject);
		}
	}

	//リストア完了
	public void SuccessRestore()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("引き継ぎが成功しました。\r\n\r\n");
		sb.Append("引き続きポケットガール～永久の錬金術師～をお楽しみください。");

		restoreFlg = true;

		txtMessage.text = sb.ToString();
		uiSet1.SetActive(false);
		uiSet2.SetActive(true);
	}

	//リストアエラー
	public void FailedRestore()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("引き継ぎが失敗しました。\r\n\r\n引き継ぎID、もしくは引き継ぎコードが間違えている可能性があります。\r\nご確認の上再度引き継ぎを行ってください。");

		restoreFlg = false;

		txtMessage.text = sb.ToString();
		uiSet1.SetActive(false);
		uiSet2.SetActive(true);
	}
}
