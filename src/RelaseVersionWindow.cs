/*
 * Popup placed under the Canvas on Start, with one button that opens the Android review address
 * and one that destroys the popup; both play the button sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RelaseVersionWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.SetParent(GameObject.Find("Canvas").transform, false);
	}
	
	public void GotoVersionUp () 
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Application.OpenURL(Constant.REVIEW_URL_ANDROID);
	}

	public void CloseWindow () 
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		Destroy(this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	}
}
