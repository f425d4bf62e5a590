/*
 * Counts a level's time down in one-second steps while the game is PLAYING and shows the fraction
 * left on a progress bar. The coroutine started in Start loops for the object's lifetime. Once the
 * time reaches zero, each tick in PLAYING calls TimeIsOut on GameClassical, or otherwise on
 * GameBoard.
 */
using UnityEngine;
using System.Collections;

public class TimerCount : MonoBehaviour {
	public static TimerCount Instance;
	public float countTime = 60 * 5;
	public float currentTime;
	public UIProgressBar progressBar;
	private float updateTime = 1;

	void Awake()
	{
		Instance = this;
		currentTime = countTime;
	}

	// Use this for initialization
	void Start () {
		StartCoroutine(UpdateTime());
	}
	
	IEnumerator UpdateTime()
	{
		while (true)
		{
			if (currentTime > 0 && MainGame.Instance.mainGameState == MainGameState.PLAYING)
			{
				Continue();
			}
			if (currentTime <= 0 && MainGame.Instance.mainGameState == MainGameState.PLAYING)
			{
				if (GameClassical.Instance != null)
				{
					GameClassical.Instance.TimeIsOut();
				}
				else if (GameBoard.Instance != null)
				{
					GameBoard.Instance.TimeIsOut();
				}
			}
			yield return new WaitForSeconds(updateTime);
		}
	}

	private void Continue()
	{
		currentTime -= updateTime;
		// For example, 150 seconds left of 300 sets the bar to 0.5.
		progressBar.value = currentTime / countTime;
	}

	public void ResetTime(int level)
	{
		currentTime = countTime;
	}

	public void SetTime(int time)
	{
		currentTime = time;
	}
}
