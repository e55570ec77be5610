/*
 * Comment list item that stores isTheFirst and passes it to the base IsTheFirst only once a
 * comment is present, so the flag and Data can be assigned in either order.
 */
namespace E
{
    /// <summary>
    /// 评论列表的条目: 显示一条评论,第一条不显示分隔线
    /// </summary>
    public class UICtrlItemComment : UICtrlSubItemComment
    {
        private bool _isTheFirst;

        private EComment _comment;

        /// <summary>
        /// 是否是列表中的第一条,在设置Data前后赋值都可以
        /// </summary>
        public bool isTheFirst
        {
            get { return _isTheFirst; }
            set
            {
                _isTheFirst = value;
                // Before Data is set the value is only stored; the Data setter applies it later.
                if (_comment != null)
                {
                    IsTheFirst = value;
                }
            }
        }

        public new EComment Data
        {
            get { return _comment; }
            set
            {
                _comment = value;
                // The base item gets the comment first, and the stored first-row flag is then
                // applied on top of it.
                base.Data = value;
                if (_comment != null)
                {
                    IsTheFirst = _isTheFirst;
                }
            }
        }
    }
}
