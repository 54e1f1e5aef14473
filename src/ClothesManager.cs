/*
 * Loads the costume list and its shop and album icon sprites. InitClothesData first takes the list
 * saved in GameData, then fetches the CSV; on success it replaces that list and saves it, and on a
 * load error or empty text the saved list is kept. The icon arrays are then sized to the list, and
 * a pair of coroutines per entry fills them. Instance finds the scene's manager lazily.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClothesManager : MonoBehaviour {

	protected static ClothesManager instance;
	private GameData gameData;

	public Sprite[] shopClothesIconSpr;
	public Sprite[] albumClothesIconSpr;

	public List<ClothesData> clothesDataList = new List<ClothesData>();

	public static ClothesManager Instance{
		get{
			if(instance == null){
				// Found once and cached; if none exists, an error is logged and null is returned.
				instance = (ClothesManager)FindObjectOfType(typeof(ClothesManager));
				if (instance == null) {
					Debug.LogError ("ClothesManager Instance Error");
				}
			}
			return instance;
		}
	}

	void Start () {
		gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent<GameData> ();
		StartCoroutine (InitClothesData ());
	}

	public IEnumerator InitClothesData(){
		clothesDataList = gameData.clothesDataList;

		yield return StartCoroutine (GetClothesData ());
		// The arrays are sized only after the fetch, so their length matches whichever list
		// survived.
		shopClothesIconSpr = new Sprite[clothesDataList.Count];
		albumClothesIconSpr = new Sprite[clothesDataList.Count];

		SetSprite ();
	}

	IEnumerator GetClothesData(){
		WWW textWWW = new WWW (Constant.CLOTHES_DATA_FILE);
		yield return textWWW;

		if (!string.IsNullOrEmpty (textWWW.error)) {
			Debug.Log ("何らかのエラー");
			textWWW.Dispose ();
			yield break;
		}
		// Whitespace-only text counts as empty and keeps the previous list.
		if (textWWW.text == null || textWWW.text.Trim () == string.Empty) {
			Debug.Log ("テキストが空");
			textWWW.Dispose ();
			yield break;
		}
		string textFile = textWWW.text;
		textWWW.Dispose ();
		// Empty lines, such as the one after a trailing newline, are no rows.
		string[] textLines = textFile.Split (new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		clothesDataList = new List<ClothesData> ();
		for (int i = 0; i < textLines.Length; i++) {
			// Each line is split on commas with no quote handling, so a name containing a comma
			// shifts the columns.
			string[] clothesItem = textLines [i].Split ("," [0]);
			ClothesData cData = new ClothesData (clothesItem);
			clothesDataList.Add (cData);
		}
		// The parsed list is written back and saved so the next start can use it.
		gameData.clothesDataList = clothesDataList;
		gameData.Save ();
	}

	///Spriteの登録
	private void SetSprite(){
		string path = "file://" + Application.streamingAssetsPath + "/download/";

		// The two coroutines for entry i each write slot i of their own array.
		for (int i = 0; i < clothesDataList.Count; i++) {
			StartCoroutine (SetSpriteProc (path, clothesDataList[i].costumeIcon_Shop, shopClothesIconSpr, i));
			StartCoroutine (SetSpriteProc (path, clothesDataList[i].costumeIcon_Album, albumClothesIconSpr, i));
		}
	}

	private IEnumerator SetSpriteProc(string path, string iconName, Sprite[] spr, int i){
		Debug.Log (Constant.CHARACTOR_BODY_PATH + iconName);
		//テクスチャを直接から取得し、Spriteに登録
		var tex2D = Resources.Load<Texture2D>(Constant.CHARACTOR_BODY_PATH + iconName);
		spr[i] = UnityEngine.Sprite.Create (tex2D, new Rect (0, 0, tex2D.width, tex2D.height), Vector2.zero);
		string bundleName = iconName;
		//ファイルの存在を調べる
		if(System.IO.File.Exists (Application.streamingAssetsPath + "/download/" + bundleName)){
			WWW textWWW = new WWW (path + bundleName);
			while (!textWWW.isDone) {
				yield return null;
			}
			spr[i] = Common.GetSprite (textWWW.textureNonReadable, bundleName);
			textWWW.Dispose ();
		}
	}
}
