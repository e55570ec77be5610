/*
 * Shows one image per EHBGoodsInfo row. Assigning Data runs UpdateItem, which shows bg and then
 * loads either UnGoodsUrl, with a callback that hides bg, or url, which leaves bg visible. Height
 * is always 130. A click passes _data, even when null, to OnOpenHBGoodsDetails.
 */
using UnityEngine;

namespace E
{
    /// <summary>
    /// Ui ctrl item HB goods list.
    /// </summary>
    public class UICtrlItemHBGoodsList : UICtrlViewItemBase<UIViewItemHBGoodsList>
    {
        private EHBGoodsInfo _data;
        public EHBGoodsInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        /// <summary>
        /// Reset to 130 on every read, whatever _data holds.
        /// </summary>
        private int height;
        public int Height
        {
            get
            {
                height = 130;
                if (_data == null)
                {
                    return height;
                }
                else
                {
                    return height;
                }
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data != null)
            {
                _cachedView.bg.gameObject.SetActive(true);
                // Only the IsGoods branch passes a callback, so only that branch can hide bg
                // again.
                if (_data.IsGoods)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.UnGoodsUrl, _cachedView.image, () =>
                    {
                        _cachedView.bg.gameObject.SetActive(false);
                    });
                }
                else
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.url, _cachedView.image);
                }
            }
            else
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickItemHandler()
        {
            AppManager.Instance.UserData.OnOpenHBGoodsDetails(_data);
        }
    }
}
