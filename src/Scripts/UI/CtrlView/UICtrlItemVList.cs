/*
 * Fills one video-content row with its author, date, first paragraph, comment count and icon. It
 * then lays out the bottom line, background, collider and comment icon from the measured content
 * height. Assigning Data redraws the row, and a null record hides it.
 */
using UnityEngine;
using System;

namespace E
{
    public class UICtrlItemVList : UICtrlViewItemBase<UIViewItemVList>
    {
        private EVItem _data;
        public EVItem Data
        {
            set
            {
                _data = value;
                UpdateItem();
            }
        }

        public float Height
        {
            get
            {
                // Row height grows with the content label. For example, a 80-high label gives 150
                // + 80 = 230.
                return 150 + _cachedView.ContentLabel.height;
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

                _cachedView.NameLabel.text = _data.username;

                DateTime t = CommonTools.getDateTime(_data.time);
                // The date is written as year-month-day with no zero padding for single-digit
                // months or days.
                _cachedView.TimeLabel.text = t.Year.ToString() + "-" + t.Month.ToString() + "-" + t.Day.ToString();
                // ContentLabel must be filled before the layout below, because Height and the
                // bottom-line position read its height.
                _cachedView.ContentLabel.text = CommonTools.GetFirstPara(CommonTools.GetHtmlContent(_data.content));
                _cachedView.CommentLabel.text = _data.num.ToString();
                // Puts the comment icon 25 units to the left of the comment label's left edge,
                // measured from the label's x position and width.
                _cachedView.commentSpriteTrans.localPosition=new Vector3(_cachedView.CommentLabel.transform.localPosition.x-_cachedView.CommentLabel.width-25,_cachedView.commentSpriteTrans.localPosition.y);
                ResourceManager.Instance.RetrieveUIMaterial(_data.smallimage, _cachedView.Icon, null, null, false);
               
                _uiTrans.gameObject.SetActive(true);
                // The bottom line sits 68 below the origin plus the content height. The background
                // is moved to it and given the full row height.
                _cachedView.BottemLine.localPosition = Vector3.up * (-68 - _cachedView.ContentLabel.height);
                _cachedView.bg_white.transform.localPosition=_cachedView.BottemLine.localPosition;
               _cachedView.bg_white.height  = (int)Height;
                _cachedView.Collider.size = new Vector3(720, Height, 1);
                // A 720-wide collider spans the row. With Height 230 its centre is (154 - 230) / 2
                // = -38.
                _cachedView.Collider.center = new Vector3(0, (154 - Height) / 2);

                // The marker is shown only for DavArtical content.
                _cachedView.vSprite.SetActive(_data.type == EContentType.DavArtical ? true : false);
               // The comment block is placed 50 above the bottom line.
               _cachedView.commentTrans.localPosition=new Vector3(_cachedView.commentTrans.localPosition.x,_cachedView.BottemLine.localPosition.y+50,0);
            }
            else
            {
                _uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickDongtai()
        {
            // Data must already be set, because its id is read here without a null check.
            InformationManager.Instance.OpenV(_data.id);
        }

    }
}
