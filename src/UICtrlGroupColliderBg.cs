/*
 * Sets the alpha of the view's ColliderBg widget; while the view or that widget is missing, the
 * call does nothing.
 */
namespace E
{
    /// <summary>
    /// 分组遮罩背景: 盖住下面各组的界面,挡住点击
    /// </summary>
    public class UICtrlGroupColliderBg : UICtrlViewRelateBase<UIViewGroupColliderBg>
    {
        public void SetAlpha(float alpha)
        {
            if (_cachedView != null && _cachedView.ColliderBg != null)
            {
                _cachedView.ColliderBg.alpha = alpha;
            }
        }
    }
}
