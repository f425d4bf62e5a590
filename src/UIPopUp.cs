using UnityEngine;

/// <summary>
/// Pop up.
/// </summary>
public class UIPopUp : MonoBehaviour
{
	public float Duration = 0.3f;
	public TweenType TweenType;
	public float DelayTime;
	public GameObject TweenTarget;
	private UIPanel panel;
	public GameObject HideTarget;
	private PopUpTweenFactory tweenFactory;

	#region Unity3d Methods

	/// <summary>
	/// Creates the tween factory and prepares the tween target and panel.
	/// </summary>
	void Awake ()
	{
		tweenFactory = new PopUpTweenFactory (TweenType);

		// With no target set, the popup tweens its own object.
		if (TweenTarget == null) {
			TweenTarget = gameObject;
		}
		panel = GetComponent<UIPanel> ();

		if (panel != null) {
			// The panel is forced fully opaque because visibility comes from the scale tween.
			panel.alpha = 1;
		}
	}

	#endregion

	/// <summary>
	/// Shows the popup.
	/// </summary>
	public void ShowPopup ()
	{
		gameObject.SetActive (true);
		tweenFactory.ShowPopUp (TweenTarget, HideTarget, DelayTime, Duration);
	}

	/// <summary>
	/// Hides the popup.
	/// </summary>
	public void HidePopup ()
	{
		// Deactivation waits until the scale-down completes, so the hide animation stays visible.
		tweenFactory.HideCallback = () => {
			gameObject.SetActive (false);
		};
		tweenFactory.HidePopUp (TweenTarget, HideTarget, DelayTime, Duration);
	}
}
