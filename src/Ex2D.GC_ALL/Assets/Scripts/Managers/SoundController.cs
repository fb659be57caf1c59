/*
 * Static helpers that switch background music: a title intro followed after a wait by a looping
 * title track, and a battle loop started only when it is not already playing.
 */
using UnityEngine;

public class SoundController
{
	public static void PlayTitleBgm()
	{
		SoundManager.Instance.StopAll();

		SoundManager.Instance.PlayBGM(null, "LoN_opening_64");
		SoundManager.Instance.WaitPlayBGM(null, "TSS_title_loop", 450, true);
	}
	
	public static void PlayGameBgm()
	{
		if(!SoundManager.Instance.IsPlaying ("SoundBgm_Battle") ){
			SoundManager.Instance.StopAndFadeAll();
			SoundManager.Instance.WaitPlayBGM(null,"SoundBgm_Battle",60,true);
		}
	}
}
