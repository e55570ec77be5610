/*
 * Keeps an attached glow texture's visibility in step with this component's enabled state. Clear
 * destroys the texture's whole GameObject.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIGlowMakerFlag : MonoBehaviour
{
    UITexture _glowTexture;

    public UITexture GlowTexture
    {
        get { return this._glowTexture; }
        set { this._glowTexture = value; }
    }

    void OnDisable()
    {
        if (_glowTexture)
            _glowTexture.enabled = false;
    }

    void OnEnable()
    {
        if (_glowTexture)
            _glowTexture.enabled = true;
    }

    public void Clear()
    {
        if (_glowTexture)
            Destroy(_glowTexture.gameObject);
    }
}
