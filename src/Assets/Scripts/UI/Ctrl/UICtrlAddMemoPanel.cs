/*
 * Runs the memo editor, used both to add a new memo and to view or update an existing one. The
 * mode and memo id come from UICtrlGetMyMemoPanel.Instance when the panel opens, and UpdateMemo
 * fills the inputs from them. Saving goes through UserData.SendOneMemoRequest. The
 * "OnSendMemoSuccess" event shows a message chosen by UserManager.ReturnMemoPanelType and sets a
 * flag. Update then waits two seconds on that flag before switching back to the memo list through
 * UserManager. Update also resizes the content input's collider and scroll offset as the text
 * label grows.
 */
using UnityEngine;
using System.Collections.Generic;

namespace E
{
    [UICtrlBase]
    public class UICtrlAddMemoPanel : UICtrlViewRelateBase<UIViewAddMemoPanel>
    {
        /// <summary>
        /// Time of the last sent request, compared against Time.realtimeSinceStartup to limit sends
        /// to one every 3 seconds.
        /// </summary>
        private float _lastSendTime = 0F;
        /// <summary>
        /// Id of the memo being edited; it is set by UpdateMemo in MyMemo mode and used by the
        /// update request.
        /// </summary>
        private int memoId;
        private string account;
        /// <summary>
        /// Set by OnSendMemoSuccess; while it is true, Update counts timer up to 2 seconds before
        /// returning to the memo list.
        /// </summary>
        private bool isSuccess = false;
        private float timer = 0F;
        /// <summary>
        /// Last label height that Update applied to the layout, so the resize runs only when the
        /// height changes.
        /// </summary>
        private int startHeight = 300;
        public override void Awake()
        {
            AddListener("OnSendMemoSuccess", OnSendMemoSuccess);
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            _uiTrans.parent = UserManager.Instance.UITrans;
            _cachedView.uictrl = this;

            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Resets the success countdown so a reopened panel does not jump back to the list left
            // over from an earlier save.
            timer = 0F;
            isSuccess = false;
            UpdateMemo();
            return true;
        }
        public override void Update()
        {
            base.Update();
            if (!_isInit || !_isOpen)
            {
                return;
            }
            // Once the text label reaches 280, the collider grows by the overflow and the scroll
            // view and label shift up by half of it. For example, a height of 340 gives a collider
            // 360 high and an upward offset of 30.
            if (_cachedView.memoconcentLabel.height >= 280)
            {
                if (startHeight != _cachedView.memoconcentLabel.height)
                {
                    float height = 300 + (_cachedView.memoconcentLabel.height - 280);
                    _cachedView.memoconcentInput.GetComponent<BoxCollider>().size = new Vector3(680, height, 0);
                    int y = (_cachedView.memoconcentLabel.height - 280) / 2;
                    SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0F, 0F, 0F) + Vector3.up * y, 10f);
                    _cachedView.memoconcentLabel.transform.localPosition = new Vector3(0F, 0F, 0F) + Vector3.up * y;
                    startHeight = _cachedView.memoconcentLabel.height;
                }

            }
            else
            {
                // Below 280 the collider, scroll position and label are snapped back to the base
                // layout on every frame.
                _cachedView.memoconcentInput.GetComponent<BoxCollider>().size = new Vector3(680, 300, 0);
                SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0F, 0F, 0F), 100f);
                _cachedView.memoconcentLabel.transform.localPosition = new Vector3(0F, -5F, 0F);
            }
            if (isSuccess)
            {
                timer += Time.deltaTime;
                // The success tip stays up for 2 seconds of frame time, then it closes and the
                // memo list opens.
                if (timer >= 2F)
                {
                    isSuccess = false;
                    timer = 0F;
                    GUIFrontUIManager.Instance.CloseUI<UICtrlCommonTips>();
                    UserManager.Instance.OpenMemoPanel();
                }
            }
        }
        /// <summary>
        /// 清除输入框
        /// </summary>
        public void ClearInputValue()
        {
            _cachedView.titleInput.value = string.Empty;
            _cachedView.memoconcentInput.value = string.Empty;
            _cachedView.titleInput.label.text = "添加标题";
            _cachedView.memoconcentLabel.text = "输入内容(必填)";
        }
        /// <summary>
        /// 更新备忘状态
        /// </summary>
        public void UpdateMemo()
        {
            // Clears the inputs first, so add mode starts blank and a memo id that matches nothing
            // also leaves the fields empty.
            ClearInputValue();
            if (UICtrlGetMyMemoPanel.Instance.MemoType == MemoPanelType.AddMemo)
            {
                _cachedView.topName.text = "添加备忘";
                _cachedView.memoconcentInput.label.color = new Color(0.7058824F, 0.7058824F, 0.7058824F);
            }

            if (UICtrlGetMyMemoPanel.Instance.MemoType == MemoPanelType.MyMemo)
            {
                memoId = UICtrlGetMyMemoPanel.Instance.MemoId;
                _cachedView.topName.text = "我的备忘";
                List<EMyMemoInfo> memoinfo = AppManager.Instance.UserData.MyMemoInfo;
                // Finds the memo whose id matches the selected one and copies its title and
                // content into the inputs.
                for (int i = 0; i < memoinfo.Count; i++)
                {
                    if (memoinfo[i].memoId == memoId)
                    {
                        _cachedView.contentLabel.text = memoinfo[i].content;
                        SpringPanel.Begin(_cachedView.bianjiscrollview.gameObject, new Vector3(0F, -5F, 0F), 100f);
                        _cachedView.titleInput.value = memoinfo[i].title;
                        _cachedView.memoconcentInput.value = memoinfo[i].content;
                    }
                }
            }
        }
        public void OnReturnClickHandler()
        {
            UserManager.Instance.ReturnMemoPanelType=ReturnMyMemoPanelType.None;
            UserManager.Instance.OpenMemoPanel();
        }
        /// <summary>
        /// 选择标题执行编辑备忘
        /// </summary>
        public void OnSelectClickHandler()
        {
            _cachedView.topName.text = "编辑备忘";
        }
        public void OnLoadAddClickHandler()
        {
            // Rejected sends do not update _lastSendTime, so an empty-content attempt does not
            // start the 3 second cooldown.
            if (Time.realtimeSinceStartup - _lastSendTime < 3F)
            {
                UITipsManager.Instance.ShowMsg("发送过于频繁，请稍后再试！");
                return;
            }
            else
            {
                // Only the content is required; the title may be sent empty.
                if (_cachedView.memoconcentInput.value == string.Empty)
                {
                    UITipsManager.Instance.ShowMsg("备忘信息不能为空。");
                }
                else
                {
                    // Add mode sends id 0. Every other mode sends an update for the memo id
                    // captured in UpdateMemo.
                    if (UICtrlGetMyMemoPanel.Instance.MemoType == MemoPanelType.AddMemo)
                    {
                        AppManager.Instance.UserData.SendOneMemoRequest(EMemoRequestType.Memo_Add, 0, _cachedView.titleInput.value, _cachedView.memoconcentInput.value);
                    }
                    else
                    {
                        AppManager.Instance.UserData.SendOneMemoRequest(EMemoRequestType.Memo_Update, memoId, _cachedView.titleInput.value, _cachedView.memoconcentInput.value);
                    }
                    _lastSendTime = Time.realtimeSinceStartup;
                }
            }
        }
        /// <summary>
        /// 取消保存清空状态回到备忘列表
        /// </summary>
        public void OnCancelLoadClickHandler()
        {
            UserManager.Instance.ReturnMemoPanelType = ReturnMyMemoPanelType.None;
            _cachedView.titleInput.value = string.Empty;
            _cachedView.titleInput.label.text = "添加标题";
            _cachedView.memoconcentInput.value = string.Empty;
            _cachedView.memoconcentLabel.text = "输入内容(必填)";
            UserManager.Instance.OpenMemoPanel();
        }


        public void OnSendMemoSuccess()
        {
            // The message depends on which action UserManager recorded. With None no message is
            // shown, but the return countdown still starts.
            if (UserManager.Instance.ReturnMemoPanelType==ReturnMyMemoPanelType.Add)
            {
                UITipsManager.Instance.ShowMsg("保存成功");
            }
            else if (UserManager.Instance.ReturnMemoPanelType==ReturnMyMemoPanelType.Delete)
            {
                UITipsManager.Instance.ShowMsg("删除成功");
            }
            else if (UserManager.Instance.ReturnMemoPanelType==ReturnMyMemoPanelType.Update)
            {
                UITipsManager.Instance.ShowMsg("修改成功");
            }
            isSuccess = true;
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
    }
}
