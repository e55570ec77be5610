/*
 * Drives a screen that shows one named entry's profit goods, its total value and its daily profit,
 * plus a second delete-mode list of the same goods. UpdateProfitGoodsInfoByDzp rebuilds both lists
 * from AppManager.Instance.ProfitData.ProfitgoodsInfoList when the screen opens and whenever
 * "OnUpdateGoodsinfoByDzpProfit" fires. Deletion runs in order: a row's delete button stores dzpId
 * and goodsId and shows a confirm box, OnClickSure sends the delete request, and DeleteAction
 * reloads the list on success. The deletegoods flag carries state across that reload, so a refresh
 * that finds the list empty closes the screen and requests the overview data again.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using LitJson;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlDzpProfitIndex : UICtrlViewRelateBase<UIViewDzpProfitIndex>
    {

        #region Private Data Define
        /// <summary>
        /// Resolved lazily from GUIManager on first access to Instance and then reused.
        /// </summary>
        private static UICtrlDzpProfitIndex _instance;
        /// <summary>
        /// Both pools are keyed by list index, so row i in the normal list and row i in the delete
        /// list show the same goods entry.
        /// </summary>
        private UIItemPool<UICtrlItemGoodsProfit> _itemPool = new UIItemPool<UICtrlItemGoodsProfit>();
        private UIItemPool<UICtrlItemDeleteGoodsProfit> _editItemPool = new UIItemPool<UICtrlItemDeleteGoodsProfit>();
        /// <summary>
        /// Set before opening, then shown rounded to two decimals, so 3.14159 displays as "3.14".
        /// </summary>
        public double TotalValue;
        public string DzpName;
        /// <summary>
        /// dzpId and goodsId are set by OnClickDeleteButton and read by OnClickSure; DeleteAction
        /// reuses dzpId to reload the list.
        /// </summary>
        private int dzpId;
        private int goodsId;
        /// <summary>
        /// Stays true except between a successful delete and the next refresh.
        /// </summary>
        private bool deletegoods = true;
        #endregion

        #region Const Define

        #endregion

        #region Static Function

        #endregion

        #region Member Function

        #endregion

        #region singleton

        public static UICtrlDzpProfitIndex Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = GUIManager.Instance.GetUI<UICtrlDzpProfitIndex>();
                }

                return _instance;
            }
        }

        #endregion
        #region life cycle

        public UICtrlDzpProfitIndex()
        {
        }


        public override void Awake()
        {
            // "OnUpdateTipsInfo" routes request results to RequestResult.
            AddListener("OnUpdateGoodsinfoByDzpProfit", UpdateProfitGoodsInfoByDzp);
            AddListener("OnUpdateTipsInfo", RequestResult);
            SetAnimInfoHomePageChildPageNew();
        }
        public override bool Init()
        {
            if (!base.Init())
                return false;
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
                return false;
            // The refresh runs while deletegoods still holds its value from before opening; only
            // after that is it reset to true.
            UpdateProfitGoodsInfoByDzp();
            deletegoods = true;
            return true;
        }
        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
                return false;
            return true;
        }
        public void UpdateProfitGoodsInfoByDzp()
        {
            // Events can arrive before the view is built, so the refresh is skipped until the view
            // exists.
            if (_cachedView == null)
            { 
                return; 
            }
            _cachedView.dzpName.text = DzpName;
            _cachedView.totalValue.text = Math.Round(TotalValue,2).ToString();
            // Resets to the non-edit layout, with normal rows at x 0 and delete rows at x 900;
            // OnClickDeletePanelButton swaps these positions.
            _cachedView.itemRoot.localPosition = new Vector3(0, 0 - 208, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(0+900, 0 - 208, 0);
            _cachedView.completeButton.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.deletePanel.SetActive(false);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
            List<ProfitGoodsInfo> goodslist = AppManager.Instance.ProfitData.ProfitgoodsInfoList;
            // Reached only after DeleteAction cleared the flag and the reload came back empty. The
            // flag is restored first so a later refresh does not close the screen again.
            if (!deletegoods && goodslist.Count == 0)
            {
                deletegoods = true;
                GUIFrontUIManager.Instance.CloseUI<UICtrlDzpProfitIndex>();
                AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest();
            }
            // Every pooled item is hidden first and only the first Count are re-shown, so leftover
            // rows from a longer list stay hidden. Rows are spaced 93 apart in the normal list and
            // 81 apart in the delete list, so row 2 sits at y -186 and at y -162.
            _itemPool.SetActive(false);
            _editItemPool.SetActive(false);
            for (int i = 0; i < goodslist.Count; ++i)
            {
                var item = _itemPool.GetItem(i, _cachedView.itemRoot,
                    new Vector3(0, 0 - i * 93f, 0));
                item.Data = goodslist[i];
                item.UITrans.gameObject.SetActive(true);
                var EditItem = _editItemPool.GetItem(i, _cachedView.deleteItemRoot, new Vector3(0, 0 - i * 81));
                EditItem.uictrl = this;
                EditItem.Data = goodslist[i];
                EditItem.UITrans.gameObject.SetActive(true);
            }
            // With no ProfitDealIndex, the label keeps its previous text and color. Otherwise
            // positive, negative and zero profit each get their own color.
            if (AppManager.Instance.ProfitData.ProfitDealIndex != null)
            {
                _cachedView.dailyProfitLabel.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.dayProfit);
                if (AppManager.Instance.ProfitData.ProfitDealIndex.dayProfit > 0)
                {
                    _cachedView.dailyProfitLabel.color = new Color(224f / 255f, 62f / 255f, 63f / 255f);
                }
                else if (AppManager.Instance.ProfitData.ProfitDealIndex.dayProfit < 0)
                {
                    _cachedView.dailyProfitLabel.color = new Color(77f / 255f, 175f / 255f, 124f / 255f);
                }
                else
                {
                    _cachedView.dailyProfitLabel.color = new Color(175f / 255f, 175f / 255f, 175f / 255f);
                }
            }
            _cachedView.scrollView.ResetPosition();
        }

        /// <summary>
        /// Called by delete-mode rows, which get this controller through EditItem.uictrl.
        /// </summary>
        public void OnClickDeleteButton(int dzpid, int goodsid)
        {
            dzpId = dzpid;
            goodsId = goodsid;
            _cachedView.deleteSure.SetActive(true);
        }
        public void OnClickReturnButton()
        {
            // The list and profit data are cleared before closing, so the overview request starts
            // from empty state.
            AppManager.Instance.ProfitData.ProfitgoodsInfoList.Clear();
            AppManager.Instance.ProfitData.Clear();
            GUIFrontUIManager.Instance.CloseUI<UICtrlDzpProfitIndex>();
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest();
        }
        public void OnClickEditButton()
        {
            _cachedView.deletePanel.SetActive(true);
        }
        public void OnClickCancelDelete()
        {
            _cachedView.deletePanel.SetActive(false);
        }
        public void OnClickAddButton()
        {
            UICtrlSelfOption.Instance.OpenSearchGoodsPanel();
            _cachedView.deletePanel.SetActive(false);
            // Resets both origin flags on the change-info controller before the search panel is
            // used.
            UICtrlGoodsProfitChangeInfo.Instance.FromSearchGoodsOpen = false;
            UICtrlGoodsProfitChangeInfo.Instance.FromDealofGoods = false;
        }
        public void OnClickCompleteButton() 
        {
            _cachedView.itemRoot.localPosition = new Vector3(0, 0 - 208, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(900, 0 - 208, 0);
            _cachedView.completeButton.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
        }
        public void OnClickDeletePanelButton()
        {
            _cachedView.deletePanel.SetActive(false);
            _cachedView.itemRoot.localPosition = new Vector3(900, 0 - 208, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(0, 0 - 208, 0);
            _cachedView.editButton.SetActive(false);
            _cachedView.completeButton.SetActive(true);
            _cachedView.topTitle.SetActive(false);
            _cachedView.deleteTopTitle.SetActive(true);
        }
        public void OnClickSure()
        {
            _cachedView.deleteSure.SetActive(false);
            // DeleteAction runs as the callback once the delete request answers.
            AppManager.Instance.ProfitData.SendGetProfitGoodsInfoOfDzpRequest(EProfitResquestType.DzpProfitDelete, dzpId, goodsId, DeleteAction);
        }
        public void OnClickCancel()
        {
            _cachedView.deleteSure.SetActive(false);
        }
        public void RequestResult()
        {
            if (_cachedView == null)
            {
                return;
            }
            // Result 2 shows the tips panel with a failure text. Result 1 with resultType 3 only
            // sets the success text and does not activate the panel.
            if (AppManager.Instance.ProfitData.Result == 2)
            {
                _cachedView.tips.SetActive(true);
                _cachedView.tipLabel.text = "删除失败";
                return;
            }
            if (AppManager.Instance.ProfitData.Result == 1 && AppManager.Instance.ProfitData.resultType == 3)
            {
                _cachedView.tipLabel.text = "删除成功";
                return;
            }
        }
        public void DeleteAction()
        {
            // On success, reloads the list with goods id 0 and clears deletegoods, so the next
            // refresh closes the screen if the list came back empty.
            if (AppManager.Instance.ProfitData.Result == 1)
            {
                AppManager.Instance.ProfitData.SendGetProfitGoodsInfoOfDzpRequest(EProfitResquestType.DzpProfitList, dzpId, 0);
                deletegoods = false;
            }
        }
        public void OnClickTipsButton() 
        {
            Debug.Log("结果：" + AppManager.Instance.ProfitData.Result);
            // The tips panel is hidden whatever the result.
            if (AppManager.Instance.ProfitData.Result == 1)
            {
                _cachedView.tips.SetActive(false);
            }
            else
            {
                _cachedView.tips.SetActive(false);
            }
        }
        public override void AndroidReturnEvent()
        {
            // The Android back key behaves like a left swipe.
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            // Acts only while the screen is open, so a back event after closing does not clear
            // data or send a request.
            if (_isOpen)
            {
                OnClickReturnButton();
            }
        }

        #endregion
    }
}
