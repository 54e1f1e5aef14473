/*
 * On Start, resets this object's local scale to one and its local position to (0, 1708).
 */
using UnityEngine;

public class ItemOthreSet : MonoBehaviour {

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		this.transform.localScale = new Vector3(1,1,1);
		this.transform.localPosition = new Vector2 (0,1708);
	}
}
