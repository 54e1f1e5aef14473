using UnityEngine;

/// <summary>
/// The analytics object under the name its callers use; its hooks are MyAnalytics's.
/// </summary>
public class GoogleAnalytics : MyAnalytics {
	public static GoogleAnalytics instance;

	void Awake() {
		instance = this;
	}
}
