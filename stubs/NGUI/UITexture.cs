// Stand-in for NGUI's UITexture: a widget drawing a texture; keeps texture, material and shader and sizes itself from the texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Shader mShader;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null) return mTexture;
            return mMat != null ? mMat.mainTexture : null;
        }
        set { mTexture = value; }
    }

    public override Material material
    {
        get { return mMat; }
        set
        {
            mMat = value;
            if (value != null) mTexture = null;
        }
    }

    public override Shader shader
    {
        get
        {
            if (mMat != null) return mMat.shader;
            return mShader;
        }
        set
        {
            mShader = value;
            if (mMat != null) mMat.shader = value;
        }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mType == Type.Tiled) return;
        Texture tex = mainTexture;
        if (tex == null) return;
        int w = tex.width;
        int h = tex.height;
        if ((w & 1) == 1) ++w;
        if ((h & 1) == 1) ++h;
        width = w;
        height = h;
    }
}
