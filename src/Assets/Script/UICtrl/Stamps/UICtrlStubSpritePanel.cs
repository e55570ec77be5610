/*
 * Shows the StubSpriteList entries from MarketData in a scroll view, building up to 20 rows spaced
 * 72 units apart. Each frame `OnMoveUpdate` compares the scroll offset with the positions of the
 * first two rows. It then recycles a row from one end of the list to the other with the
 * neighbouring data, so the rows look continuous. Opening or the update notification refills the
 * rows, and closing empties MarketData's price points list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 查看更多印枝事迹
/// </summary>
namespace E
{
    [UICtrlBase]
    public class UICtrlStubSpritePanel : UICtrlViewRelateBase<UIViewStubSpritePanel>
    {
        /// <summary>
        /// Set to MarketData's list on each refill; rows find their own place in it with `IndexOf`,
        /// so a duplicate entry resolves to its first occurrence.
        /// </summary>
        private List<StubSprite> itemsInfo;
        /// <summary>
        /// Rows in top-to-bottom order; `MoveUp` and `MoveDown` rely on index 0 being the top and
        /// the last index the bottom.
        /// </summary>
        private List<UICtrlItemStubSprite> itemList = new List<UICtrlItemStubSprite>();
        /// <summary>
        /// Scroll offset used as the zero point in the recycling checks; it is set to 100 in
        /// `Init`.
        /// </summary>
        private float beginPos;
        private UIItemPool<UICtrlItemStubSprite> _itemPools = new UIItemPool<UICtrlItemStubSprite>();

        #region override
        public override void Awake()
        {
            base.Awake();
            AddListener(ENotify.OnUpdateStubSpriteMessage, UpdateStubSpriteInfo);
            SetAnimInfoMsgDialog();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }
            _cachedView.uictrl = this;
            beginPos = 100f;
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            Clear();
            return true;
        }

        public override bool Open(object value, bool ignoreAnim)
        {
            if (!base.Open(value, ignoreAnim))
            {
                return false;
            }
            UpdateStubSpriteInfo();
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (!_isInit)
            {
                return;
            }
            // Runs every frame once initialized, whether the panel is open or not.
            OnMoveUpdate();
        }
        #endregion

        /// <summary>
        /// 判断时候需要移动位置
        /// </summary>
        public void OnMoveUpdate()
        {
            // Needs at least two rows because it reads `itemList[1]`.
            if (itemList.Count < 2)
            {
                return;
            }
            // For example, with the scroll at y 600 and the top row at -50, 600 - 100 - 50 - 400 =
            // 50 > 0, so the top row moves to the bottom. Each check moves at most one row per
            // frame.
            float height = _cachedView.ScrollView.transform.localPosition.y - beginPos + (itemList[0].UITrans.localPosition.y - 400f);
            if (height > 0f)
            {
                MoveDown();
            }
            // For example, with the scroll at y 100 and the second row at -72, 100 - 100 - 72 =
            // -72 < 400, so a row moves to the top unless the top already shows the first entry.
            height = _cachedView.ScrollView.transform.localPosition.y - beginPos + itemList[1].UITrans.localPosition.y;
            if (height < 400f)
            {
                MoveUp();
            }
        }

        //向上移动
        private void MoveUp()
        {
            UICtrlItemStubSprite removeItem = itemList[itemList.Count - 1];
            UICtrlItemStubSprite topItem = itemList[0];
            // Stops at the first entry; data not found gives -1 and also stops.
            if (itemsInfo.IndexOf(topItem.Data) <= 0)
            {
                return;
            }
            // The bottom row is placed 72 units above the current top and gets the previous entry.
            removeItem.UITrans.localPosition = new Vector3(0f, topItem.UITrans.localPosition.y + 72f);
            itemList.Remove(removeItem);
            itemList.Insert(0, removeItem);
            removeItem.Data = itemsInfo[itemsInfo.IndexOf(topItem.Data) - 1];
            // Marks the scroll view's bounds as stale so they are recalculated with the moved row.
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        //向下移动
        private void MoveDown()
        {
            UICtrlItemStubSprite removeItem = itemList[0];
            UICtrlItemStubSprite bottomItem = itemList[itemList.Count - 1];
            // Stops when the bottom row already shows the last entry.
            if (itemsInfo.IndexOf(bottomItem.Data) == itemsInfo.Count - 1)
            {
                return;
            }
            removeItem.UITrans.localPosition = new Vector3(0f, bottomItem.UITrans.localPosition.y - 72f);
            itemList.Remove(removeItem);
            itemList.Add(removeItem);
            removeItem.Data = itemsInfo[itemsInfo.IndexOf(bottomItem.Data) + 1];
            _cachedView.ScrollView.mCalculatedBounds = false;
        }

        public void UpdateStubSpriteInfo()
        {
            if (!_isInit)
            {
                return;
            }
            _cachedView.title.text = UICtrlGoodsMarket.Instance.GoodsName;
            Vector3 pos = Vector3.zero;
            itemsInfo = AppManager.Instance.MarketData.StubSpriteList;
            _cachedView.ScrollView.ResetPosition();
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Visible = false;
            }
            int index = 0;
            // When rows exist, the refill starts from the entry whose id matches the current first
            // row; with several matches the last one wins, and with none it starts at 0.
            if (itemList.Count > 0 && (itemList[0].Data != null))
            {
                foreach (StubSprite item in itemsInfo)
                {
                    if (item.id == itemList[0].Data.id)
                    {
                        index = itemsInfo.IndexOf(item);
                    }
                }
            }
            // Fills at most 20 rows, stopping early at the end of the data; reused rows keep their
            // position and only get new data.
            for (int i = 0; index < itemsInfo.Count && i < 20; i++, index++)
            {
                if (i < itemList.Count)
                {
                    UICtrlItemStubSprite item = itemList[i];
                    item.Data = itemsInfo[index];
                    item.Visible = true;
                }
                else
                {
                    UICtrlItemStubSprite item = new UICtrlItemStubSprite();
                    // New rows come from the pool, starting at y 0 and placed 72 units apart going
                    // down.
                    item = _itemPools.GetItem(i, _cachedView.itemRoot, pos);
                    pos += Vector3.down * 72f;
                    StubSprite data = itemsInfo[index];
                    item.Data = data;
                    itemList.Add(item);
                }
            }
        }

        private void Clear()
        {
            // Closing empties MarketData's price points list.
            AppManager.Instance.MarketData.PricePiontsList.Clear();
        }

        public void OnReturnClickHandler()
        {
            // Sets `IsCanLandProfit` on the goods market panel before closing this one.
            UICtrlGoodsMarket.Instance.IsCanLandProfit = true;
            GUIFrontUIManager.Instance.CloseUI<UICtrlStubSpritePanel>(false);
        }

        public override void AndroidReturnEvent()
        {
            SwipeLeftEvent();
        }

        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                OnReturnClickHandler();
            }
        }
    }
}
