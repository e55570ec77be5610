/*
 * Draws a blurred glow behind an NGUI widget. Glow clones the widget, keeps only its UIWidget
 * components, and starts TakePhoto. At the end of the frame, TakePhoto renders the clone with a
 * private camera into a texture, blurs it on the GPU, and places the result as a tinted UITexture
 * one depth below the source. A UIGlowMakerFlag on the source holds that UITexture, so each new
 * glow first destroys the old one. The temporary panel, clone and camera are always removed,
 * whether the glow is finished or skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIGlowMaker : MonoBehaviour
{
    /// <summary>
    /// Bigger is near.
    /// </summary>
    public float GlowPower = 1f;

    /// <summary>
    /// Count(Double)
    /// </summary>
    public int BlitTime = 4;

    UIWidget _srcWidget;

    /// <summary>
    /// Copy of the source that lives under the temporary panel until DeleteTemp destroys that
    /// panel.
    /// </summary>
    UIWidget _tempWidget;

    Texture2D _srcTexture;

    Texture2D _desTexture;

    Material _glowMat;

    Material _modifyAlphaMat;

    public Color GlowColor = Color.yellow;

    /// <summary>
    /// Local x scale of the UI root, used to turn pixel sizes into world units for the orthographic
    /// camera.
    /// </summary>
    float _pixelSize;

    public void Glow(UIWidget widget)
    {
        _srcWidget = widget;
        GameObject go = Object.Instantiate(_srcWidget.gameObject) as GameObject;
        go.SetActive(true);

        // Only UIWidget components survive on the copy, so no other script on it keeps running;
        // subclasses such as UILabel also pass the `is` test.
        MonoBehaviour[] mbs = go.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour mb in mbs)
        {
            //Destroy component except UIWidget
            if (mb is UIWidget)
                continue;

            Object.DestroyImmediate(mb);
        }
        _tempWidget = go.GetComponent<UIWidget>();

        // The copy takes the source's parent and local transform, so it lines up with the source
        // before Prepare moves it under the panel.
        _tempWidget.cachedTransform.parent = _srcWidget.cachedTransform.parent;
        _tempWidget.cachedTransform.localPosition = _srcWidget.cachedTransform.localPosition;
        _tempWidget.cachedTransform.localScale = _srcWidget.cachedTransform.localScale;
        _tempWidget.cachedTransform.localRotation = _srcWidget.cachedTransform.localRotation;

        StartCoroutine(this.TakePhoto());
    }

    IEnumerator TakePhoto()
    {
        // The flag stays on the source between calls; an earlier glow is destroyed here, so
        // repeated calls never stack glows.
        UIGlowMakerFlag flag = _srcWidget.GetComponent<UIGlowMakerFlag>();
        if (!flag)
        {
            flag = _srcWidget.gameObject.AddComponent<UIGlowMakerFlag>();
        }
        else
        {
            //Flag already have glow texture.Destroy it.
            if (flag.GlowTexture)
            {
                Object.DestroyImmediate(flag.GlowTexture.gameObject);
            }
        }

        if (GUIManager.Instance)
        {
            _pixelSize = GUIManager.Instance.CachedUIRoot.transform.localScale.x;
        }
        else
        {
            _pixelSize = GameObject.Find("UI Root (2D)").transform.localScale.x;
        }
        Camera glowCam = this.Prepare();
        // The render waits for the end of the frame, after the new panel and clone have been
        // through a frame.
        yield return new WaitForEndOfFrame();

        // Each early exit removes the temporary panel, so no clone is left in the scene when the
        // glow is skipped.
        if ((_srcWidget == null) || _srcWidget.gameObject == null)
        {
            this.DeleteTemp();
            StopCoroutine("TakePhoto");
            yield break;
        }

        UILabel srcUiLabel = _srcWidget as UILabel;
        if (srcUiLabel && srcUiLabel.text == string.Empty)
        {
            this.DeleteTemp();
            StopCoroutine("TakePhoto");
            yield break;
        }
        //非活动
        if (!_srcWidget.enabled)
        {
            this.DeleteTemp();
            StopCoroutine("TakePhoto");
            yield break;
        }
        UILabel tempUiLabel = _tempWidget as UILabel;
        // If the label text changed during the wait, the copy would show stale text, so no photo
        // is taken.
        if (srcUiLabel && tempUiLabel && srcUiLabel.text != tempUiLabel.text)
        {
            this.DeleteTemp();
            StopCoroutine("TakePhoto");
            yield break;
        }

        // An 18-pixel margin leaves room for the blur to spread, e.g. a 100x20 label gives a
        // 118x38 texture.
        int texWidth = (int)(_tempWidget.localSize.x + 18);
        int texHeight = (int)(_tempWidget.localSize.y + 18);
        _srcTexture = this.TakeLabelAPhoto(glowCam, texWidth, texHeight);

        _desTexture = this.GlowPhoto(_srcTexture);
        this.DeleteTemp();

        flag.GlowTexture = this.CreatGlowUiTexture(_desTexture, texWidth, texHeight, GlowColor);
    }

    Camera Prepare()
    {
        // DeleteTemp finds this panel by the name "TempPanel", so the name must not change.
        UIPanel uiPanel = NGUITools.AddChild<UIPanel>(_tempWidget.cachedTransform.parent.gameObject);
        uiPanel.name = "TempPanel";
        uiPanel.cachedTransform.localPosition = _tempWidget.cachedTransform.localPosition;
        _tempWidget.cachedTransform.parent = uiPanel.cachedTransform;

        // Layer 0 matches the camera's cullingMask of 1, so the camera draws only objects on layer
        // 0, the clone among them.
        uiPanel.gameObject.layer = 0;
        _tempWidget.gameObject.layer = 0;

        _tempWidget.ParentHasChanged();

        GameObject camGo = new GameObject("LabelCam");
        camGo.transform.parent = uiPanel.cachedTransform;

        float w2 = _tempWidget.localSize.x * 0.5f;
        float h2 = _tempWidget.localSize.y * 0.5f;

        // The camera is moved to the centre of the widget's rectangle. With a BottomLeft pivot the
        // widget extends right and up, so the camera sits at (+w/2, +h/2).
        switch (_tempWidget.pivot)
        {
            case UIWidget.Pivot.Bottom:
                {
                    camGo.transform.localPosition = new Vector3(0, h2, -1);
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    camGo.transform.localPosition = new Vector3(w2, h2, -1);
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    camGo.transform.localPosition = new Vector3(-w2, h2, -1);
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    camGo.transform.localPosition = new Vector3(0, 0, -1);
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    camGo.transform.localPosition = new Vector3(w2, 0, -1);
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    camGo.transform.localPosition = new Vector3(-w2, 0, -1);
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    camGo.transform.localPosition = new Vector3(0, -h2, -1);
                    break;
                }
            case UIWidget.Pivot.TopLeft:
                {
                    camGo.transform.localPosition = new Vector3(w2, -h2, -1);
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    camGo.transform.localPosition = new Vector3(-w2, -h2, -1);
                    break;
                }
        }

        camGo.transform.localScale = Vector3.one;

        Camera cam = camGo.AddComponent<Camera>();
        cam.nearClipPlane = 0;
        cam.farClipPlane = 1;
        cam.cullingMask = 1;
        cam.clearFlags = CameraClearFlags.SolidColor;
        cam.backgroundColor = Color.clear;
        // A disabled camera draws only when Render is called explicitly.
        cam.enabled = false;
        return cam;
    }

    Texture2D TakeLabelAPhoto(Camera cam, int width, int height)
    {

        //width 与 height 是以某一分辨率下算出的unity单位大小
        cam.orthographic = true;
        cam.aspect = width / (height * 1f);
        // Half the height in pixels times the root scale gives the orthographic half-height in
        // world units, e.g. 38 → 19 × _pixelSize.
        cam.orthographicSize = height * _pixelSize * 0.5f;
        // Rendering at double resolution gives the later half-size downsample real detail to
        // average.
        RenderTexture rt = new RenderTexture(width * 2, height * 2, 8);
        rt.filterMode = FilterMode.Bilinear;
        rt.anisoLevel = 0;
        cam.targetTexture = rt;
        cam.Render();

        Texture2D photo = ConvertToTex2D(rt, FilterMode.Point);
        rt.Release();
        return photo;
    }

    void DeleteTemp()
    {
        // Removes the whole panel, and with it the clone and the camera under it; if the clone's
        // parent is not the temporary panel, nothing is destroyed.
        if (_tempWidget == null || _tempWidget.cachedTransform.parent == null)
            return;
        Transform tempTrans = _tempWidget.cachedTransform.parent;
        if (tempTrans.name != "TempPanel")
        {
            Debug.LogError("Temp panel error");
            return;
        }

        DestroyImmediate(tempTrans.gameObject);
    }

    Texture2D GlowPhoto(Texture texture)
    {
        _glowMat = new Material(Shader.Find("GALDARA/GlowMaker Blur"));
        _glowMat.SetFloat("_GlowPower", GlowPower);
        _modifyAlphaMat = new Material(Shader.Find("GALDARA/GlowMaker ModifyAlpha"));

        //拷贝源贴图
        RenderTexture rt0 = new RenderTexture(texture.width, texture.height, 0);
        rt0.filterMode = FilterMode.Bilinear;
        rt0.anisoLevel = 0;

        //降采样贴图0
        RenderTexture rt1 = new RenderTexture((int)(texture.width * 0.5f), (int)(texture.height * 0.5f), 0);
        rt1.filterMode = FilterMode.Bilinear;
        rt1.anisoLevel = 0;

        //降采样贴图1
        RenderTexture rt2 = new RenderTexture((int)(texture.width * 0.5f), (int)(texture.height * 0.5f), 0);
        rt2.filterMode = FilterMode.Bilinear;
        rt2.anisoLevel = 0;

        // The photo passes through ModifyAlpha, is downsampled into rt2, and passes through
        // ModifyAlpha again into rt1.
        Graphics.Blit(texture, rt0, _modifyAlphaMat);

        Graphics.Blit(rt0, rt2);
        Graphics.Blit(rt2, rt1, _modifyAlphaMat);

        // Each iteration runs pass 0 into rt2 and pass 1 back into rt1, so the result always ends
        // in rt1.
        for (int i = 0; i < BlitTime; i++)
        {
            Graphics.Blit(rt1, rt2, this._glowMat, 0);
            Graphics.Blit(rt2, rt1, this._glowMat, 1);
        }

        Texture2D tex = ConvertToTex2D(rt1, FilterMode.Bilinear);

        rt0.Release();
        rt1.Release();
        rt2.Release();

        return tex;
    }

    UITexture CreatGlowUiTexture(Texture tex, int width, int height, Color color)
    {
        // The glow widget is a sibling of the source.
        UITexture utex = NGUITools.AddWidget<UITexture>(_srcWidget.cachedTransform.parent.gameObject);
        utex.name = _srcWidget.name + " glow";
        utex.material.mainTexture = tex;
        utex.width = width;
        utex.height = height;
        utex.color = color;
        // Being one depth below the source, it draws behind the source.
        utex.depth = _srcWidget.depth - 1;
        utex.pivot = UIWidget.Pivot.Center;

        // NGUI pivot offsets run from 0 to 1, so this moves the glow from the source's pivot to
        // its centre. A BottomLeft 100x20 source gives (-0.5,-0.5) → (+50,+10).
        Vector2 locOffset = _srcWidget.pivotOffset - Vector2.one * 0.5f;
        Vector2 locSize = _srcWidget.localSize;
        Vector3 calcPos = new Vector3(locOffset.x * locSize.x, locOffset.y * locSize.y, 0) * -1;
        utex.cachedTransform.localPosition = _srcWidget.cachedTransform.localPosition + calcPos;

        return utex;
    }

    /// <summary>
    /// ReadPixels copies from the active RenderTexture, so rt is made active for the copy and reset
    /// afterwards; Apply uploads the pixels.
    /// </summary>
    static Texture2D ConvertToTex2D(RenderTexture rt, FilterMode filterMode)
    {
        Texture2D tex =
            new Texture2D(rt.width, rt.height, TextureFormat.ARGB32, false)
            {
                filterMode = filterMode,
                anisoLevel = 0
            };

        RenderTexture.active = rt;
        tex.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
        tex.Apply();

        RenderTexture.active = null;
        return tex;
    }

    void OnDestroy()
    {
        // Stops TakePhoto from resuming after its end-of-frame wait once this component is gone.
        this.StopAllCoroutines();
    }
}
