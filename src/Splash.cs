using UnityEngine;

public class Splash : MonoBehaviour {

	public UILabel txtInfo;
	/// <summary>
	/// Defaults to 3 and can be overridden in the Inspector.
	/// </summary>
	public float timeWaiting = 3f;
	
	void Awake () {
	}

	public void InterstitialDismissingScreenCallback()
	{
	}
	// Update is called once per frame
	void Update () {

	}
}
