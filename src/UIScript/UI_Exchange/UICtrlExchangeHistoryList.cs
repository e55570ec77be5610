/*
 * One row of the exchange history list. Setting Data redraws the row's image, title, price and a
 * colour-tagged count, or hides the row when the value is null. A tap passes the row's record to
 * UserData.OnOpenExchageDetails, which is how the details panel gets its record.
 */
using UnityEngine;

namespace E
{
    public class UICtrlExchangeHistoryList : UICtrlViewItemBase<UIViewExchangeHistoryList>
    {
        private EHBGoodsInfo _data;
        
        private int height;

        public EHBGoodsInfo Data
        {
            get { return _data; }
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public int Height
        {
            get
            {
                // Fixed at 182 whatever the content; the history panel adds this to space each row
                // below the previous one.
                height = 182;
                return height;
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
                ResourceManager.Instance.RetrieveUIMaterial(_data.url, _cachedView.image, null, null, false);
                _cachedView.title.text = _data.title ;
                _cachedView.jiage.text =_data.money.ToString();
                // The bracketed tags set the label text colour, so the count number shows in a
                // different colour from the words around it.
                _cachedView.num.text =  "[808080ff]已兑换[e03e3fff]" + _data.num + "[808080ff]个";
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickItemHandler()
        {
			AppManager.Instance.UserData.OnOpenExchageDetails(_data);
        }
    }
}
