/*
 * Shows every URL in DongtaiManager.ShowTextureList as a pooled full-size image item, laid out in
 * a horizontal row 720 units apart and scrolled to the index passed to Open. Open builds the row
 * and subscribes to pinch gestures, and Close unsubscribes. While the panel is open, Update ticks
 * the pool and disables the root's UIGrid whenever any item is scaled above 1, so the grid does
 * not override zoomed positions. ResetPositionTexture either restores the plain row or spreads the
 * neighbours around one zoomed item. The close tap destroys the pooled items before closing the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlEnlargeTexturePanel : UICtrlViewRelateBase<UiViewEnlargeTexturePanel>
    {
        private UIItemPool<UICtrlItemBigTexture> _itemPools = new UIItemPool<UICtrlItemBigTexture>();
        private int itemCount;
        private static UICtrlEnlargeTexturePanel _instance;

        /// <summary>
        /// Looks the panel up through GUIManager on first access and caches it. A null lookup is
        /// not cached, so the next access tries again.
        /// </summary>
        public static UICtrlEnlargeTexturePanel Instance
        {
            get
            {
                UICtrlEnlargeTexturePanel t = _instance == null ? GUIManager.Instance.GetUI<UICtrlEnlargeTexturePanel>() : _instance;
                _instance = t;
                return t;
            }
        }

        public override void Awake()
        {
            base.Awake();
            SetAnimInfoMsgDialog();
        }

        public override void Destroy()
        {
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
            // Open's value must be a boxed int holding the starting image index, or this cast
            // throws.
            OnUpdateEnlargeTexture((int)value);
            AddListener<PinchGesture>("PinchEvent", PinchEvent);
            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (!base.Close(ignoreAnim))
            {
                return false;
            }
            RemoveListener<PinchGesture>("PinchEvent", PinchEvent);
            return true;
        }

        public override void Update()
        {
            base.Update();
            if (_isInit && _isOpen)
            {
                _itemPools.Update();
                // Scaling the children by hand only works with the grid off, because an enabled
                // grid would snap zoomed items back into its layout.
                if (CanGrid())
                {
                    _cachedView.root.GetComponent<UIGrid>().enabled = true;
                }
                else
                {
                    _cachedView.root.GetComponent<UIGrid>().enabled = false;
                }
            }
        }

        private bool cangrid;
        /// <summary>
        /// Returns false at the first child whose x scale exceeds 1. An empty root returns true.
        /// </summary>
        private bool CanGrid()
        {
            itemCount = _cachedView.root.childCount;
            for (int i = 0; i < itemCount; i++)
            {
                var tmp = _cachedView.root.GetChild(i).localScale.x;
                if (tmp > 1)
                {
                    return false;
                }
            }
            return true;
        }

        public void OnUpdateEnlargeTexture(int index)
        {
            if (!_isInit || !_isOpen)
            {
                return;
            }

            Vector3 pos = Vector3.zero;
            List<string> urlList = DongtaiManager.Instance.ShowTextureList;
            // Item i sits at x = 720 * i. Its transform is named with the index string, which is
            // how PinchEvent and ResetPositionTexture find it again.
            for (int i = 0; i < urlList.Count; i++)
            {
                UICtrlItemBigTexture item = _itemPools.GetItem(i, _cachedView.root, pos);
                pos += Vector3.right * 720;
                item.ImgUrl = urlList[i];
                item.minctrl = this;
                item.id = i;
                item.UITrans.name = i.ToString();
            }
            _cachedView.scrollview.ResetPosition();
            // Moving the scroll view by -720 * index and the clip by +720 * index keeps the window
            // over one item. For example, index 2 gives -1440 and 1440.
            _cachedView.scrollview.transform.localPosition = new Vector3(-720 * index, -640, 0);
            _cachedView.scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(720 * index, 0);
        }

        public void PinchEvent(PinchGesture gesture)
        {
            // The gesture target is the collider UICamera last hit, not a position taken from the
            // gesture.
            GameObject target = UICamera.lastHit.collider.gameObject;
            _cachedView.bg.name = target.name;
            int bscount = _cachedView.root.childCount;
            for (int i = 0; i < bscount; i++)
            {
                // This is a substring match, so a target named "12" matches i = 1, 2 and 12.
                if (target.name.Contains(i.ToString()))
                {
                    // A negative Delta recentres the root and its clip on item i before the item
                    // handles the gesture.
                    if (gesture.Delta < 0)
                    {
                        _cachedView.root.localPosition = new Vector3(-720 * i, -640, 0);
                        _cachedView.root.GetComponent<UIPanel>().clipOffset = new Vector2(720 * i, 0);
                    }
                    _itemPools.ItemList[i].PinchEvent(gesture, i.ToString());
                }
            }
        }

        public void ResetPositionTexture(float dif, string index)
        {
            if (string.IsNullOrEmpty(index) || !IsOpen)
            {
                return;
            }
            // The index is an item name. A non-numeric string makes int.Parse throw.
            int tmp = int.Parse(index);
            int childcount = _cachedView.root.childCount;
            var temp = _cachedView.root.GetChild(tmp).localScale.x;
            // At scale 1 or less, every child returns to scale 1 at its row slot of 720 * i.
            if (temp <= 1)
            {
                for (int i = 0; i < childcount; i++)
                {
                    _cachedView.root.GetChild(i).localScale = new Vector3(1, 1, 1);
                    _cachedView.root.GetChild(i).localPosition = new Vector3(720 * i, 0, 0);
                }
            }
            else
            {

                // When zoomed, earlier items move left and later ones move right by dif * 350 each
                // call. For example, dif 0.5 moves them 175 units. The zoomed item is then pinned
                // to its own slot.
                for (int i = 0; i < tmp; i++)
                {
                    _cachedView.root.GetChild(i).localPosition -= new Vector3(dif * 350, 0, 0);
                }
                if (tmp + 1 <= childcount)
                {
                    for (int i = tmp + 1; i < childcount; i++)
                    {
                        _cachedView.root.GetChild(i).localPosition += new Vector3(dif * 350, 0, 0);
                    }
                }
                _cachedView.root.GetChild(tmp).localPosition = new Vector3(720 * tmp, 0, 0);
            }
        }

        public void OnClickCloseTap()
        {
            // The items are destroyed and the list is cleared so the next Open builds a fresh row.
            // The bg name is reset because PinchEvent overwrites it.
            for (int i = 0; i < _itemPools.Count; i++)
            {
                _itemPools.GetItem(i).Destroy();
            }
            _itemPools.ItemList.Clear();
            _cachedView.bg.name = "Texture";
            GUIFrontUIManager.Instance.CloseUI<UICtrlEnlargeTexturePanel>(false);
        }

        public override void AndroidReturnEvent()
        {
            // The Android back button closes the panel the same way as the close tap.
            base.AndroidReturnEvent();
            OnClickCloseTap();
        }
    }
}
