/*
 * Persists save-data objects in Unity PlayerPrefs. It binary-serializes each object with
 * BinaryFormatter, encodes the bytes as Base64 and stores the text under a string key. The generic
 * static Save and Load convert in both directions. The instance wrappers bind each save class to
 * its own fixed key, and every save wrapper then flushes PlayerPrefs to disk. A key that was never
 * written comes back as null from the load wrappers, and callers treat that as "start with a fresh
 * object".
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class FileController : MonoBehaviour
{

	/// <summary>
    /// セーブデータ保存
	/// </summary>
	/// <returns><c>true</c>, if save was successful, <c>false</c> otherwise.</returns>
	/// <param name="prefKey">キー名</param>
	/// <param name="serializableObject">セーブデータクラス</param>
	public static bool Save<T>(string prefKey,T serializableObject) {

		BinaryFormatter bf = new BinaryFormatter();

		MemoryStream ms = new MemoryStream();
		// Base64 turns the serialized bytes into text, because PlayerPrefs stores only strings,
		// ints and floats.
		bf.Serialize(ms, serializableObject);
		string data = Convert.ToBase64String(ms.ToArray());

		try{
			PlayerPrefs.SetString(prefKey,data);
		}catch(PlayerPrefsException){
			// SetString throws PlayerPrefsException when the preference store cannot take the
			// value, and the caller then gets false; the instance wrappers below discard this
			// result.
			return false;
		}

		return true;
	}


	/// <summary>
    /// セーブデータ読み込み
	/// </summary>
	/// <returns>The load.</returns>
	/// <param name="prefKey">Preference key.</param>
	public static T Load<T>(string prefKey) {
		if(!PlayerPrefs.HasKey(prefKey))
		{
			// For the class types used by the wrappers, default(T) is null, and that null is what
			// signals "nothing saved yet".
			return default(T);
		}

		BinaryFormatter bf = new BinaryFormatter();
		string data = PlayerPrefs.GetString(prefKey);

		var dataByte = Convert.FromBase64String(data);
		MemoryStream ms = new MemoryStream(dataByte);
		// The cast throws InvalidCastException if the object stored under this key is not a T.
		T result =	(T)bf.Deserialize(ms);
		return result;
	}

	/// <summary>
    /// セーブ
	/// </summary>
	public void save(SaveData data){
		Save<SaveData>("PocketGirl",data);
		// Writes PlayerPrefs to disk immediately instead of leaving it until the application
		// quits.
		PlayerPrefs.Save();
	}
	public void saveMemory(SaveMemoryData data){
		Save<SaveMemoryData>("PocketGirlMemory",data);
		PlayerPrefs.Save();
	}
	public void saveAdvParty(SaveAdvPartyData data){
		Save<SaveAdvPartyData>("PocketGirlAdvParty",data);
		PlayerPrefs.Save();
	}
	public void saveSystem(SaveSystemData data){
		Save<SaveSystemData>("PocketGirlSystem",data);
		PlayerPrefs.Save();
	}
	public void saveCrystal(SaveCrystalData data){
		Save<SaveCrystalData>("PocketGirlCrystal",data);
		PlayerPrefs.Save();
	}


	/// <summary>
    /// ロード
	/// </summary>
	/// <returns>The load.</returns>
	public SaveData load(){
		var data = Load<SaveData>("PocketGirl");

		// Both branches return the same value, so null still means no saved data for this key.
		if(data != null) {
			return data;
		}

		return null;
	}
	public SaveMemoryData loadMemory(){
		var data = Load<SaveMemoryData>("PocketGirlMemory");

		if(data != null) {
			return data;
		}

		return null;
	}
	public SaveAdvPartyData loadAdvParty(){
		var data = Load<SaveAdvPartyData>("PocketGirlAdvParty");

		if(data != null) {
			return data;
		}

		return null;
	}
	public SaveSystemData loadSystem(){
		var data = Load<SaveSystemData>("PocketGirlSystem");

		if(data != null) {
			return data;
		}

		return null;
	}
	public SaveCrystalData loadCrystal(){
		var data = Load<SaveCrystalData>("PocketGirlCrystal");

		if(data != null) {
			return data;
		}

		return null;
	}
}
