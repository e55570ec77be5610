using UnityEngine;

namespace E
{
public class UIViewPicTexture : MonoBehaviour {

    private int _index;
    public string PicUrl;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
        UIPicPreviewManager.Instance.ShowPics(new string[] {PicUrl });
        UIPicPreviewManager.Instance.ClearPicsPreview();
        UIPicPreviewManager.Instance.ShowPics(new string[] { PicUrl });
	}
}
}
