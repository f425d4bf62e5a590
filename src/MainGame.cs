using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scene controller for the play screen; Escape and the buttons move mainGameState between PLAYING,
/// PAUSE and FINISH.
/// </summary>
public class MainGame : MonoBehaviour {
	public static MainGame Instance;
	public GameObject pauseWindows;
	public GameObject finishWindows;
	public UIWidget panelPause;
	public UIWidget panelFinish;
	public UIPanel mainBoard;

	[HideInInspector]
	public MainGameState mainGameState;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		mainGameState = MainGameState.PLAYING;

		// Keeps the screen awake while the timer runs; resume, reset and exit set it again.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	// Update is called once per frame
	void Update () {
		// Escape follows the state: pause while playing, resume while paused, leave without saving
		// when finished.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (mainGameState == MainGameState.PLAYING)
			{
				btnMenuPause_Click();
			}
			else if (mainGameState == MainGameState.PAUSE)
			{
				btnMenuResume_Click();
			}
			else if (mainGameState == MainGameState.FINISH)
			{
				btnFinishNo_Click();
			}
		}
	}

	/// <summary>
	/// Setting PAUSE stops TimerCount from counting down until resume or reset sets PLAYING again.
	/// </summary>
	public void btnMenuPause_Click()
	{		
		pauseWindows.SetActive(true);
		ShowPanel(panelPause);
		mainGameState = MainGameState.PAUSE;
		Singleton<AdsManager>.Instance.ShowBanner();
	}

	public void btnMenuResume_Click()
	{
		Singleton<AdsManager>.Instance.DeleteBanner();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (pauseWindows != null)
		{
			mainGameState = MainGameState.PLAYING;
			HidePanel(panelPause);
		}
	}

	/// <summary>
	/// Starts over from level 1; the panel is hidden at once, without the slide-out tween, and the
	/// board that the pause faded out is shown again.
	/// </summary>
	public void btnMenuReset_Click()
	{
		Singleton<AdsManager>.Instance.DeleteBanner();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		mainBoard.gameObject.SetActive(true);
		mainBoard.alpha = 1;
		if (GameClassical.Instance != null)
		{
			GameClassical.Instance.level = 1;
			GameClassical.Instance.InitNewGame(false);
		}
		else
		{
			GameBoard.Instance.level = 1;
			GameBoard.Instance.InitNewGame();
		}

		if (pauseWindows != null)
		{
			pauseWindows.SetActive(false);
			mainGameState = MainGameState.PLAYING;
		}
	}

	/// <summary>
	/// Nothing happens if no rewarded video is loaded; the point is granted only through the ad's
	/// completion callback.
	/// </summary>
	public void btnWatchVideo_Click()
	{
		if (Singleton<AdsManager>.Instance.VideoRewardIsReady())
		{
			Singleton<Dialog>.Instance.ShowDialog("Do you want to view Video Ads to earn 1 Find Point?", () =>
			                                      {
				Singleton<AdsManager>.Instance.ShowVideoReward(AddOneSearchPoint);
			}, null);
		}
	}

	/// <summary>
	/// The callback may fire after the game scene is gone, hence the null check.
	/// </summary>
	void AddOneSearchPoint()
	{
		if (GameClassical.Instance != null)
		{
			GameClassical.Instance.RewardVideo();
		}
	}

	/// <summary>
	/// Saves progress before the interstitial and the scene change so the game can be continued
	/// from the menu.
	/// </summary>
	public void btnMenuExit_Click()
	{
		Singleton<AdsManager>.Instance.DeleteBanner();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		UserData userData = GameClassical.Instance != null ? GameClassical.Instance.GetData() : GameBoard.Instance.GetData();
		SaveData.Save(userData);
		Singleton<AdsManager>.Instance.ShowInterstitial();
		Application.LoadLevel(0);
	}

	public void btnFinishYes_Click()
	{
		if (GameClassical.Instance != null)
			GameClassical.Instance.SaveHighScore();
		else
			GameBoard.Instance.SaveHighScore();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Declining at the finish drops the save, so Continue has nothing to resume.
	/// </summary>
	public void btnFinishNo_Click()
	{
		SaveData.DeleteSave();
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Slides the panel left and fades it out while fading the board back in; the pause window is
	/// turned off only after the fade ends, unless the game was paused again meanwhile.
	/// </summary>
	void HidePanel(UIWidget panel)
	{
		mainBoard.gameObject.SetActive(true);
		panel.transform.DOLocalMoveX(-1000, 0.3f).SetEase(Ease.InBack);
		DOTween.To(() => panel.alpha, x => panel.alpha = x, 0, 0.3f).OnComplete(() =>
		                                                           {
			if (mainGameState == MainGameState.PLAYING)
				pauseWindows.SetActive(false);
		});
		DOTween.To(() => mainBoard.alpha, x => mainBoard.alpha = x, 1, 0.3f);
	}

	/// <summary>
	/// The board is turned off after it fades out, so its pieces cannot take clicks behind the
	/// panel; a resume before the fade ends keeps it on.
	/// </summary>
	void ShowPanel(UIWidget panel)
	{
		panel.transform.DOLocalMoveX(0, 0.3f).SetEase(Ease.OutBack);
		DOTween.To(() => panel.alpha, x => panel.alpha = x, 1, 0.3f);
		DOTween.To(() => mainBoard.alpha, x => mainBoard.alpha = x, 0, 0.3f).OnComplete(() =>
		                                                                             {
			if (mainGameState != MainGameState.PLAYING)
				mainBoard.gameObject.SetActive(false);
		});
	}

	public void ShowFinishWindows()
	{
		finishWindows.SetActive(true);
		ShowPanel(panelFinish);
	}
}

public enum MainGameState
{
	PLAYING,
	PAUSE,
	FINISH
}
