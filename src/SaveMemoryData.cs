/*
 * Unlock flags for stages (a STAGE_NUM by STAGE_TYPE grid) and for endings (ENDING_NUM flags).
 */
using System;

/// <summary>
/// 思い出解放データクラス
/// </summary>
[Serializable]
public class SaveMemoryData {

	// ステージの解放状態
	public bool[,] unlockStage;
	// エンディングの解放状態
	public bool[] unlockEnding;

	public SaveMemoryData() {
		unlockStage = new bool[Constant.STAGE_NUM, Constant.STAGE_TYPE];
		unlockEnding = new bool[Constant.ENDING_NUM];
	}
}
