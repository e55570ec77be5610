/*
 * Draws one saved delivery address as a list item and routes its buttons. Setting Data redraws the
 * item, or hides it when the data is null; the layout sizes follow the address label's height.
 * Tapping the item, or its edit button, copies the address fields into the user data's goods
 * record and opens the order summary or the address editor. Set-default and delete pass the
 * address id to the user data; delete first reports this item's background height to the address
 * selection panel.
 */
using UnityEngine;

namespace E
{
    public class UICtrlItemAddressList : UICtrlViewItemBase<UIViewItemAddressList>
    {
        private static readonly Color DefaultColor = new Color(224f / 255f, 62f / 255f, 63f / 255f);
        private static readonly Color NormalColor = new Color(95f / 255f, 95f / 255f, 95f / 255f);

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
            // Matches the background height set in UpdateItem; for example, an address of height
            // 100 gives 290.
            get { return 190 + _cachedView.address.height; }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos))
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public void UpdateItem()
        {
            if (_data == null)
            {
                // A null record hides the item instead of drawing empty fields.
                _uiTrans.gameObject.SetActive(false);
                return;
            }
            _cachedView.userName.text = _data.username;
            _cachedView.userPhone.text = _data.telephone;
            _cachedView.address.text = _data.address;
            IsDefault();

            // The edit button sits the address height plus 60 below y -78; an address of height
            // 100 puts it at y -238.
            Vector3 editorPos = new Vector3(-340f, -78f, 0f);
            editorPos += Vector3.down * (_cachedView.address.height + 60);
            _cachedView.editorTrans.localPosition = editorPos;
            _cachedView.bg.height = 190 + _cachedView.address.height;

            // The line is 135 wide for address heights up to 50. Beyond that it gains 55 per whole
            // 50 of height, using integer division; height 120 gives 135 + 2 * 55 = 245.
            if (_cachedView.address.height <= 50)
                _cachedView.line.width = 135;
            else
                _cachedView.line.width = 135 + _cachedView.address.height / 50 * 55;
        }

        public void IsDefault()
        {
            Color color;
            // The default address is shown in red with its button disabled; other addresses show
            // the set-default choice in grey.
            if (_data.IsDefault)
            {
                _cachedView.defaultSprite.spriteName = "多选";
                _cachedView.defaultLabel.text = "默认地址";
                color = DefaultColor;
            }
            else
            {
                _cachedView.defaultSprite.spriteName = "默认";
                _cachedView.defaultLabel.text = "设为默认";
                color = NormalColor;
            }
            _cachedView.defaultLabel.color = color;
            // Sets the UIButton's default colour as well, so the button's tint matches the label.
            _cachedView.defaultLabel.GetComponent<UIButton>().defaultColor = color;
            _cachedView.defaultButton.enabled = !_data.IsDefault;
        }

        private void CopyAddressToGoods(EHBGoodsInfo goods)
        {
            goods.username = _data.username;
            goods.telephone = _data.telephone;
            goods.zipcode = _data.zipcode;
            goods.address = _data.address;
        }

        public void OnClickItemHandler()
        {
            CopyAddressToGoods(AppManager.Instance.UserData.HBGoods);
            GUIFrontUIManager.Instance.OpenUI<UICtrlHBGoodsInfortionPanel>(null, false);
        }

        public void OnClickSetDefaultHandler()
        {
            AppManager.Instance.UserData.OnClickSetDefaultHandler(_data.id);
        }

        public void OnClickEditorHandler()
        {
            EHBGoodsInfo goods = AppManager.Instance.UserData.HBGoods;
            CopyAddressToGoods(goods);
            // Besides the copied fields, the record carries this address id and the
            // IsUpdateAddress flag when the editor opens.
            goods.addressId = _data.id;
            goods.IsUpdateAddress = true;
            GUIFrontUIManager.Instance.OpenUI<UICtrlEditorAddressPanel>(null, false);
        }

        public void OnClickDeleteHandler()
        {
            // The height is stored on the selection panel before the delete request is sent.
            UICtrlSelectAddressPanel.Instance.DeleteHeight = _cachedView.bg.height;
            AppManager.Instance.UserData.OnClickDeleteHandler(_data.id);
        }
    }
}
