/*
 * Lays out a goods item's info panel from the EF10Info that MarketData returns for a goods id. The
 * panel holds a horizontal strip of images, a column of key/value rows and an intro text block.
 * UpdateF10InfoPanel first hides all pooled items, then fills and activates the ones it needs. It
 * places the rows, the images and the description block relative to one another. It then sets
 * IsCanMove from the total Height, which is based only on active rows. ShowOrHide and Clear hide
 * the pooled items, and Clear also tears down the row pool.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    public class UICtrlF10Info : MonoBehaviour
    {
        public UISprite ScrollViewBG;
        public UIScrollView ScrollRight;
        public UIScrollView ScrollTop;
        public UILabel Content;
        public Transform ItemF10;
        public Transform ImgParent;
        public Transform Describe;
        public GameObject F10;
        public GameObject F10BG;

        public UILabel DesTitle;
        public UILabel DesContent;
        public bool IsCanMove = false;
        public UISprite bg;

        public UIItemPool<UICtrlItemF10> _itemPool = new UIItemPool<UICtrlItemF10>();
        public UIItemPool<UICtrlItemF10Texture> _imgsPool = new UIItemPool<UICtrlItemF10Texture>();
        public List<UICtrlItemF10> _items = new List<UICtrlItemF10>();
        public List<UICtrlItemF10Texture> _imgs = new List<UICtrlItemF10Texture>();
        private EF10Info _f10Info = new EF10Info();

        /// <summary>
        /// Adds up the Height of pooled rows whose GameObject is active, so rows hidden in an
        /// earlier refresh do not count. For example, two active rows of 60 and 90 give 150.
        /// </summary>
        private float _height
        {
            get
            {
                float temp = 0;
                for (int i = 0; i < _itemPool.Count; i++)
                {
                    UICtrlItemF10 item = _itemPool.GetItem(i);
                    if (item != null && item.UITrans.gameObject.activeSelf)
                    {
                        temp += item.Height;
                    }
                }
                return temp;
            }
        }

        /// <summary>
        /// Fixed 248 plus active rows plus the title and content label heights. For example, rows
        /// 150, title 40 and content 300 give 738, which is not above 800, so IsCanMove becomes
        /// false.
        /// </summary>
        public float Height
        {
            get
            {
                float desTitleHeight = (248);
                desTitleHeight += _height;
                desTitleHeight += (DesTitle.height + DesContent.height);
                return desTitleHeight;
            }
        }

        public void UpdateF10InfoPanel(int goodsid)
        {
            bg.height = DesContent.height + DesTitle.height + 200;
            _f10Info = AppManager.Instance.MarketData.GetF10Item(goodsid);
            Dictionary<string, string> keys = _f10Info.para;
            List<string> imgs = _f10Info.imgs;

            ScrollViewBG.spriteName = "F10默认图片";
            Vector3 nextPos = new Vector3(-224, 0, 0);
            // With no parameters and no images, the content root is hidden and the F10BG
            // placeholder is shown. Otherwise it is the other way round.
            if (keys.Count == 0 && imgs.Count == 0)
            {
                F10.gameObject.SetActive(false);
                F10BG.SetActive(true);
            }
            else
            {
                F10.gameObject.SetActive(true);
                F10BG.SetActive(false);
            }

            int sort = 0;
            _imgs.Clear();

            // Every pooled row and image is hidden first, so only the items switched on in the
            // loops below stay visible and count towards _height.
            _itemPool.SetActive(false);
            _imgsPool.SetActive(false);

            // The rows container goes 180 below the scroll background, and is then placed at 130
            // plus 50. A background at y 0 puts the rows at y -180.
            Vector3 temppos = new Vector3(0, ScrollViewBG.transform.localPosition.y - 130, 0);
            for (int i = 0; i < imgs.Count; i++)
            {
                UICtrlItemF10Texture item = _imgsPool.GetItem(i, ImgParent);
                item.SetImg(imgs[i]);
                item.UITrans.gameObject.SetActive(true);
                item.uictrl = this;
                _imgs.Add(item);
            }

            ItemF10.transform.localPosition = new Vector3(0, temppos.y - 50, 0);
            foreach (string temp in keys.Keys)
            {
                string value = keys[temp];

                // Rows are indexed by sort in the dictionary's enumeration order. They stack down
                // from x -224, and each row moves the next one down by its own Height, measured
                // after its text is set.
                UICtrlItemF10 item = _itemPool.GetItem(sort, ItemF10);
                item.SetTitle(temp, value);
                item.UITrans.localPosition = nextPos;
                nextPos += Vector3.down * (item.Height);
                _items.Add(item);
                item.UITrans.gameObject.SetActive(true);
                sort++;
            }

            // The images get their horizontal positions only after all of them have been collected
            // into _imgs.
            UpdateUICtrlItemF10Position();

            Content.color = UIConstDefine.GreyLabelColor;

            Content.text = _f10Info.intro;

            // The background is resized from the label heights plus 65 after the intro text is
            // assigned, so Content.height reflects the new text. This replaces the height set at
            // the start of the method.
            bg.height = (int)Content.height + (int)DesTitle.height + 65;

            // The description block is placed directly under the rows: the rows container's y
            // minus the total height of the active rows.
            Describe.transform.localPosition = new Vector3(-288, ItemF10.transform.localPosition.y - _height, 0);

            if (Height <= 800)
            {
                IsCanMove = false;
            }
            else
            {
                IsCanMove = true;
            }
        }

        public void UpdateUICtrlItemF10Position()
        {
            Vector3 pos = Vector3.zero;
            // Images are placed left to right from x 0, each taking its Width plus a 50 gap.
            // Widths of 100 and 120 give x 0 and x 150.
            for (int i = 0; i < _imgs.Count; i++)
            {
                UICtrlItemF10Texture item = _imgs[i];
                item.UITrans.localPosition = pos;
                // Needs each image object to carry at least two UIDragScrollView components. The
                // first is tied to ScrollRight and the second to ScrollTop, so dragging an image
                // moves both scroll views.
                item.UITrans.gameObject.transform.GetComponents<UIDragScrollView>()[0].scrollView = ScrollRight;
                item.UITrans.gameObject.transform.GetComponents<UIDragScrollView>()[1].scrollView = ScrollTop;
                pos += Vector3.right * (item.Width + 50);
            }
        }

        public void ShowOrHide(bool flag)
        {
            if (flag)
            {
                gameObject.SetActive(true);
            }
            else
            {
                // Hiding also switches off the placeholder and every pooled item. Showing only
                // turns the root back on, and UpdateF10InfoPanel restores the items.
                F10BG.SetActive(false);
                _imgsPool.SetActive(false);
                _itemPool.SetActive(false);
                gameObject.SetActive(false);
            }
        }

        public void Clear()
        {
            // Pooled rows are destroyed and the row pool's list is emptied. Images are only hidden
            // and stay in their pool, and both tracking lists are emptied.
            for (int i = 0; i < _itemPool.Count; i++)
            {
                _itemPool.GetItem(i).Destroy();
            }
            _itemPool.ItemList.Clear();

            _imgsPool.SetActive(false);

            _items.Clear();
            _imgs.Clear();
        }
    }
}
