// Stand-in for the ShinyEffectForUGUI plug-in: nothing is drawn; Play counts the plays.
using UnityEngine;

namespace Coffee.UIExtensions
{
	public class ShinyEffectForUGUI : MonoBehaviour
	{
		public int plays;

		public void Play() { plays++; }
	}
}
