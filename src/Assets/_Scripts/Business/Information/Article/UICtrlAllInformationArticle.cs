/*
 * Builds an article as a vertical stack of pooled blocks, each pairing a paragraph with the image
 * at the same index. It then stacks the blocks top-down and places CommentRoot below the last one.
 * Each block calls UpdateArtilePosition again when its image finishes loading, so the layout is
 * rebuilt from current heights every time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace E
{
    public class UICtrlAllInformationArticle : MonoBehaviour
    {
        /// <summary>
        /// Grows on every layout pass and is not reset.
        /// </summary>
        float height = 0;
        public List<UICtrlItemInformationArticle> _items = new List<UICtrlItemInformationArticle>();
        public UIItemPool<UICtrlItemInformationArticle> _getArticleItemPool = new UIItemPool<UICtrlItemInformationArticle>();

        public Transform CommentRoot;
        
        public void UpdateInformationArticle(string[] imgs, string[] contents, Vector3 position, EWhichFont font)
        {
            _items.Clear();
            // Hides every pooled item before reuse, so items left over from a longer article stay
            // hidden.
            _getArticleItemPool.SetActive(false);

            if (imgs.Length > 0)
            {
                // Runs once per paragraph; paragraphs past the end of imgs get no image, and
                // images past the end of contents are ignored.
                for (int i = 0; i < contents.Length; ++i)
                {
                    string img = (i < imgs.Length) ? imgs[i] : string.Empty;
                    string content = contents[i];
                    UICtrlItemInformationArticle item = _getArticleItemPool.GetItem(i, transform, Vector3.zero);
                    item.UpdateItem(img, content, position, font);
                    item.uictrl = this;
                    _items.Add(item);
                }
            }
            else
            {
                // With no images, only contents[0] is shown, so contents must hold at least one
                // element.
                UICtrlItemInformationArticle item = _getArticleItemPool.GetItem(0, transform, Vector3.zero);
                item.UpdateItem(string.Empty, contents[0], position, font);
                item.uictrl = this;
                _items.Add(item);
            }
            UpdateArtilePosition(position);
        }

        /// <summary>
        /// 加载图片后重新排列位置
        /// </summary>
        public void UpdateArtilePosition(Vector3 position)
        {
            // Starts at a fixed x of -332, 50 below the given y; e.g. y 0 with block heights 100
            // and 300 puts them at -50 and -150.
            Vector3 tempPosition = new Vector3(-332, position.y - 50);
            for (int i = 0; i < _items.Count; ++i)
            {
                UICtrlItemInformationArticle item = _items[i];
                item.UITrans.localPosition = tempPosition;
                tempPosition += Vector3.down * item.Height;
                height += item.Height;
            }
            // Continuing that example, the cursor ends at -450, so CommentRoot sits at -610, 160
            // below the last block.
            CommentRoot.localPosition = (tempPosition.y-160) * Vector3.up;
        }
    }
}
