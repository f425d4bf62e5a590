using UnityEngine;

/// <summary>
/// A button's wait: currentTime counts down from startTime to 0, starting when the scene does.
/// </summary>
public class CountdownButton : MonoBehaviour
{
	public float startTime;
	public float currentTime;

	void Start ()
	{
		currentTime = startTime;
	}

	void Update ()
	{
		currentTime = Mathf.Max (0, currentTime - Time.deltaTime);
	}
}
