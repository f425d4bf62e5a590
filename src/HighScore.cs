/*
 * Static easy and hard score lists, which the menus read after SaveData.LoadHighScore.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScore {
	public static List<ScoreData> lstHighScoreEasy;
	public static List<ScoreData> lstHighScoreHard;
}
