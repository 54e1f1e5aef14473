/*
 * Base class for data assets built from sheets: a list of named sheets, each holding its rows of
 * type T.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 表計算シートから作るデータアセットの共通部分（シートごとの行リスト）
/// </summary>
public class SheetData<T> : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet> ();

	[System.SerializableAttribute]
	public class Sheet
	{
		public string name = string.Empty;
		public List<T> list = new List<T>();
	}
}
