using UnityEngine;
using System;

/// <summary>
/// AdventureParty クラス.
/// 募集パーティ.
/// </summary>
public class AdventureParty : MonoBehaviour {

	public AdvPartyData advPtData;
	private GameData gameData;
	public SaveAdvPartyData saveAdvPartyData;

	/// <summary>
	/// パーティ生成
	/// </summary>
	void Start () 
	{
		// gameData must be set before MakeAdventureParty, which reads it.
		gameData = GameObject.FindGameObjectWithTag("GameData").GetComponent<GameData>();
		MakeAdventureParty();
	}

	/// <summary>
	/// 現在のリソースからパティを初期化する
	/// </summary>
	public void MakeAdventureParty(){
		//アドベンチャーの募集データはGameData.csの変数で動かす
		saveAdvPartyData = gameData.saveAdvPartyData;
		// New parties are made only when the list is empty, so saved parties survive restarts.
		if( saveAdvPartyData.partys.Count == 0 ){
			MakeParty ();
			gameData.SaveAdvParty();
		}
	}

	/// <summary>
	/// アドベンチャーパーティデータを初期化する
	/// </summary>
	public void ResetAdventureParty(){
		gameData.saveAdvPartyData.partys.Clear ();

	}

	/// <summary>
	/// 募集パーティデータを生成
	/// </summary>
    private void MakeParty()
	{
		// Always rolls six parties.
        for (int i = 0 ; i < Constant.MAX_PARTY ; i++)
        {
            //ステージクリア後にも呼び出されるのでバグるから入った処理.
            SaveAdvPartyData.PartyData _partyData = new SaveAdvPartyData.PartyData ();

            // With no sheets, it returns without adding, leaving the list empty.
            if (advPtData.sheets.Count == 0){ return; }

            // Only the first sheet is used. An empty list there would throw.
            _partyData.partyDetail = advPtData.sheets [0].list [UnityEngine.Random.Range (0, advPtData.sheets [0].list.Count)];
			//募集するのがスカルプかクレバーか　2択　0 ,1
			_partyData.objective = UnityEngine.Random.Range(0,2);
			//募集するキャラの属性 5択 力0 知性1 器用2 美貌3 風紀4
			_partyData.recruit = UnityEngine.Random.Range(0,5);
			// This adds to the same list GameData holds, because the reference was copied in
			// MakeAdventureParty.
			saveAdvPartyData.partys.Add(_partyData);
		}
	}
}
