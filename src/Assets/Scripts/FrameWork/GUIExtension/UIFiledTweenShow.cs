/*
 * Tweens a sprite's fill amount through UITweener. Begin forces the sprite into filled mode,
 * caches it on the tween and starts from its current fill, and OnUpdate then blends from toward
 * to.
 */
using UnityEngine;

public class UIFiledTweenShow : UITweener
{
    private UISprite cachedSpri;

    public float from;

    public float to;

    public float value
    {
        get { return this.cachedSpri == null ? 0.0f : this.cachedSpri.fillAmount; }
        set
        {
            if (this.cachedSpri != null)
            {
                this.cachedSpri.fillAmount = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Factor 0 gives from and factor 1 gives to; going from 0.2 to 1 at factor 0.5 yields 0.6.
        this.value = this.from * (1f - factor) + this.to * factor;
    }

    public static UIFiledTweenShow Begin(UISprite spri, UIBasicSprite.FillDirection fillDicrction, float duration,
        float to)
    {
        if (spri.type != UIBasicSprite.Type.Filled)
        {
            spri.type = UIBasicSprite.Type.Filled;
            spri.fillDirection = fillDicrction;
        }

        UIFiledTweenShow fillTweenShow = UITweener.Begin<UIFiledTweenShow>(spri.gameObject, duration);
        fillTweenShow.cachedSpri = spri;
        fillTweenShow.from = fillTweenShow.value;
        fillTweenShow.to = to;
        // A zero or negative duration jumps straight to the end value and disables the tween.
        if (duration <= 0)
        {
            fillTweenShow.Sample(1, true);
            fillTweenShow.enabled = false;
        }

        return fillTweenShow;
    }
}
