/*
 * Holds the mute flag and the music, voice and effect volumes that SoundManager applies to its
 * sources every frame; Init restores full volume, unmuted.
 */
using UnityEngine;

public class SoundVolume{
	public bool Mute = false;
	//音量の管理
	public float BGM = 1;
	public float Voice = 1;
	public float SE = 1;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		BGM = 1;
		Voice = 1;
		SE = 1;
		Mute = false;
	}
}
