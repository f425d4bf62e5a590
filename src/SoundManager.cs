/*
 * Keeps the sound and music mute toggles in step with GlobalSettings and MasterAudio, showing a
 * mute icon for each muted channel.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundManager : MonoBehaviour 
{
	public GameObject SoundMute;
	public GameObject MusicMute;
	
	private bool isMuteSound;
	private bool isMuteMusic;
	void Awake ()
	{
		isMuteMusic = GlobalSettings.MuteMusic == 0;
		isMuteSound = GlobalSettings.MuteSound == 0;
		SetMusic (isMuteMusic);
		SetSound (isMuteSound);
	}

	public void BtnSound_Clicked ()
	{
		isMuteSound = ! isMuteSound;
		SetSound (isMuteSound);
	}

	private void SetSound (bool isMuteSound)
	{
		if (isMuteSound) 
		{
			SoundMute.SetActive (true);
		} 
		else 
		{
			SoundMute.SetActive (false);
		}

		// The stored value is 0 for muted and 1 for on, and that same number becomes the master
		// volume, so muting sets volume 0 and unmuting sets full volume.
		GlobalSettings.MuteSound = isMuteSound ? 0 : 1;
		MasterAudio.MasterVolumeLevel = GlobalSettings.MuteSound;
	}

	public void BtnMusic_Clicked ()
	{
		isMuteMusic = ! isMuteMusic;
		SetMusic (isMuteMusic);
	}

	private void SetMusic (bool isMuteMusic)
	{
		if (isMuteMusic) 
		{
			MusicMute.SetActive (true);
		} 
		else 
		{
			MusicMute.SetActive (false);
		}

		GlobalSettings.MuteMusic = isMuteMusic ? 0 : 1;
		MasterAudio.PlaylistMasterVolume = GlobalSettings.MuteMusic;
	}
}
