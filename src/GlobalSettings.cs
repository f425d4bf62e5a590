using UnityEngine;

/// <summary>
/// Sound settings kept in PlayerPrefs: 0 is muted and 1 audible, which is the value until set.
/// </summary>
public static class GlobalSettings
{
	public static int MuteSound
	{
		get { return PlayerPrefs.GetInt ("MuteSound", 1); }
		set { PlayerPrefs.SetInt ("MuteSound", value); }
	}

	public static int MuteMusic
	{
		get { return PlayerPrefs.GetInt ("MuteMusic", 1); }
		set { PlayerPrefs.SetInt ("MuteMusic", value); }
	}
}
