// Stand-in for the Tapjoy offer-wall plug-in: it shows nothing and counts the openings.
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
	public int offerWallsShown;

	public void ShowOfferWall()
	{
		offerWallsShown++;
		Debug.Log("Ad: offer wall");
	}
}
