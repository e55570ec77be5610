// Stand-in for NGUI's UIPlayTween: on a click plays the tweens of its target (its own object if none is set), forward, or
// toggled (forward from their start, else back); a closed target is opened first when ifDisabledOnPlay says so, and closed
// when a tween of it ends forward when disableWhenFinished says so.
using AnimationOrTween;
using UnityEngine;

namespace AnimationOrTween
{
    public enum Direction
    {
        Forward,
        Toggle,
    }

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }

    public enum DisableCondition
    {
        DoNotDisable,
        DisableAfterForward,
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
    public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;

    void OnClick()
    {
        if (enabled) Play();
    }

    public void Play()
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeSelf)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            go.SetActive(true);
        }
        foreach (UITweener tw in go.GetComponents<UITweener>())
        {
            EventDelegate.Add(tw.onFinished, OnFinished);
            tw.Play(playDirection == Direction.Forward || tw.tweenFactor <= 0f);
        }
    }

    void OnFinished()
    {
        UITweener tw = UITweener.current;
        if (disableWhenFinished == DisableCondition.DisableAfterForward && tw.tweenFactor >= 1f)
            tw.gameObject.SetActive(false);
    }
}
