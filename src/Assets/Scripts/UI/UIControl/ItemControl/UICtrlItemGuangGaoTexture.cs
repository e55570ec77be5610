/*
 * Shows one activity banner image. SetData loads the activity's bigphoto into the view's texture
 * through ResourceManager; when the load callback runs, it switches the texture to free aspect,
 * makes it pixel perfect and then forces a height of 120 and a depth of 50.
 */
using UnityEngine;

namespace E
{
	public class UICtrlItemGuangGaoTexture : UICtrlViewItemBase<UIViewItemGuangGaoTexture>
	{
		public override bool Init (Transform parent, Vector3 pos)
		{
            if (!base.Init(parent, pos))
            {
                return false;
            }
			
			_cachedView.uictrl = this;
			return true;
		}
		
		public void SetData(EActivity act)
		{
			string url = act.bigphoto;

			_cachedView.Texture.MakePixelPerfect ();
			// The texture object is deactivated before the load request and reactivated right
			// after the request is made.
			_cachedView.Texture.gameObject.SetActive (false);

			ResourceManager.Instance.RetrieveUIMaterial (url, _cachedView.Texture, () => {
				_cachedView.Texture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
				_cachedView.Texture.MakePixelPerfect ();
				_cachedView.Texture.height = 120;
				_cachedView.Texture.depth = 50;
			});
			
			_cachedView.Texture.gameObject.SetActive (true);
		}
		
		public void OnItemClick()
		{
		}
	}
}
