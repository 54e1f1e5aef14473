// Stand-in for the ShinyEffectForUGUI plug-in: nothing is drawn, so Play has no effect.
using UnityEngine;

namespace Coffee.UIExtensions
{
	public class ShinyEffectForUGUI : MonoBehaviour
	{
		public void Play() { }
	}
}
