/*
 * Shows the top four hard-mode scores on a sliding panel and toggles a settings strip. Awake fills
 * four name and score label pairs from HighScore.lstHighScoreHard, but only in a scene without a
 * GameClassical instance. Each button handler chooses show or hide from a flag and then flips that
 * flag, so clicks alternate. Every tween runs for 0.3 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class HighScoreMenu : MonoBehaviour {
	public GameObject BlackBackground;
	public UIWidget PanelHighScore;
	public UILabel Top1Name;
	public UILabel Top1Score;
	public UILabel Top2Name;
	public UILabel Top2Score;
	public UILabel Top3Name;
	public UILabel Top3Score;
	public UILabel Top4Name;
	public UILabel Top4Score;
	private bool isShowingHighScore = false;

	public UISprite SettingsBackground;
	private bool isShowingSettings = false;

	void Awake()
	{
		// Inside a scene with a GameClassical instance the labels keep their editor text.
		if (GameClassical.Instance == null)
		{
			SaveData.LoadHighScore();
			// Each row checks Count against its rank; for example, a two-entry list fills rows 1
			// and 2 and blanks rows 3 and 4.
			if (HighScore.lstHighScoreHard.Count > 0)
			{
				Top1Name.text = HighScore.lstHighScoreHard[0].Name;
				Top1Score.text = HighScore.lstHighScoreHard[0].Score.ToString();
			}
			else
			{
				Top1Name.text = string.Empty;
				Top1Score.text = string.Empty;
			}
			if (HighScore.lstHighScoreHard.Count > 1)
			{
				Top2Name.text = HighScore.lstHighScoreHard[1].Name;
				Top2Score.text = HighScore.lstHighScoreHard[1].Score.ToString();
			}
			else
			{
				Top2Name.text = string.Empty;
				Top2Score.text = string.Empty;
			}
			if (HighScore.lstHighScoreHard.Count > 2)
			{
				Top3Name.text = HighScore.lstHighScoreHard[2].Name;
				Top3Score.text = HighScore.lstHighScoreHard[2].Score.ToString();
			}
			else
			{
				Top3Name.text = string.Empty;
				Top3Score.text = string.Empty;
			}
			if (HighScore.lstHighScoreHard.Count > 3)
			{
				Top4Name.text = HighScore.lstHighScoreHard[3].Name;
				Top4Score.text = HighScore.lstHighScoreHard[3].Score.ToString();
			}
			else
			{
				Top4Name.text = string.Empty;
				Top4Score.text = string.Empty;
			}
		}
	}

	public void BtnHighScore_Clicked()
	{
		if (isShowingHighScore)
		{
			HidePanel();
		}
		else
		{
			ShowPanel();
		}
		// The flag flips after the call, so it records the state the panel is moving to.
		isShowingHighScore = !isShowingHighScore;
	}

	void HidePanel()
	{
		PanelHighScore.transform.DOLocalMoveX(-1000, 0.3f).SetEase(Ease.InBack);
		// The black background goes off only once the fade to zero alpha ends, so it stays behind
		// the panel for the whole slide-out.
		DOTween.To(() => PanelHighScore.alpha, x => PanelHighScore.alpha = x, 0, 0.3f).OnComplete(() =>
	    {
			BlackBackground.SetActive(false);
		});
	}
	
	void ShowPanel()
	{
		// The background is turned on before the tweens start, so it is already visible during the
		// slide-in.
		BlackBackground.SetActive(true);
		PanelHighScore.transform.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutBack);
		DOTween.To(() => PanelHighScore.alpha, x => PanelHighScore.alpha = x, 1, 0.3f);
	}

	public void BtnSettings_Clicked()
	{
		if (isShowingSettings)
		{
			HideSettings();
		}
		else
		{
			ShowSettings();
		}
		isShowingSettings = !isShowingSettings;
	}

	void HideSettings()
	{
		// Scaling X to 0 collapses the settings strip sideways while its alpha fades out.
		SettingsBackground.transform.DOScaleX(0, 0.3f).SetEase(Ease.InBack);
		DOTween.To(() => SettingsBackground.alpha, x => SettingsBackground.alpha = x, 0, 0.3f);
	}

	void ShowSettings()
	{
		SettingsBackground.transform.DOScaleX(1, 0.3f).SetEase(Ease.OutBack);
		DOTween.To(() => SettingsBackground.alpha, x => SettingsBackground.alpha = x, 1, 0.3f);
	}
}
