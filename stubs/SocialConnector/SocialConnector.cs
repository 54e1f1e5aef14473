// Stand-in for the SocialConnector share plug-in: records what the game asked to share.
using System.Collections.Generic;

namespace SocialConnector
{
	public class SocialConnector
	{
		/// <summary>Each share: text, URL and picture path.</summary>
		public static readonly List<string[]> Shared = new List<string[]>();

		public static void Share(string text, string url, string textureUrl)
		{
			Shared.Add(new[] { text, url, textureUrl });
			UnityEngine.Debug.Log("Share: " + text + " " + url + " " + textureUrl);
		}
	}
}
