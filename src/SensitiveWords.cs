/*
 * Replaces listed words with asterisks in a name label and in an input field as the player types.
 * When the device reports a network, the list comes from the PlayerPrefs key WordKey; otherwise it
 * comes from a JSON file in StreamingAssets whose data field holds Base64 UTF-8 text. Either way,
 * entries are separated by '|'. Start loads the list, hooks OnValueChanged and masks the current
 * label text once.
 */
using System;
using UnityEngine;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections;
using UnityEngine.UI;
using LitJson;
	public class SensitiveWords:MonoBehaviour{
		public InputField InputField;
		public Text nameinfo;
		private string[] SentiWords;
		void Start () {
			getlist();
			if (InputField != null) {
				InputField.onValueChanged.AddListener (OnValueChanged);
			}
			if (nameinfo != null) {
				changeName (nameinfo.text);
			}
		}

		void getlist() {
			if (IsNetworkReachability ()) {
				string str = PlayerPrefs.GetString ("WordKey");
				SentiWords = str.Split ('|');
			} else {
				// Loading runs as a coroutine, so SentiWords stays null until it finishes, and the
				// changeName call in Start then returns without masking.
				StartCoroutine ("LoadWWW");
			}
		}
		private string UnBase64String(string value)
		{
			Byte[] encbuff = System.Convert.FromBase64String(value);
			return System.Text.Encoding.UTF8.GetString(encbuff);
		}
	    IEnumerator LoadWWW()
		{
			Debug.Log ("dddddddddd");
			WWW www;

            if (Application.platform == RuntimePlatform.Android)
            {
                www = new WWW(Application.streamingAssetsPath + "/Senticaswords.txt");//赋值www的指向加载地址；
            }
            else
            {
                www = new WWW("file://" + Application.streamingAssetsPath + "/Senticaswords.txt");//赋值www的指向加载地址；
            }
			
			yield return (www);
			Debug.Log (www);
			string info = www.text;
			JsonData jsondata = JsonMapper.ToObject (info);  
			string code = jsondata ["code"].ToString();
			string msg = jsondata ["msg"].ToString();
			string data = jsondata ["data"].ToString();
			Debug.Log (code);
			Debug.Log (msg);
			Debug.Log (data);

			Debug.Log ("获取成功");
			if (!www.Equals(string.Empty) && !www.Equals (null)) {
				// Example: data that decodes to a|b|c gives the three entries a, b and c.
				SentiWords = UnBase64String(data).Split('|');
				Debug.Log (SentiWords);
			}

		}
		public bool IsNetworkReachability()
		{
			switch (Application.internetReachability)
			{
			case NetworkReachability.ReachableViaCarrierDataNetwork:
				Debug.Log("当前使用的是移动网络，是否继续更新？");
				return true;
			case NetworkReachability.ReachableViaLocalAreaNetwork:
				Debug.Log("当前使用的是：WiFi，请放心更新！");
				return true;
			default:
				Debug.Log("当前没有联网");
				return false;
			}
		}
		public void changeName(string info) {
			Debug.Log (info);
			if (info == null) {
				return;
			}
			if (SentiWords == null) {
				return;
			}
			foreach (string word in SentiWords) {
			// Empty entries, as from a trailing '|', are skipped: Contains is true for an empty
			// string, and Replace with an empty search string throws.
			if (info.Contains(word) && !word.Equals(string.Empty)){
					Debug.Log ("包含敏感词汇:"+ word + ",需要进行替换");
					string text = info;
					// One asterisk per UTF-16 char, and Replace masks every occurrence, so with
					// word abc the text xabcyabc becomes x***y***.
					int length = word.ToCharArray().Length;
					string mask = string.Empty;
					for (int i = 0; i < length; i++) {
						mask += "*";
					}
					text = text.Replace (word, mask);
					info = text;
					nameinfo.text = text;
				}
			}
		}
		//改变事件  
		public void OnValueChanged(string t)  
		{  
			
			if (SentiWords == null) {
				return;
			}
			foreach (string word in SentiWords) {
				// The list is checked against the new value t, but each replacement reads and
				// writes InputField.text, so several words found in one change are masked in turn.
				if(t.Contains(word) && !word.Equals(string.Empty)){
					string text = InputField.text;
					int length = word.ToCharArray().Length;
					string mask = string.Empty;
					for (int i = 0; i < length; i++) {
						mask += "*";
					}
					text = text.Replace (word, mask);
					InputField.text = text;
			}
		}
	}
}
