/*
 * Drives the start menu: each mode button stores a Mode in GameMode.Mode and loads scene 1, and
 * Continue does so only when SaveData.HasSave reports a save. The high-score group lists the easy
 * or hard table in two multi-line labels. menuState starts as ANIMATION, so Escape does nothing
 * until ShowMenuButtons sets MENU1. From MENU1 Escape quits, and from MENU2 it returns to the
 * menu. The tab whose table is shown is drawn at full scale and the other at 0.8.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour
{
	public GameObject groupMenu;
	public GameObject groupOption;
	public GameObject groupHighScore;
	public GameObject btnEasy;
	public GameObject btnHard;
	public GameObject lbName;
	public GameObject lbScore;

	private UILabel score;
	private UILabel scoreName;

	private MenuState menuState;

	void Awake()
	{
		// References are null-checked here, while the high-score handlers below use them without
		// checks.
		if (lbName != null)
		{
			scoreName = lbName.GetComponent<UILabel>();
		}
		if (lbScore != null)
		{
			score = lbScore.GetComponent<UILabel>();
		}
		SaveData.LoadHighScore();
		if (btnHard != null)
		{
			btnHard.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
		if (btnEasy != null)
		{
			btnEasy.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		// The easy table is shown first, matching the easy tab set to full scale just above.
		if (HighScore.lstHighScoreEasy != null && score != null && scoreName != null)
		{
			LoadScore(HighScore.lstHighScoreEasy);
		}
		// ANIMATION makes Update ignore Escape until ShowMenuButtons switches to MENU1.
		menuState = MenuState.ANIMATION;
	}
	
	void Start ()
	{
		
	}

	public void ShowMenuButtons()
	{
		if (groupMenu != null)
		{
			groupMenu.SetActive(true);
			menuState = MenuState.MENU1;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			if (menuState == MenuState.MENU1)
			{
				btnExit_Click();
			}
			else if (menuState == MenuState.MENU2)
			{
				btnBack_Click();
			}
		}
	}

	//-------------BUTTON CLICK--------------
	public void btnStart_Click()
	{
		// The saved level is reset to 1 and play starts in Hard mode.
		PlayerPrefs.SetInt("CurrentLevel", 1);
		GameMode.Mode = Mode.Hard;
		Application.LoadLevel(1);
	}

	public void btnBack_Click()
	{
		menuState = MenuState.MENU1;
		if (groupMenu != null)
		{
			groupMenu.SetActive(true);
		}
		if (groupOption != null)
		{
			groupOption.SetActive(false);
		}
		if (groupHighScore != null)
		{
			groupHighScore.SetActive(false);
		}
	}

	public void btnContinue_Click()
	{
		if (SaveData.HasSave())
		{
			GameMode.Mode = Mode.Continue;
			Application.LoadLevel(1);
		}
		else
		{
			// Without a save only a log line is written; the menu and mode stay as they were.
			Debug.Log("Dont have saved data");
		}
	}

	public void btnEasy_Click()
	{
		GameMode.Mode = Mode.Easy;
		Application.LoadLevel(1);
	}

	public void btnNormal_Click()
	{
		GameMode.Mode = Mode.Normal;
		Application.LoadLevel(1);
	}

	public void btnHard_Click()
	{
		GameMode.Mode = Mode.Hard;
		Application.LoadLevel(1);
	}

	public void btnHighScore_Click()
	{
		// MENU2 makes Escape call btnBack_Click, which hides this group and shows the menu again.
		menuState = MenuState.MENU2;
		groupMenu.SetActive(false);
		groupHighScore.SetActive(true);
		// Scores are reloaded on each opening, so any saved since Awake appear.
		SaveData.LoadHighScore();
		btnEasy.transform.localScale = new Vector3(1f, 1f, 1f);
		btnHard.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		if (HighScore.lstHighScoreEasy != null)
		{
			LoadScore(HighScore.lstHighScoreEasy);
		}
	}

	public void btnHighScoreEasy_Click() {
		btnEasy.transform.localScale = new Vector3(1f, 1f, 1f);
		btnHard.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		if (HighScore.lstHighScoreEasy != null)
		{
			LoadScore(HighScore.lstHighScoreEasy);
		}
	}

	public void btnHighScoreHard_Click() {
		btnHard.transform.localScale = new Vector3(1f, 1f, 1f);
		btnEasy.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		if (HighScore.lstHighScoreHard != null)
		{
			LoadScore(HighScore.lstHighScoreHard);
		}
	}

	private void LoadScore(System.Collections.Generic.List<ScoreData> lstScoreData)
	{
		// Each entry adds one line to both strings, so names and scores line up row by row; for
		// example, entries (A,10) and (B,7) give "A\nB\n" and "10\n7\n". An empty list clears both
		// labels.
		string scoreNameList = string.Empty;
		string scoreList = string.Empty;
		for (int i = 0; i < lstScoreData.Count; ++i)
		{
			scoreNameList += lstScoreData[i].Name + "\n";
			scoreList += lstScoreData[i].Score + "\n";
		}
		scoreName.text = scoreNameList;
		score.text = scoreList;
	}

	public void btnExit_Click()
	{
		Application.Quit();
	}

	public void Rate4Us_Click()
	{
		Application.OpenURL("market://details?id=com.norvarel.onet");   
	}

	public void MoreGame_Click()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=NorvaRel");
	}
}
