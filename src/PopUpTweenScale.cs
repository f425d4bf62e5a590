using DG.Tweening;
using UnityEngine;

/// <summary>
/// Pop up tween scale.
/// </summary>
public class PopUpTweenScale : PopUpTween
{
	/// <summary>
	/// Show pop up with the specified showTarget, delayTime and duration.
	/// </summary>
	/// <param name="showTarget">Show target.</param>
	/// <param name="delayTime">Delay time.</param>
	/// <param name="duration">Duration.</param>
	public override void ShowPopUp (GameObject showTarget, float delayTime, float duration)
	{
		// Scale is zeroed before activation so the window never shows at full size for a frame
		// before the tween starts.
		showTarget.transform.localScale = Vector3.zero;
		showTarget.SetActive (true);

		// The lambda reads ShowCallback again on completion, so it calls whatever is assigned
		// then.
		if (ShowCallback != null) {
			showTarget.transform.DOScale (Vector3.one, duration).SetDelay (delayTime).SetEase (Ease.InOutBack)
				.OnComplete (() => {
					ShowCallback ();
				});
		} else {
			showTarget.transform.DOScale (Vector3.one, duration).SetDelay (delayTime).SetEase (Ease.InOutBack);
		}
	}

	/// <summary>
	/// Hides the pop up.
	/// </summary>
	/// <param name="hideTarget">Hide target.</param>
	/// <param name="delayTime">Delay time.</param>
	/// <param name="duration">Duration.</param>
	public override void HidePopUp (GameObject hideTarget, float delayTime, float duration)
	{
		if (HideCallback != null) {
			// Hiding only scales to zero; the object stays active unless HideCallback deactivates
			// it.
			hideTarget.transform.DOScale (Vector3.zero, duration).SetDelay (delayTime).SetEase (Ease.InOutBack)
				.OnComplete (() => {
					HideCallback ();
				});
		} else {
			hideTarget.transform.DOScale (Vector3.zero, duration).SetDelay (delayTime).SetEase (Ease.InOutBack);
		}
	}
}
