/*
 * Controller for the DaShang panel. A user picks a cost of 1, 2 or 5 coins, optionally types a
 * message, and sends both a DaShang request and a comment for the item chosen in `CommentManager`.
 * `Open` resets the layout, loads the target's type and id, requests item info and the user's coin
 * balance, and defaults the cost to 1. Server replies arrive through the `UpdateDashangInfo` and
 * `OnUpdateMyCoin` events. `Update` grows the input box each frame as the typed text gets taller.
 */
using UnityEngine;

namespace E
{
    [UICtrlBase]
    public class UICtrlDaShangPanel : UICtrlViewRelateBase<UIViewDaShangPanel>
    {
        private float _lastSendTime = 0;
        /// <summary>
        /// Last label height that was laid out. It starts at 132 so the first tall label always
        /// triggers a layout.
        /// </summary>
        int startHeight = 132;
        private EContentType type;
        private int id;
        private int costNum;
        private int myCoin;

        public override void Awake()
        {
            base.Awake();
            SetAnimInfoHomePageChildPageNew();
            AddListener("OnUpdateMyCoin", OnUpdateMyCoin);
            this.AddListener<EorderDaShangInfo>("UpdateDashangInfo", UpdateDashang);
        }

        public override void Update()
        {
            base.Update();
            if (!_isInit || !_isOpen)
                return;
            // Runs every frame while the panel is open. Example: a label 146 high gives a collider
            // 132 + 40 = 172 high and a shift of (146 − 106) / 2 = 20 (integer division), so the
            // scroll view springs to y 20 and the label moves to (-16, 20). Later frames skip this
            // until the height changes.
            if (_cachedView.contentLabel.height >= 106)//相对第一行 不完全显示第一行算两行
            {

                if (startHeight != _cachedView.contentLabel.height)
                {
                    float a = 132 + (_cachedView.contentLabel.height - 106);
                    _cachedView.contentInput.GetComponent<BoxCollider>().size = new Vector3(670, a, 0);

                    int dis = (_cachedView.contentLabel.height - 106) / 2;
                    Vector3 startPos = new Vector3(0, 0, 0);
                    SpringPanel.Begin(_cachedView.scrollview.gameObject, (startPos + (Vector3.up * dis)), 10f);
                    _cachedView.contentLabel.transform.localPosition = new Vector3(-16, 0, 0) + (Vector3.up * dis);
                    startHeight = _cachedView.contentLabel.height;
                }
            }
            else
            {
                // Below the threshold the collider, scroll view and label go back to their fixed
                // short-text values. This runs every frame but does not reset `startHeight`.
                _cachedView.contentInput.GetComponent<BoxCollider>().size = new Vector3(670, 140, 0);
                SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0, 0, 0), 100f);
                _cachedView.contentLabel.transform.localPosition = new Vector3(-16, 0, 0);
            }
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            Clear();
            OnRefreshHandler();
            AppManager.Instance.UserData.SendGetMyCoin();
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            Clear();
            _cachedView.TipsTrans.gameObject.SetActive(false);
            _cachedView.tipsLabel.text = string.Empty;
            return true;
        }

        public void OnRefreshHandler()
        {
            _cachedView.TipsTrans.gameObject.SetActive(false);
            _cachedView.tipsLabel.text = string.Empty;
            myCoin = AppManager.Instance.UserData.CoinNum;
            // The target comes from `CommentManager`, not from the value passed to `Open`. An id
            // of 0 sends no info request, but the cost selection is still reset to 1.
            type = CommentManager.Instance.CurCommentType;
            id = CommentManager.Instance.CurCommentPara;
            if (id != 0)
            {
                AppManager.Instance.DongtaiData.GetDashangInfoRequest(type, id);
            }
            OnClickSelece1();
        }

        /// <summary>
        /// Chooses the avatar from the `image` string. Null or empty shows built-in icon 7. A
        /// string that parses as an int shows that built-in icon, so "3" shows icon 3. Any other
        /// string is loaded as a remote image into `userImage`.
        /// </summary>
        public void UpdateDashang(EorderDaShangInfo _data)
        {
            if (_data.image == null || _data.image == string.Empty)
            {
                _cachedView.userImage.gameObject.SetActive(false);
                _cachedView.userSprite.gameObject.SetActive(true);
                _cachedView.userSprite.spriteName = CommonTools.GetUserIcon(7);
            }
            else
            {
                int curIndex;
                bool isWebImagePath = !int.TryParse(_data.image, out curIndex);
                _cachedView.userSprite.gameObject.SetActive(!isWebImagePath);
                _cachedView.userImage.gameObject.SetActive(isWebImagePath);

                if (isWebImagePath)
                {
                    ResourceManager.Instance.RetrieveUIMaterial(_data.image, _cachedView.userImage);
                }
                else
                {
                    _cachedView.userSprite.spriteName = CommonTools.GetUserIcon(curIndex);
                }
            }
            _cachedView.userName.text = _data.username;
            _cachedView.timeInfo.text = _data.timeInfo;
            if (_data.title == string.Empty || _data.title == null)
            {
                _cachedView.Title.text = _data.content;
            }
            else
            {
                // A non-empty title is shown in brackets. Otherwise the content text is used as
                // the title.
                _cachedView.Title.text = "【" + _data.title + "】";
            }
            LimitHeight(_cachedView.Title, 102);
            _cachedView.myMoney.text = "[808080ff](可用红币[e03e3fff]" + myCoin + "[808080ff])";
            // Lays out the panel again, because the title height set above moves everything below
            // it.
            UpdatePosition();
        }

        public void OnUpdateMyCoin()
        {
            if (!_isInit || !_isOpen)
                return;
            myCoin = AppManager.Instance.UserData.CoinNum;
            _cachedView.myMoney.text = "[808080ff](可用红币[e03e3fff]" + myCoin + "[808080ff])";
        }

        /// <summary>
        /// Stacks the content, selection and confirm groups under the title. Example: with a title
        /// height of 40, content sits at (-341, -314), selection at (-336, -511) and the confirm
        /// group at (-336, -794).
        /// </summary>
        public void UpdatePosition()
        {
            Vector3 startContentPos = new Vector3(-330, -264, 0);
            startContentPos = startContentPos + Vector3.down * (_cachedView.Title.height + 10);
            _cachedView.ContentTrans.localPosition = startContentPos + Vector3.left * 11;

            Vector3 startSelcetPos = startContentPos + Vector3.down * (197) + Vector3.left * 6;
            _cachedView.SelectTrans.localPosition = startSelcetPos;

            Vector3 startSurePos = startSelcetPos + Vector3.down * 283;
            _cachedView.SureTrans.localPosition = startSurePos;
        }

        /// <summary>
        /// The three selection handlers set the cost and hide the marker of the chosen option while
        /// showing its coin icon. The other two options show their markers instead.
        /// </summary>
        public void OnClickSelece1()
        {
            costNum = 1;
            _cachedView.select1.gameObject.SetActive(false);
            _cachedView.coin1.gameObject.SetActive(true);
            _cachedView.select2.gameObject.SetActive(true);
            _cachedView.coin2.gameObject.SetActive(false);
            _cachedView.select5.gameObject.SetActive(true);
            _cachedView.coin5.gameObject.SetActive(false);
        }

        public void OnClickSelece2()
        {
            costNum = 2;
            _cachedView.select1.gameObject.SetActive(true);
            _cachedView.coin1.gameObject.SetActive(false);
            _cachedView.select2.gameObject.SetActive(false);
            _cachedView.coin2.gameObject.SetActive(true);
            _cachedView.select5.gameObject.SetActive(true);
            _cachedView.coin5.gameObject.SetActive(false);
        }

        public void OnClickSelece5()
        {
            costNum = 5;
            _cachedView.select1.gameObject.SetActive(true);
            _cachedView.coin1.gameObject.SetActive(false);
            _cachedView.select2.gameObject.SetActive(true);
            _cachedView.coin2.gameObject.SetActive(false);
            _cachedView.select5.gameObject.SetActive(false);
            _cachedView.coin5.gameObject.SetActive(true);
        }

        public void OnClickCloseTipsHandler()
        {
            _cachedView.TipsTrans.gameObject.SetActive(false);
        }

        /// <summary>
        /// With too few coins, it shows the tips box with the current balance and sends nothing.
        /// Otherwise a 3-second real-time cooldown applies. A send issues the DaShang request plus
        /// a comment; with empty input the comment is generated from the chosen cost. The button
        /// stays disabled until `Clear` runs on the next `Open` or `Close`.
        /// </summary>
        public void SendDashangContent()
        {
            if (myCoin < costNum)
            {
                _cachedView.TipsTrans.gameObject.SetActive(true);
                _cachedView.tipsLabel.text = myCoin.ToString();
            }
            else
            {
                if (Time.realtimeSinceStartup - _lastSendTime < 3)
                {
                    UITipsManager.Instance.ShowMsg("发送过于频繁，请稍后再试！");
                    return;
                }
                if (!string.IsNullOrEmpty(_cachedView.contentInput.value))
                {
                    AppManager.Instance.DongtaiData.SendDashangContent(type, id, costNum);
                    CommentManager.Instance.SendComment(_cachedView.contentInput.value);
                    _lastSendTime = Time.realtimeSinceStartup;
                    _cachedView.dashangButton.enabled = false;
                }
                else
                {
                    AppManager.Instance.DongtaiData.SendDashangContent(type, id, costNum);
                    CommentManager.Instance.SendComment("我为此文打赏" + costNum + "红币");
                    _lastSendTime = Time.realtimeSinceStartup;
                    _cachedView.dashangButton.enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets the user fields, the input and the enabled button, and places the groups using
        /// fixed offsets different from `UpdatePosition`'s. Example: a title height of 40 puts the
        /// content at (-335, -183), selection at (-335, -358) and the confirm group at (-335,
        /// -641).
        /// </summary>
        public void Clear()
        {
            _cachedView.dashangButton.enabled = true;
            _cachedView.userImage.mainTexture = null;
            _cachedView.userImage.gameObject.SetActive(false);
            _cachedView.userSprite.gameObject.SetActive(false);
            _cachedView.userName.text = string.Empty;
            _cachedView.timeInfo.text = string.Empty;
            _cachedView.contentInput.value = string.Empty;

            Vector3 startContentPos = new Vector3(-335, -130, 0);
            startContentPos = startContentPos + Vector3.down * (_cachedView.Title.height + 13);
            _cachedView.ContentTrans.localPosition = startContentPos;

            Vector3 startSelcetPos = startContentPos + Vector3.down * (175);
            _cachedView.SelectTrans.localPosition = startSelcetPos;

            Vector3 startSurePos = startSelcetPos + Vector3.down * 283;
            _cachedView.SureTrans.localPosition = startSurePos;
        }

        public void OnReturnClickHandler()
        {
            if (!_isOpen)
                return;
            // Closing is delegated to `CommentManager`. The back key and a left swipe lead here
            // too, and only while the panel is open.
            CommentManager.Instance.ClearDashangPanel();
        }

        public override void AndroidReturnEvent()
        {
            if (!_isOpen)
                return;
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (!_isOpen)
                return;
            OnReturnClickHandler();
        }
    }
}
