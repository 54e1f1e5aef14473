/*
 * Holds the live game state on a GameObject that survives scene loads, and copies it to and from
 * the serializable save classes that FileController stores. Load reads four save objects (main,
 * memory, adventure party, system) and creates empty ones where nothing is stored. It copies their
 * fields into this object's public fields and widens arrays saved in older, shorter layouts. Save
 * and its siblings copy the fields back into the held save objects before writing. New builds
 * fresh save objects and copies their defaults the same way. New or Load must run before any save
 * method, because those write into the held objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class GameData : MonoBehaviour
{
	/// <summary>
	/// The FileController on the same GameObject, fetched in Awake; all saving and loading goes
	/// through it.
	/// </summary>
	private FileController file;

    /// <summary>
    /// After Load or New, these lists are the same objects as the ones inside saveData. Edits made
    /// here therefore already sit in saveData before Save reassigns them.
    /// </summary>
    public ArrayList itemList = new ArrayList();
    public ArrayList shopItemList = new ArrayList();
    //セーブ系データ
    public SaveData saveData;
    public SaveMemoryData saveMemoryData;
    public SaveAdvPartyData saveAdvPartyData;
    //女の子の情報
    public SaveData.GirlsData activeGirl;
	public SaveSystemData systemData;
    public ArrayList girlAryData;
    //クリスタル数
    public int crystal;

    ///マネー数
    public int money;
	///年
	public int year;
	///月
	public int month;
	///週
	public int week;

	public int maxCarry;

	public bool[] itemCompAry;

	public bool[,] unlockStageData;

	public bool[] unlockEndingData;

	public int uniqueItemNo;

	public string shopYearMonth;

	public bool advAvailableFlg = false;
	public DateTime advLastDate;

	public bool[] serialGetAry;

	public DateTime lastShareCrystalDay;

	public bool[] reformAry;

	public int reformNo;

	public bool[] costumeAry;

	public int costumeNo;

	public bool clothesFlg = true;

	public string[] crystalPrice_platform;

	public DateTime crystalMovieTime;

	public string dbTransferID;
	public string dbTransferCode;

	public bool firstVolumeFlg = false;
	public float volumeBgm;
	public float volumeSe;
	public float volumeVoice;

	public List<bool> endingHint;

	public List<ClothesData> clothesDataList;

	public int extraGetYear;
	public int extraGetMonth;

	public Dictionary<int,int[]> useEventMaterial;

	void Awake()
	{
		name = "GameData";
		file = GetComponent<FileController>();

		// Keeps this object, and the state it holds, alive across scene changes.
		DontDestroyOnLoad(this.gameObject);
	}

	void Start() {
		// Allocated only in Start, so the array is still null if another component reads it during
		// Awake.
		crystalPrice_platform = new string[6];
	}

	/// <summary>
	/// Writes main, memory, adventure party and system data in that order, and each write flushes
	/// PlayerPrefs on its own.
	/// </summary>
	public void SaveAllData(){
		Save ();
		SaveMemory ();
		SaveAdvParty ();
		SaveSystem ();
	}

	public void Save()
	{
		// saveData is the object actually serialized. Any field not copied here would be written
		// with whatever value saveData last held.
		saveData.girlsArray = girlAryData;
		saveData.girl = activeGirl;
		saveData.money = money;
		saveData.nowYear = year;
		saveData.nowMonth = month;
		saveData.nowWeek = week;
		saveData.itemArray = itemList;
		saveData.unqItemNo = uniqueItemNo;
		saveData.shopItemArray = shopItemList;
		saveData.shopYearMonth = shopYearMonth;
		saveData.maxCarry = maxCarry;
		saveData.itemCompAry = itemCompAry;
		saveData.serialGetAry = serialGetAry;
		saveData.lastShareCrystalDay = lastShareCrystalDay;
		saveData.reformAry = reformAry;
		saveData.reformNo = reformNo;
		saveData.costumeAry = costumeAry;
		saveData.costumeNo = costumeNo;
		saveData.crystalMovieTime = crystalMovieTime;
		saveData.crystal = crystal;
		saveData.dbTransferID = dbTransferID;
		saveData.dbTransferCode = dbTransferCode;
		saveData.volumeBgm = volumeBgm;
		saveData.volumeSe = volumeSe;
		saveData.volumeVoice = volumeVoice;
		saveData.firstVolumeFlg = firstVolumeFlg;
		saveData.endingHint = endingHint;
		saveData.clothesDataList = clothesDataList;
		saveData.extraGetYear = extraGetYear;
		saveData.extraGetMonth = extraGetMonth;
		saveData.useEventMaterial = useEventMaterial;

		// Serializes the whole object graph reachable from saveData, including the girl list and
		// the item lists.
		file.save(saveData);
	}

	public void SaveMemory()
	{
		saveMemoryData.unlockStage = unlockStageData;
		saveMemoryData.unlockEnding = unlockEndingData;

		file.saveMemory(saveMemoryData);
	}

	public void SaveAdvParty()
	{
		saveAdvPartyData.lastAdvTime = advLastDate;
		saveAdvPartyData.advAvailableFlg = advAvailableFlg;

		file.saveAdvParty(saveAdvPartyData);
	}

	public void SaveSystem()
	{
		// systemData is written as it stands; no fields are copied into it first.
		file.saveSystem(systemData);
	}

	public void New()
	{
		systemData = new SaveSystemData();
		saveData = new SaveData();
		saveMemoryData = new SaveMemoryData();
		saveAdvPartyData = new SaveAdvPartyData();
		// Unlike Load, New applies none of the widening or default steps, so fields keep whatever
		// the save classes' constructors give them.
		girlAryData = saveData.girlsArray;
		activeGirl = saveData.girl;
		money = saveData.money;
		year = saveData.nowYear;
		month = saveData.nowMonth;
		week = saveData.nowWeek;
		unlockStageData = saveMemoryData.unlockStage;
		unlockEndingData = saveMemoryData.unlockEnding;
		itemList = saveData.itemArray;
		uniqueItemNo = saveData.unqItemNo;
		shopItemList = saveData.shopItemArray;
		shopYearMonth = saveData.shopYearMonth;
		advLastDate = saveAdvPartyData.lastAdvTime;
		advAvailableFlg = saveAdvPartyData.advAvailableFlg;
		maxCarry = saveData.maxCarry;
		itemCompAry = saveData.itemCompAry;
		serialGetAry = saveData.serialGetAry;
		lastShareCrystalDay = saveData.lastShareCrystalDay;
		reformAry = saveData.reformAry;
		reformNo = saveData.reformNo;
		costumeAry = saveData.costumeAry;
		costumeNo = saveData.costumeNo;
		crystal = saveData.crystal;
		crystalMovieTime = saveData.crystalMovieTime;
		dbTransferID = saveData.dbTransferID;
		dbTransferCode = saveData.dbTransferCode;
		firstVolumeFlg = saveData.firstVolumeFlg;
		volumeBgm = saveData.volumeBgm;
		volumeSe = saveData.volumeSe;
		volumeVoice = saveData.volumeVoice;
		endingHint = saveData.endingHint;
		clothesDataList = saveData.clothesDataList;
		extraGetYear = saveData.extraGetYear;
		extraGetMonth = saveData.extraGetMonth;
		useEventMaterial = saveData.useEventMaterial;
	}

    public void Load()
    {
		// Each loader returns null when its key has never been saved, and an empty object takes
		// its place, so a first launch loads defaults without error.
		systemData = file.loadSystem ();
		if (systemData == null)
			systemData = new SaveSystemData ();

        saveData = file.load();
        if (saveData == null)
            saveData = new SaveData();

		saveMemoryData = file.loadMemory ();
		if (saveMemoryData == null)
			saveMemoryData = new SaveMemoryData ();

		saveAdvPartyData = file.loadAdvParty ();
		if (saveAdvPartyData == null)
			saveAdvPartyData = new SaveAdvPartyData ();

        girlAryData = saveData.girlsArray;
        activeGirl = saveData.girl;
        money = saveData.money;
        year = saveData.nowYear;
        month = saveData.nowMonth;
        week = saveData.nowWeek;
		unlockStageData = saveMemoryData.unlockStage;
		unlockEndingData = saveMemoryData.unlockEnding;
		itemList = saveData.itemArray;
		uniqueItemNo = saveData.unqItemNo;
		shopItemList = saveData.shopItemArray;
		shopYearMonth = saveData.shopYearMonth;
		advLastDate = saveAdvPartyData.lastAdvTime;
		advAvailableFlg = saveAdvPartyData.advAvailableFlg;
		maxCarry = saveData.maxCarry;
		itemCompAry = saveData.itemCompAry;
		// A completion array shorter than Constant.ITEM_ALL_COUNT is grown to that length, with
		// the old flags at the front and new slots false. For example, 50 stored flags with a
		// count of 60 give 60 entries, where indexes 50 to 59 are false.
		if(itemCompAry.Length < Constant.ITEM_ALL_COUNT){
			bool[] tmpFlg = new bool[itemCompAry.Length];
			itemCompAry.CopyTo(tmpFlg,0);
			itemCompAry = new bool[Constant.ITEM_ALL_COUNT];
			tmpFlg.CopyTo(itemCompAry,0);
		}
		serialGetAry = saveData.serialGetAry;
		lastShareCrystalDay = saveData.lastShareCrystalDay;
		reformAry = saveData.reformAry;
		// A missing array becomes 100 false slots. A 6-entry array is widened to 100 with its
		// flags kept in slots 0 to 5. Any other length is kept as loaded.
		if(reformAry == null){
			reformAry = new bool[100];
		}else if(reformAry.Length == 6){
			bool[] tmpAry = reformAry;
			reformAry = new bool[100];
			for(int i = 0; i < tmpAry.Length; i++){
				reformAry[i] = tmpAry[i];
			}
		}
		reformNo = saveData.reformNo;
		costumeAry = saveData.costumeAry;
		// Same widening rule as reformAry: null gives 100 false slots, 6 entries are copied into a
		// 100-slot array, and other lengths stay unchanged.
		if(costumeAry == null){
			costumeAry = new bool[100];
		}else if(costumeAry.Length == 6){
			bool[] tmpAry = costumeAry;
			costumeAry = new bool[100];
			for(int i = 0; i < tmpAry.Length; i++){
				costumeAry[i] = tmpAry[i];
			}
		}
		costumeNo = saveData.costumeNo;
		crystal = saveData.crystal;
		crystalMovieTime = saveData.crystalMovieTime;
		dbTransferID = saveData.dbTransferID;
		dbTransferCode = saveData.dbTransferCode;
		firstVolumeFlg = saveData.firstVolumeFlg;
		volumeBgm = saveData.volumeBgm;
		volumeSe = saveData.volumeSe;
		volumeVoice = saveData.volumeVoice;

		// Until firstVolumeFlg is true, all three volumes start at 0.5 whatever was stored. The
		// flag itself is not changed here.
		if (!firstVolumeFlg) {
			volumeBgm = 0.5f;
			volumeSe = 0.5f;
			volumeVoice = 0.5f;
		}

		endingHint = saveData.endingHint;
		// A missing or empty hint list becomes Constant.ENDING_NUM entries, all false, one per
		// ending.
		if (endingHint == null || endingHint.Count == 0) {
			endingHint = new List<bool> ();
			for (int i = 0; i < Constant.ENDING_NUM; i++) {
				endingHint.Add (false);
			}
		}

		clothesDataList = saveData.clothesDataList;
		// A null or empty list is replaced by a new empty one, so later code can add to it without
		// a null check.
		if (clothesDataList == null || clothesDataList.Count == 0) {
			clothesDataList = new List<ClothesData> ();
		}

		extraGetYear = saveData.extraGetYear;
		extraGetMonth = saveData.extraGetMonth;

		useEventMaterial = saveData.useEventMaterial;
		// A null or empty map is replaced by a new empty Dictionary, so later lookups and inserts
		// need no null check.
		if (useEventMaterial == null || useEventMaterial.Count == 0) {
			useEventMaterial = new Dictionary<int,int[]> ();
		}
    }

	/// <summary>
	/// ゲーム終了(次のゲーム引継ぎ用データ作成)
	/// </summary>
	/// <param name="endingNo">Ending no.</param>
	public void EndGirlData(int endingNo){
		// Marks the current girl as ended with the current year and month, then unequips her item.
		activeGirl.ending = endingNo;
		activeGirl.endFlg = true;
		activeGirl.endYear = year;
		activeGirl.endMonth = month;
		// Item number 0 means nothing is equipped. Only the first item with a matching number is
		// unflagged, which relies on item numbers being unique.
		if(activeGirl.equipItemNo != 0){
			// foreach casts each ArrayList element to MyItemData, so an element of any other type
			// throws here.
			foreach(SaveData.MyItemData myItemData in itemList){
				if(myItemData.itemNo == activeGirl.equipItemNo){
					myItemData.equiped = false;
					break;
				}
			}
			activeGirl.equipItemNo = 0;
		}
		SaveData.GirlsData newGirlData = new SaveData.GirlsData();
		newGirlData.birthYear = year;
		newGirlData.birthMonth = month;
		// From here on, activeGirl is a new girl born in the current year and month, and she is
		// also appended to girlAryData.
		activeGirl = newGirlData;
		Debug.Log(girlAryData.Count);
		girlAryData.Add(newGirlData);
	}

	public void TowardMonth(){
		// Months run from 1 to 12. Past 12 the month wraps to 1 and the year goes up, so year 3
		// month 12 becomes year 4 month 1. The week is not touched.
		month++;
		if (month == 13) {
			month = 1;
			year++;
		}
	}
}
