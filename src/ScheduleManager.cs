using UnityEngine;

/// <summary>
/// スケジュール画面の管理クラス（この版ではTutorialScheduleButtonのフィールドの型のみ）
/// </summary>
public class ScheduleManager : MonoBehaviour {
}
