/*
 * Plays show and hide animations for pop-up objects through a strategy chosen once by TweenType:
 * PopUpTweenFactory builds the concrete PopUpTween, then forwards each request to it. Before
 * forwarding, the factory copies its own ShowCallback or HideCallback onto the strategy and clears
 * the other one, so a show request never fires a leftover hide callback and a hide request never
 * fires a show callback. Either request can also move a second object the other way with the same
 * delay and duration, so one pop-up can replace another.
 */
using DG.Tweening;
using UnityEngine;

public enum TweenType
{
    FLY,
    SCALE,
}

public class PopUpTweenFactory
{
    public System.Action ShowCallback;
    public System.Action HideCallback;

    private PopUpTween tween;

    /// <summary>
    /// The switch has no default, so the tween field is set only for the two listed TweenType
    /// values.
    /// </summary>
    public PopUpTweenFactory(TweenType tweenType)
    {
        switch(tweenType)
        {
            case TweenType.FLY:
                tween = new PopUpTweenFly();
                break;
            case TweenType.SCALE:
                tween = new PopUpTweenScale();
                break;
        }
    }

    public void ShowPopUp(GameObject showTarget, GameObject hideTarget, float delayTime, float duration)
    {
        if(ShowCallback != null)
        {
            tween.ShowCallback = ShowCallback;
        }
        tween.HideCallback = null;

        if(showTarget != null)
        {
            tween.ShowPopUp(showTarget, delayTime, duration);
        }
        if(hideTarget != null)
        {
            tween.HidePopUp(hideTarget, delayTime, duration);
        }
    }

    public void HidePopUp(GameObject hideTarget, GameObject showTarget, float delayTime, float duration)
    {
        tween.ShowCallback = null;
        if(HideCallback != null)
        {
            tween.HideCallback = HideCallback;
        }

        if(showTarget != null)
        {
            tween.ShowPopUp(showTarget, delayTime, duration);
        }
        if(hideTarget != null)
        {
            tween.HidePopUp(hideTarget, delayTime, duration);
        }
    }
}

public abstract class PopUpTween
{
    public System.Action ShowCallback;
    public System.Action HideCallback;

    public abstract void ShowPopUp(GameObject showTarget, float delayTime, float duration);

    public abstract void HidePopUp(GameObject hideTarget, float delayTime, float duration);
}

public class PopUpTweenFly : PopUpTween
{
    public override void ShowPopUp(GameObject showTarget, float delayTime, float duration)
    {
        // The offset is relative, but the move goes to absolute X 0, so a target resting at X 0
        // starts at -1500 and slides in from the left; it is activated only after being shifted
        // off to the side.
        showTarget.transform.localPosition += new Vector3(-1500, 0);
        showTarget.SetActive(true);
        if(ShowCallback != null)
        {
            showTarget.transform.DOLocalMoveX(0, duration).SetDelay(delayTime).SetEase(Ease.InOutBack).OnComplete(() =>
                {
                    ShowCallback();
                });
        }
        else
        {
            showTarget.transform.DOLocalMoveX(0, duration).SetDelay(delayTime).SetEase(Ease.InOutBack);
        }
    }

    public override void HidePopUp(GameObject hideTarget, float delayTime, float duration)
    {
        if(HideCallback != null)
        {
            hideTarget.transform.DOLocalMoveX(-1500, duration).SetDelay(delayTime).SetEase(Ease.InOutBack).OnComplete(() =>
                {
                    HideCallback();
                });
        }
        else
        {
            hideTarget.transform.DOLocalMoveX(-1500, duration).SetDelay(delayTime).SetEase(Ease.InOutBack);
        }
    }
}
