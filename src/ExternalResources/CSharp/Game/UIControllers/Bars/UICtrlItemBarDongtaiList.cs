/*
 * Binds a BarDongtaiItem to a list-row view and routes that row's taps to the shared managers.
 * Assigning Data calls UpdateItem, which fills the labels and icons. It also sizes the background
 * from Height and moves the bottom strip to match. Height depends on the IsBarHome flag, the title
 * label's height and whether preview images exist, so IsBarHome must be set before Data. The click
 * handlers act on whatever _data holds when they run, mostly by passing its contentType and id to
 * singleton managers.
 */
using System;
using UnityEngine;

namespace E
{
    public class UICtrlItemBarDongtaiList : UICtrlViewItemBase<UIViewItemBarDongtaiList>
    {
        public int Index
        { get; set; }

        private BarDongtaiItem _data;

        public int rank = 0;
        private int GGheight = 0;
        private bool isbarhome = false;
        /// <summary>
        /// Assigning Data rebuilds the view at once; null hides the row's GameObject instead of
        /// filling it.
        /// </summary>
        public BarDongtaiItem Data
        {
            get
            {
                return this._data;
            }

            set
            {
                this._data = value;

                this.UpdateItem();
            }
        }
        /// <summary>
        /// Write-only flag read by UpdateItem and Height, so it only takes effect the next time
        /// Data is assigned.
        /// </summary>
        public bool IsBarHome
        {
            set
            {
                isbarhome = value;
            }
        }


        private bool _isShowTexture = false;
        /// <summary>
        /// Derived in UpdateItem: true when the bound item has at least one entry in showTexture.
        /// </summary>
        public bool IsShowTexture
        {
            get
            {
                return this._isShowTexture;
            }
        }

        private int height = 0;
        /// <summary>
        /// Computed fresh on each read; for example, not bar home, a title 40 high and images shown
        /// gives 255 + 44 + 230 = 529.
        /// </summary>
        public int Height
        {
            get
            {
                int h = isbarhome ? 215 : 255;

                h += _cachedView.title.height > 50 ? 88 : 44;

                h += _isShowTexture ? 230 : 0;

                return h;
            }
        }

        public override bool Init(Transform parent, Vector3 pos)
        {
            if (!base.Init(parent, pos)) return false;
            // Gives the view a back-reference to this controller.
            _cachedView.uictrl = this;
            return true;
        }

        public void IsCreateGG(int GGHeight)
        {
            GGheight = GGHeight;
        }

        ///  填充item的数据
        public void UpdateItem()
        {
            if (_data != null)
            {
                // Clears any value stored by IsCreateGG each time non-null data is bound.
                GGheight = 0;
                _cachedView.sourceParent.SetActive(!isbarhome);
                this._uiTrans.gameObject.SetActive(true);
                _cachedView.title.text = _data.title;
                // Must be set before Height is read below, since Height adds the image-row height
                // only when this is true.
                this._isShowTexture= _data.showTexture.Count == 0 ? false : true;
                _cachedView.Bg.height = this.Height;
                // Keeps the bottom strip 65 units below the top edge of the background; with
                // Height 529 it sits at y = -464.
                _cachedView.bottom.localPosition = new Vector3(0, 65 - this.Height, 0);
                _cachedView.NameLabel.text = _data.username;

                //帖子来源
                _cachedView.source.text = _data.adr;

                //阅读数量
                _cachedView.readNum.text = "阅读 " + _data.readNum.ToString();

                //用户使用天数
                _cachedView.duration.text = "[fea001ff]" + _data.registerduration + "[717171FF]天";

                //用户等级
                for (int i = 0; i < _cachedView.starState.Length; i++)
                {
                    // Every star widget receives the same power value.
                    _cachedView.starState[i].ChangeStarpower(_data.power);
                }

                _cachedView.InfoLabel.text = "最新回复 " + CommonTools.getDateTimeStr(CommonTools.getDateTime(_data.updatetime)) + " " + _data.source;
                ResourceManager.Instance.RetrieveUIMaterial(_data.newImage, _cachedView.ImageTexture);
                //头像加V
                _cachedView.VSprite.SetActive(_data.v);
                _cachedView.VSprite.GetComponent<UISprite>().spriteName = CommonTools.GetVIcon(_data.dl);
                // A zero count shows the word in place of "0"; the comment label below does the
                // same.
                _cachedView.LikeLabel.text = _data.pointNum == 0 ? "赞" : _data.pointNum.ToString();
                // Exactly one of the like and unlike buttons is active, chosen by whether the item
                // is already liked.
                _cachedView.LikeButton.SetActive(!_data.ispoint);
                _cachedView.UnLikeButton.SetActive(_data.ispoint);

                _cachedView.CommentLabel.text = _data.commentNum == 0 ? "评论" : _data.commentNum.ToString();
                _cachedView.arSign.gameObject.SetActive(_data.ar);
                // The real-name badge is shown only when realname equals 2, and only then does its
                // sprite name gain the "2" suffix.
                _cachedView.realName.gameObject.SetActive(_data.realname == 2);
                string value = _data.realname == 2 ? "2" : string.Empty;
                _cachedView.realName.spriteName = "realname" + value;
                // Badges sit to the right of the name with a wider gap when the V icon is shown;
                // with a name width of 100, v and ar place arSign at +180 and realName at +250.
                if (_data.v)
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 1;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 150) + Vector3.up * 1;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 1;
                    }
                }
                else
                {
                    _cachedView.arSign.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10) + Vector3.up * 1;
                    if (_data.ar)
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 80) + Vector3.up * 1;
                    }
                    else
                    {
                        _cachedView.realName.transform.localPosition = _cachedView.NameLabel.transform.localPosition + Vector3.right * (_cachedView.NameLabel.width + 10) + Vector3.up * 1;
                    }
                }

                if (_isShowTexture)
                {
                    _cachedView.ShowTexture[0].transform.parent.gameObject.SetActive(true);
                    // Hides all three preview slots before filling them, so slots left from
                    // earlier data don't stay visible.
                    for (int i = 0; i < 3; i++)
                    {
                        _cachedView.ShowTexture[i].gameObject.SetActive(false);
                    }
                    // At most three images are loaded even if showTexture holds more.
                    for (int i = 0; i < _data.showTexture.Count && i < 3; i++)
                    {
                        // Clears the old texture so an image from previously bound data doesn't
                        // remain in the slot. OnClickTexture treats a null texture as not
                        // clickable.
                        _cachedView.ShowTexture[i].mainTexture = null;
                        ResourceManager.Instance.RetrieveUIMaterial(_data.showTexture[i], _cachedView.ShowTexture[i]);
                        _cachedView.ShowTexture[i].alpha = 1;
                    }
                    // Resets every slot in the list to 210 by 210, not only the three filled
                    // above.
                    for (int i = 0; i < _cachedView.ShowTexture.Count; i++)
                    {
                        _cachedView.ShowTexture[i].width = 210;
                        _cachedView.ShowTexture[i].height = 210;
                    }
                }
                else
                {
                    _cachedView.ShowTexture[0].transform.parent.gameObject.SetActive(false);
                }


            }
            else
            {
                this._uiTrans.gameObject.SetActive(false);
            }
        }

        public void OnClickDongtai()
        {
            // Unlike the other handlers, this one does not check _data for null before use.
            DongtaiManager.Instance.OnLinkClick(_data.contentType, _data.id);
        }

        public void OnShareClickHandler()
        {
            // Requests the article content first; sharing happens only in ShareCallBack.
            HttpNetworkManager.Instance.SendGetArticleContent((int)_data.contentType, _data.id, ShareCallBack);
        }

        private void ShareCallBack()
        {
            // Uses _data as it is when the callback runs, which is the current binding at that
            // moment.
            DongtaiManager.Instance.OnShareBarClick(_data);
        }

        public void OnPinglunClickHandler()
        {
            if (_data == null) return;

            // Only the type and id are copied; the comment list is opened from those two values.
            EDongtaiItem item = new EDongtaiItem();
            item.type = _data.contentType;
            item.id = _data.id;
            DongtaiManager.Instance.OnCommentListClick(item);
        }

        public void OnLikeClickHandler()
        {
            if (_data == null) return;
            // true sends a like, false in OnUnLikeClickHandler sends a cancel, for the same
            // content type and id.
            AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.contentType, _data.id, true);
        }

        public void OnClickHandler()
        {
            if (_data != null)
            {
                UICtrlVelleNoPostBarManager.Instance.OnClickItemBar(_data.barid);
            }
        }

        public void OnUnLikeClickHandler()
        {
            if (_data == null) return;
            AppManager.Instance.CommentData.SendCancelOrPointPraise(_data.contentType, _data.id, false);
        }

        public void OnClickUserHandler()
        {
            if (_data == null) return;
            UserManager.Instance.OpenOhterUserInfoPanel(_data.userid);
        }

        public void OnClickTexture(int index)
        {
            // Ignores taps on a slot whose texture is still null, so the enlarge panel opens only
            // on a loaded image.
            if (_data != null && _cachedView.ShowTexture[index].mainTexture != null)
            {
                // The panel reads the whole image list from the manager and starts at the tapped
                // index.
                DongtaiManager.Instance.ShowTextureList = _data.showTexture;
                GUIFrontUIManager.Instance.OpenUI<UICtrlEnlargeTexturePanel>(index);
            }
        }
    }
}
