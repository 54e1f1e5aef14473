/*
 * Reset confirmation popup under the Canvas. Yes sends ProcReset to the Canvas object, No only
 * plays the button sound, and both destroy the popup after 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleResetWindow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.SetParent(GameObject.Find("Canvas").transform, false);
		this.name = "TitleResetWindow";
	}

	//YES
	public void SelectYes()
	{
		GameObject gameObj = GameObject.Find("Canvas");
        gameObj.SendMessage("ProcReset");
		// Invoke finds DestroyWindow by name, so renaming that method breaks the delayed close.
		this.Invoke("DestroyWindow", 0.3f);
	}

	//NO
	public void SelectNo()
	{
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.BUTTON);
		this.Invoke("DestroyWindow", 0.3f);
	}

	private void DestroyWindow()
	{
		Destroy(this.gameObject);
	}
}
