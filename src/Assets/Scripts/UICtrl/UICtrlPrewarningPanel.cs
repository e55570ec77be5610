/*
 * Lists the entries in AppManager.Instance.UserData.Prewarningopen as pooled rows and switches
 * them between normal and edit mode. Init draws the list once and attaches the panel under
 * UserManager's UI transform. Each "OnPrewarningUpdate" message redraws the list and puts the page
 * straight into edit mode. The Edit and Finish buttons swap visibility and set IsEdit on every
 * pooled row.
 */
namespace E
{
    using UnityEngine;

    /// <summary>
    /// 预警页面
    /// </summary>
    [UICtrlBaseAttribute]
    public class UICtrlPrewarningPanel : UICtrlViewRelateBase<UIViewPrewarningPanel>
    {
      
        /// <summary>
        /// Row pool; its ItemList is emptied on every redraw.
        /// </summary>
        UIItemPool<UICtrlItemPreWarning> _prewarningPool = new UIItemPool<UICtrlItemPreWarning>();

        public UICtrlPrewarningPanel()
        {

        }
        /// <summary>
        /// 每个加载一次
        /// </summary>
        public override void Awake()
        {
            this.AddListener("OnPrewarningUpdate", OnPrewarningUpdate);
            this.SetAnimInfoHomePageChildPageNew();

        }
        /// <summary>
        /// 加载时候调用一次
        /// </summary>
        /// <returns></returns>
        public override bool Init()
        {
            if (!base.Init())
                return false;
            this.UpdatePrewarningPanel();
            this._cachedView.uictrl = this;
            _uiTrans.parent = UserManager.Instance.UITrans;
            return true;
        }
        /// <summary>
        /// 预警列表刷新
        /// </summary>
        private void OnPrewarningUpdate()
        {
            if (!this._isInit)
                return;
            this.UpdatePrewarningPanel();
            // A redraw leaves the page in edit mode: the Edit button is hidden, Finish is shown,
            // and the new rows all get IsEdit = true.
            OnEditClickHandler();

        }
        /// <summary>
        /// UI列表刷新
        /// </summary>
        private void UpdatePrewarningPanel()
        {
            var prewarninginfo = AppManager.Instance.UserData.Prewarningopen;
            // Existing rows are hidden, then the pool's ItemList is emptied, before the loop
            // refills it by index.
            this._prewarningPool.SetActive(false);
            _prewarningPool.ItemList.Clear();
            for (int i = 0; i <prewarninginfo.Count; i++)
            {
                // Rows step 80 units down: index 3 sits at y -240.
                var item = _prewarningPool.GetItem(i, this._cachedView.PrewarningRoot, new Vector3(0, -80 * i));
                item.Data = prewarninginfo[i];

            }
        }
        /// <summary>
        /// 退回上级页面
        /// </summary>
        public void OnReturnClickHandler()
        {
            UserManager.Instance.ReturnUserInfoPanel();
        }
        /// <summary>
        /// 编辑按钮
        /// </summary>
        public void OnEditClickHandler()
        {
            this._cachedView.EditButton.gameObject.SetActive(false);
            this._cachedView.FinishButton.gameObject.SetActive(true);
            // The loop runs to the pool's Count, so only rows the pool currently holds switch
            // mode.
            for (int i = 0; i < this._prewarningPool.Count; i++)
            {
                UICtrlItemPreWarning item = this._prewarningPool.GetItem(i);
                item.IsEdit = true;
            }

        }
        /// <summary>
        /// 编辑完成
        /// </summary>
        public void OnFinishClickHandler()
        {
            this._cachedView.EditButton.gameObject.SetActive(true);
            this._cachedView.FinishButton.gameObject.SetActive(false);

            for (int i = 0; i < this._prewarningPool.Count; i++)
            {
                UICtrlItemPreWarning item = this._prewarningPool.GetItem(i);
                item.IsEdit = false;
            }

        }
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Closes only while open; unlike some other panels, base swipe handling is not called.
            if (this._isOpen)
                this.OnReturnClickHandler();
        }
    }
}
