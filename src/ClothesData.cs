/*
 * Holds one costume row: the constructor reads six split CSV columns (number, name, shop icon,
 * album icon, crystal cost, event number), parsing the numeric ones.
 */
using UnityEngine;
using System;

[Serializable]
public class ClothesData{
	public int costumeNo;
	public string cosutumeName;
	public string costumeIcon_Shop;
	public string costumeIcon_Album;
	public int buyCrystal;
	public int eventNo;
	public ClothesData(string[] clothesItem){
		costumeNo = int.Parse(clothesItem[0]);
		cosutumeName = clothesItem[1];
		costumeIcon_Shop = clothesItem[2];
		costumeIcon_Album = clothesItem[3];
		buyCrystal = int.Parse(clothesItem[4]);
		eventNo = int.Parse(clothesItem[5]);
	}
}
