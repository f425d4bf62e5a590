using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The saved game and the high-score tables, kept as JSON in PlayerPrefs.
/// </summary>
public static class SaveData
{
	private const string SaveKey = "SaveData";
	private const string HighScoreKey = "HighScore";
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

	public static void Save (UserData data)
	{
		PlayerPrefs.SetString (SaveKey, JsonSerializer.Serialize (data, options));
	}

	public static UserData Load ()
	{
		return JsonSerializer.Deserialize<UserData> (PlayerPrefs.GetString (SaveKey), options);
	}

	public static bool HasSave ()
	{
		return PlayerPrefs.HasKey (SaveKey);
	}

	public static void DeleteSave ()
	{
		PlayerPrefs.DeleteKey (SaveKey);
	}

	/// <summary>
	/// Mode 1 is Easy, 2 Normal and 3 Hard; each table is kept highest score first.
	/// </summary>
	public static void SaveHighScore (ScoreData scoreData, int mode)
	{
		List<ScoreData> scores = LoadScores (mode);
		scores.Add (scoreData);
		scores = scores.OrderByDescending (s => s.Score).ToList ();
		PlayerPrefs.SetString (HighScoreKey + mode, JsonSerializer.Serialize (scores, options));
	}

	/// <summary>
	/// Fills the Easy list from mode 1 and the Hard list from mode 3; a table never saved is empty.
	/// </summary>
	public static void LoadHighScore ()
	{
		HighScore.lstHighScoreEasy = LoadScores (1);
		HighScore.lstHighScoreHard = LoadScores (3);
	}

	private static List<ScoreData> LoadScores (int mode)
	{
		string json = PlayerPrefs.GetString (HighScoreKey + mode);
		return json == "" ? new List<ScoreData> () : JsonSerializer.Deserialize<List<ScoreData>> (json, options);
	}
}
