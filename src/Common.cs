using UnityEngine;

/// <summary>
/// 共通処理
/// </summary>
public class Common {

	/// <summary>
	/// 読み込んだテクスチャからスプライトを作る
	/// </summary>
	/// <param name="texture">テクスチャ</param>
	/// <param name="name">スプライト名</param>
	public static Sprite GetSprite(Texture2D texture, string name){
		Sprite sprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), Vector2.zero);
		sprite.name = name;
		return sprite;
	}
}
