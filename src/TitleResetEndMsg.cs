using UnityEngine;

public class TitleResetEndMsg : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The notice attaches to Canvas and destroys itself 2 s after Start.
		transform.SetParent(GameObject.Find("Canvas").transform, false);

		//2秒後に閉じる
		Destroy (this.gameObject, 2); 
	}
	
	// Update is called once per frame
	void Update () {
	}
}
