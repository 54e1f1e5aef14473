using UnityEngine;

/// <summary>
/// Destroys its own GameObject after a delay.
/// </summary>
public class EffectManager : MonoBehaviour {

	public float vanishTime;
	
	// Use this for initialization
	void Start () {
		// Timer starts on Start, not on instantiation; a vanishTime of 0 removes the object at the
		// end of the frame.
		Destroy(gameObject, vanishTime);
	}
	
}
