/*
 * Drives one goods' profit page: a summary header filled from ProfitData.ProfitDealIndex, and a
 * scrolling list of its deal records from ProfitDealInfoList. Each record is drawn twice, once in
 * a normal row pool and once in a delete-row pool. UpdateBuySaleInfo rebuilds both lists and then
 * refreshes the header, and it is also bound to the "UpdateProfitIndexInfo" message. Deleting goes
 * through the edit panel, delete mode, a selection check, a confirmation and a delete request
 * whose callback reloads the deal list. The deletegoods flag links that callback to the next
 * refresh, so an emptied list closes the page.
 */
using UnityEngine;
using E;
using System;
using System.Collections.Generic;
using LitJson;

namespace E
{
    [UICtrlBase]
    public class UICtrlGoodsProfitIndex : UICtrlViewRelateBase<UIViewGoodsProfitIndex>
    {
        /// <summary>
        /// Cached lookup from GUIManager, filled on the first Instance access.
        /// </summary>
        private static UICtrlGoodsProfitIndex _instance;
        /// <summary>
        /// Set by callers through GoodsId and used for the goods lookup, the delete request and the
        /// deal-list reload; zero until set.
        /// </summary>
        private int goodsid = 0;
        /// <summary>
        /// Toggle state for ChangeFloatProfit, flipped on every call.
        /// </summary>
        private bool changeFloatProfit = false;
        /// <summary>
        /// Same toggle role for ChangeAccumuProfit.
        /// </summary>
        private bool changeAccumuProfit = false;
        /// <summary>
        /// Normal rows, one per deal record, indexed by list position.
        /// </summary>
        UIItemPool<UICtrlItemGoodsProfitdaily> _itemPool = new UIItemPool<UICtrlItemGoodsProfitdaily>();
        /// <summary>
        /// Delete-mode rows kept in step with _itemPool: same index, same data, same vertical
        /// offset.
        /// </summary>
        UIItemPool<UICtrlItemGoodsProfitDeletedaily> _editItemPool = new UIItemPool<UICtrlItemGoodsProfitDeletedaily>();
        /// <summary>
        /// Set to false by DeleteAction after a successful delete, and back to true by the next
        /// Open or by a refresh that finds the list empty. While it is false, an empty deal list
        /// closes the page.
        /// </summary>
        private bool deletegoods = true;
        public static UICtrlGoodsProfitIndex Instance
        {
            get
            {
                if (_instance == null)
                    _instance = GUIManager.Instance.GetUI<UICtrlGoodsProfitIndex>();

                return _instance;
            }
        }
        /// <summary>
        /// Write-only, and nothing here resets it, so the value stays across Open and Close.
        /// </summary>
        public int GoodsId
        {
            set
            {
                goodsid = value;
            }
        }
        /// <summary>
        /// The "UpdateProfitIndexInfo" message rebuilds the lists as well as the header, while
        /// "OnUpdateTipsInfo" shows the delete result.
        /// </summary>
        public override void Awake()
        {
            AddListener("UpdateProfitIndexInfo", UpdateBuySaleInfo);
            AddListener("OnUpdateTipsInfo", RequestResult);
            SetAnimInfoHomePageChildPageNew();
        }
        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            // Gives the view a back reference so its widgets can reach this controller.
            _cachedView.uictrl = this;
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            // The header is drawn here and again at the end of UpdateBuySaleInfo. deletegoods is
            // reset only after that refresh, so a false value left from an earlier delete still
            // applies to this refresh.
            UpdateProfitIndexInfo();
            UpdateBuySaleInfo();
            deletegoods = true;
            return true;
        }



        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Fills the summary header and does nothing before the view exists. With no
        /// ProfitDealIndex, every field shows "--" and every background sprite goes gray.
        /// </summary>
        public void UpdateProfitIndexInfo()
        {
            if (_cachedView == null)
                return;

            if (AppManager.Instance.ProfitData.ProfitDealIndex != null)
            {
                _cachedView.goodsName.text = AppManager.Instance.ProfitData.ProfitDealIndex.goodsname;
                // Rounded to two decimals, e.g. 12.3456 shows as 12.35.
                _cachedView.totalValue.text = System.Math.Round(AppManager.Instance.ProfitData.ProfitDealIndex.value, 2).ToString();
                _cachedView.dilutionLabel.text = AppManager.Instance.ProfitData.ProfitDealIndex.dilutioncostprice.ToString();
                _cachedView.curPriceLabel.text = AppManager.Instance.ProfitData.ProfitDealIndex.curprice.ToString();
                _cachedView.floatprofit.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.floatprofit);
                _cachedView.accumuprofit.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofit);
                // The sign picks the text and the sprite: positive gets a "+" and red, negative
                // gets green, zero gets gray. Nonzero values are fractions scaled by 100 with a
                // "%" suffix, e.g. 0.0523 becomes "+" + ProfitGetYi(5.23) + "%". Zero is passed
                // unscaled and gets no "%".
                if (AppManager.Instance.ProfitData.ProfitDealIndex.floatprofitpercent > 0)
                {
                    _cachedView.floatProfitPercent.text = "+" + CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.floatprofitpercent * 100) + "%";
                    _cachedView.floatSprite.spriteName = "rednumbg";
                    _cachedView.flpSprite.spriteName = "rednumbg";
                }
                else if (AppManager.Instance.ProfitData.ProfitDealIndex.floatprofitpercent < 0)
                {
                    _cachedView.floatProfitPercent.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.floatprofitpercent * 100) + "%";
                    _cachedView.floatSprite.spriteName = "oldgreennumbg";
                    _cachedView.flpSprite.spriteName = "oldgreennumbg";
                }
                else
                {
                    _cachedView.floatProfitPercent.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.floatprofitpercent);
                    _cachedView.floatSprite.spriteName = "graynumbg";
                    _cachedView.flpSprite.spriteName = "graynumbg";
                }
                // Same sign rules as the float percentage, applied to the accumulated figures and
                // their two sprites.
                if (AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofitpercent > 0)
                {
                    _cachedView.accumuProfitPercent.text = "+" + CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofitpercent * 100) + "%";
                    _cachedView.accumuSprite.spriteName = "rednumbg";
                    _cachedView.accupSprite.spriteName = "rednumbg";
                }
                else if (AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofitpercent < 0)
                {
                    _cachedView.accumuProfitPercent.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofitpercent * 100) + "%";
                    _cachedView.accumuSprite.spriteName = "oldgreennumbg";
                    _cachedView.accupSprite.spriteName = "oldgreennumbg";
                }
                else
                {
                    _cachedView.accumuProfitPercent.text = CommonTools.ProfitGetYi(AppManager.Instance.ProfitData.ProfitDealIndex.accumuprofitpercent);
                    _cachedView.accumuSprite.spriteName = "graynumbg";
                    _cachedView.accupSprite.spriteName = "graynumbg";
                }
            }
            else
            {
                _cachedView.goodsName.text = "--";
                _cachedView.totalValue.text = "--";
                _cachedView.dilutionLabel.text = "--";
                _cachedView.curPriceLabel.text = "--";
                _cachedView.floatProfitPercent.text = "--";
                _cachedView.accumuProfitPercent.text = "--";
                _cachedView.accumuprofit.text = "--";
                _cachedView.floatprofit.text = "--";
                _cachedView.flpSprite.spriteName = "graynumbg";
                _cachedView.accupSprite.spriteName = "graynumbg";
                _cachedView.accumuSprite.spriteName = "graynumbg";
                _cachedView.floatSprite.spriteName = "graynumbg";
            }


        }

        /// <summary>
        /// Swaps the x positions of fppTrans and fpTrans between 206 and 700. The first call puts
        /// fppTrans at 206, and each later call reverses the previous one.
        /// </summary>
        public void ChangeFloatProfit()
        {
            if (changeFloatProfit)
            {
                _cachedView.fppTrans.localPosition = new Vector3(700, -88, 0);
                _cachedView.fpTrans.localPosition = new Vector3(206, -88, 0);
            }
            else
            {
                _cachedView.fppTrans.localPosition = new Vector3(206, -88, 0);
                _cachedView.fpTrans.localPosition = new Vector3(700, -88, 0);
            }
            changeFloatProfit = !changeFloatProfit;
        }

        /// <summary>
        /// Same swap as ChangeFloatProfit, for acppTrans and acpTrans between x 0 and 400.
        /// </summary>
        public void ChangeAccumuProfit()
        {
            if (changeAccumuProfit)
            {
                _cachedView.acppTrans.localPosition = new Vector3(400, -88, 0);
                _cachedView.acpTrans.localPosition = new Vector3(0, -88, 0);
            }
            else
            {
                _cachedView.acppTrans.localPosition = new Vector3(0, -88, 0);
                _cachedView.acpTrans.localPosition = new Vector3(400, -88, 0);
            }
            changeAccumuProfit = !changeAccumuProfit;
        }

        /// <summary>
        /// Rebuilds both deal lists and returns the page to normal mode: normal list at x 0, delete
        /// list at x 900, only the edit button and normal title shown. It then refreshes the
        /// header.
        /// </summary>
        public void UpdateBuySaleInfo()
        {
            if (_cachedView == null)
                return;
            _cachedView.itemRoot.localPosition = new Vector3(0, -211, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(900, -211, 0);
            _cachedView.completeButton.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.deleteButton.SetActive(false);
            _cachedView.deletePanel.SetActive(false);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
            List<ProfitDealInfo> dealInfoList = AppManager.Instance.ProfitData.ProfitDealInfoList;
            // After a delete, an empty list means nothing is left for this goods, so the page is
            // closed and the goods list is requested again. The rest of the method still runs.
            if (!deletegoods && dealInfoList.Count == 0)
            {
                deletegoods = true;
                GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsProfitIndex>(false);
                AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(0, null);
            }
            // Both pools are switched off first so rows beyond the current count stay hidden; only
            // the first Count rows are turned back on below.
            _itemPool.SetActive(false);
            _editItemPool.SetActive(false);
            if (AppManager.Instance.ProfitData.ProfitDealIndex != null)
            {
                // Rows are 81 units apart starting at y 0, and the dilution block follows the last
                // row. With 3 deals, rows sit at 0, -81 and -162, and dilution at -206 - 243 =
                // -449.
                for (int i = 0; i < dealInfoList.Count; i++)
                {
                    UICtrlItemGoodsProfitdaily item = _itemPool.GetItem(i, _cachedView.itemRoot, new Vector3(0, -i * 81, 0));
                    item.Data = dealInfoList[i];
                    item.UITrans.gameObject.SetActive(true);
                    UICtrlItemGoodsProfitDeletedaily edititem = _editItemPool.GetItem(i, _cachedView.deleteItemRoot, new Vector3(0, -i * 81, 0));
                    edititem.uictrl = this;
                    edititem.Data = dealInfoList[i];
                    edititem.UITrans.gameObject.SetActive(true);

                }
                _cachedView.dilution.localPosition = new Vector3(0, -206 - dealInfoList.Count * 81, 0);
            }
            else
            {
                // Without an index, the same number of rows is laid out but each is given null
                // data.
                for (int i = 0; i < dealInfoList.Count; i++)
                {
                    UICtrlItemGoodsProfitdaily item = _itemPool.GetItem(i, _cachedView.itemRoot, new Vector3(0, -i * 81, 0));
                    item.Data = null;
                    item.UITrans.gameObject.SetActive(true);
                    UICtrlItemGoodsProfitDeletedaily edititem = _editItemPool.GetItem(i, _cachedView.deleteItemRoot, new Vector3(0, -i * 81, 0));
                    edititem.uictrl = this;
                    edititem.Data = null;
                    edititem.UITrans.gameObject.SetActive(true);
                }
                _cachedView.dilution.localPosition = new Vector3(0, -206 - dealInfoList.Count * 81, 0);
            }
            // The scroll position is reset after the content height has changed.
            _cachedView.scrollView.ResetPosition();

            UpdateProfitIndexInfo();
        }


        /// <summary>
        /// Clears all profit data before closing, then requests the goods list with 0 and null.
        /// </summary>
        public void OnClickReturnButton()
        {
            AppManager.Instance.ProfitData.Clear();
            GUIFrontUIManager.Instance.CloseUI<UICtrlGoodsProfitIndex>(false);
            AppManager.Instance.ProfitData.SendProfitGoodsInfoRequest(0, null);
        }
        public void OnClickGoodsNameButton()
        {
            // goodsid must match a goods known to ProfitData; if none is found, nothing happens
            // and no statistic is sent.
            GoodsMarketInfo goodsMarketInfo = AppManager.Instance.ProfitData.ProfitGoodsInfo(goodsid);
            if (goodsMarketInfo == null)
            {
                return;
            }
            StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.SelfProfit, goodsMarketInfo.dzpid, -1, -1,goodsMarketInfo.goodsId.ToString(), null);
            MarketManager.Instance.OpenGoodsPanel(goodsMarketInfo);
        }

        /// <summary>
        /// Only shows the edit panel; its choices continue in OnClickAddButton and
        /// OnClickDeleteButton.
        /// </summary>
        public void OnClickEditButton()
        {
            _cachedView.deletePanel.SetActive(true);
        }
        public void OnClickCancelDelete()
        {
            _cachedView.deletePanel.SetActive(false);
        }
        /// <summary>
        /// Hands off to the deal entry panel in UICtrlSelfOption and closes the edit panel.
        /// </summary>
        public void OnClickAddButton()
        {
            UICtrlSelfOption.Instance.OpengoodsDealInfopanel();
            _cachedView.deletePanel.SetActive(false);
            UICtrlGoodsProfitChangeInfo.Instance.FromSearchGoodsOpen = false;
            UICtrlGoodsProfitChangeInfo.Instance.FromDealofGoods = false;
        }
        /// <summary>
        /// Enters delete mode: swaps the lists so the delete rows sit at x 0, and shows the
        /// complete button and delete title. It also clears every record's isordelete selection and
        /// lets each delete row refresh its button to match.
        /// </summary>
        public void OnClickDeleteButton()
        {
            _cachedView.deletePanel.SetActive(false);
            _cachedView.itemRoot.localPosition = new Vector3(900, -211, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(0, -211, 0);
            _cachedView.deleteButton.SetActive(false);
            _cachedView.editButton.SetActive(false);
            _cachedView.completeButton.SetActive(true);
            _cachedView.topTitle.SetActive(false);
            _cachedView.deleteTopTitle.SetActive(true);
            List<ProfitDealInfo> dealInfoList = AppManager.Instance.ProfitData.ProfitDealInfoList;
            for (int i = 0; i < dealInfoList.Count; i++)
            {
                dealInfoList[i].isordelete = false;
            }
            List<UICtrlItemGoodsProfitDeletedaily> itemlist = _editItemPool.ItemList;
            for (int i = 0; i < itemlist.Count; i++)
            {
                itemlist[i].RefreshButton();
            }
        }
        /// <summary>
        /// Asks for confirmation by showing deleteSure; the request itself is sent only from
        /// OnClickSure.
        /// </summary>
        public void OnClickTopDeleteButton()
        {
            _cachedView.deleteButton.SetActive(false);
            _cachedView.completeButton.SetActive(true);
            _cachedView.deleteSure.SetActive(true);
        }
        /// <summary>
        /// Leaves delete mode without deleting. The isordelete selections stay on the records until
        /// the next OnClickDeleteButton clears them.
        /// </summary>
        public void OnClickCompleteButton()
        {
            _cachedView.itemRoot.localPosition = new Vector3(0, -211, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(900, -211, 0);
            _cachedView.completeButton.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
        }
        /// <summary>
        /// Returns to normal mode first, then sends the selected record ids as one string with each
        /// id followed by "_", e.g. ids 5 and 9 give "5_9_". With nothing selected the string is
        /// empty. The request uses type 3 and goodsid, and DeleteAction runs as its callback.
        /// </summary>
        public void OnClickSure()
        {
            _cachedView.completeButton.SetActive(false);
            _cachedView.deleteSure.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.itemRoot.localPosition = new Vector3(0, -211, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(900, -211, 0);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
            string id = string.Empty;
            List<ProfitDealInfo> dealInfoList = AppManager.Instance.ProfitData.ProfitDealInfoList;
            for (int i = 0; i < dealInfoList.Count; i++)
            {
                if (dealInfoList[i].isordelete)
                {
                    id += dealInfoList[i].id.ToString() + "_";
                }
            }
            HttpNetworkManager.Instance.SendProfitDealdeleteRequest(3, goodsid, id, DeleteAction);
        }

        /// <summary>
        /// Drops the confirmation and returns to normal mode without sending anything.
        /// </summary>
        public void OnClickCancel()
        {
            _cachedView.deleteSure.SetActive(false);
            _cachedView.editButton.SetActive(true);
            _cachedView.deleteButton.SetActive(false);
            _cachedView.completeButton.SetActive(false);
            _cachedView.itemRoot.localPosition = new Vector3(0, -211, 0);
            _cachedView.deleteItemRoot.localPosition = new Vector3(900, -211, 0);
            _cachedView.topTitle.SetActive(true);
            _cachedView.deleteTopTitle.SetActive(false);
        }
        /// <summary>
        /// Shows the delete button when at least one record has isordelete set, and the complete
        /// button otherwise. The edit button stays hidden either way, since delete mode is still
        /// active.
        /// </summary>
        public void OnClickCheckButton()
        {
            List<ProfitDealInfo> dealInfoList = AppManager.Instance.ProfitData.ProfitDealInfoList;
            bool flag = false;
            for (int i = 0; i < dealInfoList.Count; i++)
            {
                if (dealInfoList[i].isordelete)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                _cachedView.deleteButton.SetActive(true);
                _cachedView.editButton.SetActive(false);
                _cachedView.completeButton.SetActive(false);
            }
            else
            {
                _cachedView.deleteButton.SetActive(false);
                _cachedView.editButton.SetActive(false);
                _cachedView.completeButton.SetActive(true);
            }
        }

        /// <summary>
        /// Result 2 opens the tips box with a failure message. Result 1 with resultType 3 only
        /// changes the label text and leaves the tips box as it is.
        /// </summary>
        public void RequestResult()
        {
            if (_cachedView == null)
                return;
            if (AppManager.Instance.ProfitData.Result == 2)
            {
                _cachedView.tips.SetActive(true);
                _cachedView.tipLabel.text = "持仓数量有误  删除失败";
            }
            else if (AppManager.Instance.ProfitData.Result == 1 && AppManager.Instance.ProfitData.resultType == 3)
            {
                _cachedView.tipLabel.text = "删除成功";
            }
        }

        /// <summary>
        /// On Result 1, reloads this goods' deal list with type 4 and sets deletegoods to false, so
        /// the next UpdateBuySaleInfo closes the page if nothing is left.
        /// </summary>
        public  void DeleteAction()
        {
            if (AppManager.Instance.ProfitData.Result == 1)
            {
                AppManager.Instance.ProfitData.SendGetGoodsDealInfoListRequest(4, goodsid);
                deletegoods = false;
            }
        }

        /// <summary>
        /// Always hides the tips box; on Result 1 it also reloads the deal list, as DeleteAction
        /// does.
        /// </summary>
        public void OnClickTipsButton()
        {
            if (AppManager.Instance.ProfitData.Result == 1)
            {
                _cachedView.tips.SetActive(false);
                AppManager.Instance.ProfitData.SendGetGoodsDealInfoListRequest(4, goodsid);
            }
            else
            {
                _cachedView.tips.SetActive(false);
            }
        }

        /// <summary>
        /// The Android back key behaves like a left swipe, which returns only while the page is
        /// open.
        /// </summary>
        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnClickReturnButton();
            }
        }
    }
}
